/// <summary>
/// Manager responsible for managing blood stone forging functionallity.
/// </summary>
public class ForgeManager : Singleton<ForgeManager>
{
    /// <summary>
    /// Sends the selected item to the forge view for display.
    /// </summary>
    /// <param name="item">Item to be for forged.</param>
    public void SelectItemForForgeing(Item item)
    {
        ForgeView view = MonoSingleton<ViewManager>.Instance.AccessView(ViewType.ForgeView) as ForgeView;
        view.UpdateActiveItem(item, false);
    }

    /// <summary>
    /// Rolls the base chance for forging. Items are forged 1 extra bloodstone level at a time.
    /// </summary>
    /// <param name="item">Item being forged</param>
    /// <returns>True if item was forged, false otherwise</returns>
    public bool TryForgeItem(Item item)
    {
        bool forge = false;
        if (item == null)
        {
            UnityEngine.Debug.LogWarning("Item being forged is null!");
            return forge;
        }

        // The chance is rolled before the cap check, so an item at the cap uses a roll but is
        // never upgraded.
        if (H.rollForNumber(GetForgeChance(item.PrimaryType, (int)item.BloodStones)) &&
            (int)item.BloodStones < GameConstants.MaxNumberOfBloodStoneUpgrades)
        {
            // Each success adds exactly one bloodstone level and keeps the current quality.
            item.SetItemUpgrades((int)item.BloodStones + 1, item.Quality);
            forge = true;
        }

        return forge;
    }

    /// <summary>
    /// Retrieves the chance given the params.
    /// </summary>
    /// <param name="type">Primary type of item</param>
    /// <param name="currentLevel">Current BS level of the item</param>
    /// <returns>Integer percentage of the forge chance for the BS level</returns>
    public int GetForgeChance(PrimaryType type, int currentLevel)
    {
        // The chance is looked up by target level (currentLevel + 1). For example, an unforged
        // hand-held item has a 70% chance to reach level 1.
        if (type == PrimaryType.HandHeld)
        {
            // For hand-held items, target levels above 10 fall through to the final return 0.
            switch (currentLevel + 1)
            {
                case 1:
                    return 70;
                case 2:
                    return 45;
                case 3:
                    return 25;
                case 4:
                    return 15;
                case 5:
                    return 10;
                case 6:
                    return 8;
                case 7:
                    return 6;
                case 8:
                    return 4;
                case 9:
                    return 2;
                case 10:
                    return 1;
            }
        }
        else
        {
            switch (currentLevel + 1)
            {
                case 1:
                    return 75;
                case 2:
                    return 60;
                case 3:
                    return 45;
                case 4:
                    return 25;
                case 5:
                    return 15;
                case 6:
                    return 10;
                case 7:
                    return 8;
                case 8:
                    return 6;
                case 9:
                    return 4;
                case 10:
                    return 2;
                case 11:
                    return 0;
            }
        }

        // Any level outside both tables gives a 0% chance.
        return 0;
    }

    /// <summary>
    /// Retrieves the reward for melting Bloodstones given the parameters.
    /// </summary>
    /// <param name="type">Primary type of item</param>
    /// <param name="bsLevel">Blood stone level of item</param>
    /// <returns>Amount of bloodstones to receive</returns>
    public int GetBloodStonesForMelting(PrimaryType type, int bsLevel)
    {
        // The payout is looked up by the current level. A hand-held item at level 4 returns 11,
        // while any other type at level 4 returns 7.
        if (type == PrimaryType.HandHeld)
        {
            switch (bsLevel)
            {
                case 0:
                    return 0;
                case 1:
                    return 1;
                case 2:
                    return 3;
                case 3:
                    return 6;
                case 4:
                    return 11;
                case 5:
                    return 18;
                case 6:
                    return 28;
                case 7:
                    return 40;
                case 8:
                    return 60;
                case 9:
                    return 84;
                case 10:
                    return 160;
            }
        }
        else
        {
            switch (bsLevel)
            {
                case 0:
                    return 0;
                case 1:
                    return 1;
                case 2:
                    return 2;
                case 3:
                    return 4;
                case 4:
                    return 7;
                case 5:
                    return 12;
                case 6:
                    return 19;
                case 7:
                    return 29;
                case 8:
                    return 41;
                case 9:
                    return 60;
                case 10:
                    return 97;
            }
        }

        // Levels outside 0 to 10 return nothing.
        return 0;
    }
}
