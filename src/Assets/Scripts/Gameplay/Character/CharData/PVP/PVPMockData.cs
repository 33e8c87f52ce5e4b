/*
 * Describes a mock match start. Its field names match the script-data keys setmyPVPCharDatas and
 * loadFromChallengeStartedMessage read, and PVPMockDataInjector deserializes it.
 */
using System;

[Serializable]
public class PVPMockData
{
    public string challengerId;

    public string challengedId;

    public PVPCharJsonData challengerCharJsonData;

    public PVPCharJsonData challengedCharJsonData;

    public PVPCharData challengerCharData;

    public PVPCharData challengedCharData;

    public long random_seed;
}
