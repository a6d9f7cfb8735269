// Stand-in for the MiniJSON single-file JSON reader (MiniJSON.Json), written from ShopForAndroid: Deserialize
// hands the text to System.Text.Json and gives back plain objects: objects as Dictionary<string, object>
// (an IDictionary), arrays as List<object> (an IList), strings, long or double, bool and null.
using System.Collections.Generic;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			using (JsonDocument doc = JsonDocument.Parse(json)) {
				return ToObject(doc.RootElement);
			}
		}

		private static object ToObject(JsonElement e)
		{
			switch (e.ValueKind) {
			case JsonValueKind.Object:
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach (JsonProperty p in e.EnumerateObject()) {
					dict[p.Name] = ToObject(p.Value);
				}
				return dict;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach (JsonElement item in e.EnumerateArray()) {
					list.Add(ToObject(item));
				}
				return list;
			case JsonValueKind.String:	return e.GetString();
			case JsonValueKind.Number:	return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
			case JsonValueKind.True:	return true;
			case JsonValueKind.False:	return false;
			default:					return null;
			}
		}
	}
}
