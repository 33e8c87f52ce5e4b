/*
 * Keeps the current world part and a list of unlocked parts. Arriving at a part does not unlock
 * it; UnlockWorldPart must be called separately.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class WorldPlaceVisitManager : Singleton<WorldPlaceVisitManager>{
    public WorldPartId CurrentWorldPart { get; private set; }

    private List<WorldPartId> UnlockedAreas = new List<WorldPartId>();

    public WorldPlaceVisitManager(){
        CurrentWorldPart = WorldPartId.None;
        // The starting part None is unlocked, so IsWorldpartUnlocked(None) is true from
        // construction.
        UnlockWorldPart(CurrentWorldPart);
    }

    public void ArriveAtWorldPart(WorldPartId areaIdArrivedTo){
        this.CurrentWorldPart = areaIdArrivedTo;
    }

   

    public bool IsWorldpartUnlocked(WorldPartId id){
        if(UnlockedAreas.Contains(id))
            return true;
        return false;
    }

    public void UnlockWorldPart(WorldPartId id){
        // Duplicates are ignored, so each id appears in the list at most once.
        if(!UnlockedAreas.Contains(id))
            UnlockedAreas.Add(id);
    }
}
