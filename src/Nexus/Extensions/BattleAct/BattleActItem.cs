/// <summary>
/// Pairs a BattleAct with an ID from a shared static counter that starts at 1.
/// </summary>
public class BattleActItem
{
    public BattleAct act;

    public int actItemID;

    public static int actItemsIDCount = 0;

    public BattleActItem(BattleAct act)
    {
        this.act = act;
        this.actItemID = ++actItemsIDCount;
    }


}
