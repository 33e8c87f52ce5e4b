using UnityEngine;

public class TutorialStartArea : AreaInteractable
{
    bool IsSet;

    /// <summary>
    /// For detecting entering the collision starting tutorial
    /// </summary>
    public override void OnEnter()
    {
        // The flag is per instance and not saved, so the tutorial fires once per instance
        // lifetime.
        if (IsSet)
        {
            return;
        }

        MonoSingleton<TutorialManager>.Instance.DoMapTutorial();
        IsSet = true;
    }
}
