using System.Collections.Generic;

/// <summary>
/// Null-or-empty tests written as extension calls (www.error.IsNullOrEmpty(), array.IsNullOrEmpty()).
/// </summary>
public static class ExtensionMethods
{
	public static bool IsNullOrEmpty(this string str)
	{
		return string.IsNullOrEmpty(str);
	}

	public static bool IsNullOrEmpty<T>(this ICollection<T> list)
	{
		return list == null || list.Count == 0;
	}
}
