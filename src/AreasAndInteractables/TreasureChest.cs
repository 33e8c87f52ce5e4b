/*
 * Handles a chest the player can open once. The only record that it was opened is its world
 * information held by the Character, and ShowInteractionButton, OpenChest and SetSprite all read
 * that record. Opening adds that world information, grants gold or dark shards according to
 * ChestType, reports the reward to analytics, queues a HUD message and plays a sound. It then
 * swaps the sprite to the open chest and saves.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class TreasureChest : AreaInteractable
{
    /// <summary>
    /// Must refer to a world information of category TreasureChest or DarkShardChest, otherwise
    /// OpenChest grants nothing.
    /// </summary>
    public ObscuredInt WorldInformationId;
    public ChestType ChestType;

    // Use this for initialization
    public void Start()
    {
        SetSprite();
    }

    public override string GetOverlayName()
    {
        return "Treasure chest";
    }

    public override bool ShowInteractionButton()
    {
        return !Singleton<Character>.Instance.HasWorldInformation(WorldInformationId);
    }

    /// <summary>
    /// Create a World Information for opening the chest and give the player gold
    /// </summary>
    public override void OnInteract(System.Action OnInteractionFinished = null)
    {
        // The callback runs even when OpenChest returned early because the chest was already open
        // or the id was invalid.
        OpenChest();
        OnInteractionFinished?.Invoke();
    }

    public void OpenChest()
    {
        // An already-opened chest returns early, which prevents a second reward.
        if (Singleton<Character>.Instance.HasWorldInformation(WorldInformationId))
        {
            return;
        }

        var worldInfo = Singleton<WorldInformationManager>.Instance.GetWorldInformation(WorldInformationId);

        if(worldInfo == null || (worldInfo.Category != WorldInformationCategory.TreasureChest && worldInfo.Category != WorldInformationCategory.DarkShardChest))
        {
            return;
        }

        HudMessage hudMessage = new HudMessage();

        // The opened state is recorded before the reward is granted.
        Singleton<Character>.Instance.AddWorldInformation(worldInfo);

        if(worldInfo.Category != WorldInformationCategory.DarkShardChest)
        {
            var gold = GameConstants.GetGoldFromChestType(ChestType);
            hudMessage.goldData = gold;
            Singleton<Character>.Instance.AddGold(gold);
            Analytics.Instance.trackGold(gold, Analytics.TYPE_CHEST, WorldInformationId);
        }
        else
        {
            // Dark shards are reported through trackGold with the same chest type tag as gold.
            hudMessage.Darkshards = GameConstants.GetDarkShardsFromChestType(ChestType);
            Singleton<Character>.Instance.AddDarkShards(hudMessage.Darkshards);
            Analytics.Instance.trackGold(hudMessage.Darkshards, Analytics.TYPE_CHEST, WorldInformationId);
        }

        DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("coin-sell");

        hudMessage.Message = "Chest opened";
        hudMessage.MessageType = HudMessageType.Chest;
        MonoSingleton<HUDMessageQueue>.Instance.AddMessage(hudMessage);

        SetSprite();

        // Saves after every state change, so the opened state and the reward persist together.
        PersistenceManager.SaveData();
    }

    public void SetSprite()
    {
        if (Singleton<Character>.Instance.HasWorldInformation(WorldInformationId))
        {
            Texture2D texture = Resources.Load("chest open") as Texture2D;
            // A new sprite is built from the texture on each call, with a centred pivot and 100
            // pixels per unit.
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100);
            GetComponent<SpriteRenderer>().sprite = sprite;
            // The sparkle effect is only stopped here for an opened chest; the closed branch never
            // restarts it.
            var sparkleEffect = this.GetComponentInChildren<ParticleSystem>();
            if(sparkleEffect != null)
            {
                sparkleEffect.Stop();
            }
            
        }
        else
        {
            Texture2D texture = Resources.Load("chest closed") as Texture2D;
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100);
            GetComponent<SpriteRenderer>().sprite = sprite;
        }
    }
}
