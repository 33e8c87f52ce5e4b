/*
 * Flags a gold increase that comes with no call to IncreaseCheck. After the game has loaded, each
 * Update compares the character's gold and the static gcheck counter with the values saved on the
 * previous frame. If gold rose while gcheck stayed the same, it sends an admin analytics event and
 * saves "IsDisallowed" in ObscuredPrefs, so the report fires at most once. Code that legitimately
 * grants gold must call IncreaseCheck between two Updates.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class CheatDetecter : MonoBehaviour {

	ObscuredInt gLastValue;
	static ObscuredInt gcheck = 0;
	ObscuredInt gcheckLastValue= 0;
	ObscuredBool isSet = false;

    /// <summary>
    /// Random.Range with int bounds returns 1 to 9, so each call always changes gcheck and marks
    /// the next gold rise as expected.
    /// </summary>
    public static void IncreaseCheck() {
        gcheck = gcheck + Random.Range(1, 10);
    }

	void Update () {
		if (!MonoSingleton<GameInitilizer>.Instance.IsGameLoaded){
			return;
        }
        // Both isSet and the persisted pref keep the event from repeating, in this session and in
        // later ones.
        if (Character.Instance.Gold > gLastValue && !isSet &&  gcheckLastValue == gcheck && !ObscuredPrefs.GetBool("IsDisallowed", false)) {
            Singleton<Analytics>.Instance.AdminEvent();
            ObscuredPrefs.SetBool("IsDisallowed", true);
            ObscuredPrefs.Save();
            isSet = true;
        }
        gcheckLastValue = gcheck;
        gLastValue = Character.Instance.Gold;
	}
}
