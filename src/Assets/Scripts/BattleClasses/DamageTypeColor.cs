/*
 * Serializable pairing of a damage type with a display color, editable in Unity's inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class DamageTypeColor
{
    public DamageType damageType;
    public Color color;
}
