/// <summary>
/// PvP match states, from NONE, zero, through to ERROR, four.
/// </summary>
public enum PVPMatchStatus
{
    NONE,
    WAITING,
    FIGHTING,
    DONE,
    ERROR
    

}
