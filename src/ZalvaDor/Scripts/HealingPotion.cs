/*
 * Usable item that carries the number of healing points set at construction.
 */
using UnityEngine;

public class HealingPotion : UsableItem
{
    public HealingPotion(int healingPoints) 
    {
        this.HealingPoints = healingPoints;
    }

    public int HealingPoints { get; set; }             
}
