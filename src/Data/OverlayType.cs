/// <summary>
/// Overlay kinds: Talk, Fight and Quest, numbered zero to two.
/// </summary>
public enum OverlayType
{
    Talk,
    Fight,
    Quest
}
