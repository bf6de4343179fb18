/// <summary>
/// Camera image encoding: JPG at 0, PNG at 1.
/// </summary>
public enum AndroidCameraImageFormat
{
	JPG = 0,
	PNG
}
