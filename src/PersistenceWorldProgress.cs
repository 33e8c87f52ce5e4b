/*
 * A serializable pair of a progress value and its id, with an empty constructor and one that sets
 * both.
 */
using System;

[Serializable]
public class PersistenceWorldProgress
{
    public PersistenceWorldProgress()
    {
    }

    public PersistenceWorldProgress(int id, int progress)
    {
        this.Id = id;
        this.Progress = progress;
    }

    public int Id { get; set; }

    public int Progress { get; set; }
}
