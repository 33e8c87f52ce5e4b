/*
 * Routes the player's 2D contacts by the other object's tag. City interactables become
 * AreaManager's active interactable, and dynamic interactables are added to its dynamic set. World
 * parts and scene markers load or unload pieces of the world, and fog triggers reveal fog. Exit
 * handlers call OnExit where applicable and reset the matching AreaManager entry.
 */
using UnityEngine;

public class CharacterCollisions : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        // City interactables go through the OnEnter helper, which checks for a missing component;
        // the dynamic branch below calls GetComponent without that check.
        if(other.transform.CompareTag("CityInteractable"))
        {
            OnEnter(other);
        }
        else if (other.transform.CompareTag("DynamicInteractable"))
        {
            MonoSingleton<AreaManager>.Instance.AddActiveDynamicInteractable(other.GetComponent<AreaInteractable>());
            other.GetComponent<AreaInteractable>().OnEnter();
        }
        else if(other.transform.CompareTag("WorldPart"))
        {
            other.GetComponent<WorldPartCollision>().OnEnterWorldPart();
        }
        else if(other.transform.CompareTag("WorldPartScene"))
        {
            // The scene to load is named by the trigger's parent object.
            WorldSceneLoader.LoadScene(other.transform.parent.name);
        }
        else if(other.transform.CompareTag("FogReveal"))
        {
            FogCollision fogCollision = other.transform.GetComponent<FogCollision>();
            if (fogCollision != null)
            {
                // The fog world information value is cast to int for RevealFog.
                FogController.RevealFog((int)fogCollision.fogWorldInformation);
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.transform.CompareTag("CityInteractable"))
        {
            OnEnter(other);
        }
        else if (other.transform.CompareTag("DynamicInteractable"))
        {
            MonoSingleton<AreaManager>.Instance.AddActiveDynamicInteractable(other.transform.GetComponent<AreaInteractable>());
            other.transform.GetComponent<AreaInteractable>().OnEnter();
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if(other.transform.CompareTag("CityInteractable"))
        {
            other.GetComponent<AreaInteractable>().OnExit();
            MonoSingleton<AreaManager>.Instance.ResetActiveInteractable(other.GetComponent<AreaInteractable>());
        }
        else if (other.transform.CompareTag("DynamicInteractable"))
        {
            other.GetComponent<AreaInteractable>().OnExit();
            MonoSingleton<AreaManager>.Instance.ResetActiveDynamicInteractable(other.GetComponent<AreaInteractable>());
        }
        else if (other.transform.CompareTag("WorldPart"))
        {
            other.GetComponent<WorldPartCollision>().OnExitWorldPart();
        }
        else if (other.transform.CompareTag("WorldPartSceneOut"))
        {
            // Unloading uses a separate WorldPartSceneOut tag, not the WorldPartScene tag used for
            // loading.
            WorldSceneLoader.TryUnloadScenes();
        }
    }

    private void OnCollisionExit2D(Collision2D other)
    {
        if (other.transform.CompareTag("CityInteractable"))
        {
            // Unlike the trigger exit, this resets the active interactable without calling its
            // OnExit.
            MonoSingleton<AreaManager>.Instance.ResetActiveInteractable(other.transform.GetComponent<AreaInteractable>());
        }
    }

    /// <summary>
    /// Logs an error and stops when there is no AreaInteractable. Otherwise it makes the component
    /// active in AreaManager before calling its OnEnter.
    /// </summary>
    void OnEnter(Collider2D other)
    {
        var interactable = other.GetComponent<AreaInteractable>();
        if (interactable == null)
        {
            Debug.LogError(other.name + " Interactable is null when colliding. Should not happen!");
            return;
        }
        MonoSingleton<AreaManager>.Instance.SetActiveInteractable(interactable);
        other.GetComponent<AreaInteractable>().OnEnter();
    }

    /// <summary>
    /// Same steps as the trigger overload, reading the component through the collision's transform.
    /// </summary>
    void OnEnter(Collision2D other)
    {
        var interactable = other.transform.GetComponent<AreaInteractable>();
        if (interactable == null)
        {
            Debug.LogError(other.transform.name + " Interactable is null when colliding. Should not happen!");
            return;
        }
        MonoSingleton<AreaManager>.Instance.SetActiveInteractable(interactable);
        other.transform.GetComponent<AreaInteractable>().OnEnter();
    }
}
