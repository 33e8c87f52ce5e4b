/// <summary>
/// Forge toggle button states: Forge, Quality, Required and Cape, zero to three.
/// </summary>
public enum ForgeToggleButtonState
{
    Forge,
    Quality,
    Required,
    Cape
}
