using System;
using UnityEngine;

// One shared instance of T, made when first asked for. For a Component type it is the live one in the
// scenes, else a new GameObject carrying it.
public class Singleton<T> where T : class
{
	static T instance;

	public static T Instance
	{
		get
		{
			if (!typeof(Component).IsAssignableFrom(typeof(T)))
			{
				return instance ?? (instance = (T)Activator.CreateInstance(typeof(T), true));
			}
			if ((instance as UnityEngine.Object) == null)
			{
				instance = UnityEngine.Object.FindObjectOfType(typeof(T)) as T;
				if ((instance as UnityEngine.Object) == null)
				{
					instance = new GameObject(typeof(T).Name).AddComponent(typeof(T)) as T;
				}
			}
			return instance;
		}
	}
}
