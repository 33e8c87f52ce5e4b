/*
 * Passes the shared Character instance to the assigned appearance controller once, when Unity
 * calls Start.
 */
using UnityEngine;

public class CharacterAppearenceActivator : MonoBehaviour
{
    public CharacterAppearanceController characterAppearanceController;

    void Start()
    {
        characterAppearanceController.setup(Character.Instance);
    }
}
