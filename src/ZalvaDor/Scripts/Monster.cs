/*
 * Holds a monster's name, id, damage range, health, armor and resistances per damage type. The
 * stat fields use ObscuredInt from the CodeStage anti-cheat library, which keeps the values
 * obscured in memory. Only name and id are set by the constructor; each stat field starts at its
 * default and has to be assigned by the caller.
 */
using UnityEngine;

public class Monster 
{
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt minDamage;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt maxDamage;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt maxHealth;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt armor;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt BluntResistance;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt PiercingResistance;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt SlashingResistance;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt MagicResistance;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt DarkResistance;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt FireResistance;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt LightningResistance;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt SpecialResistance;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt PoisonResistance;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt BleedResistance;



    public Monster(int id, string name)
    {
        this.Name = name;
        this.Id = id;
    }
    public string Name { get; set; }

    public int Id { get; set; }
}
