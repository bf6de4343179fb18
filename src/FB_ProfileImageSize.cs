/// <summary>
/// Profile image size, from large at 0 to square at 3.
/// </summary>
public enum FB_ProfileImageSize
{
	large = 0,
	normal,
	small,
	square
}
