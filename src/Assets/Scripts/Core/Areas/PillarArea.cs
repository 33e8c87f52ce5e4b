/*
 * Interactable placed under a HiddenPillarArea; interacting with it starts that parent's guard
 * fight.
 */
using System;
using UnityEngine;

public class PillarArea : AreaInteractable
{
    public override bool ShowInteractionButton()
    {
        var hiddenPillar = transform.parent.GetComponent<HiddenPillarArea>();
        // After a reset, the button shows only for guard 1 while quest part 126 is active, or for
        // guard 2 while part 501100 is active. Otherwise it shows until this pillar's might has
        // points.
        if (Character.Instance.ResetCount > 0)
        {
            if (hiddenPillar.GetEnemyEnumFromForPillar() == EnemyEnum.PILLARGUARD_1 && Singleton<QuestManager>.Instance.GetQuestPart(126).Status == QuestStatus.Active) return true;
            if (hiddenPillar.GetEnemyEnumFromForPillar() == EnemyEnum.PILLARGUARD_2 && Singleton<QuestManager>.Instance.GetQuestPart(501100).Status == QuestStatus.Active) return true;
            return false;
        }
        if (Character.Instance.abilityManager.GetMightFromPillarId(hiddenPillar.id).Points>0) { return false; }
         
        return true;
        
    }
    public override void OnInteract(System.Action OnInteractionFinished = null)
    {
        
        transform.parent.GetComponent<HiddenPillarArea>().StartPillarFight();
    }
}
