using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One hand's battle acts: the free strike of the weapon it holds (fists when empty) and a button for each of the weapon's actions.
/// </summary>
public class HandHeldGUIElements : MonoBehaviour
{
    public HeldInHand inHand = HeldInHand.Right;

    [HideInInspector]
    public BattleAct defaultBattleAct;
    [HideInInspector]
    public bool isPrimaryHand;

    // Called when one of the weapon action buttons is clicked (set by PlayerController.InitController).
    [NonSerialized]
    public Action<BattleAct, UIButton> actionClicked;

    private readonly List<GameObject> created = new List<GameObject>();

    public void setHandHeldActions(HandHeld handHeld, Character character, bool isPrimaryHand = false)
    {
        this.isPrimaryHand = isPrimaryHand;
        foreach (GameObject go in created)
        {
            DestroyImmediate(go);
        }
        created.Clear();

        HandHeld weapon = handHeld != null && handHeld.defaultAction != null ? handHeld : GetFists();
        string side = inHand == HeldInHand.Left ? "LEFT" : "RIGHT";
        defaultBattleAct = CreateAct("STRIKE_" + side, weapon, weapon.defaultAction, character);
        defaultBattleAct.isFreeStrike = true;

        for (int i = 0; i < weapon.actions.Count; i++)
        {
            HandHeldAction action = weapon.actions[i];
            BattleAct act = CreateAct("HH_" + side + "_" + (i + 1), weapon, action, character);
            act.FocusCost = action.FocusCost;
            (act.GetComponent<UILabel>() ?? act.gameObject.AddComponent<UILabel>()).text = action.ActionName + " - " + action.FocusCost + " Focus";
            UIButton button = act.GetComponent<UIButton>() ?? act.gameObject.AddComponent<UIButton>();
            button.onClick.Clear();
            EventDelegate.Add(button.onClick, () =>
            {
                if (actionClicked != null)
                {
                    actionClicked(act, button);
                }
            });
        }
    }

    private BattleAct CreateAct(string name, HandHeld weapon, HandHeldAction action, Character character)
    {
        // The hand's own button for the action when the scene holds one (PVP's commands name those buttons), else a new one.
        Transform own = transform.Find(name);
        GameObject go = own != null ? own.gameObject : new GameObject(name);
        if (own == null)
        {
            go.transform.SetParent(transform, false);
            created.Add(go);
        }
        foreach (HandHeldAct old in go.GetComponents<HandHeldAct>())
        {
            DestroyImmediate(old);
        }
        HandHeldAct act = (HandHeldAct)go.AddComponent(GetActType(action.BattleActClass));
        act.handHeld = weapon;
        act.handHeldAction = action;
        act.inHand = inHand;
        act.setup(null, character);
        return act;
    }

    private static Type GetActType(BattleActClass battleActClass)
    {
        switch (battleActClass)
        {
            case BattleActClass.Thrust: return typeof(Thrust);
            case BattleActClass.Slam: return typeof(Slam);
            case BattleActClass.Punch: return typeof(Punch);
            case BattleActClass.ThrustPoison: return typeof(ThrustPoison);
            case BattleActClass.SwingBleed: return typeof(SwingBleed);
            case BattleActClass.Throw: return typeof(Throw);
            default: return typeof(Swing);
        }
    }

    // An empty hand fights with its fists: the values a weapon gets when its data names none.
    private HandHeld GetFists()
    {
        HandHeld fists = new HandHeld { Name = "Fists", heldInHand = inHand, DamagePer10SP = 1f };
        fists.actions.Add(new HandHeldAction { ActionName = "Punch", BattleActClass = BattleActClass.Punch, DamageType = DamageType.Blunt, DamageModifier = 1f, FocusCost = 10 });
        fists.createHandHeldDefaultAction();
        return fists;
    }
}
