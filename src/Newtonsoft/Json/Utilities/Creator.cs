/*
 * Parameterless factory delegate that returns a T and is visible only inside its assembly.
 */
namespace Newtonsoft.Json.Utilities
{
	internal delegate T Creator<T>();
}
