/// <summary>
/// Two market choices: GooglePlay is 0 and the default, AmazonAppstore is 1.
/// </summary>
public enum UniRateMarketType
{
	GooglePlay,

	AmazonAppstore
}
