/// <summary>
/// The values run opposite to declaration order: TODAY is 0, WEEK is 1 and ALL_TIME is 2.
/// </summary>
public enum GCBoardTimeSpan
{
	ALL_TIME = 2,

	WEEK = 1,

	TODAY = 0
}
