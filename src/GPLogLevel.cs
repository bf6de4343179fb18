/// <summary>
/// Log levels numbered 0 to 3, from VERBOSE to ERROR.
/// </summary>
public enum GPLogLevel
{
	VERBOSE,
	INFO,
	WARNING,
	ERROR
}
