/*
 * Five seconds after Start, samples loot for one enemy id at levels 0 through 29, with 500 draws
 * per level. For each level it logs the share of drops holding one, two or three items, plus the
 * number of draws that contain back armor.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Tests : MonoBehaviour {

    // Use this for initialization
    void Start () {
        Invoke("StartTests", 5f);
    }
    void StartTests () {
        DoLootTest();
    }

    public void DoLootTest () {
        for (int i = 0; i < 30; i++) {
            TestLoot(i);
        }
    }

    private void TestLoot (int level) {
        List<EnemyData> d = new List<EnemyData>();

        d.Add(new EnemyData() { Level = level, enemyId = 1062 });

        //Single, double, triple
        int one = 0, two = 0, three = 0;
        int samples = 500;
        int backArmors = 0;
        for (int i = 0; i < samples; i++) {
            List<Item> loot = Singleton<LootManager>.Instance.GetLoot(d);
            if (loot.Any(x => x.PrimaryType == PrimaryType.BackArmor)) {
                backArmors++;
            }
            if (loot.Count == 1)
                one++;
            if (loot.Count == 2)
                two++;
            if (loot.Count == 3)
                three++;
        }

        Debug.Log("Result loot test for level " + level);
        // Each share is a count divided by 500, so 125 single-item draws give 0.25; drops with
        // zero items or more than three are counted in none, so the three shares can sum below 1.
        Debug.Log("1: " + (float)one / samples + " 2: " + (float)two / samples + " 3: " + (float)three / samples);
        Debug.Log("Backarmor: " + backArmors);
    }
}
