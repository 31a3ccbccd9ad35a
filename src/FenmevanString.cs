using System.Text;

/// <summary>
/// String helpers for nicknames.
/// </summary>
public static class FenmevanString
{
	/// <summary>
	/// Drops emoji and pictographs (characters outside the basic plane, the symbol blocks 2600-27BF,
	/// variation selectors and the zero-width joiner) so a nickname fits the game font.
	/// </summary>
	public static string RemoveEmojiString(string str)
	{
		if (string.IsNullOrEmpty(str))
			return str;
		StringBuilder sb = new StringBuilder(str.Length);
		foreach (char c in str)
		{
			if (char.IsSurrogate(c) || (c >= '\u2600' && c <= '\u27BF') || (c >= '\uFE00' && c <= '\uFE0F') || c == '\u200D')
				continue;
			sb.Append(c);
		}
		return sb.ToString();
	}
}
