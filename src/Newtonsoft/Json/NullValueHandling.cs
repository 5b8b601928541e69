/*
 * Two choices for null values: Include is 0 and the default, Ignore is 1.
 */
namespace Newtonsoft.Json
{
	public enum NullValueHandling
	{
		Include,

		Ignore
	}
}
