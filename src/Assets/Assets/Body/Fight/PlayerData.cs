/*
 * Builds the player's combat stats from a Character and applies the player's side of each fight
 * exchange. SetPlayerFightData copies stats, resistances and skill chances and keeps the
 * Character, whose skill manager the damage, berserker, vampiric touch, dodge-death and regen
 * methods later query. An incoming attack goes through BlockOrDodge, which flags the AttackData,
 * and then takeDamage. takeDamage returns early on a flagged block or dodge; otherwise it applies
 * resistance, crit and stun, and PvP resilience. Each focus and stamina change first saves the old
 * value into a previous-animated field.
 */
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

[Serializable]
public class PlayerData : CreatureData
{
	public ObscuredInt CritChanceBonus, BluntDamageBonus, PiercingDamageBonus, SlashingDamageBonus, WeaponDamageBonus, SpellDamageBonus;
	public ObscuredFloat TotalGearWeight, MaxEquipmentWeight;

	public ObscuredInt StaminaRegen, FocusRegen;

	[HideInInspector]
	public ObscuredBool isBerserker = false;
	[HideInInspector]
	public ObscuredInt FocusRegenBoost, StaminaRegenBoost;
	/// <summary>
	/// Set only by SetPlayerFightData; every skill lookup below dereferences it, so that call has
	/// to come first.
	/// </summary>
	Character character;
	public EquipLoad EquipLoad;
	/// <summary>
	/// Running total of healing granted by CheckVampiricTouch, compared against the per-turn cap;
	/// this class only ever adds to it.
	/// </summary>
	public ObscuredInt AccumalatedVampiricTouchHealingTurn;
    /// <summary>
    /// Fraction of the rolled weapon damage that is added on top, so 0.25 means +25%.
    /// </summary>
    public ObscuredFloat SharpenWeaponDamageBoost;

    public Character GetCharacter()
    {
        return character;
    }

    public PlayerData SetPlayerFightData(Character character)
    {
        this.character = character;
        // SetupResistances rewrites the Amount of entries already in Resistances and adds none, so
        // InitResistance runs before it.
        InitResistance();
        ///////// player specific from here

        SetupResistances(character);
        Name = character.Name;
        maxHealth = character.MaxHealth;
        Health = character.Health;
        Resiliance = character.Resiliance;

        maxFocus = character.FocusMax;
        maxStamina = character.StaminaMax;

        StaminaRegen = character.StaminaRegen;
        FocusRegen = character.FocusRegen;

        Focus = character.StartingFocus;
        previousFocusValueAnimated = Focus;

		Stamina = character.StartingStamina;
		previousStaminaValueAnimated = Stamina;

        DodgeChance = Convert.ToInt32(character.DodgeChance);

        BluntDamageBonus = Convert.ToInt32(character.BluntDamageBonus);
        PiercingDamageBonus = Convert.ToInt32(character.PiercingDamageBonus);
        SlashingDamageBonus = Convert.ToInt32(character.SlashingDamageBonus);
        WeaponDamageBonus = Convert.ToInt32(character.WeaponDamageBonus);
        SpellDamageBonus = Convert.ToInt32(character.SpellDamageBonus);
        
		CriticalHitDamage = character.CriticalHitDamage;

        TotalGearWeight = character.CurrentEquipmentWeight;
        MaxEquipmentWeight = character.MaxEquipmentWeight;
        BlockChance = Convert.ToInt32(character.BlockChance);
		RangedBlockChance = character.BlockChanceRanged;

        // In PvP both block chances are scaled and rounded, e.g. 40 with a scalar of 0.5 becomes
        // 20.
        if (Singleton<PVPMatch>.Instance.pvpMatchIsActive())
        {
            BlockChance = Mathf.RoundToInt(BlockChance * GameSettings.get().PvPBlockScalar);
            RangedBlockChance = Mathf.RoundToInt(RangedBlockChance * GameSettings.get().PvPBlockScalar);
        }

        CounterAttackChance = character.CounterAttackChance;
        StunningStrikeChance = character.skillManager.GetSkillModifer(SkillId.StunningStrike);
        this.EquipLoad = character.EquipLoad;
        return this;
    }

	public int getHandHeldDamage(HandHeld handHeld, HandHeldAction handHeldAction)
	{
		ObscuredInt rolled = handHeldAction.GetRandomDamage(handHeld, character);
		// Sharpening adds a truncated fraction of the roll: 20 with a boost of 0.25 gives 20 + 5 =
		// 25, and the berserker bonus is then taken from that total.
		rolled = rolled + (int)(rolled * SharpenWeaponDamageBoost);
		AddDamageFromBerserkerSkill (ref rolled);
		return rolled;
	}

