/*
 * Contract for item bonuses that apply their effect to a PlayerData instance.
 */
using UnityEngine;

public interface ItemBonusInterface
{
    void ApplyBonus(PlayerData playerData);
}
