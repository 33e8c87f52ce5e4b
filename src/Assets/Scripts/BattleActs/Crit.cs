// Rolls of the fight that both sides of a PVP match must get alike: they use the deterministic random.
public static class Crit
{
	public static class Calculator
	{
		public static float RangeDeterministic(float min, float max)
		{
			return min + (max - min) * H.RangeDeterministic(0, 10001) / 10000f;
		}
	}
}
