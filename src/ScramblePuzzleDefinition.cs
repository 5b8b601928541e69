/*
 * One puzzle as read from JSON: several scrambled words plus a final solution word, and a factory
 * for a fixed sample puzzle.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using Newtonsoft.Json;

public class ScramblePuzzleDefinition
{
    [JsonProperty(PropertyName = "ID")]
    public string ScramblePuzzleID;

    public List<ScrambledWord> ScrambledWords;

    public string SolutionWord;

    /// <summary>
    /// Builds a fixed five-word sample; words without SolutionLetterIndex get the default 0. Taking
    /// SolutionText at each index gives F, A, N, C, Y, which spells the SolutionWord.
    /// </summary>
    public static ScramblePuzzleDefinition CreateSamplePuzzle()
    {
        ScramblePuzzleDefinition puzzle = new ScramblePuzzleDefinition();
        puzzle.ScramblePuzzleID = "TestPuzzleID";
        puzzle.SolutionWord = "FANCY".ToUpper();

        puzzle.ScrambledWords = new List<ScrambledWord>();

        puzzle.ScrambledWords.Add(new ScrambledWord() { ScrambledText = "SIRTF".ToUpper(), SolutionText = "FIRST".ToUpper() });
        puzzle.ScrambledWords.Add(new ScrambledWord() { ScrambledText = "LCSAS".ToUpper(), SolutionText = "CLASS".ToUpper(), SolutionLetterIndex = 2 });
        puzzle.ScrambledWords.Add(new ScrambledWord() { ScrambledText = "NAPT".ToUpper(), SolutionText = "PANT".ToUpper(), SolutionLetterIndex = 2 });
        puzzle.ScrambledWords.Add(new ScrambledWord() { ScrambledText = "RUOTSC".ToUpper(), SolutionText = "COURTS".ToUpper() });
        puzzle.ScrambledWords.Add(new ScrambledWord() { ScrambledText = "YTR".ToUpper(), SolutionText = "TRY".ToUpper(), SolutionLetterIndex = 2 });

        return puzzle;
    }
}
