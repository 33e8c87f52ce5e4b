//How fast a talker's lines are typed out in the dialog
public static class TalkSpeed
{
    public static int GetCharPerSecondsFromTalkSpeed(TalkSpeedType speed)
    {
        switch (speed)
        {
            case TalkSpeedType.VerySlow: return 10;
            case TalkSpeedType.Slow: return 20;
            case TalkSpeedType.Fast: return 60;
            case TalkSpeedType.VeryFast: return 100;
            default: return 35;
        }
    }

    //Seconds the typewriter waits after a period
    public static float GetPeriodPause(TalkSpeedType speed)
    {
        switch (speed)
        {
            case TalkSpeedType.VerySlow: return 1f;
            case TalkSpeedType.Slow: return 0.6f;
            case TalkSpeedType.Fast: return 0.2f;
            case TalkSpeedType.VeryFast: return 0.1f;
            default: return 0.4f;
        }
    }
}
