// The start's scene table: which root objects and scripts each scene holds (the scenes' art is missing).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class SceneTable
{
	// Fills Host.Scenes; safe to call more than once (tests call it too).
	public static void Register()
	{
		Host.Scenes["StartScene"] = () => Root("StartScreenController", "StartScreenController");
	}

	// A root object named `name` holding the scripts named (looked up by name in the Game assembly).
	public static GameObject Root(string name, params string[] scripts)
	{
		return Host.SceneObject(name, scripts.Select(Script).Where(t => t != null).ToArray());
	}

	// The script type of that name in the Game assembly, or null (with a line saying so) while it is out of the build.
	public static Type Script(string name)
	{
		Type t = GameTypes().FirstOrDefault(x => x.Name == name || x.FullName == name);
		if (t == null) Console.WriteLine("Script missing from the build: " + name);
		return t;
	}

	public static Type[] GameTypes()
	{
		try { return Assembly.Load("Game").GetTypes(); }
		catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
		catch (Exception) { return new Type[0]; }
	}
}
