/// <summary>
/// Four tab kinds, implicitly numbered 0 to 3, with Pvp as the default.
/// </summary>
public  enum TabType
{
	Pvp,
	DevNews,
	Chat,
	Clans
}
