/// <summary>
/// Two image formats: PNG is 0 and the default value, JPEG is 1.
/// </summary>
public enum IOSGalleryLoadImageFormat
{
	PNG,

	JPEG
}
