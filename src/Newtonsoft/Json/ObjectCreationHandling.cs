/*
 * Three object creation modes valued 0 to 2, with Auto as the default zero value.
 */
namespace Newtonsoft.Json
{
	public enum ObjectCreationHandling
	{
		Auto,

		Reuse,

		Replace
	}
}
