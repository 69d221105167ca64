/*
 * Deletes every UTF-16 surrogate code unit, so emoji and other characters above U+FFFF vanish;
 * null or empty input returns unchanged.
 */
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System;

public class EmojiFilter
{
	public static string RemoveEmoji(string source)
	{
		if (string.IsNullOrEmpty(source))
		    return source;

		string ret = Regex.Replace(source, @"\p{Cs}", string.Empty);

		return ret;
	}
}
