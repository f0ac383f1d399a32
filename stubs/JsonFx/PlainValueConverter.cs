// JsonFx stand-in: reads JSON into object, Dictionary<string, object>, object[] and number targets as JsonFx does.
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;

namespace JsonFx.Json
{
	internal class PlainValueConverter : JsonConverter
	{
		private static readonly Type[] Numbers = { typeof(int), typeof(long), typeof(short), typeof(byte), typeof(float), typeof(double), typeof(decimal) };

		public override bool CanWrite
		{
			get { return false; }
		}

		public override bool CanConvert(Type objectType)
		{
			return objectType == typeof(object) || objectType == typeof(Dictionary<string, object>) || objectType == typeof(object[]) || Array.IndexOf(Numbers, objectType) >= 0;
		}

		public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			if (Array.IndexOf(Numbers, objectType) < 0)
			{
				return Read(reader);
			}
			object value = reader.Value;
			if (value == null)
			{
				return Activator.CreateInstance(objectType);
			}
			if (value is string)
			{
				value = decimal.Parse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture);
			}
			return Convert.ChangeType(value, objectType, CultureInfo.InvariantCulture);
		}

		public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, JsonSerializer serializer)
		{
			throw new NotSupportedException();
		}

		private static object Read(Newtonsoft.Json.JsonReader reader)
		{
			while (reader.TokenType == JsonToken.Comment && reader.Read())
			{
			}
			switch (reader.TokenType)
			{
				case JsonToken.StartObject:
					Dictionary<string, object> obj = new Dictionary<string, object>();
					while (reader.Read() && reader.TokenType != JsonToken.EndObject)
					{
						if (reader.TokenType == JsonToken.PropertyName)
						{
							string key = (string)reader.Value;
							reader.Read();
							obj[key] = Read(reader);
						}
					}
					return obj;
				case JsonToken.StartArray:
					List<object> list = new List<object>();
					while (reader.Read() && reader.TokenType != JsonToken.EndArray)
					{
						if (reader.TokenType != JsonToken.Comment)
						{
							list.Add(Read(reader));
						}
					}
					return list.ToArray();
				case JsonToken.Integer:
					long n = (long)reader.Value;
					return n >= int.MinValue && n <= int.MaxValue ? (object)(int)n : n;
				case JsonToken.Float:
					return Convert.ToDouble(reader.Value);
				case JsonToken.Undefined:
					return null;
				default:
					return reader.Value;
			}
		}
	}
}
