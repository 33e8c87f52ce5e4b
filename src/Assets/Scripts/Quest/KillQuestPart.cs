/*
 * Counts kills of any listed enemy type and finishes once the count reaches AmountToKill.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class KillQuestPart : QuestPart
{
    public KillQuestPart(int id, string description, List<EnemyEnum> enemyEnum, int amountToKill, bool missingMapMarker = false) : base(id, description, missingMapMarker)
    {
        MonsterId = enemyEnum;
        AmountToKill = amountToKill;
        QuestType = QuestPartType.KillQuest;
    }

    public List<EnemyEnum> MonsterId { get; set; }

    public int AmountToKill { get; set; }

    public override bool CheckIfPlayerFinishedAQuest(QuestCheck questCheck)
    {
        // A check that lists several matching kills still adds only one, and the threshold test
        // runs even when nothing matched.
        if (questCheck.MonsterKilledId.Any(x => MonsterId.Contains((EnemyEnum)(int)x)))
        {
            AddProgress(1);
        }

        if (GetProgress() >= AmountToKill)
        {
            return true;
        }
        return false;
    }

    public override string GetProgressString()
    {
        if (this.AmountToKill == 1)
        {
            //Some quests are only about killing someone, not a specified number.
            return string.Empty;
        }
        // For example, 3 kills out of 5 shows (3/5).
        return " (" + GetProgress() + "/" + this.AmountToKill + ")";
    }
}
