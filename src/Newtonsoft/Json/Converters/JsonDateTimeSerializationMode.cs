/*
 * Four date-time serialization modes valued 0 to 3; Local is the default zero value.
 */
namespace Newtonsoft.Json.Converters
{
	public enum JsonDateTimeSerializationMode
	{
		Local,

		Utc,

		Unspecified,

		RoundtripKind
	}
}
