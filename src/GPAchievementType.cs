/// <summary>
/// Achievement kind: standard at 0, incremental at 1.
/// </summary>
public enum GPAchievementType
{
	TYPE_STANDARD,
	TYPE_INCREMENTAL
}
