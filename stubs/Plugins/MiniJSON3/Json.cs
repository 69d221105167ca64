// Stand-in for the MiniJSON (v3) plug-in, namespace MiniJSON3: Json.Serialize/Deserialize with Dictionary<string, object>/List<object>.
using System.Collections.Generic;

namespace MiniJSON3
{
	public static class Json
	{
		// Objects become Dictionary<string, object>, arrays List<object>, numbers long or double; null when not valid JSON.
		public static object Deserialize(string json)
		{
			return JsonText.Parse(json, () => new Dictionary<string, object>(), () => new List<object>(), true);
		}

		public static string Serialize(object obj)
		{
			return JsonText.Write(obj);
		}
	}
}
