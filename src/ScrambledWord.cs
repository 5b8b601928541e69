/*
 * One scrambled word with its solution and the index of its solution letter, under short JSON
 * keys.
 */
using UnityEngine;
using System;

using Newtonsoft.Json;

public class ScrambledWord
{
    [JsonProperty(PropertyName = "Scrambled")]
    public string ScrambledText;
    [JsonProperty(PropertyName = "Solution")]
    public string SolutionText;
    [JsonProperty(PropertyName = "Index")]
    public int SolutionLetterIndex;

    /// <summary>
    /// Uses culture-sensitive, case-sensitive string.Compare; the word counts as completed once
    /// ScrambledText equals SolutionText.
    /// </summary>
    public bool IsCompleted()
    {
        return string.Compare(ScrambledText, SolutionText) == 0;
    }
}
