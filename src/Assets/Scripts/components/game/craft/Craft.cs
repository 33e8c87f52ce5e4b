/*
 * Holds one crafting job: its item, its finish times and its slot index, all stored in obscured
 * types. An Index of -1 marks a job counted as in effect.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class Craft 
{
	public ObscuredLong FinishTime {get; set;}
	public ObscuredLong BsFinishTime {get; set;}
    public ObscuredInt ItemId { get; set; }
    
    public ObscuredInt Index { get; set; }

    public bool IsInEffect() {
        return Index == -1;
    }
    public bool IsBloodStone() {
        return ItemId == GameConstants.BloodStoneId;
    }

    
}
