// MiniJSON stand-in: JSON to and from dictionaries, lists and plain values.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null)
			{
				return null;
			}
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json))
				{
					return ToPlain(doc.RootElement);
				}
			}
			catch (System.Text.Json.JsonException)
			{
				return null;
			}
		}

		public static string Serialize(object obj)
		{
			// Newtonsoft writes other objects as JSON objects of their public members; MiniJSON
			// writes their ToString() text as a string.
			return Newtonsoft.Json.JsonConvert.SerializeObject(obj);
		}

		private static object ToPlain(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> obj = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject())
					{
						obj[p.Name] = ToPlain(p.Value);
					}
					return obj;
				case JsonValueKind.Array:
					return e.EnumerateArray().Select(ToPlain).ToList();
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.Number:
					long n;
					return e.TryGetInt64(out n) ? (object)n : e.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}
	}
}
