// fastJSON's JsonParser (early source): JSON text to Dictionary<string,object>, List<object>, string, double, bool or null, parsed by System.Text.Json
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace fastJSON
{
	public class JsonParser
	{
		public static object JsonDecode(string json)
		{
			bool success = true;
			return JsonDecode(json, ref success);
		}

		public static object JsonDecode(string json, ref bool success)
		{
			try {
				using (JsonDocument doc = JsonDocument.Parse(json)) {
					success = true;
					return ParseValue(doc.RootElement);
				}
			} catch (Exception) {
				success = false;
				return null;
			}
		}

		private static object ParseValue(JsonElement e)
		{
			switch (e.ValueKind) {
			case JsonValueKind.Object:
				Dictionary<string, object> table = new Dictionary<string, object>();
				foreach (JsonProperty p in e.EnumerateObject())
					table[p.Name] = ParseValue(p.Value);
				return table;
			case JsonValueKind.Array:
				List<object> array = new List<object>();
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
