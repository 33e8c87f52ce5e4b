/// <summary>
/// Monster presence levels from VeryLittle to VeryMuch; None aliases VeryLittle.
/// </summary>
public enum DynamicFightAreaMonsterPresence {
	VeryLittle,
	Little,
	Normal,
	Much,
	VeryMuch,
	None = VeryLittle
}
