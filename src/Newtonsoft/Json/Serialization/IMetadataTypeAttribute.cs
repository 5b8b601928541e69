/*
 * An internal contract that exposes one Type through the read-only MetadataClassType property.
 */
using System;

namespace Newtonsoft.Json.Serialization
{
	internal interface IMetadataTypeAttribute
	{
		Type MetadataClassType
		{
			get;
		}
	}
}
