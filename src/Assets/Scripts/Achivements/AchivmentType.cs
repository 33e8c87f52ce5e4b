public enum AchivmentType
{
	KILL_EVENT
}
