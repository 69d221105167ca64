// Shared JSON reader/writer behind the MiniJSON and MiniJSON3 stand-ins (containers and number types chosen by each).
using System;
using System.Collections;
using System.Globalization;
using System.Text;

/// <summary>
/// Recursive-descent JSON reader and writer. Parse reads one value with Value, skips trailing
/// whitespace and returns null if any text is left over. Bad input and reading past the end both
/// surface as exceptions that Parse turns into null. With integers set, "[1, 2.5]" gives a long 1
/// and a double 2.5. Write checks strings before dictionaries and other enumerables, so a string is
/// quoted rather than written as an array. Floats and doubles are written round-trip in the
/// invariant culture.
/// </summary>
internal class JsonText
{
	readonly string s;
	int i;
	readonly Func<IDictionary> newObject;
	readonly Func<IList> newArray;
	readonly bool integers;

	JsonText(string s, Func<IDictionary> newObject, Func<IList> newArray, bool integers)
	{
		this.s = s; this.newObject = newObject; this.newArray = newArray; this.integers = integers;
	}

	// Parses json; null when it is not valid JSON. integers: whole numbers come back as long, others as double.
	public static object Parse(string json, Func<IDictionary> newObject, Func<IList> newArray, bool integers)
	{
		if (json == null) return null;
		try
		{
			JsonText p = new JsonText(json, newObject, newArray, integers);
			object v = p.Value();
			p.Skip();
			return p.i == json.Length ? v : null;
		}
		catch (FormatException) { return null; }
		catch (OverflowException) { return null; }
		catch (IndexOutOfRangeException) { return null; }
	}

	void Skip() { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; }

	void Expect(string word)
	{
		if (string.CompareOrdinal(s, i, word, 0, word.Length) != 0) throw new FormatException(word);
		i += word.Length;
	}

	object Value()
	{
		Skip();
		char c = s[i];
		if (c == '{')
		{
			IDictionary d = newObject(); i++; Skip();
			if (s[i] == '}') { i++; return d; }
			while (true)
			{
				Skip();
				if (s[i] != '"') throw new FormatException("key");
				string key = Str(); Skip(); Expect(":");
				d[key] = Value(); Skip();
				if (s[i++] == '}') return d;
				if (s[i - 1] != ',') throw new FormatException(",");
			}
		}
		if (c == '[')
		{
			IList l = newArray(); i++; Skip();
			if (s[i] == ']') { i++; return l; }
			while (true)
			{
				l.Add(Value()); Skip();
				if (s[i++] == ']') return l;
				if (s[i - 1] != ',') throw new FormatException(",");
			}
		}
		if (c == '"') return Str();
		if (c == 't') { Expect("true"); return true; }
		if (c == 'f') { Expect("false"); return false; }
		if (c == 'n') { Expect("null"); return null; }
		int start = i;
		while (i < s.Length && "+-0123456789.eE".IndexOf(s[i]) >= 0) i++;
		string num = s.Substring(start, i - start);
		if (integers && num.IndexOfAny(new[] { '.', 'e', 'E' }) < 0) return long.Parse(num, CultureInfo.InvariantCulture);
		return double.Parse(num, NumberStyles.Float, CultureInfo.InvariantCulture);
	}

	string Str()
	{
		StringBuilder sb = new StringBuilder();
		i++;
		while (true)
		{
			char c = s[i++];
			if (c == '"') return sb.ToString();
			if (c != '\\') { sb.Append(c); continue; }
			c = s[i++];
			switch (c)
			{
				case 'b': sb.Append('\b'); break;
				case 'f': sb.Append('\f'); break;
				case 'n': sb.Append('\n'); break;
				case 'r': sb.Append('\r'); break;
				case 't': sb.Append('\t'); break;
				case 'u': sb.Append((char)Convert.ToInt32(s.Substring(i, 4), 16)); i += 4; break;
				default: sb.Append(c); break;
			}
		}
	}

	public static string Write(object v)
	{
		StringBuilder sb = new StringBuilder();
		Write(sb, v);
		return sb.ToString();
	}

	static void Write(StringBuilder sb, object v)
	{
		if (v == null) sb.Append("null");
		else if (v is string || v is char || v is Enum) Quote(sb, v.ToString());
		else if (v is bool) sb.Append((bool)v ? "true" : "false");
		else if (v is IDictionary)
		{
			sb.Append('{');
			bool first = true;
			foreach (DictionaryEntry e in (IDictionary)v)
			{
				if (!first) sb.Append(',');
				first = false;
				Quote(sb, e.Key.ToString());
				sb.Append(':');
				Write(sb, e.Value);
			}
			sb.Append('}');
		}
		else if (v is IEnumerable)
		{
			sb.Append('[');
			bool first = true;
			foreach (object o in (IEnumerable)v)
			{
				if (!first) sb.Append(',');
				first = false;
				Write(sb, o);
			}
			sb.Append(']');
		}
		else if (v is float) sb.Append(((float)v).ToString("R", CultureInfo.InvariantCulture));
		else if (v is double) sb.Append(((double)v).ToString("R", CultureInfo.InvariantCulture));
		else if (v is IConvertible) sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture));
		else Quote(sb, v.ToString());
	}

	static void Quote(StringBuilder sb, string str)
	{
		sb.Append('"');
		foreach (char c in str)
		{
			switch (c)
			{
				case '"': sb.Append("\\\""); break;
				case '\\': sb.Append("\\\\"); break;
				case '\b': sb.Append("\\b"); break;
				case '\f': sb.Append("\\f"); break;
				case '\n': sb.Append("\\n"); break;
				case '\r': sb.Append("\\r"); break;
				case '\t': sb.Append("\\t"); break;
				default:
					if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
					else sb.Append(c);
					break;
			}
		}
		sb.Append('"');
	}
}
