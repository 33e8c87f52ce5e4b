/*
 * Drives the battle screen's NGUI widgets from two CreatureData objects: health, focus and stamina
 * bars, bleed and poison meters, the queue of chosen actions, and the skill tabs. SetupGui must
 * run first, because it stores the creature data, records the home position of the action buttons
 * and subscribes StartUpdatePlayerGui and StartUpdateOpponentGui to each creature's
 * OnCreatureDataChange. After that, every data change starts coroutines that animate the bars from
 * the last shown value to the current one. The queue methods take a BattleController so the focus
 * preview and labels can subtract the costs of acts already queued.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BattleGui : MonoBehaviour {

  /// <summary>
  /// The go/skip button shows SKIP while the queue is empty (ShowAttackingGUI) and GO once an act
  /// has been queued (AddBattleActionToGUI).
  /// </summary>
  private static string GO = "GO";
  private static string SKIP = "SKIP TURN";
  public static string STRIKE = "STRIKE";
  public static readonly string TEXT_NOT_ENOUGH_FP = "NOT ENOUGH FOCUS!";
  public static readonly string TEXT_CANNOT_DO_THAT = "CANNOT DO THAT!";
  public static readonly string TEXT_EXTENDED_COMBO = "EXTENDED COMBO!";
  public static readonly string TEXT_3_MAX = "MAX 3 ACTIONS OF THE SAME ABILITY!";
  public static readonly string TEXT_6_MAX = "MAX 6 ABILITY ACTIONS!";

  [HideInInspector]
  public TweenPosition shakeStaminaPreviewTween;
  [HideInInspector]
  public TweenPosition shakeFocusPreviewTween;

  public GameObject bleedMeterGameObjectOpponent;
  public GameObject poisonMeterGameObjectOpponent;
  public UISprite bleedFillingOpponent;
  public UISprite poisonFillingOpponent;

  public GameObject bleedMeterGameObjectPlayer;
  public GameObject poisonMeterGameObjectPlayer;
  public UISprite bleedFillingPlayer;
  public UISprite poisonFillingPlayer;


  public UIGrid battleActsTable;
  public GameObject BattleActButtonPrefab;

  public UISlider playerHealthSlider;
  public UISlider opponentHealthSlider;

  public UILabel playerHealthSliderLabel;
  public UILabel opponentHealthSliderLabel;

  public UILabel playerNameLabel;
  public UILabel opponentNameLabel;

  public UILabel playerFocusLabel;
  public UILabel playerStaminaLabel;

  public UISlider playerFocusSlider;
  public UISlider playerStaminaSlider;

  public UILabel enemyWeakness;

  public UISlider playerStaminaPreviewSlider;
  public UISlider playerFocusPreviewSlider;

  public GameObject actButtons;

  /// <summary>
  /// Resting position of actButtons, captured by the first SetupGui and used by ShowAttackingGUI to
  /// slide the buttons out and back.
  /// </summary>
  private Vector3 startPos;
  [SerializeField]
  public SkillsButton[] skillsbuttons;
  public Color skillsButtonColorNormal;
  public Color skillsButtonColorSelected;
  public Color skillsLabelColorNormal;
  public Color skillsLabelColorSelected;

  public CreatureData playerData;
  public CreatureData enemyData;

  public GameObject charHealthBar;
  public GameObject oppHealthBar;
  public GameObject Settings;
  public UIButton goSkipButton;
  public UILabel goSkipButtonLabel;
  public Color goColor;
  public Color skipColor;

  public GameObject weaponActionsMenu;

  public UIButton weaponButton;
  public UIButton activeUiButton;
  public GameObject[] queueTurnItems;
  public GameObject[] directTurnItems;
  public GameObject comboLabelGameObject;
  public GameObject bigMessageLabelGameObject;
  private UITweener[] comboLabelTweens;
  private UITweener[] bigMessageLabelTweens;
  private UILabel bigMessageLabel;
  public GameObject[] adminButtons;

  public HandHeldGUIElements leftHandGUI;
  public HandHeldGUIElements rightHandGUI;
  public StomtActivator stomtActivator;
  public GameObject menu;

  /// <summary>
  /// The tween arrays and the message label are cached here before anything can play them, the
  /// weapon tab is selected as the default tab, and every admin button starts hidden.
  /// </summary>
  public void Start() {
    comboLabelTweens = comboLabelGameObject.GetComponents<UITweener>();
    bigMessageLabelTweens = bigMessageLabelGameObject.GetComponents<UITweener>();
    bigMessageLabel = bigMessageLabelGameObject.GetComponent<UILabel>();
    createFocusAndStaminaTweens();
    skillsButtonClicked(weaponButton);
    foreach (var button in adminButtons) {
      button.SetActive(false);
    }
  }

  /// <summary>
  /// Runs every frame for both creatures, so the bleed and poison meters follow the data without
  /// any change events.
  /// </summary>
  public void Update() {
    processBleed(playerData, bleedMeterGameObjectPlayer, bleedFillingPlayer);
    processPoison(playerData, poisonMeterGameObjectPlayer, poisonFillingPlayer);

    processBleed(enemyData, bleedMeterGameObjectOpponent, bleedFillingOpponent);
    processPoison(enemyData, poisonMeterGameObjectOpponent, poisonFillingOpponent);
  }

  /// <summary>
  /// The meter is hidden when poisonMeter is 0 or below. Otherwise it fills as a fraction, for
  /// example poisonMeter 3 with poisonMeterMax 10 gives a fill of 0.3. The null return covers
  /// frames before SetupGui has assigned the data.
  /// </summary>
  private void processPoison(CreatureData creatureData, GameObject poisonMeterGameObject, UISprite poisonFilling) {
    if (creatureData == null) {
      return;
    }
    if (creatureData.poisonMeter > 0) {
      poisonMeterGameObject.SetActive(true);
      poisonFilling.fillAmount = (float)creatureData.poisonMeter / (float)creatureData.poisonMeterMax;
    } else {
      poisonMeterGameObject.SetActive(false);
    }
  }

  /// <summary>
  /// Same rule as processPoison for the bleed meter, for example bleedMeter 5 of 20 gives a fill of
  /// 0.25.
  /// </summary>
  private void processBleed(CreatureData creatureData, GameObject bleedMeterGameObject, UISprite bleedFilling) {
    if (creatureData == null) {
      return;
    }
    if (creatureData.bleedMeter > 0) {
      bleedMeterGameObject.SetActive(true);
      bleedFilling.fillAmount = (float)creatureData.bleedMeter / (float)creatureData.bleedMeterMax;
    } else {
      bleedMeterGameObject.SetActive(false);
    }
  }


  /// <summary>
  /// Each label gets a TweenPosition that ping-pongs 2 units along x every 0.08 s, starting from
  /// the label's local position at Start. The tween is left disabled, so it only runs when
  /// shakeRoutine plays it.
  /// </summary>
  private void createFocusAndStaminaTweens() {
    shakeStaminaPreviewTween = playerStaminaLabel.gameObject.AddComponent<TweenPosition>();
    shakeStaminaPreviewTween.from = shakeStaminaPreviewTween.transform.localPosition;
    shakeStaminaPreviewTween.to = H.putInVectorAtX(shakeStaminaPreviewTween.transform.localPosition.x + 2, shakeStaminaPreviewTween.transform.localPosition);
    shakeStaminaPreviewTween.duration = 0.08f;
    shakeStaminaPreviewTween.style = UITweener.Style.PingPong;
    shakeStaminaPreviewTween.method = UITweener.Method.EaseInOut;
    shakeStaminaPreviewTween.enabled = false;

    shakeFocusPreviewTween = playerFocusLabel.gameObject.AddComponent<TweenPosition>();
    shakeFocusPreviewTween.from = shakeFocusPreviewTween.transform.localPosition;
    shakeFocusPreviewTween.to = H.putInVectorAtX(shakeFocusPreviewTween.transform.localPosition.x + 2, shakeFocusPreviewTween.transform.localPosition);
    shakeFocusPreviewTween.duration = 0.08f;
    shakeFocusPreviewTween.style = UITweener.Style.PingPong;
    shakeFocusPreviewTween.method = UITweener.Method.EaseInOut;
    shakeFocusPreviewTween.enabled = false;
  }

  /// <summary>
  /// Sets previous values equal to the current health so the first animated update starts from what
  /// is shown now, not from a stale value.
  /// </summary>
  public void SetupGui(CreatureData player, CreatureData opponent, bool addingAnotherOpponent = false) {
    playerData = player;
    enemyData = opponent;

    player.previousHealthValueAnimated = playerData.Health;
    enemyData.previousHealthValueAnimated = enemyData.Health;

    setHealthSliderInstant(playerHealthSlider, playerHealthSliderLabel, player);
    setHealthSliderInstant(opponentHealthSlider, opponentHealthSliderLabel, opponent);
    setSliderInstant(playerFocusSlider, playerFocusLabel, player.Focus, player.maxFocus, true);
    // The preview slider gets the inverted focus ratio without a label, for example Focus 4 of
    // maxFocus 10 gives 0.6, the same value the main slider receives with invertRatio true.
    setSliderInstant(playerFocusPreviewSlider, null, player.maxFocus - player.Focus, player.maxFocus, false);

    SetPlayerNameLabel(player.Name);
    SetOpponentNameLabel(opponent.Name);

    // On a first setup only the home position is stored. When another opponent is added, the
    // handler lists are cleared first, so repeated setups do not subscribe the GUI twice.
    if (!addingAnotherOpponent) {
      startPos = actButtons.transform.localPosition;
    } else {
      player.OnCreatureDataChange = null;
      opponent.OnCreatureDataChange = null;
    }

    player.OnCreatureDataChange += StartUpdatePlayerGui;
    opponent.OnCreatureDataChange += StartUpdateOpponentGui;

    // Orders the opponent's resistances by Amount, lowest first, and names the damage type of the
    // lowest one, which is then faded out. First() needs at least one resistance entry.
    if (Singleton<Character>.Instance.IsMightActive(AbilityId.Clarity)) {
      enemyWeakness.text = "Enemy greatest weakness:\n" + opponent.GetResistances().OrderBy(x => (int)(float)x.Amount).First().DamageType.ToString();
      TweenAlpha.Begin(enemyWeakness.gameObject, 10f, 0f, 5f);
    } else {
      enemyWeakness.text = string.Empty;
    }

    clearActionQueueTable();

    // Resets the opponent bar tint, which setHealthSlider turns black when health reaches 0.
    opponentHealthSlider.transform.Find("healthbar").GetComponent<UISprite>().color = Color.white;
  }

  /// <summary>
  /// Each call restarts every tween on the label from the beginning, so rapid repeats replay the
  /// effect instead of continuing it.
  /// </summary>
  public void playComboLabelTweens() {
    comboLabelGameObject.SetActive(true);
    foreach (var tween in comboLabelTweens) {
      tween.ResetToBeginning();
      tween.PlayForward();
    }
  }

  /// <summary>
  /// Same as playBigMessageLabelTweens with the fixed not-enough-focus text.
  /// </summary>
  public void playNotEnoughFPLabelTweens() {
    bigMessageLabelGameObject.SetActive(true);
    bigMessageLabel.text = TEXT_NOT_ENOUGH_FP;
    foreach (var tween in bigMessageLabelTweens) {
      tween.ResetToBeginning();
      tween.PlayForward();
    }
  }

  public void playBigMessageLabelTweens(string message) {
    bigMessageLabelGameObject.SetActive(true);
    bigMessageLabel.text = message;
    foreach (var tween in bigMessageLabelTweens) {
      tween.ResetToBeginning();
      tween.PlayForward();
    }
  }

  public void changeDirectTurnElementsActive(bool active) {
    foreach (var item in directTurnItems) {
      item.SetActive(active);
    }
  }

  public void changeQueueTurnElementsActive(bool active) {
    foreach (var item in queueTurnItems) {
      item.SetActive(active);
    }
  }

  /// <summary>
  /// Resets the go/skip button to SKIP and reopens the last selected skill tab, or the weapon tab
  /// if none was selected. When isActive is false the action buttons slide 300 units below startPos
  /// over 0.1 s, otherwise they return to startPos.
  /// </summary>
  public void ShowAttackingGUI(bool isActive) {
    goSkipButtonLabel.text = SKIP;
    goSkipButton.defaultColor = skipColor;
    weaponActionsMenu.SetActive(true);

    weaponButton.gameObject.SetActive(true);

    if (activeUiButton != null) {
      skillsButtonClicked(activeUiButton);
    } else {
      skillsButtonClicked(weaponButton);
    }

    if (!isActive) {
      TweenPosition.Begin(actButtons, 0.1f, new Vector3(startPos.x, startPos.y - 300));
    } else {
      TweenPosition.Begin(actButtons, 0.1f, startPos);
    }
  }

  /// <summary>
  /// The focus preview shows what would remain after every queued act. For example Focus 10,
  /// maxFocus 10 and queued costs 3 and 2 give the label "5 / 10" and an inverted slider value of
  /// 0.5.
  /// </summary>
  public void AddBattleActionToGUI(BattleAct battleAct, BattleController bc, int battleActItemID) {
    goSkipButtonLabel.text = GO;
    goSkipButton.defaultColor = goColor;
    setSliderInstant(playerFocusPreviewSlider, playerFocusLabel, playerData.Focus - bc.actsQueuePlayer.Sum(x => x.act.FocusCost), playerData.maxFocus, true);

    var actButton = NGUITools.AddChild(battleActsTable.gameObject, BattleActButtonPrefab);
    var label = actButton.GetComponent<UIButton>();
    label.normalSprite = GetBackgroundSprite(battleAct);
    var text = actButton.GetComponentInChildren<UILabel>();
    text.text = battleAct.getActName() + GetCostText(battleAct);
    // Clears any click handlers already on the prefab's button, so a click only removes this
    // queued act through the controller, using the captured ID and button object.
    label.onClick.Clear();
    EventDelegate.Add(label.onClick, delegate {
      bc.battleActDeleteClicked(battleActItemID, actButton);
    });
    battleActsTable.Reposition();
  }

  /// <summary>
  /// Acts without an ability get the red sprite, Ability acts purple and Instinct acts blue. Any
  /// other type returns an empty sprite name.
  /// </summary>
  private string GetBackgroundSprite(BattleAct battleAct) {
    if (battleAct.ability == null) {
        return "queue buttonred";
    } else if (battleAct.ability.Type == AbilityType.Ability) {
        return "queue button purple";
    } else if (battleAct.ability.Type == AbilityType.Instinct) {
        return "queue button blue";
    }
    return string.Empty;
  }

  /// <summary>
  /// Adds the focus cost in NGUI colour markup, closed by [-]. Acts that cost no focus get no
  /// suffix.
  /// </summary>
  private string GetCostText(BattleAct battleAct) {
    if (battleAct.FocusCost > 0) {
      return " - [6E9DD8FF]" + battleAct.FocusCost + " Focus[-]";
    }
    return string.Empty;
  }

  public void clearActionQueueTable() {
    NGUITools.DestroyChildren(battleActsTable.transform);
    battleActsTable.Reposition();
  }

  /// <summary>
  /// Destroy only takes effect at the end of the frame, so besides the immediate Reposition,
  /// repositionNow asks the grid to lay out again on its next update, after the button is gone.
  /// </summary>
  public void removeActButtonFromQueueGUI(GameObject go) {
    Destroy(go);
    battleActsTable.Reposition();
    battleActsTable.repositionNow = true;
  }

  public void SetPlayerNameLabel(string text) {
    playerNameLabel.text = text;
  }

  public void SetOpponentNameLabel(string text) {
    opponentNameLabel.text = text;
  }


  /// <summary>
  /// Health sliders hold the missing share of health, for example maxHealth 100 and Health 30 give
  /// (100 - 30) / 100 = 0.7.
  /// </summary>
  public void setHealthSliderInstant(UISlider slider, UILabel label, CreatureData cData) {
    H.print("setHEalthSliderInstant");
    slider.value = ((int)cData.maxHealth - (int)cData.Health) / (float)cData.maxHealth;
    label.text = cData.Health + " / " + cData.maxHealth;
  }

  /// <summary>
  /// With invertRatio the slider shows the missing part, for example current 3 of max 12 gives 1 -
  /// 0.25 = 0.75. A null label skips the text.
  /// </summary>
  public void setSliderInstant(UISlider slider, UILabel label, int current, int max, bool invertRatio = false) {
    if (!invertRatio) {
      slider.value = (float)current / (float)max;
    } else {
      slider.value = 1 - ((float)current / (float)max);
    }
    if (label != null) {
      label.text = current + " / " + max;
    }
  }

  /// <summary>
  /// Returns at once when nothing changed since the last animation. Otherwise the slider jumps to
  /// the final value, then label and slider are eased with SmoothStep from
  /// previousHealthValueAnimated to Health over 0.5 s, with the shown value capped at maxHealth.
  /// Afterwards the exact values are set, the bar turns black at 0 health, and the animated value
  /// is stored as the start of the next call.
  /// </summary>
  public IEnumerator setHealthSlider(UISlider slider, UILabel label, CreatureData cData) {
    if (cData.previousHealthValueAnimated == cData.Health) {
      yield break;
    }
    slider.value = ((int)cData.maxHealth - (int)cData.Health) / (float)cData.maxHealth;
    float from = cData.previousHealthValueAnimated;
    float to = cData.Health;
    float timePassed = 0;
    float time = 0.5f;

    while (timePassed <= time) {
      var value = Mathf.SmoothStep(from, to, timePassed / time);
      if (value > cData.maxHealth) {
        value = cData.maxHealth;
      }

      label.text = Mathf.RoundToInt(value) + " / " + cData.maxHealth;
      slider.value = (cData.maxHealth - value) / (float)cData.maxHealth;
      yield return null;
      timePassed += Time.deltaTime;
    }
    if (cData.Health == 0) {
      slider.transform.Find("healthbar").GetComponent<UISprite>().color = Color.black;
    }
    slider.value = ((int)cData.maxHealth - (int)cData.Health) / (float)cData.maxHealth;
    label.text = "" + cData.Health + " / " + cData.maxHealth;

    cData.previousHealthValueAnimated = cData.Health;
    yield return null;
  }

  /// <summary>
  /// Updates only the label, to stamina minus the StaminaCost of every queued act. The sliders are
  /// not touched.
  /// </summary>
  public void setStaminaLabelToQueueText(BattleController bc) {
    playerStaminaLabel.text = "" + ((int)playerData.Stamina - bc.actsQueuePlayer.Sum(x => x.act.StaminaCost)) + " / " + playerData.maxStamina;
  }

  /// <summary>
  /// Works like setHealthSlider for focus. The preview slider only follows the animation when focus
  /// went up. On a drop it is left as set by AddBattleActionToGUI.
  /// </summary>
  public IEnumerator setFocusSlider(UISlider slider, UISlider previewSlider, UILabel label, CreatureData cData) {
    if (cData.previousFocusValueAnimated == cData.Focus) {
      yield break;
    }
    var updatePreview = (int)cData.previousFocusValueAnimated < (int)cData.Focus;
    slider.value = ((int)cData.maxFocus - (int)cData.Focus) / (float)cData.maxFocus;
    if (updatePreview) {
      previewSlider.value = ((int)cData.maxFocus - (int)cData.Focus) / (float)cData.maxFocus;
    }

    float from = cData.previousFocusValueAnimated;
    float to = cData.Focus;
    float timePassed = 0;
    float time = 0.5f;

    while (timePassed <= time) {
      var value = Mathf.SmoothStep(from, to, timePassed / time);
      label.text = Mathf.RoundToInt(value) + " / " + cData.maxFocus;
      slider.value = ((int)cData.maxFocus - value) / (float)cData.maxFocus;
      if (updatePreview) {
        previewSlider.value = ((int)cData.maxFocus - value) / (float)cData.maxFocus;
      }
      yield return null;
      timePassed += Time.deltaTime;
    }
    slider.value = (cData.maxFocus - cData.Focus) / (float)cData.maxFocus;
    if (updatePreview) {
      previewSlider.value = ((int)cData.maxFocus - (int)cData.Focus) / (float)cData.maxFocus;
    }

    cData.previousFocusValueAnimated = cData.Focus;
    yield return null;
  }

  /// <summary>
  /// Stamina version of setFocusSlider. The preview slider follows only a rise in stamina, and the
  /// final values and previousStaminaValueAnimated are written after the 0.5 s ease.
  /// </summary>
  public IEnumerator setStaminaSlider(UISlider slider, UISlider previewSlider, UILabel label, CreatureData cData) {
    if (cData.previousStaminaValueAnimated == cData.Stamina) {
      yield break;
    }
    var updatePreview = (int)cData.previousStaminaValueAnimated < (int)cData.Stamina;
    slider.value = ((int)cData.maxStamina - (int)cData.Stamina) / (float)cData.maxStamina;
    if (updatePreview) {
      previewSlider.value = ((int)cData.maxStamina - (int)cData.Stamina) / (float)cData.maxStamina;
    }

    float from = cData.previousStaminaValueAnimated;
    float to = cData.Stamina;
    float timePassed = 0;
    float time = 0.5f;

    while (timePassed <= time) {
      float value = Mathf.SmoothStep(from, to, timePassed / time);
      label.text = Mathf.RoundToInt(value) + " / " + cData.maxStamina;
      slider.value = ((int)cData.maxStamina - value) / (float)cData.maxStamina;
      if (updatePreview) {
        previewSlider.value = ((int)cData.maxStamina - value) / (float)cData.maxStamina;
      }
      yield return null;
      timePassed += Time.deltaTime;
    }
    slider.value = (cData.maxStamina - cData.Stamina) / (float)cData.maxStamina;
    if (updatePreview) {
      previewSlider.value = ((int)cData.maxStamina - (int)cData.Stamina) / (float)cData.maxStamina;
    }
    cData.previousStaminaValueAnimated = cData.Stamina;
    yield return null;
  }

  public void shakeStaminaPreview() {
    StartCoroutine(shakeRoutine(shakeStaminaPreviewTween));
  }

  public void shakeFocusPreview() {
    StartCoroutine(shakeRoutine(shakeFocusPreviewTween));
    playNotEnoughFPLabelTweens();
  }

  /// <summary>
  /// Plays the ping-pong tween for 0.4 s, then disables it and puts the label back at its world
  /// position from before the shake. The position is set again two frames later, in case the tween
  /// moved the label in between.
  /// </summary>
  public IEnumerator shakeRoutine(TweenPosition tp) {
    Vector3 originalPos = tp.transform.position;
    tp.PlayForward();
    yield return new WaitForSeconds(0.4f);
    tp.transform.position = originalPos;
    tp.enabled = false;
    yield return null;
    yield return null;
    tp.transform.position = originalPos;
  }

  private void SetHealthLabel(UILabel label, EnemyData cData) {
    label.text = cData.Health + " / " + cData.maxHealth;
  }

  /// <summary>
  /// Handler attached to OnCreatureDataChange in SetupGui.
  /// </summary>
  public void StartUpdatePlayerGui(CreatureData player) {
    StartCoroutine(UpdatePlayerGui(player));
  }

  public void StartUpdateOpponentGui(CreatureData opponent) {
    StartCoroutine(UpdateOpponentGui(opponent));
  }

  /// <summary>
  /// Stamina and focus animate in parallel. The returned coroutine waits only for the health
  /// animation.
  /// </summary>
  public IEnumerator UpdatePlayerGui(CreatureData player) {
    StartCoroutine(setStaminaSlider(playerStaminaSlider, playerStaminaPreviewSlider, playerStaminaLabel, player));
    StartCoroutine(setFocusSlider(playerFocusSlider, playerFocusPreviewSlider, playerFocusLabel, player));
    yield return StartCoroutine(setHealthSlider(playerHealthSlider, playerHealthSliderLabel, player));
  }

  public IEnumerator UpdateOpponentGui(CreatureData opponent) {
    yield return StartCoroutine(setHealthSlider(opponentHealthSlider, opponentHealthSliderLabel, opponent));
  }

  /// <summary>
  /// Enables every tab button and hides every child panel, then disables the clicked button and
  /// shows only its panel. clickedButton must belong to an entry of skillsbuttons, or
  /// targettedButton is null and the next line throws.
  /// </summary>
  public void skillsButtonClicked(UIButton clickedButton) {
    activeUiButton = clickedButton;
    foreach (var bu in skillsbuttons) {
      bu.button.isEnabled = true;
      bu.childButtons.SetActive(false);
    }
    var targettedButton = skillsbuttons.Where(x => x.button == clickedButton).FirstOrDefault();
    targettedButton.button.isEnabled = false;
    targettedButton.childButtons.SetActive(true);
  }

  /// <summary>
  /// Flips the settings panel's visibility and calls Init on its MenuView on every call, whether
  /// the panel is being shown or hidden.
  /// </summary>
  public void ToogleSettinfsGUI() {
    Settings.SetActive(!Settings.activeInHierarchy);
    Settings.GetComponent<MenuView>().Init(null, null);
  }

  /// <summary>
  /// Hides the menu before handing the feedback request to stomtActivator.
  /// </summary>
  public void FeedbackClicked() {
    menu.SetActive(false);
    stomtActivator.FeedbackButtonPressed();
  }
}

/// <summary>
/// One skill tab as set up in the inspector. skillsButtonClicked disables button while its tab is
/// selected and shows childButtons only for that tab.
/// </summary>
[Serializable]
public class SkillsButton {
  public GameObject childButtons;
  public UIButton button;
  public UILabel label;
}
