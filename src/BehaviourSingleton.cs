/*
 * Lazily finds and caches the scene's single object of type T for a static Instance, logging an
 * error and returning null if none exists.
 */
using UnityEngine;

public class BehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));
				
				if (instance == null)
				{
					Debug.LogError("Instance of type: " + typeof(T) + " not found.");
				}
			}

			return instance;
		}
	}
}
