/*
 * Converts between a list of strings and one comma-joined string, in both directions.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public static class StringArrayHelpers
{
    public static string TurnStringArrayToCommaSeperatedString(List<string> strings)
    {
        return String.Join(",", strings.ToArray());
    }

    /// <summary>
    /// Null or empty input gives an empty list instead of one empty entry.
    /// </summary>
    public static List<string> TurnCommaSeperatedStringToStringArray(string commaList)
    {
        if (string.IsNullOrEmpty(commaList))
        {
            return new List<string>();
        }

        // The separator is the single character ','; "a,,b" gives three entries, the middle one
        // empty.
        List<string> stringArray = new List<string>(commaList.Split(","[0]));

        return stringArray;
    }

}
