using System;

//Tells whether a new day has begun since a saved day, by the server's clock (days since 1970, UTC)
public static class TimeTracker
{
    public static void IsNewDay(int savedDay, Action<int> onNewDay, Action onSameDay)
    {
        Backend.Instance.GetCurrentTime(time =>
        {
            int today = (int)(time / 86400000L);
            if (time > 0 && today != savedDay)
            {
                onNewDay(today);
            }
            else
            {
                onSameDay();
            }
        }, onSameDay);
    }
}
