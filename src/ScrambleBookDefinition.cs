/*
 * One book's data as read by Newtonsoft.Json, with the JSON keys "ID" and "Locked" mapped onto
 * renamed fields.
 */
using UnityEngine;
using System.Collections.Generic;

using Newtonsoft.Json;

public class ScrambleBookDefinition
{
    [JsonProperty(PropertyName = "ID")]
    public string UniqueBookID;

    public string FriendlyName;

    public string FolderName;

    [JsonProperty(PropertyName = "Locked")]
    public bool LockedByDefault;

    public List<ScramblePageDefinition> BookPages;
}
