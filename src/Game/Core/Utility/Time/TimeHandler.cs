/*
 * Extension methods format a time of day, or a number of seconds, as mm:ss, adding a leading H:
 * hour field when the hour is nonzero.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public static class TimeHandler
{
    //mm:ss 00:09 just time
    public static string ToTimeString(this System.DateTime time)
    {
        if (time.Hour > 0)
        {
            return time.ToString("H:mm:ss");
        }
        else
        {
            return time.ToString("mm:ss");
        }
    }

    public static string ToTimeString(this ObscuredInt seconds)
    {
        TimeSpan dif = System.DateTime.Now - DateTime.Now.AddSeconds(seconds);

        // Seconds become ticks counted from DateTime zero, so 3725 gives 1:02:05; a day or more
        // wraps, because only the time of day is shown.
        return new System.DateTime(TimeSpan.FromSeconds(seconds).Ticks).ToTimeString();
    }
}
