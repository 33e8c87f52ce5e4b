/*
 * The same id and progress pair as PersistenceWorldProgress, but held as ObscuredInt and not
 * marked serializable.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class WorldProgress
{
    public WorldProgress()
    {
    }

    public ObscuredInt Id { get; set; }

    public ObscuredInt Progress { get; set; }
}
