/*
 * Exposes a line number and a line position, plus a HasLineInfo check that callers can make before
 * reading them.
 */
namespace Newtonsoft.Json
{
	public interface IJsonLineInfo
	{
		bool HasLineInfo();

		int LineNumber
		{
			get;
		}

		int LinePosition
		{
			get;
		}
	}
}
