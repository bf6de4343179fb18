/// <summary>
/// Collection scope: global at 0, friends at 1.
/// </summary>
public enum GPCollectionType
{
	GLOBAL,
	FRIENDS
}
