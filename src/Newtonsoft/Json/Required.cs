/*
 * Three requirement levels valued 0 to 2, with Default as the zero value.
 */
namespace Newtonsoft.Json
{
	public enum Required
	{
		Default,

		AllowNull,

		Always
	}
}
