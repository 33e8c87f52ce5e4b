/*
 * Shop area that opens the shop view with itself as the context and carries the shop's stock
 * settings. OnAwake shows a weapon icon, or a potion icon when only showIconPotions is set. The
 * two rate getters fall back to game-wide defaults.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using CodeStage.AntiCheat.ObscuredTypes;

public class ShopArea : AreaInteractable
{
    public string shopName;
    public ObscuredInt maxItems;
    public int refreshAmount;
    public int[] specialItems;
    public ShopItemsAmountAndType[] criterias;
    public int storeChangeLevelRate;
    public int storeChangeQuestRate;
    public bool showIconArmorWeaponIcon;
    public bool showIconPotions;
    public bool UseGenerallStoreDistrubution;

    public ObscuredInt generallMin;
    public ObscuredInt generallMax;

    protected override void OnAwake()
    {

        if (showIconArmorWeaponIcon)
        {
            SetUpIcon(FloatingIconType.Weapon);
        }
        else if (showIconPotions)
        {
            SetUpIcon(FloatingIconType.Potion);

        }
    }

    public override void OnInteract(System.Action OnInteractionFinished = null)
    {
        ViewManager.Instance.ActivateView(ViewType.Shop, this);
    }

    internal int GetStoreChangeQuest()
    {
        // Zero means use the game default: storeChangeQuestRate 0 returns
        // GameConstants.StoreChangeQuestRate, while 4 returns 4. GetStoreChangeLevel works the
        // same way.
        if (storeChangeQuestRate == 0)
        {
            return GameConstants.StoreChangeQuestRate;
        }

        return storeChangeQuestRate;
    }

    internal int GetStoreChangeLevel()
    {
        if (storeChangeLevelRate == 0)
        {
            return GameConstants.StoreChangeLevelRate;
        }

        return storeChangeLevelRate;
    }
}
