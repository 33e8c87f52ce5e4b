/*
 * Timed gold chest. Opening it pays goldReward, records the opening time in ObscuredPrefs under
 * "chest" plus chestID, and shows the open sprite until resetEachXHours have passed.
 * hoursUntilCanOpenAgain derives the remaining time from that record, and both hasOpenedThisPeriod
 * and the sprite depend on it. Interacting opens the chest view only for an allowed, online
 * character.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DarkTonic.MasterAudio;
using System;
using UnityEngine;

public class ChestArea : AreaInteractable
{
    public ObscuredInt chestID = 0;
    public ObscuredInt resetEachXHours = 0;
    public string areaName;
    public ObscuredInt rankLevelRequired;
    public ObscuredInt goldReward;

    public void Start()
    {
        SetSprite();
    }

    public bool hasOpenedThisPeriod()
    {
        return hoursUntilCanOpenAgain() > 0;
    }

    public void SetSprite()
    {
        if (hasOpenedThisPeriod())
        {
            Texture2D spriteTexture = Resources.Load("chest open") as Texture2D;
            // Builds a sprite over the whole loaded texture with its pivot at the centre at 100
            // pixels per unit; the open and closed branches differ only in the resource name.
            Sprite sprite = Sprite.Create(spriteTexture, new Rect(0, 0, spriteTexture.width, spriteTexture.height), new Vector2(0.5f, 0.5f), 100f);

            this.GetComponent<SpriteRenderer>().sprite = sprite;
        }
        else
        {
            Texture2D spriteTexture = Resources.Load("chest closed") as Texture2D;
            Sprite sprite = Sprite.Create(spriteTexture, new Rect(0, 0, spriteTexture.width, spriteTexture.height), new Vector2(0.5f, 0.5f), 100f);

            this.GetComponent<SpriteRenderer>().sprite = sprite;
        }
    }


    public void openChest()
    {
        Character.Instance.AddGold(goldReward);
        MasterAudio.PlaySoundAndForget("coin-sell", 1);
        Analytics.Instance.trackGold(goldReward, Analytics.TYPE_PVPCHEST, chestID);
        HUDMessageQueue.Instance.AddMessage(new HudMessage() {
            MessageType = HudMessageType.Chest,
            goldData = goldReward,
            Message = "Chest reward!",
        });

        // hoursUntilCanOpenAgain reads this timestamp, so it must be written before SetSprite
        // refreshes the image.
        ObscuredPrefs.SetLong("chest" + chestID, H.GetCurrentMillis());
        ObscuredPrefs.Save();
        PersistenceManager.SaveData();
        SetSprite();
    }

    public int hoursUntilCanOpenAgain()
    {
        var hoursAgoTimeInMillis = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetLong("chest" + chestID, 0);

        // chest never opened before
        if (hoursAgoTimeInMillis == 0)
        {
            return 0;
        }

        var hoursAgoDate = H.MillisToDateTime(hoursAgoTimeInMillis);
        var diff = DateTime.UtcNow.Subtract(hoursAgoDate);
        // Hours are truncated. With resetEachXHours 24, an opening 23.7 hours ago gives 24 - 23 =
        // 1, so the chest still counts as opened. An opening 24.2 hours ago gives 0, so it can be
        // opened again.
        return resetEachXHours - (int)diff.TotalHours;
    }

    public override void OnInteract(System.Action OnInteractionFinished = null)
    {
        // Both refusals re-enable the HUD buttons before returning.
        if (Character.Instance.IsDisallowed())
        {
            BasicUI.Instance.showMessage("Connection Error", "Unable to connect.");
            Hud.Instance.ToogleButtons(true);
            return;
        }

        if (H.OfflineMode)
        {
            BasicUI.Instance.showMessage("Offline Mode", "You cannot access online functions in Offline Mode. Please restart the game with an internet connection to enable Online Mode.");
            Hud.Instance.ToogleButtons(true);
            return;
        }

        ViewManager.Instance.ActivateView(ViewType.Chest, this);
    }

    public override string GetOverlayName()
    {
        return areaName;
    }
}
