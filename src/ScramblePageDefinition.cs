/*
 * One page of a book as read from JSON, with "ID" mapped to UniquePageID, plus a helper that
 * strips the file extension.
 */
using UnityEngine;
using System.Collections.Generic;

using Newtonsoft.Json;

public class ScramblePageDefinition
{
    [JsonProperty(PropertyName = "ID")]
    public string UniquePageID;

    public string FriendlyName;

    public string FileName;

    public int NumberOfPuzzles;

    public List<ScramblePuzzleDefinition> Puzzles;

    /// <summary>
    /// Drops the last four characters, e.g. "page1.txt" becomes "page1"; null, empty or shorter
    /// names come back unchanged.
    /// </summary>
    public string FileNameWithoutExtension()
    {
        if (string.IsNullOrEmpty(FileName))
        {
            return FileName;
        }

        if (FileName.Length < 4)
        {
            return FileName;
        }

        return FileName.Substring(0, FileName.Length - 4);
    }
}
