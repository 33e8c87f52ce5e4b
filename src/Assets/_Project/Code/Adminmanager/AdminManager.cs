/*
 * Exposes public gold, level and item-name fields, settable in the Unity inspector.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdminManager : MonoBehaviour {
    public int Gold;
    public int Level;
    public List<string> ItemNames = new List<string>();
	// Use this for initialization
	public void Awake () {

	}

    public void WinFight () {

    }
}
