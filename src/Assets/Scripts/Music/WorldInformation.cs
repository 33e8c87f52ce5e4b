/*
 * A plain record for one world information entry, holding its id and item weight as ObscuredInt
 * plus a category, a name and a removable flag.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class WorldInformation {
    public const int None = 0;
    public ObscuredInt Id;
    public ObscuredInt ItemWeight;
    public WorldInformationCategory Category;
    public string Name;
    public bool IsRemovable;

    /// <summary>
    /// Only the id is required; the defaults give zero weight, category None, an empty name and not
    /// removable.
    /// </summary>
    public WorldInformation(int id, int itemWeight = 0, WorldInformationCategory category = WorldInformationCategory.None, string Name = "", bool isRemovable = false) {
        this.Id = id;
        this.ItemWeight = itemWeight;
        this.Category = category;
        this.Name = Name;
        this.IsRemovable = isRemovable;
    }
}
