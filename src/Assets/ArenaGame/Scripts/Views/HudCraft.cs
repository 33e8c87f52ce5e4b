//One craft slot on the HUD: the item being crafted, its icon and the time left
public class HudCraft
{
    public UILabel craftTime;
    public UITexture craftsprite;
    public long finishTime;
    public int itemId;
    public bool DisplayInfo;

    public string GetInfoText()
    {
        Item item = Singleton<ItemRepository>.Instance.GetItem(itemId);
        return item == null ? string.Empty : item.Name;
    }

    public void Reset()
    {
        finishTime = 0L;
        itemId = 0;
        DisplayInfo = false;
        craftTime.text = string.Empty;
        craftsprite.gameObject.SetActive(false);
    }
}
