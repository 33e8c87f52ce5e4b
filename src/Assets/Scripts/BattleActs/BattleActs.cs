/*
 * Turns battle menu entries into turn actions. Each BattleAct subclass is a scene object whose
 * setup call shows or hides it based on the character's ability and equipment. Its PerformAct
 * coroutine then plays animations, charges focus and stamina, and resolves the hit. Most attacks
 * fill an AttackData and pass it to processAttackData, which times the block/dodge check and the
 * damage against the attack animation. Spells instead register over-time effects through the
 * attacker's effect managers. setup must run before PerformAct, because it stores the character
 * and ability that the acts read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;




/// <summary>
/// Base act. Subclasses override GetAbilityId to tie themselves to an ability, and PerformAct to
/// define the animation and damage sequence. Hand-held (weapon) acts derive through HandHeldAct
/// instead.
/// </summary>
public class BattleAct : MonoBehaviour {
	/// <summary>
	/// Assigned only in setup. Acts read CriticalChance, ConjureDamageType, equipment and ability
	/// base values from it, so calling PerformAct before setup dereferences null.
	/// </summary>
	protected Character character;
	public HeldInHand inHand;
	public HandHeld handHeld;
	public HandHeldAction handHeldAction;
    
	/// <summary>
	/// Both cost fields stay public for other code but are hidden from the Inspector. FocusCost is
	/// copied from the ability in setup and zeroed by the parameterless HandHeldAct constructor.
	/// StaminaCost is not assigned anywhere in these classes, so it keeps whatever value it was
	/// given.
	/// </summary>
	[HideInInspector]
	public int StaminaCost;
	[HideInInspector]
	public int FocusCost;
	public Ability ability;
	/// <summary>
	/// Set to true only by the parameterless HandHeldAct constructor. setup uses it to keep an act
	/// visible when it has no ability id.
	/// </summary>
	protected bool IsHandHeldAction = false;
	/// <summary>
	/// When true, ReduceFocus and ReduceStamina charge nothing and send no analytics.
	/// SetFocusAndRage does not look at this flag.
	/// </summary>
	public bool isFreeStrike = false;
	/// <summary>
	/// Lets Bite bypass the ability's requirement check while a PVP match is active. The ability
	/// still has to exist in the character's ability manager.
	/// </summary>
	bool isBiteAndPVP(){
		return this.GetAbilityId ().Equals(AbilityId.Bite) && Singleton<PVPMatch>.Instance.pvpMatchIsActive();
	}
	public void SetLabelData ()
	{
		// Acts without an ability, such as weapon acts, keep whatever label text the prefab
		// already shows.
		if(ability == null){
			return;
		}
		// Relies on child order: child 0 holds the name label in upper case and child 1 holds the
		// focus cost. The cost is cast to int, so a cost of 2.0 shows as "2".
		transform.GetChild(0).GetComponent<UILabel> ().text = ability.Name.ToUpperInvariant();
		transform.GetChild (1).GetComponent<UILabel> ().text = ((int)ability.FocusCost).ToString ();
	}
	/// <summary>
	/// Decides visibility from three cases. An ability id whose ability exists and whose
	/// requirement is met (or Bite in PVP) turns the act on and loads its focus cost and labels. An
	/// ability id that fails either check turns it off. No ability id turns it off unless the act
	/// is hand-held, in which case the object's active state is left unchanged.
	/// </summary>
	public virtual void setup(PlayerController playerController, Character character){
		this.character = character;
		if (this.GetAbilityId () != AbilityId.None) {
			this.ability = character.abilityManager.GetAbility (this.GetAbilityId ());
			if (this.ability != null && (isBiteAndPVP() || this.ability.IsRequirmentFullfilled (character))) {
				this.gameObject.SetActive (true);
				// Only reached when the act is shown, so hidden acts keep their previous
				// FocusCost.
				FocusCost = ability.FocusCost;
				SetLabelData ();
			} else {
				this.gameObject.SetActive (false);
			}
		}else if(!IsHandHeldAction){
			this.gameObject.SetActive (false);
		}
		
	}
	public virtual AbilityId GetAbilityId(){
		return AbilityId.None; 
	}
	/// <summary>
	/// Default sequence used by subclasses that do not override it: run to the enemy, attack, run
	/// back. Each step waits for the previous coroutine to finish. No costs are charged and no
	/// damage is dealt here.
	/// </summary>
	public virtual IEnumerator PerformAct(PlayerController attacker, CreatureController defender)
	{
		yield return attacker.StartCoroutine(attacker.characterAnimationController.runToEnemyRoutine());
		yield return attacker.StartCoroutine(attacker.characterAnimationController.attack());
		yield return attacker.StartCoroutine(attacker.characterAnimationController.runToStartPosRoutine());
	}


	/// <summary>
	/// Subtracts FocusCost and StaminaCost straight from the fields, even on a free strike. It does
	/// not go through ReduceFocus or ReduceStamina and records no analytics.
	/// </summary>
	protected void SetFocusAndRage(PlayerController characterController){
        PlayerData pd = characterController.playerData;
        pd.Focus -= FocusCost;
        PlayerData pd2 = characterController.playerData;
        pd2.Stamina -= StaminaCost;
    }
	/// <summary>
	/// Charges the focus cost through PlayerData. It also reports the spend, but only when the cost
	/// is positive and the PVP match result is still NONE. Weapon acts have no ability id and are
	/// all reported as "WeaponAction"; ability acts report the enum name. For example, a Conjure
	/// costing 3 is tracked as ("Conjure", 3).
	/// </summary>
	protected void ReduceFocus(PlayerData playerData){
        if (!isFreeStrike)
        {
            playerData.ReduceFocus(FocusCost);
            if(FocusCost > 0 && Singleton<PVPMatch>.Instance.matchResult.Equals(PVPMatchStatus.NONE))
            {
                if (this.GetAbilityId() == AbilityId.None)
                {
                    Singleton<Analytics>.Instance.TrackBattleAction("WeaponAction", FocusCost);

                }else
                {
                    Singleton<Analytics>.Instance.TrackBattleAction(this.GetAbilityId().ToString(), FocusCost);
                    
                }
                    
            }
            
        }
            
    }

	/// <summary>
	/// Skipped on a free strike, mirroring ReduceFocus but without analytics.
	/// </summary>
	protected void ReduceStamina(PlayerData playerData){
        if (!isFreeStrike)
            playerData.ReduceStamina(StaminaCost);
        
	}

	protected void PostActEvent(){
	}

	/// <summary>
	/// Prefers the hand-held action's name. When handHeldAction is null, the ability must be set,
	/// or reading its Name throws.
	/// </summary>
	public string getActName(){
		if(handHeldAction == null){
			return ability.Name;
		}
		return handHeldAction.ActionName;
	}

	// This Function can be overwritten to build in a different logic
	protected virtual IEnumerator processAttackData(PlayerController attacker, CreatureController defender, AttackData ad, float tImpact, float tBlockOrDodge){
		// Splits tImpact into two waits around the block/dodge decision. With tImpact 0.5 and
		// tBlockOrDodge 0.5, the check happens 0.25 s into the swing and damage lands 0.25 s
		// later.
		yield return new WaitForSeconds (tImpact * tBlockOrDodge);
		// Saves the current animation before resolving, so timeLeftOnSavedAnimation can later
		// report how much of this attack animation is left.
		attacker.setCurrentAnimationNameHash ();
		// The branch below reads didBlock and didDodge from this same AttackData after the call
		// and the defender's reaction coroutine.
		defender.getCreatureData ().BlockOrDodge (ad);
		yield return defender.StartCoroutine (defender.processDodgeOrBlockOnCreature (ad));
		if (ad.didBlock || ad.didDodge) {
			// On a block or dodge no damage is dealt. The act just waits out the rest of the saved
			// attack animation.
			yield return new WaitForSeconds(attacker.timeLeftOnSavedAnimation());
		}else{
			yield return new WaitForSeconds (tImpact * (1 - tBlockOrDodge));
			defender.getCreatureData ().takeDamage (ad);
			// The defender's damage reaction is started but not awaited. The act waits on the
			// attacker's animation instead, so the two play in parallel.
			defender.StartCoroutine (defender.processDamageOnCreature (ad));
			yield return attacker.StartCoroutine (attacker.waitForCurrentAnimationToFinish ());
		}
		
		
	}
}
/// <summary>
/// Base for weapon acts. handHeld, handHeldAction and inHand must be set before PerformAct, because
/// damage, damage type, stun chance and left/right animation triggers all read them. move controls
/// whether the attacker first runs to the enemy.
/// </summary>
public class HandHeldAct : BattleAct{
	public bool move = true;
	/// <summary>
	/// Does not chain to the parameterless constructor, so IsHandHeldAction stays false through its
	/// field initializer and FocusCost is not zeroed here.
	/// </summary>
	public HandHeldAct(HandHeld handHeld, HandHeldAction handHeldAction, HeldInHand inHand){
		this.handHeld = handHeld;
		this.handHeldAction = handHeldAction;
		this.inHand = inHand;
	}
	/// <summary>
	/// Marks the act as hand-held so setup leaves it active despite having no ability id. It also
	/// starts the focus cost at zero.
	/// </summary>
	public HandHeldAct(){
		FocusCost = 0;
		IsHandHeldAction = true;
	}
	/// <summary>
	/// Damage comes from the player's data for the given weapon and action, so buffs held there
	/// apply. Throw and Punch call the same PlayerData method directly.
	/// </summary>
	public int getHandHeldActDamage(PlayerController playerController){
		return playerController.playerData.getHandHeldDamage (handHeld, handHeldAction);
	}
}
/// <summary>
/// Ranged spell cast from the current position. Its damage scales with skills and it goes through
/// the shared block/dodge resolution.
/// </summary>
public class Conjure : BattleAct{
	
	public override AbilityId GetAbilityId ()
	{
		return AbilityId.Conjure;
	}
	public override IEnumerator PerformAct (PlayerController attacker, CreatureController defender)
	{
		attacker.characterAnimationController.animator.SetTrigger ("SpellPrepare");
		attacker.characterAnimationController.animator.SetTrigger ("SpellDarkness");
		ReduceStamina (attacker.playerData);
		ReduceFocus (attacker.playerData);
		// The skill modifier is a percentage bonus on the ability's base value. For example, base
		// 40 with modifier 25 gives 40 + RoundToInt(40 * 0.25) = 50.
		int dmg = ability.GetBaseValue1(character);
		int extraFromSkill = attacker.playerData.GetCharacter().skillManager.GetSkillModiferRounded(SkillId.ArcaneDamage);
		int totalDamage = dmg + Mathf.RoundToInt(dmg * (extraFromSkill /100.0f));

		// The crit chance comes from a skill modifier, not from the character's CriticalChance as
		// weapon acts use.
		int critChance =  attacker.playerData.GetCharacter ().skillManager.GetSkillModiferRounded (SkillId.ArcaneMastery);

		AttackData ad = new AttackData ();
		ad.damage = totalDamage; 
		ad.damageType = character.ConjureDamageType;
		ad.pointOfImpact = defender.defaultMessageAnchor;
		ad.critChance = critChance;
		ad.CriticalHitDamage = attacker.playerData.CriticalHitDamage;

		ad.isBlockable = true;
		ad.isMeleeAttack = false;
		// The long tImpact matches the spell animation. The check comes at 1.65 * 0.85 ≈ 1.40 s
		// and damage about 0.25 s after it, followed by a further 0.4 s pause.
		yield return attacker.StartCoroutine (processAttackData (attacker, defender, ad, 1.65f,0.85f));
		yield return new WaitForSeconds (0.4f);
	}
}
/// <summary>
/// Blunt weapon strike that can stun through the weapon's stun chance. It can be blocked or dodged.
/// </summary>
public class Slam : HandHeldAct{
	public override IEnumerator PerformAct (PlayerController attacker, CreatureController defender)
	{
		// When move is false the attacker strikes from where it stands.
		if (move) {
			yield return attacker.StartCoroutine(attacker.characterAnimationController.runToEnemyRoutine());
		}
		// Any value other than Left, including an unset hand, plays the right-hand animation.
		if (inHand == HeldInHand.Left) {
			attacker.characterAnimationController.animator.SetTrigger ("BluntL");
		}else{
			attacker.characterAnimationController.animator.SetTrigger ("BluntR");
		}
		ReduceStamina (attacker.playerData);
        ReduceFocus(attacker.playerData);

		AttackData ad = new AttackData ();
		ad.damage = getHandHeldActDamage (attacker);
		ad.damageType = this.handHeldAction.DamageType;
		ad.critChance = character.CriticalChance;
		ad.stunChance = this.handHeld.getStunChance ();
		ad.CriticalHitDamage = attacker.playerData.CriticalHitDamage;
		ad.StunningStrikeChance = attacker.playerData.StunningStrikeChance;
		ad.isBlockable = true;
		ad.isDodgeable = true;

		ad.pointOfImpact = defender.defaultMessageAnchor;
		yield return attacker.StartCoroutine (processAttackData (attacker, defender, ad, 0.5f, 0.5f));
		PostActEvent ();
	}
}
/// <summary>
/// Drain spell. It damages the defender directly, then heals the attacker based on the damage.
/// </summary>
public class Bite : BattleAct {
	public override AbilityId GetAbilityId ()
	{
		return AbilityId.Bite;
	}
	public override IEnumerator PerformAct ( PlayerController attacker, CreatureController defender)
	{
		attacker.characterAnimationController.animator.SetTrigger ("SpellPrepare");
		attacker.characterAnimationController.animator.SetTrigger ("SpellBite");
		ReduceStamina (attacker.playerData);
		ReduceFocus (attacker.playerData);
		// Costs are charged before the 1.75 s wait, so they are paid whatever the outcome.
		yield return new WaitForSeconds (1.75f);
		int dmg = this.ability.GetBaseValue1(character);
		AttackData ad = new AttackData ();
		ad.damage = dmg;
		ad.damageType = this.ability.DamageType;
		ad.critChance = 0;
		ad.pointOfImpact = defender.defaultMessageAnchor;
		// Calls takeDamage directly with no block/dodge check and a crit chance of zero, so the
		// bite cannot be avoided or crit.
		defender.getCreatureData ().takeDamage (ad);
		yield return new WaitForSeconds (1f);

		// BaseValue2 is truncated to int before the multiply. Damage 20 with BaseValue2 2.7 gives
		// a maximum heal of 40, not 54.
		int maxHeal = dmg * (int) this.ability.BaseValue2;
		// The maximum heal is scaled by the factor returned from RangeDeterministic(0.5f, 1) and
		// then rounded to a whole heal amount.
		int actualHeal = UnityEngine.Mathf.RoundToInt(Crit.Calculator.RangeDeterministic(0.5f,1) * maxHeal);
		attacker.playerData.heal(actualHeal,attacker.transform);

		yield return new WaitForSeconds(2f);
	} 
}
/// <summary>
/// Ranged weapon throw. It steps back to the start position before throwing and can be blocked but
/// is not flagged dodgeable.
/// </summary>
public class Throw : HandHeldAct {
	public override IEnumerator PerformAct (PlayerController attacker, CreatureController defender)
	{
		// Moves to the start position rather than to the enemy, so the throw happens from range
		// whatever move is set to.
		yield return attacker.StartCoroutine(attacker.characterAnimationController.runToStartPosRoutine());
		attacker.characterAnimationController.animator.SetTrigger ("ThrowR");
		ReduceStamina (attacker.playerData);
		ReduceFocus (attacker.playerData);
		AttackData ad = new AttackData ();
		ad.damage = attacker.playerData.getHandHeldDamage (handHeld, handHeldAction);
		ad.damageType = this.handHeldAction.DamageType;
		ad.critChance = character.CriticalChance;
		ad.pointOfImpact = defender.defaultMessageAnchor;
		ad.CriticalHitDamage = attacker.playerData.CriticalHitDamage;
		ad.StunningStrikeChance = attacker.playerData.StunningStrikeChance;
		ad.isBlockable = true;
		ad.isMeleeAttack = false;

		yield return attacker.StartCoroutine (processAttackData (attacker, defender, ad, 1.2f,0.8f));
		yield return new WaitForSeconds (0.5f);
		// After the hit, the defender's velocity is cleared and the act waits for the defender to
		// walk back. This undoes any knockback before the turn ends.
		defender.resetVelocity ();
		yield return defender.StartCoroutine (defender.runToStartPosRoutine ());
	}
}
/// <summary>
/// Unarmed-style strike. It always deals Blunt damage whatever the action's own damage type.
/// </summary>
public class Punch : HandHeldAct {

	public override IEnumerator PerformAct (PlayerController attacker, CreatureController defender)
	{
		if(move){
			yield return attacker.StartCoroutine(attacker.characterAnimationController.runToEnemyRoutine());
		}
		if (inHand == HeldInHand.Left) {
			attacker.characterAnimationController.animator.SetTrigger ("PunchL");
		}else{
			attacker.characterAnimationController.animator.SetTrigger ("PunchR");
		}
		ReduceStamina (attacker.playerData);
		ReduceFocus (attacker.playerData);
		int dmg = attacker.playerData.getHandHeldDamage (handHeld, handHeldAction);
		AttackData ad = new AttackData ();
		ad.damage = dmg;
		ad.damageType = DamageType.Blunt;
		ad.critChance = character.CriticalChance;
		ad.CriticalHitDamage = attacker.playerData.CriticalHitDamage;
		ad.StunningStrikeChance = attacker.playerData.StunningStrikeChance;
		// Only dodgeability is set. isBlockable keeps whatever AttackData starts with, and no stun
		// chance is assigned.
		ad.isDodgeable = true;
		ad.pointOfImpact = defender.defaultMessageAnchor;
		yield return attacker.StartCoroutine (processAttackData (attacker, defender, ad, 0.5f,0.5f));
        PostActEvent ();
	}
}
/// <summary>
/// Thrown-weapon spell. It deals damage scaled by the right-hand weapon's DPS that cannot be
/// blocked, then cuts several of the defender's resistances on a hit.
/// </summary>
public class Fracture : BattleAct{
	public override void setup (PlayerController playerController, Character character)
	{
		base.setup (playerController, character);
		// Runs after base.setup, so even an ability whose requirement is met is hidden when
		// nothing is equipped in the right hand.
		if (character.characterEquipment.GetEquipedItem (ItemSlotType.HandRight) == null){
			this.gameObject.SetActive(false);
		}
	}
	public override AbilityId GetAbilityId ()
	{
		return AbilityId.Fracture;
	}
	public override IEnumerator PerformAct (PlayerController attacker, CreatureController defender)
	{
		yield return attacker.StartCoroutine(attacker.characterAnimationController.runToStartPosRoutine());
		attacker.characterAnimationController.animator.SetTrigger ("SpellFractureThrow");
		ReduceFocus (attacker.playerData);
		float tImpact = 1.17f;
		// Waits 80% of tImpact (0.936 s) before resolving, unlike processAttackData, which waits a
		// share set by tBlockOrDodge.
		yield return new WaitForSeconds (tImpact * 0.8f);


		float dps = 0;
		Item item = character.characterEquipment.GetEquipedItem (ItemSlotType.HandRight);
		if(item != null){
			dps = ((HandHeld)item).getDPS ();
		}
		// BaseValue2 is truncated before multiplying by DPS. BaseValue2 3.0 with a DPS of 12.4
		// gives RoundToInt(37.2) = 37. With no weapon, DPS stays 0 and damage is 0.
		int dmg = Mathf.RoundToInt( (int)ability.BaseValue2 * dps);
		AttackData ad = new AttackData ();
		ad.damage = dmg;
		ad.damageType = ability.DamageType;
		// The equipped weapon's default action overrides the ability's damage type.
		if(item != null){
			ad.damageType = ((HandHeld)item).defaultAction.DamageType;
		}
	
		ad.pointOfImpact = defender.defaultMessageAnchor;
		ad.isBlockable = false;
		ad.isMeleeAttack = false;
		float tBlockOrDodge = 0.2f;
		// The block/dodge reaction is started without waiting. Damage follows 0.234 s later and is
		// applied even when didDodge is set.
		defender.getCreatureData().BlockOrDodge(ad);
		defender.StartCoroutine(defender.processDodgeOrBlockOnCreature(ad));
		yield return new WaitForSeconds (tImpact * tBlockOrDodge);
		defender.getCreatureData ().takeDamage (ad,false);
		defender.StartCoroutine (defender.processDamageOnCreature (ad));
		yield return new WaitForSeconds(1f);
		// The resistance debuff is skipped only on a block; a dodge still applies it.
		if(!ad.didBlock){
			ReduceResistancesFractureEffect rre = new ReduceResistancesFractureEffect(attacker);
			rre.reduceBy = ability.GetBaseValue1(character);
			// Lasts 99 turns and lowers five damage types by the ability's first base value. The
			// on-screen text shows that value as a percentage.
			rre.overTurns = 99;
			rre.resistances = new List<DamageType>{DamageType.Blunt,DamageType.Piercing,DamageType.Slashing,DamageType.Bleed,DamageType.Poison};
			rre.overTimeElementsManager = defender.oteElementsManager;
			rre.ability = GetAbilityId();
			yield return attacker.StartCoroutine(attacker.oteManager.addEffect (attacker.playerData, defender.getCreatureData(), rre));
			MonoSingleton<InBattleText>.Instance.CreateText ("Armor reduced by "+rre.reduceBy+"%!", defender.defaultMessageAnchor);
		}
		// The defender's return to position is started without waiting. The act then yields the
		// attacker's animation-wait routine directly.
		defender.StartCoroutine(defender.runToStartPosRoutine(0.2f));
		yield return attacker.waitForCurrentAnimationToFinish ();
	}
}
/// <summary>
/// Standard slash. Its stun chance comes from the weapon, and the check comes at 0.47 * 0.6 ≈ 0.28
/// s.
/// </summary>
public class Swing : HandHeldAct{
	public override IEnumerator PerformAct (PlayerController attacker, CreatureController defender)
	{
        if (move)
        {
            yield return attacker.StartCoroutine(attacker.characterAnimationController.runToEnemyRoutine());
        }
		if (inHand == HeldInHand.Left) {
			attacker.characterAnimationController.animator.SetTrigger ("SlashL");
		}else{
			attacker.characterAnimationController.animator.SetTrigger ("SlashR");
		}
		ReduceStamina (attacker.playerData);
		ReduceFocus (attacker.playerData);
		AttackData ad = new AttackData ();
		ad.damage = getHandHeldActDamage (attacker);
		ad.damageType = this.handHeldAction.DamageType;
		ad.critChance = character.CriticalChance;
		ad.stunChance = this.handHeld.getStunChance ();
		ad.pointOfImpact = defender.defaultMessageAnchor;
		ad.CriticalHitDamage = attacker.playerData.CriticalHitDamage;
		ad.StunningStrikeChance = attacker.playerData.StunningStrikeChance;
		ad.isBlockable = true;
		ad.isDodgeable = true;
		// Uses the base resolution, so only plain damage is dealt on a hit.
		yield return attacker.StartCoroutine (processAttackData (attacker, defender,ad,0.47f,0.6f));

		PostActEvent ();

	}

}
/// <summary>
/// Slash that also applies a bleed over time on a hit. It uses the same timing as Swing.
/// </summary>
public class SwingBleed : HandHeldAct{
	public override IEnumerator PerformAct (PlayerController attacker, CreatureController defender)
	{
        if (move)
        {
            yield return attacker.StartCoroutine(attacker.characterAnimationController.runToEnemyRoutine());
        }
		if (inHand == HeldInHand.Left) {
			attacker.characterAnimationController.animator.SetTrigger ("SlashL");
		}else{
			attacker.characterAnimationController.animator.SetTrigger ("SlashR");
		}
		ReduceStamina (attacker.playerData);
		ReduceFocus (attacker.playerData);

		AttackData ad = new AttackData ();
		ad.damage = getHandHeldActDamage(attacker);
		ad.damageType = this.handHeldAction.DamageType;
		ad.critChance = this.character.CriticalChance;
		ad.pointOfImpact = defender.defaultMessageAnchor;
		ad.CriticalHitDamage = attacker.playerData.CriticalHitDamage;;
		ad.stunChance = this.handHeld.getStunChance ();
		ad.StunningStrikeChance = attacker.playerData.StunningStrikeChance;
		ad.isBlockable = true;
		ad.isDodgeable = true;
		yield return attacker.StartCoroutine (processAttackData (attacker, defender,ad, 0.47f,0.6f));


	}
	/// <summary>
	/// Same flow as the base version, except damage uses takeDamage(ad, false) and a bleed effect
	/// is added after a hit. A block or dodge adds no bleed.
	/// </summary>
	protected override IEnumerator processAttackData(PlayerController attacker, CreatureController defender, AttackData ad, float tImpact, float tBlockOrDodge){

		yield return new WaitForSeconds (tImpact * tBlockOrDodge);
		attacker.setCurrentAnimationNameHash ();
		defender.getCreatureData ().BlockOrDodge (ad);
		yield return defender.StartCoroutine (defender.processDodgeOrBlockOnCreature (ad));
		if (ad.didBlock || ad.didDodge) {
			yield return new WaitForSeconds(attacker.timeLeftOnSavedAnimation());
		}else{



			yield return new WaitForSeconds (tImpact * (1 - tBlockOrDodge));
			defender.getCreatureData ().takeDamage (ad, false);
			defender.StartCoroutine (defender.processDamageOnCreature (ad));

			BleedEffect ote = new BleedEffect (attacker);
			ote.damageBonus = attacker.playerData.GetCharacter().skillManager.GetSkillModiferRounded(SkillId.BleedExpert);
			ote.critChance = attacker.playerData.GetCharacter().skillManager.GetSkillModiferRounded(SkillId.BleedMastery);
			ote.critDamage = (int)attacker.playerData.CriticalHitDamage;
			// Bleed damage scales the weapon's per-10-SP damage by the bleed constant. For
			// example, DamagePer10SP 25 and BleedDamageFP 4 give 2.5 * 4 = 10.
			ote.bleedDamage = Mathf.RoundToInt ((float)this.handHeld.DamagePer10SP / 10.0f * (int)GameConstants.BleedDamageFP);
			// A default (free) action counts as SPPerFreeStrike points; other actions use their
			// focus cost. For example, a per-point amount of 1.2 and a focus cost of 5 add 6
			// ticks.
			if(handHeldAction.isDefaultAction){
				ote.bleedTickAmount = Mathf.RoundToInt ((float)GameConstants.BleedAddTickAmountPerFP * (int)GameConstants.SPPerFreeStrike);
			}else{
				ote.bleedTickAmount = Mathf.RoundToInt((float)GameConstants.BleedAddTickAmountPerFP * this.FocusCost);
			}
			ote.bleedMeterDecreaseTick = (int)GameConstants.BleedMeterDecreaseTick;
			yield return attacker.StartCoroutine (attacker.oteManager.addEffect (attacker.playerData, defender.getCreatureData (), ote));
			// Waits for the attack animation only after the bleed effect has been registered.
			yield return attacker.StartCoroutine (attacker.waitForCurrentAnimationToFinish ());
		}
	}
}
/// <summary>
/// Thrust that also applies poison over time on a hit. It uses the same timing as Thrust.
/// </summary>
public class ThrustPoison : HandHeldAct{
	public override IEnumerator PerformAct (PlayerController attacker, CreatureController defender)
	{
        if (move)
        {
            yield return attacker.StartCoroutine(attacker.characterAnimationController.runToEnemyRoutine());
        }
		if (inHand == HeldInHand.Left) {
			attacker.characterAnimationController.animator.SetTrigger ("ThrustL");
		}else{
			attacker.characterAnimationController.animator.SetTrigger ("ThrustR");
		}
		ReduceStamina (attacker.playerData);
		ReduceFocus (attacker.playerData);

		AttackData ad = new AttackData ();
		ad.damage = getHandHeldActDamage(attacker);
		ad.damageType = this.handHeldAction.DamageType;
		ad.critChance = this.character.CriticalChance;
		ad.pointOfImpact = defender.defaultMessageAnchor;
		ad.CriticalHitDamage = attacker.playerData.CriticalHitDamage;
		ad.stunChance = this.handHeld.getStunChance ();

		ad.StunningStrikeChance = attacker.playerData.StunningStrikeChance;
		ad.isBlockable = true;
		ad.isDodgeable = true;
		yield return attacker.StartCoroutine (processAttackData (attacker, defender,ad, 0.45f,0.65f));


	}
	/// <summary>
	/// Mirrors SwingBleed's resolution, substituting poison skills and constants. No poison is
	/// applied on a block or dodge.
	/// </summary>
	protected override IEnumerator processAttackData(PlayerController attacker, CreatureController defender, AttackData ad, float tImpact, float tBlockOrDodge){

		yield return new WaitForSeconds (tImpact * tBlockOrDodge);
		attacker.setCurrentAnimationNameHash ();
		defender.getCreatureData ().BlockOrDodge (ad);
		yield return defender.StartCoroutine (defender.processDodgeOrBlockOnCreature (ad));
		if (ad.didBlock || ad.didDodge) {
			yield return new WaitForSeconds(attacker.timeLeftOnSavedAnimation());
		}else{
			yield return new WaitForSeconds (tImpact * (1 - tBlockOrDodge));
			defender.getCreatureData ().takeDamage (ad, false);
			defender.StartCoroutine (defender.processDamageOnCreature (ad));

			PoisonEffect ote = new PoisonEffect (attacker);
			ote.damageBonus = attacker.playerData.GetCharacter().skillManager.GetSkillModiferRounded(SkillId.PoisonExpert);
			ote.critChance = attacker.playerData.GetCharacter().skillManager.GetSkillModiferRounded(SkillId.PoisonMastery);
			ote.critDamage = (int)attacker.playerData.CriticalHitDamage;
			// Same scaling as the bleed damage, using the weapon's per-10-SP damage times
			// PoisonDamageFP.
			ote.poisonDamage = Mathf.RoundToInt ((float)this.handHeld.DamagePer10SP / 10.0f * (int)GameConstants.PoisonDamageFP);
			if(handHeldAction.isDefaultAction){
				ote.poisonTickAmount = Mathf.RoundToInt((float)GameConstants.PoisonAddTickAmountPerFP * (int)GameConstants.SPPerFreeStrike);
			}else{
				ote.poisonTickAmount = Mathf.RoundToInt((float)GameConstants.PoisonAddTickAmountPerFP * this.FocusCost);
			}
			ote.poisonMeterDecreaseTick = (int)GameConstants.PoisonMeterDecreaseTick;
			yield return attacker.StartCoroutine (attacker.oteManager.addEffect (attacker.playerData, defender.getCreatureData (), ote));
			yield return attacker.StartCoroutine (attacker.waitForCurrentAnimationToFinish ());
		}
	}
}
/// <summary>
/// Plain thrust. It resolves 0.45 * 0.65 ≈ 0.29 s into the animation and can stun, be blocked or be
/// dodged.
/// </summary>
public class Thrust : HandHeldAct{
	public override IEnumerator PerformAct (PlayerController attacker, CreatureController defender)
	{
        if (move)
        {
            yield return attacker.StartCoroutine(attacker.characterAnimationController.runToEnemyRoutine());
        }
		if (inHand == HeldInHand.Left) {
			attacker.characterAnimationController.animator.SetTrigger ("ThrustL");
		}else{
			attacker.characterAnimationController.animator.SetTrigger ("ThrustR");
		}
		ReduceStamina(attacker.playerData);
		ReduceFocus(attacker.playerData);

		AttackData ad = new AttackData ();
		ad.damage = getHandHeldActDamage(attacker);
		ad.damageType = this.handHeldAction.DamageType;
		ad.critChance = character.CriticalChance;
		ad.pointOfImpact = defender.defaultMessageAnchor;
		ad.stunChance = this.handHeld.getStunChance ();
		ad.CriticalHitDamage = attacker.playerData.CriticalHitDamage;
		ad.StunningStrikeChance = attacker.playerData.StunningStrikeChance;
		ad.isBlockable = true;
		ad.isDodgeable = true;
		yield return attacker.StartCoroutine (processAttackData (attacker, defender,ad, 0.45f,0.65f));

		PostActEvent ();
	}
}
/// <summary>
/// Spell that attaches a petrify effect to the defender. There is no block/dodge roll, so it always
/// lands.
/// </summary>
public class Petrify : BattleAct{
	public override AbilityId GetAbilityId ()
	{
		return AbilityId.Petrify;
	}
	public override IEnumerator PerformAct (PlayerController attacker, CreatureController defender)
	{
		attacker.characterAnimationController.animator.SetTrigger ("SpellScare");
		ReduceStamina (attacker.playerData);
		ReduceFocus (attacker.playerData);
		yield return new WaitForSeconds (1.1f);
		

		PetrifyEffect ote = new PetrifyEffect (attacker);
		// Strength comes from the ability's first base value, and its duration from the truncated
		// second base value.
		ote.reduceBy = ability.GetBaseValue1 (character);
		ote.overTurns = (int)ability.BaseValue2;
		ote.overTimeElementsManager = defender.oteElementsManager;
		ote.ability = GetAbilityId ();
		yield return attacker.StartCoroutine(attacker.oteManager.addEffect (attacker.playerData, defender.getCreatureData(), ote));
		MonoSingleton<InBattleText>.Instance.CreateText ("Petrified!", defender.defaultMessageAnchor);
		yield return new WaitForSeconds (1.3f);
	}
}
/// <summary>
/// Damage-over-time spell. It reports the Bite ability id, so setup and analytics treat it as Bite.
/// </summary>
public class Decay : BattleAct{
	public override AbilityId GetAbilityId ()
	{
		return AbilityId.Bite;
	}
	public override IEnumerator PerformAct (PlayerController attacker, CreatureController defender)
	{
		attacker.characterAnimationController.animator.SetTrigger ("SpellPrepare");
		attacker.characterAnimationController.animator.SetTrigger ("Spell02");
		ReduceStamina (attacker.playerData);
		ReduceFocus (attacker.playerData);
		yield return new WaitForSeconds (2f);

	
		SimpleDOTMagic ote = new SimpleDOTMagic (attacker);
		// Fixed at 30 damage over 3 turns; neither value reads the ability or the character.
		ote.damage = 30;
		ote.overTurns = 3;
		yield return attacker.StartCoroutine(attacker.oteManager.addEffect (attacker.playerData, defender.getCreatureData(), ote));
		MonoSingleton<InBattleText>.Instance.CreateText ("Afflicted by Decay!", defender.defaultMessageAnchor);
		yield return new WaitForSeconds (1.3f);



	}
}
/// <summary>
/// Self-buff that raises the caster's armor for a number of turns. It charges focus but not
/// stamina.
/// </summary>
public class Fortify : BattleAct{
	public override AbilityId GetAbilityId ()
	{
		return AbilityId.Fortify;
	}
	public override IEnumerator PerformAct (PlayerController attacker, CreatureController defender)
	{
		attacker.characterAnimationController.animator.SetTrigger ("SpellPrepare");
		attacker.characterAnimationController.animator.SetTrigger ("Spell01");
		ReduceFocus (attacker.playerData);
		yield return new WaitForSeconds (1.3f);
		IncreaseArmorEffect ote = new IncreaseArmorEffect(attacker);
		ote.increaseBy = ability.GetBaseValue1(character);
		ote.overTurns = (int)ability.BaseValue2;
		// Uses the attacker's element manager and passes the caster's own data second in
		// addEffect, where offensive acts pass the defender's. This way the buff lands on the
		// caster.
		ote.overTimeElementsManager = attacker.oteElementsManager;
		ote.ability = GetAbilityId ();
		yield return attacker.StartCoroutine (attacker.oteManager.addEffect (defender.getCreatureData(), attacker.playerData, ote));
		MonoSingleton<InBattleText>.Instance.CreateText ("Armor +" + ote.increaseBy + "!", attacker.defaultMessageAnchor);
		yield return new WaitForSeconds (1f);
	}

	
}
/// <summary>
/// Self-buff that raises weapon damage through the attacker's owaeManager, not through oteManager.
/// </summary>
public class Sharpen : BattleAct{
	public override AbilityId GetAbilityId ()
	{
		return AbilityId.Sharpen;
	}
	public override IEnumerator PerformAct (PlayerController attacker, CreatureController defender)
	{
		
		attacker.characterAnimationController.animator.SetTrigger ("SpellSharpen");
		ReduceStamina (attacker.playerData);
		ReduceFocus (attacker.playerData);
		yield return new WaitForSeconds (0.8f);
		IncreaseWeaponDamageEffect ote = new IncreaseWeaponDamageEffect();
		ote.increaseBy = ability.GetBaseValue1(character);
		ote.overTurns =(int)ability.BaseValue2;
		ote.overTimeElementsManager = attacker.oteElementsManager;
		ote.ability = GetAbilityId ();
		// Not run as a coroutine, so the act does not wait on it. The text appears right after the
		// call.
		attacker.owaeManager.addEffect (defender.getCreatureData(), attacker.playerData, ote);
		MonoSingleton<InBattleText>.Instance.CreateText ("Weapon damage increased!", attacker.defaultMessageAnchor);
		yield return new WaitForSeconds (1f);

	}
}
/// <summary>
/// Runs to the enemy and back with a one-second pause. It charges costs through SetFocusAndRage but
/// builds no AttackData and deals no damage. It has no ability id, so setup hides it.
/// </summary>
public class TripleStrike : BattleAct{
	public override IEnumerator PerformAct (PlayerController attacker, CreatureController defender)
	{
		yield return attacker.StartCoroutine(attacker.characterAnimationController.runToEnemyRoutine());

		// Charges both costs even when isFreeStrike is set, since SetFocusAndRage skips that
		// check.
		SetFocusAndRage(attacker);
		yield return new WaitForSeconds(1f);
		yield return attacker.StartCoroutine(attacker.characterAnimationController.runToStartPosRoutine());
	}
}
