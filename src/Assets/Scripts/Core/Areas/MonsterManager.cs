using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

// The enemies of the fights. The monster art is missing, so an enemy's prefab is the placeholder that Resources gives
// for "Monsters/<enemy>", set up once in the plainest form that lets a fight run: its EnemyController with the EnemyData
// (id, enum, name), its Animator with the clips of its rig's controller, and its acts. The monsters table
// (Resources/monsters.txt) gives an enemy its level, health offset, rig and acts; an enemy missing from it fights at the
// player's level with one melee act. Also the rolls for wild brutals and lepricons.
public class MonsterManager : Singleton<MonsterManager>
{
    private static readonly EnemyEnum[] lepricons = { EnemyEnum.LEPRICONGOLD, EnemyEnum.LEPRICONXP, EnemyEnum.LEPRICONITEMS };
    private Dictionary<EnemyEnum, string> monsters;

    public GameObject GetMonster(EnemyEnum enemy)
    {
        if (enemy == EnemyEnum.NONE)
        {
            return null;
        }
        GameObject prefab = Resources.Load<GameObject>("Monsters/" + enemy);
        EnemyController controller = prefab.GetComponents<EnemyController>().FirstOrDefault();
        if (controller == null)
        {
            controller = SetUpPrefab(prefab, enemy);
        }
        if (!Monsters().ContainsKey(enemy))
        {
            controller.enemyData.Level = Mathf.Max(1, (int)Singleton<Character>.Instance.Level);
        }
        return prefab;
    }

    // The table's lines by enemy: <enemy> <level> <health offset> <rig>[: <act>; <act> ...]
    private Dictionary<EnemyEnum, string> Monsters()
    {
        if (monsters == null)
        {
            monsters = new Dictionary<EnemyEnum, string>();
            foreach (string line in Resources.Load<TextAsset>("monsters").text.Split('\n'))
            {
                string data = line.Split('#')[0].Trim();
                if (data.Length > 0)
                {
                    monsters[(EnemyEnum)Enum.Parse(typeof(EnemyEnum), data.Split(' ')[0])] = data;
                }
            }
        }
        return monsters;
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

        string[] acts = { "MonsterAttack attack 1 Attack" };
        string line;
        if (Monsters().TryGetValue(enemy, out line))
        {
            string[] head = line.Split(':')[0].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            controller.enemyData.Level = int.Parse(head[1]);
            controller.enemyData.HealthOffset = int.Parse(head[2]);
            controller.enemyData.rigType = (RigType)Enum.Parse(typeof(RigType), head[3]);
            if (line.Contains(":"))
            {
                acts = line.Substring(line.IndexOf(':') + 1).Split(';');
            }
        }
        prefab.AddComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Animators/" + controller.enemyData.rigType);
        foreach (string act in acts)
        {
            AddAct(prefab, act);
        }
        return controller;
    }

    // An act: <kind> <trigger> <probability> [<field>=<value> ...] <name>
    private void AddAct(GameObject prefab, string text)
    {
        string[] words = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        MonsterAct act = (MonsterAct)prefab.AddComponent(Type.GetType(words[0]));
        act.triggerName = words[1];
        act.probability = int.Parse(words[2]);
        foreach (string[] field in words.Skip(3).Where(w => w.Contains("=")).Select(w => w.Split('=')))
        {
            FieldInfo info = act.GetType().GetField(field[0]);
            info.SetValue(act, Value(info.FieldType, field[1]));
        }
        act.actName = string.Join(" ", words.Skip(3).Where(w => !w.Contains("=")));
    }

    private static object Value(Type type, string text)
    {
        if (type.IsEnum)
        {
            return Enum.Parse(type, text);
        }
        if (type == typeof(ObscuredInt))
        {
            return (ObscuredInt)int.Parse(text);
        }
        if (type == typeof(ObscuredFloat))
        {
            return (ObscuredFloat)float.Parse(text, CultureInfo.InvariantCulture);
        }
        return (ObscuredString)text;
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
