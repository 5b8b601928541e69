/*
 * Builds cover image paths for a book from its FolderName. Folder Animals gives
 * "BookCovers/bookfront_Animals", or "bookfront_Animals" without the folder prefix.
 */
using System.Collections.Generic;

public static class BookPathHelper {

	private static Dictionary<string, UnityEngine.Sprite> ImageLookup = new Dictionary<string, UnityEngine.Sprite>();

	public static string GetBookImagePath(ScrambleBookDefinition book) {
		return string.Format("BookCovers/bookfront_{0}", book.FolderName);
	}

	public static string GetBookImagePathWithoutFolder(ScrambleBookDefinition book) {
		return string.Format("bookfront_{0}", book.FolderName);
	}
}
