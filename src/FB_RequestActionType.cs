/// <summary>
/// Request action codes 0 to 3, with Undefined last at 3.
/// </summary>
public enum FB_RequestActionType
{
	Send     = 0,
	AskFor   = 1,
	Turn     = 2,
	Undefined= 3
}
