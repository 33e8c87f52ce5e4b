/*
 * Options for VampireView.Init; isStorage opens the inventory as storage.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class InitInventory
{
	public ObscuredBool isStorage;
}
