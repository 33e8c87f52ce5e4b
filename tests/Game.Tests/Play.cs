// The tests' way in: a fresh run of the game (new save folder, engine, server and static state), the start's
// scene table, and the start's taps. Tests run one at a time: the engine is one process-wide world.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	public static string DataPath { get; private set; }

	// A new run: a new GAME_DATA folder unless `keepData` (a restart of the same install), then `scene` loaded.
	public static string Start(string scene = "StartScene", bool keepData = false)
	{
		if (!keepData || DataPath == null)
		{
			DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(DataPath);
		}
		Environment.SetEnvironmentVariable("GAME_DATA", DataPath);
		Host.Reset();
		GameSparks.GameSparksServer.Reset();
		ResetStatics();
		SceneTable.Register();
		Host.LoadScene(scene);
		Host.Run(1f);
		return Screen();
	}

	// A new player from the title screen into the world: terms, a character (name, gender, lineage), the intro skipped.
	public static void NewCharacter(string name = "Mira", string gender = "isFemale", bool nextLineage = false)
	{
		Start();
		Taps("StartScreenController.StartButtonClicked", "StartScreenController.tosAndPPOKClicked", "wait 5");
		if (Find<StartScreenController>()?.offlineModeWindow.activeSelf == true) Taps("StartScreenController.offlineModeOKClicked", "wait 3"); // no network: play offline
		Taps("UIInput.Set " + name, "tap " + gender, "CreateCharacterController.NextButtonClicked");
		if (nextLineage) Tap("LineageSelector.changeToNext");
		Taps("CreateCharacterController.StartGame", "wait 2", "Intro.PressSkip", "wait 1", "Intro.PressSkip", "wait 5");
	}

	// A fight played to its end (at most 40 turns): on a combo turn both hands' first weapon act and Go, else a dual strike
	// when there is focus for it, else a strike; then the way back into the world.
	public static void FightToTheEnd()
	{
		for (int turn = 0; turn < 40 && Find<BattleControllerSingleplayer>() is BattleControllerSingleplayer b; turn++)
			if (b.currentTurnIsQueueTurn) Taps("tap HH_RIGHT_1", "tap HH_LEFT_1", "tap goButton", "wait 12");
			else Taps(b.playerData.Focus >= 20 ? "tap dualStrikeButton" : "tap strikeButton", "wait 10");
		Tap("wait 3");
	}

	// One tap as the start takes it (Type.Method args, wait N, screen); returns what the game printed.
	public static string Tap(string line) { return global::Taps.Run(line); }
	public static string Taps(params string[] lines) { return string.Concat(lines.Select(Tap)); }
	public static string Screen() { return Tap("screen"); }
	public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	// A place of the world as a world part's scene held it (an area, a region's border): an object `name` with the script
	// T, its fields filled as the scene's and then `set`, its tag and trigger (of `size`, else the collider's own), at
	// `position`; it wakes there, as its part's loading wakes it.
	public static T Place<T>(string name, Vector3 position, Action<T> set, string tag = "CityInteractable", Vector2? size = null) where T : Component
	{
		GameObject g = Host.Inactive(Host.SceneObject(name));
		T area = g.AddComponent<T>();
		Host.Fill(area);
		set?.Invoke(area);
		g.tag = tag;
		var trigger = g.AddComponent<BoxCollider2D>();
		trigger.isTrigger = true;
		if (size != null) trigger.size = size.Value;
		g.transform.position = position;
		g.SetActive(true);
		return area;
	}

	// Static state of the game's classes back to what a new process has: fields to their defaults, then each
	// class's static initializer again; every Singleton<T>/MonoSingleton<T> forgets its instance.
	static void ResetStatics()
	{
		Type[] types = SceneTable.GameTypes();
		foreach (Type t in types.Where(t => !t.IsGenericTypeDefinition))
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (f.IsLiteral || f.IsInitOnly) continue;
				f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			}
			// Invoke() of a type initializer that already ran does nothing: call its body again through IL.
			if (t.TypeInitializer == null) continue;
			var rerun = new System.Reflection.Emit.DynamicMethod("cctor", null, Type.EmptyTypes, typeof(Play).Module, true);
			System.Reflection.Emit.ILGenerator il = rerun.GetILGenerator();
			il.Emit(System.Reflection.Emit.OpCodes.Call, t.TypeInitializer);
			il.Emit(System.Reflection.Emit.OpCodes.Ret);
			try { ((Action)rerun.CreateDelegate(typeof(Action)))(); } catch (Exception) { }
		}
		foreach (Type generic in types.Where(t => t.IsGenericTypeDefinition && (t.Name == "Singleton`1" || t.Name == "MonoSingleton`1")))
		{
			foreach (Type t in types.Where(t => t.IsClass && !t.IsGenericTypeDefinition))
			{
				Type closed;
				try { closed = generic.MakeGenericType(t); } catch (ArgumentException) { continue; }
				foreach (FieldInfo f in closed.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
					if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			}
		}
	}
}
