/*
 * Wraps one string under the key "first" in a Hashtable and reads it back, returning "!error!"
 * when that key is absent.
 */
using System.Collections;

public static class NotificationUtilities {

	public static Hashtable GetSimpleHashTableWrapper(string value)
	{
		Hashtable ht = new Hashtable();
		ht.Add("first", value);
		return ht;
	}

	public static string GetStringFromSimpleHashTableWarpper(Hashtable ht) {
		if (!ht.ContainsKey("first")) {
			return "!error!";
		}
		return ht["first"].ToString();
	}
}
