public enum EquipLoad
{
    Light,
    Medium,
    Heavy,
    Overwhelmed
}
