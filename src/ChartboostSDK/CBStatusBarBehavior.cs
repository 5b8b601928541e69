/*
 * Lists three status-bar behaviors, valued 0, 1 and 2 in declaration order.
 */
namespace ChartboostSDK
{
	public enum CBStatusBarBehavior
	{
		Ignore,

		RespectButtons,

		Respect
	}
}
