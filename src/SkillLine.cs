/*
 * A Unity component that only stores an array of skill ids set in the editor.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillLine : MonoBehaviour
{
    public SkillId[] UnlockedBy;
}
