/*
 * Drives a left/right picker for one cosmetic category. Init caches the child widgets, puts an
 * empty placeholder entry in front that means nothing is selected, and starts on the character's
 * equipped item. Each arrow press moves the shared index with wrap-around. Toogle then equips that
 * entry, refreshes the character's appearance and calls SetItem to redraw. SetItem shows either
 * the none label or the item's name and icon, and passes Wings and Helmet choices to the vampire
 * view. Init must run before any press, because the widget fields are set only there.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

public class CosmeticToogle : MonoBehaviour {

    private UILabel nameLabel;
    private UILabel noneLabel;
    private UIButton leftArrow;
    private UIButton rightarrow;
    private UITexture texture;

    /// <summary>
    /// After Init, index 0 holds the placeholder and the real items follow in the order they were
    /// given.
    /// </summary>
    public List<CosmeticItem> cosmetics = new List<CosmeticItem>();
    private CosmeticItem currentItem;
    /// <summary>
    /// Position of the shown entry in cosmetics; 0 means the placeholder, so nothing is equipped.
    /// </summary>
    private int currentItemIndex;
    private CosmeticType category;

    public void Init(List<CosmeticItem> list, CosmeticType cosmetic)
    {
        category = cosmetic;
        leftArrow = transform.Find("LeftButton").GetComponent<UIButton>();
        rightarrow = transform.Find("RightButton").GetComponent<UIButton>();
        nameLabel = transform.Find("Name").GetComponent<UILabel>();
        texture = transform.Find("Sprite").GetComponent<UITexture>();
        noneLabel = transform.Find("NoneLabel").GetComponent<UILabel>();
        noneLabel.gameObject.SetActive(false);
        int equipped = Singleton<Character>.Instance.characterEquipment.GetEquipedCosmeticItemId(cosmetic);
        // The list is kept by reference, so the placeholder with id 0 is also inserted into the
        // caller's own list.
        cosmetics = list;
        cosmetics.Insert(0, new CosmeticItem(0, string.Empty, 0, cosmetic, string.Empty, 0f, 0f, null, Vector3.zero, Vector3.zero, false, 0, 0, 0, 0, 0));
        // This is checked after the insert, so a count of 1 means the category has no real items
        // and both arrows are dimmed and disabled.
        if (list.Count == 1) {
            leftArrow.GetComponent<UISprite>().alpha = 0.2f;
            rightarrow.GetComponent<UISprite>().alpha = 0.2f;
            leftArrow.isEnabled = false;
            rightarrow.isEnabled = false;
        } else {
            leftArrow.isEnabled = true;
            rightarrow.isEnabled = true;
        }
        // An equipped id of 0 keeps the current index, which starts at 0 and so shows the
        // placeholder.
        if (equipped == 0) {
            currentItem = cosmetics[currentItemIndex];
        } else {
            var item = cosmetics.FirstOrDefault(x => x.Id == equipped);
            if (item != null) {
                currentItem = item;
                currentItemIndex = cosmetics.IndexOf(item);
            } else {
                Debug.LogWarning("Did not find equipped item. Should not happen.");
            }
        }
        SetItem();
    }

    private void SetItem() {
        var vView = MonoSingleton<ViewManager>.Instance.AccessView(ViewType.Vampire) as VampireView;
        if (currentItemIndex == 0) {
            nameLabel.text = string.Empty;
            texture.gameObject.SetActive(false);
            noneLabel.gameObject.SetActive(true);
            noneLabel.text = GetStatusNotSelected();
            // Passing null clears the wing or helmet effect in the vampire view.
            if (category == CosmeticType.Wings) vView.UpdateCosmeticsData(null);
            if (category == CosmeticType.Helmet) vView.UpdateMightBonus(null);
        }
        else {
            noneLabel.gameObject.SetActive(false);
            nameLabel.text = currentItem.Name;
            texture.gameObject.SetActive(true);
            var manTex = currentItem.GetIconTexture();
            // Without an icon the method stops here, which leaves the old texture in place and
            // skips the view update.
            if (manTex == null) return;
            texture.mainTexture = manTex;
            // Icons are scaled to 80 pixels wide and keep their aspect ratio; for example, a
            // 160x200 icon gives a ratio of 0.5 and a height of 100.
            texture.width = 80;
            var ratio = 80f / manTex.width;
            texture.height = (int)(ratio * manTex.height);
            // A non-white item color tints the icon, while null or white resets the tint so the
            // previous item's color does not carry over.
            if (currentItem.ItemColor != null && currentItem.ItemColor != Color.white)
                texture.color = currentItem.ItemColor.Value;
            else
                texture.color = Color.white;
            if (category == CosmeticType.Wings) vView.UpdateCosmeticsData(currentItem);
            if (category == CosmeticType.Helmet) vView.UpdateMightBonus(currentItem);
        }
    }

    private string GetStatusNotSelected()
    {
        // If only the placeholder is present, the player owns nothing in this category.
        if (cosmetics.Count == 1)
        {
            return "-No " + GetCategoryDisplayName() + " Owned-";
        }
        return "-No " + GetCategoryDisplayName() + " Selected-";
    }

    private string GetCategoryDisplayName()
    {
        switch (category)
        {
            case CosmeticType.Helmet:
                return "Helmets";
            case CosmeticType.Wings:
                return "Wings";
            case CosmeticType.HairStyle:
                return "Hairs";
            case CosmeticType.Beard:
                return "Beards";
            case CosmeticType.FaceTattoos:
                return "Tattoos";
            default:
                return string.Empty;
        }
    }

    public void PressLeft() {
        currentItemIndex -= 1;
        // Wraps from the placeholder to the last item; with 4 entries, index 0 goes to 3.
        if (currentItemIndex < 0) {
            currentItemIndex = cosmetics.Count - 1;
        }
        Toogle();
    }

    public void PressRight() {
        currentItemIndex += 1;
        // Stepping past the last item wraps back to the placeholder at index 0.
        if (currentItemIndex >= cosmetics.Count) {
            currentItemIndex = 0;
        }
        Toogle();
    }

    private void Toogle() {
        currentItem = cosmetics[currentItemIndex];
        // Every step equips the shown entry, so browsing changes what is worn; at index 0 the
        // placeholder with id 0 is equipped.
        Singleton<Character>.Instance.characterEquipment.EquipCosmetic(currentItem);
        MonoSingleton<ViewManager>.Instance.vampireView.characterAppearanceController.changeCosmeticGear(currentItem);
        MonoSingleton<ViewManager>.Instance.vampireView.ToogleDisplayHelmetVisablity();
        SetItem();
    }   
}
