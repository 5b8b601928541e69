/*
 * Two constructor choices: Default is 0 and so the enum's zero value,
 * AllowNonPublicDefaultConstructor is 1.
 */
namespace Newtonsoft.Json
{
	public enum ConstructorHandling
	{
		Default,

		AllowNonPublicDefaultConstructor
	}
}
