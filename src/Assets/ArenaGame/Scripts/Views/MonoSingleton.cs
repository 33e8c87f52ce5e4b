using UnityEngine;

// The one live T in the scenes: found when asked for, else made on a new GameObject. While the live one
// is being destroyed (scene change, quit) no new one is made in that frame, so Instance is null then.
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;
    private static int destroyedInFrame = -1;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null && destroyedInFrame != Time.frameCount)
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
        }
    }
}
