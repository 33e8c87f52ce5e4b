//Ids of the world information that code asks for by name (DialogRequirement and the rest keep them as plain ints)
public static class WorldInformationId
{
	public const int None = 0;
	public const int PaperWork = 28;
	public const int PaperWork2 = 29;
	public const int PaperWork3 = 30;
}
