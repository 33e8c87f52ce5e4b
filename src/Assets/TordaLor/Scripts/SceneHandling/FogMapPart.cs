/*
 * Component that stores an obscured world information id on its object.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class FogMapPart : MonoBehaviour
{
    public ObscuredInt FogMapWiI;
}
