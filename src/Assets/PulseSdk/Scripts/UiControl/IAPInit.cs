/*
 * Plain data holder with three public settings, defaulting to false, false and "Unknown".
 */
using UnityEngine;

public class IAPInit {

    public bool doDelay = false;
    public bool onlyCloseIapWhenClosing = false;
    public string openSource = "Unknown";

}
