/*
 * Plain record of a craft's two finish times, its item id and its index. The second constructor
 * copies these from a Craft, converting each value with an explicit cast.
 */
using System;

public class PersistenceCraft
{
    public long FinishTime { get; set; }

    public long BSFinishTime { get; set; }

    public int ItemId { get; set; }

    public int Index { get; set; }

    public PersistenceCraft()
    {
    }

    public PersistenceCraft(Craft craft)
    {
        this.FinishTime = (long)craft.FinishTime;
        this.ItemId = (int)craft.ItemId;
        this.Index = (int)craft.Index;
        this.BSFinishTime = (long)craft.BsFinishTime;
    }
}
