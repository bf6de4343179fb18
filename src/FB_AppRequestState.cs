/// <summary>
/// App request state: pending at 0, deleted at 1.
/// </summary>
public enum FB_AppRequestState
{
	Pending = 0,
	Deleted
}
