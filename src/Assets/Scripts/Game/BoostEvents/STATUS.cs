// The quest states that BoostEventManager names in capitals: a started quest part is an active one.
public static class STATUS
{
	public const QuestStatus STARTED = QuestStatus.Active;
}
