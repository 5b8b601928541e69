/*
 * A non-generic list that also exposes, as an object, the collection it wraps.
 */
using System.Collections;

namespace Newtonsoft.Json.Utilities
{
	internal interface IWrappedCollection : IEnumerable, IList, ICollection
	{
		object UnderlyingCollection
		{
			get;
		}
	}
}
