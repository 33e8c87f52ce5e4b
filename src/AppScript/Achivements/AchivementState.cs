/// <summary>
/// Three achievement states, Guard, Wild and Brutal, numbered zero to two.
/// </summary>
public enum AchivementState
{
    Guard,
    Wild,
    Brutal
}
