// JsonFx stand-in: the writer, which writes the public fields and properties of an object as JSON.
using Newtonsoft.Json;

namespace JsonFx.Json
{
	public static class JsonWriter
	{
		public static string Serialize(object value)
		{
			return JsonConvert.SerializeObject(value, JsonReader.Settings);
		}
	}
}
