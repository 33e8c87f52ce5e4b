public class CosmeticSlot
{
    public CosmeticType Type { get; private set; }

    public int EquipedId { get; set; }

    public CosmeticSlot(CosmeticType type)
    {
        Type = type;
    }
}
