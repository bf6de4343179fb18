/// <summary>
/// Gender codes start at 1, so 0 matches no member.
/// </summary>
public enum FB_Gender
{
	Male   = 1,
	Female
}
