/// <summary>
/// Two placement values: TOP is 0 and the default, BOTTOM is 1.
/// </summary>
public enum iAdGravity
{
	TOP,

	BOTTOM
}
