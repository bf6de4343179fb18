/// <summary>
/// Chooses between capturing a thumbnail and capturing a full-size photo.
/// </summary>
public enum AN_CameraCaptureType
{
	Thumbnail,
	FullSizePhoto
}
