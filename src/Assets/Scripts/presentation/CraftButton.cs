/*
 * Unity component that tags a craft button with its obscured id.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class CraftButton : MonoBehaviour
{
	public ObscuredInt craftButtonId;
}
