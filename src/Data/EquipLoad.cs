/// <summary>
/// Equipment load levels from Light to Overwhelmed; Normal aliases Light.
/// </summary>
public enum EquipLoad
{
    Light,
    Medium,
    Heavy,
    Overwhelmed,
    Normal = Light
}
