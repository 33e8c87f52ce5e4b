using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

// The HUD's message box: shows the queued messages one at a time, each for showTime seconds or until pressed.
// While blocked (a reset, a travel) new messages are dropped.
public class HUDMessageQueue : MonoSingleton<HUDMessageQueue>
{
    public GameObject messageBox;
    public UILabel messageLabel;
    public UILabel goldLabel;
    public UILabel xpLabel;
    public UILabel shardsLabel;
    public float showTime = 3f;

    private readonly Queue<HudMessage> messages = new Queue<HudMessage>();
    private HudMessage shownMessage;
    private float shownFor;
    private bool blocked;

    private void Awake()
    {
        // Made without a scene (missing art): build the box, hidden.
        if (messageBox == null)
        {
            messageBox = new GameObject("MessageBox");
            messageBox.transform.parent = transform;
            messageBox.SetActive(false);
        }
        messageLabel = messageLabel ?? Label("Message");
        goldLabel = goldLabel ?? Label("Gold");
        xpLabel = xpLabel ?? Label("Xp");
        shardsLabel = shardsLabel ?? Label("Shards");
    }

    private UILabel Label(string labelName)
    {
        GameObject label = new GameObject(labelName);
        label.transform.parent = messageBox.transform;
        return label.AddComponent<UILabel>();
    }

    public void AddMessage(string message, HudMessageType messageType)
    {
        AddMessage(new HudMessage() { Message = message, MessageType = messageType });
    }

    public void AddMessage(HudMessage hudMessage)
    {
        if (!blocked)
        {
            messages.Enqueue(hudMessage);
        }
    }

    public void BlockHudMessages()
    {
        blocked = true;
        messages.Clear();
        Hide();
    }

    public void UnBlockHudMessages()
    {
        blocked = false;
    }

    // Pressing the box closes the message; the next one follows.
    public void OnPress()
    {
        Hide();
    }

    private void Update()
    {
        if (shownMessage != null)
        {
            shownFor += Time.deltaTime;
            if (shownFor >= showTime)
            {
                Hide();
            }
        }
        else if (messages.Count > 0)
        {
            Show(messages.Dequeue());
        }
    }

    private void Show(HudMessage hudMessage)
    {
        shownMessage = hudMessage;
        shownFor = 0f;
        messageLabel.text = hudMessage.Message;
        SetAmount(goldLabel, hudMessage.goldData, " Gold");
        SetAmount(xpLabel, hudMessage.xpData, " XP");
        SetAmount(shardsLabel, hudMessage.Darkshards, " Dark Shards");
        messageBox.SetActive(true);
    }

    private static void SetAmount(UILabel label, ObscuredInt amount, string unit)
    {
        label.gameObject.SetActive(amount != 0);
        label.text = (amount > 0 ? "+" : string.Empty) + amount + unit;
    }

    private void Hide()
    {
        shownMessage = null;
        messageBox.SetActive(false);
    }
}
