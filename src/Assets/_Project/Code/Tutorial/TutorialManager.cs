/*
 * Shows one-time tutorial overlays and pointer arrows. Each Do method returns early if a
 * PlayerPrefs key exists that is made of the character's name plus that tutorial's key. Otherwise
 * it instantiates a prefab under TutorialParent, keeps it in activeTutorial and writes the key, so
 * each tutorial appears once per character name on this device. Some tutorials schedule an arrow
 * through Invoke, and AddArrow places that arrow beside a HUD object and keeps it in activeArrow.
 * RemoveActiveTutorial destroys both and undoes any side effects tied to the overlay's name.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class TutorialManager : MonoSingleton<TutorialManager> {
    public GameObject TutorialParent;
    public GameObject PotionTutorialPrefab;
    public GameObject ComboTutorialPrefab;
    public GameObject BetaTutorialPrefab;
    public GameObject BattleTutorialPrefab;
    public GameObject TravelPotionTutorial;
    public GameObject PvPStoneTutorial;
    public GameObject TutorialArrow;
    public GameObject OverEncumberedPrefab;
    public GameObject LurePotionPrefab;
    public GameObject MapPrefab;

    /// <summary>
    /// Suffixes appended to Character.Instance.Name to form the PlayerPrefs key, so a character
    /// named Hero marks the potion tutorial as seen under HeroPotion.
    /// </summary>
    readonly string PotionTutorialKey = "Potion";
    readonly string ComboTutorialKey = "Combo";
    readonly string OverEncumberedTutorialKey = "OverEncumbered";
    readonly string BetaTutorialKey = "Beta";
    readonly string BattleTutorialKey = "Battle";
    readonly string TravelpotionKey = "Travelpotion";
    readonly string PvPStoneKey = "PvPStone";
    readonly string LurepotionKey = "LurePotion";
    readonly string MapKey = "MapPrefab";

    /// <summary>
    /// Only the most recently created overlay and arrow are referenced; creating another replaces
    /// the reference, so RemoveActiveTutorial destroys only the latest.
    /// </summary>
    public GameObject activeTutorial;
    public GameObject activeArrow;

    public void DoPotionTutorial () {
        if (HasTutorialPlayerPrefs(PotionTutorialKey))
            return;

        MonoSingleton<CraftingManager>.Instance.TurnOffCraftingIfItsShowing();

        // Setting transform.parent keeps the world transform, so local position and scale are
        // reset afterwards to center the overlay on TutorialParent at unit scale.
        activeTutorial = Instantiate(PotionTutorialPrefab) as GameObject;
        activeTutorial.transform.parent = TutorialParent.transform;
        activeTutorial.transform.localPosition = new Vector3(0, 0, 0);
        activeTutorial.transform.localScale = new Vector3(1, 1, 1);

        // Invoke looks the method up by name, so renaming ShowPotionTutorialArrow stops the arrow
        // without a compile error; the seen flag is written right away, before the arrow appears.
        Invoke("ShowPotionTutorialArrow", 0.5f);

        AddTutorialPlayerPref(PotionTutorialKey);
    }

    void ShowPotionTutorialArrow () {
        AddArrow(Hud.Instance.CraftToggleButton);
    }

    /// <summary>
    /// Places a new arrow at posObject's world position, offset 0.3 units left and down, or right
    /// and up when invert is set. Inverting mirrors the scale to -1 on x and y and also mirrors the
    /// TweenScale range, so the pulsing animation keeps the flip. putInBack sets the UISprite depth
    /// to -100025 so the arrow draws beneath other widgets. The arrow prefab needs TweenScale and
    /// UISprite for those branches, and the new arrow replaces activeArrow.
    /// </summary>
    void AddArrow (GameObject posObject, bool invert = false, bool putInBack = false) {
        activeArrow = Instantiate(TutorialArrow) as GameObject;
        activeArrow.transform.parent = TutorialParent.transform;
        activeArrow.transform.position = posObject.transform.position;
        if (!invert) {
            activeArrow.transform.position += Vector3.left * 0.3f;
            activeArrow.transform.position += Vector3.down * 0.3f;
            activeArrow.transform.localScale = new Vector3(1, 1, 1);
        }
        else {
            activeArrow.transform.position += Vector3.right * 0.3f;
            activeArrow.transform.position += Vector3.up * 0.3f;
            activeArrow.transform.localScale = new Vector3(-1, -1, 1);
            activeArrow.GetComponent<TweenScale>().from = new Vector3(-1, -1, -1);
            activeArrow.GetComponent<TweenScale>().to = new Vector3(-0.86f, -0.86f, 1);
        }

        if (putInBack) {
            activeArrow.GetComponent<UISprite>().depth = -100025;
        }
    }

    public void DoPvPStoneTutorial () {
        if (HasTutorialPlayerPrefs(PvPStoneKey))
            return;

        activeTutorial = Instantiate(PvPStoneTutorial) as GameObject;
        activeTutorial.transform.parent = TutorialParent.transform;
        activeTutorial.transform.localPosition = new Vector3(0, 0, 0);
        activeTutorial.transform.localScale = new Vector3(1, 1, 1);

        Invoke("ShowPvPTutorialArrow", 0.5f);


        AddTutorialPlayerPref(PvPStoneKey);
    }

    void ShowPvPTutorialArrow () {
        AddArrow(Hud.Instance.pvpButton);
    }

    public void DoBetaTutorial () {
        if (HasTutorialPlayerPrefs(BetaTutorialKey))
            return;

        activeTutorial = Instantiate(BetaTutorialPrefab) as GameObject;
        activeTutorial.transform.parent = TutorialParent.transform;
        activeTutorial.transform.localPosition = new Vector3(0, 0, 0);
        activeTutorial.transform.localScale = new Vector3(1, 1, 1);

        AddTutorialPlayerPref(BetaTutorialKey);
    }

    public void DoBattleTutorial () {
        if (HasTutorialPlayerPrefs(BattleTutorialKey))
            return;

        // Reached only on the first showing, because the key check returns earlier on later calls.
        Analytics.Instance.StartFunnelEvent(StartFunnelStep.ShowBattleIntro);

        activeTutorial = Instantiate(BattleTutorialPrefab) as GameObject;
        activeTutorial.transform.parent = TutorialParent.transform;
        activeTutorial.transform.localPosition = new Vector3(0, 0, 0);
        activeTutorial.transform.localScale = new Vector3(1, 1, 1);

        AddTutorialPlayerPref(BattleTutorialKey);
    }

    public void DoComboTutorial () {
        if (HasTutorialPlayerPrefs(ComboTutorialKey))
            return;

        // The overlay and its seen flag are both created in ShowCombo one second later, so the key
        // check here sees no flag until then.
        Invoke("ShowCombo", 1f);
    }

    public void DoOverEncumberedTutorial () {
        if (HasTutorialPlayerPrefs(OverEncumberedTutorialKey))
            return;

        activeTutorial = Instantiate(OverEncumberedPrefab) as GameObject;
        activeTutorial.transform.parent = TutorialParent.transform;
        activeTutorial.transform.localPosition = new Vector3(0, 0, 0);
        activeTutorial.transform.localScale = new Vector3(1, 1, 1);

        AddTutorialPlayerPref(OverEncumberedTutorialKey);

    }

    public void DoTravelPotionTutorial () {

        if (HasTutorialPlayerPrefs(TravelpotionKey))
            return;

        activeTutorial = Instantiate(TravelPotionTutorial) as GameObject;
        activeTutorial.transform.parent = TutorialParent.transform;
        activeTutorial.transform.localPosition = new Vector3(0, 0, 0);
        activeTutorial.transform.localScale = new Vector3(1, 1, 1);

        AddTutorialPlayerPref(TravelpotionKey);
    }

    public void DoLurePotionTutorial () {

        if (HasTutorialPlayerPrefs(LurepotionKey))
            return;

        activeTutorial = Instantiate(LurePotionPrefab) as GameObject;
        activeTutorial.transform.parent = TutorialParent.transform;
        activeTutorial.transform.localPosition = new Vector3(0, 0, 0);
        activeTutorial.transform.localScale = new Vector3(1, 1, 1);

        AddTutorialPlayerPref(LurepotionKey);
    }

    public void DoMapTutorial () {

        if (HasTutorialPlayerPrefs(MapKey))
            return;

        // The joystick stays hidden until RemoveActiveTutorial recognizes the map overlay by name
        // and shows it again.
        CharacterMovement.Instance.leftJoystick.hideJoystick();
        CharacterMovement.Instance.StopMovement();

        activeTutorial = Instantiate(MapPrefab) as GameObject;
        activeTutorial.transform.parent = TutorialParent.transform;
        activeTutorial.transform.localPosition = new Vector3(0, 0, 0);
        activeTutorial.transform.localScale = new Vector3(1, 1, 1);

        AddTutorialPlayerPref(MapKey);
        Invoke("ShowMapTutorialArrow", 0.5f);
    }

    void ShowMapTutorialArrow () {
        AddArrow(Hud.Instance.MiniMapTutorialObject);
    }

    void ShowCombo () {
        activeTutorial = Instantiate(ComboTutorialPrefab) as GameObject;
        activeTutorial.transform.parent = TutorialParent.transform;
        activeTutorial.transform.localPosition = new Vector3(0, 0, 0);
        activeTutorial.transform.localScale = new Vector3(1, 1, 1);

        AddTutorialPlayerPref(ComboTutorialKey);
    }

    /// <summary>
    /// Schedules the joystick arrow only when no arrow currently exists; the int seconds becomes
    /// the Invoke delay.
    /// </summary>
    public void DisplayJoystickArrow (int seconds) {
        if (activeArrow == null)
            Invoke("ShowJoystickTutorial", seconds);
    }

    void ShowJoystickTutorial () {
        // Checked when the delay ends, so a player who moves during the wait never gets the arrow.
        if (CharacterMovement.Instance.HaveMoved) return;

        AddArrow(Hud.Instance.joystick, true, true);
    }

    void AddTutorialPlayerPref (string key) {
        PlayerPrefs.SetInt(Character.Instance.Name + key, 1);
    }

    bool HasTutorialPlayerPrefs (string key) {
        return PlayerPrefs.HasKey(Character.Instance.Name + key);
    }

    public void RemoveActiveTutorial () {
        // Instantiated objects are named after their prefab with a (Clone) suffix, so Contains
        // matches the prefab name; these checks depend on the potion and map prefab names holding
        // these substrings.
        if (activeTutorial != null && activeTutorial.name.Contains("PotionTutorial")) {
            Analytics.Instance.StartFunnelEvent(StartFunnelStep.ExitPotionTutorial);
        }

        if (activeTutorial != null && activeTutorial.name.Contains("MapTutorial")) {
            CharacterMovement.Instance.leftJoystick.showJoystick();
        }

        // Destroy takes effect at the end of the frame; the field is not cleared, but Unity's
        // overloaded null comparison treats the destroyed object as null afterwards.
        if (activeTutorial != null)
            Destroy(activeTutorial);

        RemoveArrow();
    }


    public void RemoveArrow () {
        if (activeArrow != null)
            Destroy(activeArrow);
    }
}