	public void SetupResistances(Character character)
	{
		foreach (Resistance resistance in Resistances)
		{
            // Every damage type starts from the shared ArmorPoints plus that type's own points.
            resistance.Amount = (float)(character.ArmorPoints + character.ResistancePoints(resistance.DamageType));
		}

        // Poison and bleed are scaled after the shared formula, so their scalars multiply the
        // armor part as well.
        Resistance poisonResistance = Resistances.FirstOrDefault(x => x.DamageType.Equals(DamageType.Poison));
        poisonResistance.Amount = poisonResistance.Amount * (float)GameConstants.PoisonResistanceScalar;

        Resistance BleedResistance = Resistances.FirstOrDefault(x => x.DamageType.Equals(DamageType.Bleed));
        BleedResistance.Amount = BleedResistance.Amount * (float)GameConstants.BleedResistanceScalar;
    }

	public override void CheckDodgeDeathSkill(ref ObscuredInt health)
	{
		// The roll is evaluated before the health test, so it happens on every call; health is
		// raised to exactly 1 only when both hold.
		if (H.rollForNumberDeterministic(character.skillManager.GetSkillModifer(SkillId.DodgingDeath),false) 
            && health <= 0)
		{
			health = 1; // hp is lower than 0. This is our last chance. Resurect him.
			InBattleText.Instance.CreateTextAtPlayerPosition("Dodged Death!");
		}
	}

    public override void AddDamageFromBerserkerSkill(ref ObscuredInt rolled)
    {
        if (IsBerserkerActive())
        {
            // With a modifier of 50, a roll of 30 gains 15 and becomes 45.
            ObscuredInt percentDamage = Convert.ToInt32((int)rolled * (character.skillManager.GetSkillModifer(SkillId.Berserker) / 100f));
            rolled += percentDamage;
        }
    }

    public override bool IsBerserkerActive()
    {
        float berserkerPercent = character.skillManager.GetSkillModifer(SkillId.Berserker);

        // A zero first modifier means no Berserker skill, whatever the health.
        if (berserkerPercent == 0)
            return false;

        // Integer percent of max health, e.g. 30 of 120 is 25; the bonus is on when this is at or
        // below the second modifier.
        int healthPercent = Convert.ToInt32(((int)health / (float)(int)maxHealth) * 100);
        float berserkerHealthThreshold = character.skillManager.GetSkillModiferTwo(SkillId.Berserker);

        return healthPercent <= berserkerHealthThreshold;
    }

    public override void CheckVampiricTouch(int damage)
    {
        if(damage <= 0)
        {
            return;
        }

        var vampiricTouch = character.skillManager.GetSkillModifer(SkillId.VampiricTouch);

        if(vampiricTouch > 0)
        {
            // The per-turn cap is the second modifier taken as a percent of max health, e.g. max
            // health 200 and 10 gives 20.
            var healPerTurnCappedInK = Mathf.RoundToInt((int)maxHealth * (character.skillManager.GetSkillModiferTwo(SkillId.VampiricTouch) / 100f));

            // capping healing per turn
            healPerTurnCappedInK = Mathf.Clamp(healPerTurnCappedInK, 0, GameConstants.VampiricTouchCappedHP);

            // The heal is the first modifier as a percent of damage: 25 and 40 damage gives 10.
            // With 15 already accumulated and a cap of 20, it is trimmed to 5. Once the cap is
            // reached, later calls return early.
            int healingToPlayer = Mathf.RoundToInt(vampiricTouch / 100f * damage);

            if (AccumalatedVampiricTouchHealingTurn >= healPerTurnCappedInK)
            {
                return;
            }

            if (AccumalatedVampiricTouchHealingTurn + healingToPlayer >= healPerTurnCappedInK)
            {
                healingToPlayer = healPerTurnCappedInK - AccumalatedVampiricTouchHealingTurn;
            }

            Health += healingToPlayer;

            AccumalatedVampiricTouchHealingTurn += healingToPlayer; 
        }
    }

