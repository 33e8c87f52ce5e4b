using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

// The title screen's cloud button: shows whether the saves are synced with the server.
public class CloudConnectButton : MonoBehaviour
{
    public UILabel label;
    public GameObject connectedIcon;

    void Start()
    {
        updateButton();
    }

    public void updateButton()
    {
        bool connected = ObscuredPrefs.GetBool("cloudConnected", false);
        label.text = connected ? "Cloud Connected" : "Cloud Connect";
        connectedIcon.SetActive(connected);
    }
}
