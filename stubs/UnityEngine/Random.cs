// Stand-in for Unity's Random (UnityEngine): seedable, Unity's ranges (float max included, int max excluded).
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();
		public static void InitState(int seed) { rng = new System.Random(seed); }
		public static float Range(float min, float max) { return min + (max - min) * (float)(rng.Next(0, 0x1000001) / (double)0x1000000); }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float value { get { return Range(0f, 1f); } }
	}
}
