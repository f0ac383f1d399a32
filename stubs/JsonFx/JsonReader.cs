// JsonFx stand-in: the reader, which fills plain classes from JSON through Newtonsoft.Json.
using Newtonsoft.Json;

namespace JsonFx.Json
{
	public static class JsonReader
	{
		internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
		{
			DateParseHandling = DateParseHandling.None,
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
			Converters = { new PlainValueConverter() }
		};

		public static T Deserialize<T>(string value)
		{
			return JsonConvert.DeserializeObject<T>(value, Settings);
		}
	}
}
