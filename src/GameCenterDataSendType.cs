/// <summary>
/// Two send modes: RELIABLE is 0 and the default, UNRELIABLE is 1.
/// </summary>
public enum GameCenterDataSendType
{
	RELIABLE,

	UNRELIABLE
}
