// Stand-in for the GameSparks SDK (GameSparks.Core): GSData, GSObject and GSRequestData as JSON-backed dictionaries.
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameSparks.Core
{
	public class GSData
	{
		internal readonly JObject data;

		public GSData() : this(new JObject()) { }
		internal GSData(JObject data) { this.data = data ?? new JObject(); }

		public string JSON => data.ToString(Formatting.None);
		public override string ToString() => JSON;

		JToken Get(string name)
		{
			JToken t = data[name];
			return t == null || t.Type == JTokenType.Null ? null : t;
		}

		internal bool Has(string name) => Get(name) != null;
		public string GetString(string name) => (string)Get(name);
		public int? GetInt(string name) => (int?)Get(name);
		public long? GetLong(string name) => (long?)Get(name);
		public bool? GetBoolean(string name) => (bool?)Get(name);
		public GSData GetGSData(string name) => Get(name) is JObject o ? new GSData(o) : null;

		public List<GSData> GetGSDataList(string name)
		{
			if (!(Get(name) is JArray a)) return null;
			List<GSData> list = new List<GSData>();
			foreach (JToken t in a) list.Add(t is JObject o ? new GSData(o) : null);
			return list;
		}

		internal static JObject Parse(string json) =>
			JsonConvert.DeserializeObject<JObject>(json, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
	}

	public class GSObject : GSData
	{
		internal GSObject(JObject data) : base(data) { }
	}

	public class GSRequestData : GSData
	{
		public GSRequestData() { }
		public GSRequestData(string json) : base(Parse(json)) { }

		public GSRequestData AddString(string name, string value) { data[name] = value; return this; }
		public GSRequestData AddNumber(string name, long value) { data[name] = value; return this; }
		public GSRequestData AddBoolean(string name, bool value) { data[name] = value; return this; }
		public GSRequestData AddStringList(string name, List<string> value) { data[name] = value == null ? null : new JArray(value); return this; }
		public GSRequestData AddObject(string name, GSData value) { data[name] = value?.data.DeepClone(); return this; }
	}
}
