/// <summary>
/// Named method-call types, None first, then eight entries numbered one to eight.
/// </summary>
public enum CallMethodTypes
{
    None,
    BiteAnimation,
    ChangeHudVampireLabel,
    ShowSavaInEH,
    AnimationInteractionShowWM,
    PvPStoneTutorial,
    ChangeDarkMusicWM,
    ChangeMusicWMReveal,
    InvokeJoystickTutorial
}
