/// <summary>
/// Game request kind: gift at 1 and wish at 2, so there is no 0.
/// </summary>
public enum GPGameRequestType
{
	TYPE_GIFT = 1,
	TYPE_WISH
}
