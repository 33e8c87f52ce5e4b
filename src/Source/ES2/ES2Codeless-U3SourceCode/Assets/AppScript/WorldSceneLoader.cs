/*
 * Keeps world-part scenes loaded around the CharacterMovement position. LoadScene records each
 * requested name in the static WorldPartInScope list and asks SceneLoader to load it if needed.
 * TryUnloadScenes trims that list once it reaches four names, keeping the two parts whose anchor
 * transforms lie nearest the character. Distances come from the children of the object named
 * "WorldSceneLoader", so each scene name is matched against a child's name. closestWorldPartAtLoad
 * caches the nearest part's name until it is reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WorldSceneLoader : MonoBehaviour
{
    /// <summary>
    /// Names requested through LoadScene and not yet unloaded; this is the list the unload logic
    /// trims and matches against child names.
    /// </summary>
    public static List<string> WorldPartInScope = new List<string>();
    public static string closestWorldPartAtLoad;

    public static void LoadScene(string sceneName)
    {
        
        // A name already in scope returns at once, so repeated calls for the same part request no
        // second load.
        bool isNameInRange = WorldPartInScope.Any(x => x == sceneName);

        if (isNameInRange == false) 
        {
            WorldPartInScope.Add(sceneName);
            
            // The name is recorded even when the scene is already loaded, so it still counts
            // toward the unload threshold.
            bool isSceneLoaded = SceneManager.GetSceneByName(sceneName).isLoaded;
            if (isSceneLoaded == false)
            {
                SceneLoader.Instance.LoadSceneAsync(sceneName);
            }
        }
    }

    public static void SetClosestWorldPart()
    {
        closestWorldPartAtLoad = GetClosestsWorldPart(1)[0].transform.name;
    }

    public static void ResetClosestWorldPart()
    {
        closestWorldPartAtLoad = string.Empty;
    }

    public static string GetClosestWorldPartAtLoad()
    {
        // Filled lazily from the current nearest part, so the first call after
        // ResetClosestWorldPart picks the part nearest at that moment.
        if (string.IsNullOrEmpty(closestWorldPartAtLoad))
        {
            closestWorldPartAtLoad = GetClosestsWorldPart(1)[0].transform.name;
        }
        return closestWorldPartAtLoad;
    }

    public static void TryUnloadScenes()
    {
        // Example: with three names in scope nothing happens; at four, only the two nearest stay
        // and the other two are unloaded.
        if (WorldPartInScope.Count < 4)
        {
            return;
        }

        ForceUnloadScenes(2);

        Hud.Instance.ShowSmallLoading();
    }

    public static void ForceUnloadScenes(int numberOfscenesToKeep)
    {
        var closestWorldParts = GetClosestsWorldPart(numberOfscenesToKeep);

        var scenesToKeep = new List<string>();

        var scenesToGo = new List<string>();

        foreach (string name in WorldPartInScope)
        {
            // Matching is by transform name, so a scene name with no matching child is unloaded.
            bool isClosest = closestWorldParts.Any(x => x.transform.name == name);

            if (isClosest)
            {
                scenesToKeep.Add(name);
            }
            else
            {
                scenesToGo.Add(name);
            }
        }

        WorldPartInScope.Clear();
        // The list is replaced by a copy of the kept names before the unload request is sent.
        WorldPartInScope = scenesToKeep.ToList();

        SceneLoader.Instance.UnLoadSceneAsync(scenesToGo);
    }

    public static void ClearAll()
    {
        WorldPartInScope.Clear();
    }

    internal static int GetNumberOfLoadedScenes()
    {
        return WorldPartInScope.Count;
    }

    private static List<DistanceObject> GetClosestsWorldPart(int amountToTake)
    {
        GameObject worldSceneLoaderObject = GameObject.Find("WorldSceneLoader");

        var closestObjects = new List<Transform>();
        var distanceObject = new List<DistanceObject>();
        foreach (Transform child in worldSceneLoaderObject.transform)
        {
            closestObjects.Add(child);
        }

        var childArray = closestObjects.ToArray();

        foreach (Transform child in childArray)
        {
            float dist = Vector3.Distance(child.position, CharacterMovement.Instance.transform.position);

            distanceObject.Add(new DistanceObject() { dist = dist, transform = child });
        }

        // Sorted ascending by distance; Take returns fewer entries when there are fewer children
        // than requested, and an empty list when there are none.
        return distanceObject.OrderBy(x => x.dist).Take(amountToTake).ToList();
    }

    public class DistanceObject
    {
        public Transform transform;
        public float dist;
    }
}
