/// <summary>
/// Dynamic trigger area that starts a named animation sequence when the player enters. It runs only
/// if every configured quest, world-information and world-event requirement passes, and only once
/// the player has taken a step since start. Each check applies only when its field is not None;
/// three checks demand a state and four disqualify on one. It never offers the interact button.
/// </summary>
public class AnimationSequenceStarterArea : AreaInteractable {

    public string animationName = string.Empty;

    public void Start() {
        // Being dynamic makes AreaManager accept it into its dynamic list and ignore it in
        // SetActiveInteractable.
        IsDynamic = true;
    }

    public override void OnEnter() {
        if (requirment.RequiredActiveQuest != QuestId.None && !requirment.IsActiveRequiredQuestActive()) {
            return;
        }

        if (requirment.RequiredFinishedQuest != QuestId.None && !requirment.IsFinishedRequiredQuestFinsihed()) {
            return;
        }

        if (requirment.ReqActiveOrFinished != QuestId.None && !requirment.IsRequiredActiveOrFinishActiveOrFinished()) {
            return;
        }

        if (requirment.DisquActiveOrFinishedeQuest != QuestId.None &&
            requirment.IsActiveOrFinishedDisqualifiedQuestActiveOrFinished()) {

            return;
        }

        if (requirment.DisqFinishedQuest != QuestId.None &&
            requirment.IsDisqFinishedQuestFinshed()) {

            return;
        }

        if (requirment.DisqWorldInformation != WorldInformation.None &&
             requirment.IsDisqWorldInformationAquired()) {

            return;
        }

        if (requirment.DisqWorldEventIdQuest != WorldEventId.None &&
             requirment.IsDisqWorldEventAquired()) {

            return;
        }




        // StepsSinceStart rises only while the character moves (AreaManager.FixedUpdate), so an
        // area the player starts inside does not fire on load.
        if (MonoSingleton<CharacterMovement>.Instance.StepsSinceStart > 0) {
            MonoSingleton<AnimationSequenceHandler>.Instance.StartAnimationSequence(animationName);
        }
    }

    public override bool ShowInteractionButton() {
        return false;
    }


}
