/*
 * Two choices for missing members: Ignore is 0 and the default, Error is 1.
 */
namespace Newtonsoft.Json
{
	public enum MissingMemberHandling
	{
		Ignore,

		Error
	}
}
