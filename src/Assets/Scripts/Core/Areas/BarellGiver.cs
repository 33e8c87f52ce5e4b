/*
 * Holds the scene's barrels and resets their ad state when the day has changed. Checks run only
 * while this object is seen by a camera and online: once on becoming visible, and every 60 seconds
 * after a one-second delay. The last reset day is kept in ObscuredPrefs per character name.
 * ShowNextBarell reveals hidden barrels one at a time in list order.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class BarellGiver : MonoBehaviour
{

    public List<GameObject> barells = new List<GameObject>();
    bool isSeenByCamera;
    readonly string BARRELRESET = "barrelreset";

    public void Start()
    {
        InvokeRepeating("checkForResetBarrels", 1, 60);
    }

    public string getBarrelResetKey()
    {
        return BARRELRESET+ H.RemoveSpecialCharacters(Character.Instance.Name);
    }



    void checkForResetBarrels()
    {
        H.print("checkForResetBarrels! checkForResetBarrels: "+ isSeenByCamera  );
        if (!isSeenByCamera) return;
        if (H.OfflineMode) return;

        int currentDay = DateTime.Now.DayOfYear;
        int lastOpenedDay = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(getBarrelResetKey(), 0);
        // The device day only decides whether to ask the backend. For example, a stored 45 and a
        // device day of 46 trigger a request, and the reset happens only if the server time also
        // falls on a day other than 45.
        if (currentDay == lastOpenedDay)
        {
            return;
        }


        Backend.Instance.GetCurrentTime((time) =>
        {
            if (time <= 0) return;
            DateTime date = H.MillisToDateTime(time);
            date = date.ToLocalTime();
            if (date.DayOfYear != lastOpenedDay)
            {
                Ads.Instance.ResetBarells();
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(getBarrelResetKey(), date.DayOfYear);
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
            }
        });




    }


    public void ShowNextBarell()
    {
        foreach (var barell in barells)
        {
            // The first inactive barrel in list order is revealed; if every barrel is already
            // active, nothing happens.
            if (!barell.activeInHierarchy)
            {
                barell.GetComponent<BarellArea>().ShowBarell();
                return;
            }
        }
    }

    public void ResetBarrels()
    {


        foreach (var barell in barells)
        {
            barell.GetComponent<BarellArea>().ResetBarrel();
        }
    }

    public void OnBecameVisible()
    {

        isSeenByCamera = true;

        checkForResetBarrels();


    }

    void OnBecameInvisible()
    {
        isSeenByCamera = false;

    }
}
