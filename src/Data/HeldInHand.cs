/// <summary>
/// Which hand holds an item: Both, Left or Right, zero to two.
/// </summary>
public enum HeldInHand
{
    Both,
    Left,
    Right
}
