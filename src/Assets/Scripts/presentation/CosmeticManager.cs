/*
 * Keeps the full cosmetic catalog built by CosmeticFactory and answers queries on it by category,
 * by id, by a list of ids and by color variant, where items that share a FilePath are variants of
 * one model. InitCosmetics must run first, because until then the catalog is empty. It also turns
 * the equipped helmet's bonus into a multiplier.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class CosmeticManager : Singleton<CosmeticManager>
{
    List<CosmeticItem> items = new List<CosmeticItem>();
    
    public void InitCosmetics() {
        items = CosmeticFactory.CreateCosmetics();
    }

    public List<CosmeticItem> GetItemsOfCategory(CosmeticType type) {
        return items.Where(x => x.Type == type).ToList();
    }

    public List<CosmeticItem> GetItemsOfColorCategory(CosmeticType type) {
        var groupds = GetItemsOfCategory(type).GroupBy(x => x.FilePath);
        var cosmeticsList = new List<CosmeticItem>();

        foreach (var group in groupds) {
            var tmpCosList = group.ToList();
            // For each model, shows the first variant the character does not own yet, and falls
            // back to the first variant when all of them are owned.
            var cosmetic = tmpCosList.FirstOrDefault(x => !Singleton<Character>.Instance.HasCosmetic(x.Id));
            if (cosmetic != null) {
                cosmeticsList.Add(cosmetic);
            } else {
                cosmeticsList.Add(group.First());
            }
        }

        return cosmeticsList;
    }

    public List<CosmeticItem> GetAllColorItemsOfCategory(CosmeticItem item) {
        return items.Where(x => x.FilePath == item.FilePath && x.Type == item.Type).ToList();
    }

    internal CosmeticItem GetCosmetic(ObscuredInt id)
    {
        return items.Where(x => x.Id == id).FirstOrDefault();
    }

    public List<CosmeticItem> GetCosmetics(List<ObscuredInt> cosmeticIds) {
        return items.Where(x => cosmeticIds.Contains(x.Id)).ToList();
    }

    internal float GetCosmeticBoost() {
        var helmet = Singleton<Character>.Instance.characterEquipment.GetEquipedCosmeticItem(CosmeticType.Helmet);
        if (helmet == null) {
            return 1f;
        }
        // Bonus1 is read as a percent: a helmet with 25 gives 1.25, and no helmet gives 1.
        return 1f + ((int) helmet.Bonus1) / 100f;
    }
}
