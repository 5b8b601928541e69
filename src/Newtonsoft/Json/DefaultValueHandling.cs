/*
 * A flags enum in which IgnoreAndPopulate 3 equals Ignore 1 OR Populate 2, and Include is 0.
 */
using System;

namespace Newtonsoft.Json
{
	[Flags]
	public enum DefaultValueHandling
	{
		Include = 0x0,

		Ignore = 0x1,

		Populate = 0x2,

		IgnoreAndPopulate = 0x3
	}
}
