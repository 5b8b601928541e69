/*
 * Public parameterless delegate that returns an object.
 */
namespace Newtonsoft.Json.Utilities
{
	public delegate object D1();
}
