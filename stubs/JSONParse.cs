// UnityScript's JSONParse: JSON text to Hashtable, UnityScript.Lang.Array, string, double, bool or null, parsed by System.Text.Json (reached as JSONParse.JSONParse through a global using alias in Game.csproj)
using System;
using System.Collections;
using System.Text.Json;

namespace UnityScriptJson
{
	public static class JSONParser
	{
		public static object JSONParse(string json)
		{
			try {
				using (JsonDocument doc = JsonDocument.Parse(json))
					return ParseValue(doc.RootElement);
			} catch (Exception) {
				return null;
			}
		}

		private static object ParseValue(JsonElement e)
		{
			switch (e.ValueKind) {
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject())
					table[p.Name] = ParseValue(p.Value);
				return table;
			case JsonValueKind.Array:
				UnityScript.Lang.Array array = new UnityScript.Lang.Array();
				foreach (JsonElement item in e.EnumerateArray())
					array.Add(ParseValue(item));
				return array;
			case JsonValueKind.String:
				return e.GetString();
			case JsonValueKind.Number:
				return e.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			}
			return null;
		}
	}
}
