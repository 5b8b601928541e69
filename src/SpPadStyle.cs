/// <summary>
/// Three padding styles valued 0 to 2, with Transparent as the default zero value.
/// </summary>
public enum SpPadStyle
{
	Transparent,

	Clamp,

	Repeat
}
