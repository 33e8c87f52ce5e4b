/*
 * On Start, picks one battle background prefab, destroys any children already under
 * backgroundParent, and instantiates the chosen prefab there.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using CodeStage.AntiCheat.ObscuredTypes;

public class BattleBackgroundManager : MonoBehaviour
{

    public GameObject backgroundParent;
    public GameObject defaultBackground;
    public GameObject pvpBackground;
	public bool loadDynamically;

    // Use this for initialization
    void Start()
    {

		GameObject b = null;
		// With dynamic loading, the carry-over data's background wins. Without one, the PVP
		// background is used during an active PVP match, and the default otherwise. Without
		// dynamic loading, the default is always used.
		if (loadDynamically)
		{
			var carryOverData = MonoSingleton<GameInitilizer>.Instance.GetCarryOverData();
			if (carryOverData != null)
			{
				b = carryOverData.NextBattleBackground;
			}

			if (b == null)
			{
			    if (Singleton<PVPMatch>.Instance.pvpMatchIsActive())
			    {
			        H.print("Taking PVP background.");
			        b = pvpBackground;
			    }
			    else
			    {
			        H.print("No carry over BG found, taking default.");
				    b = defaultBackground;
			    }

			}
		}
		else
		{
			b = defaultBackground;
		}

		NGUITools.DestroyChildren(backgroundParent.transform);
		var nextBG = (GameObject)Instantiate(b, backgroundParent.transform);

    }
}
