/// <summary>
/// Three plain states valued 0 to 2, not a flags enum; None is the default.
/// </summary>
public enum SpFlag
{
	None,

	JustCreated,

	MarkedForDestruction
}
