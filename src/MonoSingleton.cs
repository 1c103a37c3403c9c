using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour
    where T : MonoBehaviour
{
    private static T s_Instance;

    private static bool s_IsDestroyed;

    public static T Instance
    {
        get
        {
            // Once the instance is destroyed this stays null for good, so access during teardown
            // never spawns a new object.
            if (s_IsDestroyed)
            {
                return null;
            }

            if (s_Instance == null)
            {
                // An existing scene object is used first; only an object created here is kept
                // across scene loads.
                s_Instance = FindObjectOfType(typeof(T)) as T;

                if (s_Instance == null)
                {
                    var go = new GameObject(typeof(T).Name);

                    DontDestroyOnLoad(go);

                    s_Instance = go.AddComponent<T>();
                }
            }

            return s_Instance;
        }
    }


    protected virtual void OnDestroy()
    {
        // A duplicate leaves the registered instance alone.
        if (s_Instance != null && s_Instance != this)
        {
            return;
        }

        if (s_Instance)
        {
            Destroy(s_Instance);
        }

        s_Instance    = null;
        s_IsDestroyed = true;
    }
}
