// The console start: builds a scene from the table (StartScene, or the first argument), runs its frames,
// then plays taps from standard input (see Taps.cs) until the input ends or the game calls Application.Quit.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		SceneTable.Register();
		string scene = args.Length > 0 ? args[0] : "StartScene";
		Console.WriteLine("Starting scene " + scene);
		Host.LoadScene(scene);
		Host.Run(1f);
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Console.Write(Taps.Run(line));
		}
		Console.WriteLine(Host.QuitRequested ? "Application.Quit: stopped" : "End of input: stopped");
		return 0;
	}
}
