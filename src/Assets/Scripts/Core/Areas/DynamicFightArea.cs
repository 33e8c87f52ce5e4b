/*
 * Random-encounter area in which each move may start a fight. A fight starts by chance, weighted
 * by the threshold presence level, or when the character's steps since the last dynamic fight
 * reach GameConstants.MaxStepsBeforeAutoFight. The enemy comes from FightArea.GetMonsterId in
 * dynamic mode with this area's id. Entering one of the three Avan areas can also show a one-time
 * warning dialog.
 */
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class DynamicFightArea : FightArea
{
    public DynamicFightAreaMonsterPresence threshold;
    public DynamicFightAreaId dynamicFightAreaId;

    private void Start()
    {
        IsDynamic = true;
    }

    public override void OnEnter()
    {
        if (dynamicFightAreaId == DynamicFightAreaId.AvanWest
            || dynamicFightAreaId == DynamicFightAreaId.AvanNorth
            || dynamicFightAreaId == DynamicFightAreaId.AvanSouthEast)
        {
            // The warning is limited to a character with ResetCount 0 while part 112 of the Thirst
            // quest is active. Adding the world information afterwards keeps it from showing
            // again.
            if (Character.Instance.ResetCount == 0
                && Singleton<QuestManager>.Instance.GetQuest(QuestId.Thirst).IsQuestPartActive(112))
            {
                var firstOrDefault = Singleton<WorldInformationManager>.Instance.GetWorldInformation(WorldInformationCategory.WarnAvanForest).FirstOrDefault();
                if (!Character.Instance.HasWorldInformation(firstOrDefault.Id))
                {
                    Character.Instance.AddWorldInformation(firstOrDefault);
                    DialogView dialogView = ViewManager.Instance.ActivateView(ViewType.Dialog, null, null) as DialogView;
                    dialogView.SetText("*You see some giant wolves in the forest. Probably better to stay on the road to Avan for now.*", (List<Dialog>)null, 0, Character.Instance.Name, false, true, TalkSpeedType.Normal, ((DialogAnswer answer2) => {
                        return;
                    }));
                }
            }
        }
        base.OnEnter();

    }

    public override void OnMoveOn()
    {
        // A fight starts when the step limit is reached or when H.RangeRandom(0, 100000) returns
        // less than GetThresHoldValue. A requirement whose DisqFinishedQuest is already finished
        // cancels it.
        if (ReachedMaxThresHold() || H.RangeRandom(0, 100000) < GetThresHoldValue())
        {
            if (requirment.DisqFinishedQuest != QuestId.None && requirment.IsDisqFinishedQuestFinshed())
                return;

            FightInitializer.StartFight(GetMonsterId(true, dynamicFightAreaId), this, true);
            return;
        }
    }

    public bool ReachedMaxThresHold()
    {
        // Areas with None or Little presence are never forced into a fight by step count.
        if (threshold == DynamicFightAreaMonsterPresence.None || threshold == DynamicFightAreaMonsterPresence.Little)
            return false;

        if (MonoSingleton<CharacterMovement>.Instance.StepsSinceDynamicFight >= GameConstants.MaxStepsBeforeAutoFight)
        {
            H.print("Started fight due to max threshold reached");
            return true;
        }

        return false;
    }

    public int GetThresHoldValue()
    {
        var thresHold = threshold;

        // The encounter potion replaces the area's own level with VeryMuch.
        if (Character.Instance.HasPotionEffect(GameConstants.IncreaseEncounterPotionId))
            thresHold = DynamicFightAreaMonsterPresence.VeryMuch;

        // Values per level are VeryLittle 5, Little 30, Normal 80, Much 150 and VeryMuch 1000; any
        // other level throws.
        var standardValue = 5;
        switch (thresHold)
        {
            case DynamicFightAreaMonsterPresence.VeryLittle:
                return standardValue;

            case DynamicFightAreaMonsterPresence.Little:
                return standardValue * 6;

            case DynamicFightAreaMonsterPresence.Normal:
                return standardValue * 16;

            case DynamicFightAreaMonsterPresence.Much:
                return standardValue * 30;

            case DynamicFightAreaMonsterPresence.VeryMuch:
                return standardValue * 200;

            default:
                throw new System.Exception("Value not implemented");
        }
    }
}
