/*
 * Two member selection modes: OptOut is 0 and the default, OptIn is 1.
 */
namespace Newtonsoft.Json
{
	public enum MemberSerialization
	{
		OptOut,

		OptIn
	}
}
