// Stand-in for the MiniJSON plug-in: jsonEncode/jsonDecode between JSON text and Hashtable/ArrayList/double/string/bool.
using System.Collections;

public class MiniJSON
{
	// Objects become Hashtable, arrays ArrayList, numbers double; null when the text is not valid JSON.
	public static object jsonDecode(string json)
	{
		return JsonText.Parse(json, () => new Hashtable(), () => new ArrayList(), false);
	}

	public static string jsonEncode(object json)
	{
		return JsonText.Write(json);
	}
}
