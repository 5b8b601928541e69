/*
 * A non-generic list that also exposes its underlying list as an object.
 */
using System.Collections;

namespace Newtonsoft.Json.Utilities
{
	internal interface IWrappedList : IEnumerable, IList, ICollection
	{
		object UnderlyingList
		{
			get;
		}
	}
}
