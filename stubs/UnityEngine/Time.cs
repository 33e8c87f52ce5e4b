// Stand-in for Unity's Time (UnityEngine): a fixed step of 1/30 s a frame, no waiting on the clock.
namespace UnityEngine
{
	public static class Time
	{
		internal const float Step = 1f / 30f;
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float deltaTime { get { return Step * timeScale; } }
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }
		internal static void Advance() { frameCount++; time += deltaTime; unscaledTime += Step; }
		internal static void Reset() { time = 0; unscaledTime = 0; frameCount = 0; timeScale = 1f; }
	}
}
