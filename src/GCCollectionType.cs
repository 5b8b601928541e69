/// <summary>
/// FRIENDS is 0 and so the default value, though it is declared after GLOBAL, which is 1.
/// </summary>
public enum GCCollectionType
{
	GLOBAL = 1,

	FRIENDS = 0
}