    //player takes a attack, check: if blocked or not, check if dodged or not, before reducing health.
    public override bool BlockOrDodge(AttackData attackData)
    {
        // Block is tried before dodge, and neither is possible from behind or while stunned; a
        // successful block returns without any dodge roll.
        if (attackData.isBlockable && (int)BlockChance > 0 && !IsBeingAttackedFromBehind && !stunned)
		{
            int penalty = BlockChance - BlockChancePenatly;

            // Ranged attacks use the ranged chance and its own penalty instead of the melee pair.
            if(!attackData.isMeleeAttack)
            {
                penalty = RangedBlockChance - RangedBlockChancePenatly;
            }

            bool didBlock = H.rollForNumberDeterministic(penalty);
            if (didBlock)
            {
                attackData.didBlock = didBlock;
                if (attackData.isMeleeAttack)
                {
                    // A counterattack is rolled only for blocked melee attacks.
                    attackData.didCounter = H.rollForNumberDeterministic(CounterAttackChance);
                }
                return true;
            }
        }

        if (attackData.isDodgeable && (int)DodgeChance > 0 && !IsBeingAttackedFromBehind && !stunned)
        {
            bool didDodge = H.rollForNumberDeterministic(DodgeChance - DodgeChancePenatly);
			if (didDodge)
			{
                // A successful dodge also grants focus equal to the RefreshingDodge modifier when
                // that is above zero.
                int value = character.skillManager.GetSkillModiferRounded(SkillId.RefreshingDodge);
                if(value > 0)
                {
                    AddFocus(value);
                }

				attackData.didDodge = didDodge;
				return true;
			}
        }

        return false;
	}

    public override void takeDamage(AttackData attackData, bool bypassArmor = false)
    {
        // Relies on BlockOrDodge having flagged this same AttackData first; a blocked or dodged
        // attack changes neither health nor actualDamageTaken.
        if (attackData.didBlock || attackData.didDodge)
        {
            return;
        }

        H.print("player takeDamage called with damage: " + attackData.damage);
		previousHealthValueAnimated = Health;
        int actualDamageTaken;
		if (bypassArmor)
		{
            actualDamageTaken = attackData.damage;
		}
		else
		{
			Resistance resitanceForDamageType = Resistances.FirstOrDefault(x => x.DamageType == attackData.damageType);
			float resitanceValueForDamageType = resitanceForDamageType.GetResistance;
			H.print("Resistance for " + attackData.damageType + ": " + resitanceValueForDamageType);
            // With bypassArmor the type's resistance is skipped; otherwise the effective value is
            // Amount plus both offsets.
            actualDamageTaken = H.getDamageWithResistance(attackData.damage, Convert.ToSingle(resitanceValueForDamageType));
		}

        // Crit and stun are applied after resistance, and PvP resilience is applied after that.
        actualDamageTaken = processCritAndStunChance(attackData, actualDamageTaken);

        // Here we calculate damage taken from resilience.
        if(Singleton<PVPMatch>.Instance.pvpMatchIsActive())
        {
            // Resilience cuts damage by scalar% times resilience%: 100 damage, scalar 50 and
            // resilience 20 give 100 - 100*0.5*0.2 = 90.
            actualDamageTaken = Mathf.RoundToInt(actualDamageTaken - actualDamageTaken * ((int)GameSettings.get().resilianceDamageScalar / 100f) * ((int)Resiliance / 100f));
        }

        attackData.actualDamageTaken = actualDamageTaken;
		Health -= actualDamageTaken;
	}

	public int getFocusRegen(bool isQueueTurn = false)
	{
        if (isQueueTurn)
        {
            // Queue turns add the constant extra and the RefreshingCombo modifier on top of base
            // regen and boost.
            return (int)FocusRegen + (int)GameConstants.FocusRegenQueueExtra + character.skillManager.GetSkillModiferRounded(SkillId.RefreshingCombo) + (int)FocusRegenBoost;
        }
		return (int)FocusRegen + (int)FocusRegenBoost;
	}

	public int getStaminaRegen()
	{
		return StaminaRegen + StaminaRegenBoost;
	}

	public void AddFocus(bool isQueueTurn = false)
	{
		previousFocusValueAnimated = focus;
		Focus += getFocusRegen(isQueueTurn);
	}

	public void AddFocus(int value, bool isQueueTurn = false)
	{
		previousFocusValueAnimated = focus;
		Focus += value;
	}

	public void AddFocus(int amount)
	{
		previousFocusValueAnimated = focus;
		Focus += amount;
	}

	public void AddStamina()
	{
		previousStaminaValueAnimated = stamina;
		Stamina += getStaminaRegen();
	}

	public void ReduceFocus(int foc)
	{
		previousFocusValueAnimated = focus;
		Focus -= foc;
	}

	public void ReduceStamina(int stam)
	{
		previousStaminaValueAnimated = stamina;
		Stamina -= stam;
	}

	public static PlayerData InstantiateFromPVPCharJsonData(PVPCharJsonData pvpCharJsonData, Character character)
	{
		PlayerData playerData = new PlayerData();
		playerData.SetPlayerFightData(character);
		return playerData;
	}
}
