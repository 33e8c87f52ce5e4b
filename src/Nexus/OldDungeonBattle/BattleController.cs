/*
 * Abstract base for a battle controller. Subclasses supply the go and forfeit handlers, the
 * end-of-fight check and how an act is performed. This class wires the buttons and keeps the
 * player's chosen acts in actsQueuePlayer. Removing a queued act also refreshes the focus preview
 * in the GUI.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public abstract class BattleController : MonoBehaviour
{

    public int turnsSinceLastQueueTurn;
    public int queueTurnEachXTurns = 5;
    public bool currentTurnIsQueueTurn;
    public OverTurnsEffectManager oteManager;
    public OverWeaponActionsEffectManager owaeManager;
    public PlayerController playerController;
    public Queue<BattleActItem> actsQueuePlayer;
    public BattleGui gui;
    protected bool waitingForPlayerInput;
	public GameObject playerActsGameObjectParent;

    public bool useFakeEquipment;
    public bool enableAllAbilitys;

    public FakeEquipment[] fakeEquipment;
    public PlayerData playerData;

    public UIButton goButton;
    public UIButton forfeitButton;

    public abstract void forfeitClicked();

    public abstract void playerGoPressed();

    public abstract bool CheckIfFightShouldEnd();

    public abstract IEnumerator doAct(BattleAct act, PlayerController attacker, CreatureController defender);

    protected void SetupCustomButtons()
    {
        // Clearing first keeps repeated calls from stacking extra handlers on the buttons.
        this.goButton.onClick.Clear();
        EventDelegate.Add(this.goButton.onClick, new EventDelegate.Callback(() =>
        {
            this.playerGoPressed();
        }));


		this.forfeitButton.onClick.Clear();

        EventDelegate.Add(this.forfeitButton.onClick, new EventDelegate.Callback(() =>
        {
            this.forfeitClicked();
        }));
    }

	public virtual void battleActDeleteClicked(int battleActItemID, GameObject button){
		// Deletes only while the controller is waiting for player input. Otherwise the click is
		// ignored.
		if (this.waitingForPlayerInput)
        {
            var ItemBeingRemoved = new List<BattleActItem>();
            // If no item has this ID, null is added and Except removes nothing.
            ItemBeingRemoved.Add(this.actsQueuePlayer.Where(x => x.actItemID == battleActItemID).FirstOrDefault());

            // The queue is rebuilt in its original order without the removed item.
            this.actsQueuePlayer = new Queue<BattleActItem>(this.actsQueuePlayer.ToList().Except(ItemBeingRemoved));
            this.gui.removeActButtonFromQueueGUI(button);

            var newFocusVal = -this.actsQueuePlayer.Sum(x => x.act.FocusCost);
			// The preview is the current focus minus the remaining costs: a focus of 10 with costs
			// of 3 and 2 left shows 5.
			this.gui.setSliderInstant (this.gui.playerFocusPreviewSlider, this.gui.playerFocusLabel, (int)this.playerData.Focus - this.actsQueuePlayer.Sum (x => x.act.FocusCost), (int)this.playerData.maxFocus, true);
			if (this.actsQueuePlayer.Count < 1) {
				this.gui.clearActionQueueTable ();
			}
		}
	}
}
