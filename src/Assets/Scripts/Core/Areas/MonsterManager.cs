using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The enemies of the fights. The monster art is missing, so an enemy's prefab is the placeholder that Resources gives
// for "Monsters/<enemy>", set up once in the plainest form that lets a fight run: its EnemyController with the EnemyData
// (id, enum, name, the player's level) and one melee act. Also the rolls for wild brutals and lepricons.
public class MonsterManager : Singleton<MonsterManager>
{
    private static readonly EnemyEnum[] lepricons = { EnemyEnum.LEPRICONGOLD, EnemyEnum.LEPRICONXP, EnemyEnum.LEPRICONITEMS };

    public GameObject GetMonster(EnemyEnum enemy)
    {
        if (enemy == EnemyEnum.NONE)
        {
            return null;
        }
        GameObject prefab = Resources.Load<GameObject>("Monsters/" + enemy);
        if (prefab == null)
        {
            return null;
        }
        EnemyController controller = prefab.GetComponents<EnemyController>().FirstOrDefault();
        if (controller == null)
        {
            controller = SetUpPrefab(prefab, enemy);
        }
        controller.enemyData.Level = Mathf.Max(1, (int)Singleton<Character>.Instance.Level);
        return prefab;
    }

    private EnemyController SetUpPrefab(GameObject prefab, EnemyEnum enemy)
    {
        EnemyController controller = prefab.AddComponent<EnemyController>();
        controller.phasedMonsterAct = null;
        controller.creatureTransform = prefab.transform;
        controller.frontAnchor.localPosition = new Vector3(-1.5f, 0f, 0f);
        controller.backAnchor.localPosition = new Vector3(1.5f, 0f, 0f);
        controller.defaultMessageAnchor.localPosition = new Vector3(0f, 2f, 0f);
        controller.enemyData = new EnemyData();
        controller.enemyData.enemyId = (int)enemy;
        controller.enemyData.enemyEnum = enemy;
        controller.enemyData.Name = CultureInfo.InvariantCulture.TextInfo.ToTitleCase(enemy.ToString().Replace('_', ' ').ToLowerInvariant());

        MonsterAttack attack = prefab.AddComponent<MonsterAttack>();
        attack.actName = "Attack";
        attack.probability = 1;
        attack.triggerName = "attack";
        return controller;
    }

    public bool IsWildSuperMonster(EnemyEnum id)
    {
        return Singleton<AchivementsManager>.Instance.IsWildMonster(id);
    }

    public bool IsGuardBrutal(EnemyEnum id)
    {
        return Singleton<AchivementsManager>.Instance.IsGuardBrutalMonster(id);
    }

    // A wild brutal finds the player more often with the Daemon might and after the ad barrel's boost.
    public bool TryRollForWildMonster(int chance)
    {
        float result = chance;
        if (Singleton<Character>.Instance.IsMightActive(AbilityId.Daemon))
        {
            result += chance * Singleton<Character>.Instance.abilityManager.GetMightAbilityValue(AbilityId.Daemon) / 100f;
        }
        if (Singleton<Character>.Instance.HasPotionEffect(GameConstants.ImprovedChanceForWildBrutals))
        {
            result += chance * (int)GameConstants.AdsIncreaseWildChance / 100f;
        }
        return H.rollForNumber(Mathf.RoundToInt(result));
    }

    public bool TryRollForSuperMonster(int superMonsterId)
    {
        int chance = Singleton<AchivementsManager>.Instance.GetAppearChance((EnemyEnum)superMonsterId);
        return chance > 0 && TryRollForWildMonster(chance);
    }

    // Lepricons (the dragonlings) come more often with the Greed might and after the ad barrel's boost.
    public bool TryRollForLepricon()
    {
        float chance = GameConstants.ChanceForLepricon;
        if (Singleton<Character>.Instance.IsMightActive(AbilityId.Greed))
        {
            chance += (int)GameConstants.ChanceForLepricon * Singleton<Character>.Instance.abilityManager.GetMightAbilityValue(AbilityId.Greed) / 100f;
        }
        if (Singleton<Character>.Instance.HasPotionEffect(GameConstants.ImprovedDragonlingChance))
        {
            chance += (int)GameConstants.ChanceForLepricon * (int)GameConstants.AdsIncreaseLepricaonChance / 100f;
        }
        return H.rollForNumber(Mathf.RoundToInt(chance));
    }

    public EnemyEnum ReturnRandomLepricon()
    {
        return lepricons[H.RangeRandom(0, lepricons.Length)];
    }
}
