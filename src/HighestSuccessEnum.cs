/// <summary>
/// Success levels run from None 0 to BookBeaten 3, so values compare in order as numbers.
/// </summary>
public enum HighestSuccessEnum
{
	None,

	PuzzleBeaten,

	PageBeaten,

	BookBeaten
}
