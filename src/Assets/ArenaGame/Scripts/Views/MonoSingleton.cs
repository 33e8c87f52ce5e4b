using UnityEngine;
using UnityEngine.SceneManagement;

// The one live T in the scenes: found when asked for, else made on a new GameObject. While the scene that held
// the live one is being torn down (scene change, quit) no new one is made, so Instance is null then.
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;
    private static int destroyedInFrame = -1;
    private static string destroyedInScene;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                bool tearingDown = destroyedInFrame == Time.frameCount && destroyedInScene == SceneManager.GetActiveScene().name;
                if (instance == null && !tearingDown)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return instance;
        }
    }

    protected virtual void OnDestroy()
    {
        if (ReferenceEquals(instance, this))
        {
            instance = null;
            destroyedInFrame = Time.frameCount;
            destroyedInScene = SceneManager.GetActiveScene().name;
        }
    }
}
