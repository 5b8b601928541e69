/*
 * Three schema id choices valued 0 to 2, with None as the default zero value.
 */
namespace Newtonsoft.Json.Schema
{
	public enum UndefinedSchemaIdHandling
	{
		None,

		UseTypeName,

		UseAssemblyQualifiedName
	}
}
