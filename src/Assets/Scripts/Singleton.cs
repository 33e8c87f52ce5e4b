using System;

// One shared instance of T, made when first asked for.
public class Singleton<T> where T : class
{
	static T instance;

	public static T Instance
	{
		get
		{
			return instance ?? (instance = (T)Activator.CreateInstance(typeof(T), true));
		}
	}
}
