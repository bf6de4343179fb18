/// <summary>
/// Permission status: granted at 0, declined at 1.
/// </summary>
public enum FB_PermissionStatus
{
	Granted = 0,
	Declined
}
