using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// Loads whole scenes, and the world part scenes ("0.0", "1.1", ...) around the character additively.
// Actions that need the world wait until the first world part is loaded.
public class SceneLoader : MonoSingleton<SceneLoader>
{
    private readonly List<string> worldParts = new List<string>();
    private readonly List<Action> actionsUntilFirstSceneIsLoaded = new List<Action>();

    public static void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    public int NumberOfLoadedScenes
    {
        get { return worldParts.Count(x => SceneManager.GetSceneByName(x).isLoaded); }
    }

    public void LoadSceneAsync(string sceneName)
    {
        if (!worldParts.Contains(sceneName))
        {
            worldParts.Add(sceneName);
        }
        SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
    }

    public void UnLoadSceneAsync(List<string> sceneNames)
    {
        foreach (string sceneName in sceneNames)
        {
            if (SceneManager.GetSceneByName(sceneName).isLoaded)
            {
                SceneManager.UnloadSceneAsync(sceneName);
            }
        }
    }

    public IEnumerator WaitUntilNumberofScenesIsLoaded(int numberOfScenes, Action onLoaded)
    {
        while (NumberOfLoadedScenes != numberOfScenes)
        {
            yield return null;
        }
        onLoaded();
    }

    public void EnqueueActionUntilFirstSceneIsLoaded(Action action)
    {
        actionsUntilFirstSceneIsLoaded.Add(action);
        Update();
    }

    private void Update()
    {
        if (actionsUntilFirstSceneIsLoaded.Count > 0 && NumberOfLoadedScenes > 0)
        {
            List<Action> actions = actionsUntilFirstSceneIsLoaded.ToList();
            actionsUntilFirstSceneIsLoaded.Clear();
            actions.ForEach(x => x());
        }
    }
}
