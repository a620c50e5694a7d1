/*
 * Substring helpers that give what is there instead of throwing when the text is too short.
 */
namespace Obsalin
{
	public static class StringHelper
	{
		public static string Left(string text, int length)
		{
			return text.Length <= length ? text : text.Substring(0, length);
		}

		public static string Right(string text, int length)
		{
			return text.Length <= length ? text : text.Substring(text.Length - length);
		}

		// The text between the first start and the next end after it, or "" when either is missing.
		public static string GetBetween(string text, string start, string end)
		{
			int from = text.IndexOf(start);
			if (from < 0) return "";
			from += start.Length;
			int to = text.IndexOf(end, from);
			return to < 0 ? "" : text.Substring(from, to - from);
		}
	}
}
