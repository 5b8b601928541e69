/// <summary>
/// Five dialog outcomes, YES through DECLINED, valued 0 to 4 in declaration order.
/// </summary>
public enum IOSDialogResult
{
	YES,

	NO,

	RATED,

	REMIND,

	DECLINED
}
