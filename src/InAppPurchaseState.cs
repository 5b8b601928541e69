/// <summary>
/// Four purchase states valued 0 to 3, so the default value is Purchased.
/// </summary>
public enum InAppPurchaseState
{
	Purchased,

	Failed,

	Deferred,

	Restored
}
