// Stand-in for the JsonFx.Json reader and writer (the library is absent): the work is handed on to Newtonsoft.Json.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace JsonFx.Json
{
	public class JsonReader
	{
		static readonly JsonSerializerSettings settings = new JsonSerializerSettings
		{
			MissingMemberHandling = MissingMemberHandling.Ignore,
			NullValueHandling = NullValueHandling.Ignore,
			DateParseHandling = DateParseHandling.None,
			Converters = { new PlainObjectConverter() },
		};

		/// <summary>Public fields and properties are filled by name; members missing on either side are skipped.</summary>
		public static T Deserialize<T>(string value)
		{
			return JsonConvert.DeserializeObject<T>(value, settings);
		}

		public static object Deserialize(string value, Type type)
		{
			return JsonConvert.DeserializeObject(value, type, settings);
		}

		/// <summary>Untyped, as JsonFx: an object gives Dictionary&lt;string, object&gt;, an array object[], a number int, long or double.</summary>
		public static object Deserialize(string value)
		{
			return Deserialize(value, typeof(object));
		}

		internal static object ToPlain(JToken token)
		{
			switch (token.Type)
			{
				case JTokenType.Object:
					var dict = new Dictionary<string, object>();
					foreach (JProperty p in ((JObject)token).Properties())
						dict[p.Name] = ToPlain(p.Value);
					return dict;
				case JTokenType.Array:
					var array = (JArray)token;
					var items = new object[array.Count];
					for (int i = 0; i < items.Length; i++)
						items[i] = ToPlain(array[i]);
					return items;
				case JTokenType.Integer:
					long l = token.Value<long>();
					return (l >= int.MinValue && l <= int.MaxValue) ? (object)(int)l : l;
				case JTokenType.Null:
				case JTokenType.Undefined:
					return null;
				default:
					return ((JValue)token).Value;
			}
		}

		/// <summary>Turns whatever lands in an object-typed place into plain dictionaries, arrays and values.</summary>
		class PlainObjectConverter : JsonConverter
		{
			public override bool CanConvert(Type objectType) { return objectType == typeof(object); }
			public override bool CanWrite { get { return false; } }

			public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
			{
				return ToPlain(JToken.Load(reader));
			}

			public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, JsonSerializer serializer)
			{
				throw new NotSupportedException();
			}
		}
	}

	public class JsonWriter
	{
		static readonly JsonSerializerSettings settings = new JsonSerializerSettings
		{
			ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
			Converters = { new StringEnumConverter() },
		};

		/// <summary>Public fields and properties, enums by name, as JsonFx writes them.</summary>
		public static string Serialize(object value)
		{
			return JsonConvert.SerializeObject(value, settings);
		}
	}
}
