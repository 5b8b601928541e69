/*
 * Three choices for reference loops valued 0 to 2, with Error as the default zero value.
 */
namespace Newtonsoft.Json
{
	public enum ReferenceLoopHandling
	{
		Error,

		Ignore,

		Serialize
	}
}
