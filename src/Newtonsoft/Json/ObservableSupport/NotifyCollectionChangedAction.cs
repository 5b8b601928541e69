/*
 * Five kinds of collection change, Add through Reset, valued 0 to 4.
 */
namespace Newtonsoft.Json.ObservableSupport
{
	public enum NotifyCollectionChangedAction
	{
		Add,

		Remove,

		Replace,

		Move,

		Reset
	}
}
