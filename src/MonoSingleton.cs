/*
 * Generic singleton base for components. Instance returns the cached T, or one found in the scene,
 * or creates a persistent GameObject hosting a new T. After the application quits it returns null
 * instead of creating an object.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T s_Instance;
    private static bool s_IsDestroyed;
	public static T Instance
	{
		get
		{
            // Once the application is quitting, Instance returns null instead of recreating it
            // during shutdown.
            if (s_IsDestroyed)
            {
                return null;
            }
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(T)) as T;
				if (s_Instance == null)
				{
					GameObject obj = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(obj);
					s_Instance = obj.AddComponent(typeof(T)) as T;
				}
			}
			
			return s_Instance;
		}
	}
	
	protected virtual void OnDestroy()
	{
		// Only the registered instance clears the static field, so destroying a duplicate leaves
		// the real one in place.
		if (s_Instance == this)
		{
			Destroy(s_Instance);
			s_Instance = null;
		}
	}

	private void OnApplicationQuit()
	{
        s_IsDestroyed = true;
	}
}
