// Stand-in for CJSON's JSONObject, the third-party JSON object TimedBonusManager keeps the daily
// bonus states in: numbers, objects of named fields and arrays. Parsing and printing are handed to
// System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace CJSON
{
	public class JSONObject
	{
		public enum Type { NULL, NUMBER, OBJECT, ARRAY }

		public Type type = Type.NULL;
		// The values: an array's items, or an object's fields in the order of keys.
		public List<JSONObject> list = new List<JSONObject>();
		public List<string> keys = new List<string>();
		public float n;

		public JSONObject()
		{
		}

		public JSONObject(string str)
		{
			Read(JsonNode.Parse(str));
		}

		JSONObject(JsonNode node)
		{
			Read(node);
		}

		public JSONObject this[int index]
		{
			get { return list[index]; }
		}

		public void AddField(string name, int val)
		{
			type = Type.OBJECT;
			keys.Add(name);
			list.Add(new JSONObject { type = Type.NUMBER, n = val });
		}

		public void Add(JSONObject obj)
		{
			type = Type.ARRAY;
			list.Add(obj);
		}

		/// <summary>The field of that name, or null.</summary>
		public JSONObject GetField(string name)
		{
			int index = keys.IndexOf(name);
			return index < 0 ? null : list[index];
		}

		public string print()
		{
			JsonNode node = Write();
			return node == null ? "null" : node.ToJsonString();
		}

		void Read(JsonNode node)
		{
			if (node is JsonObject) {
				type = Type.OBJECT;
				foreach (KeyValuePair<string, JsonNode> field in (JsonObject)node) {
					keys.Add(field.Key);
					list.Add(new JSONObject(field.Value));
				}
			}
			else if (node is JsonArray) {
				type = Type.ARRAY;
				foreach (JsonNode item in (JsonArray)node) {
					list.Add(new JSONObject(item));
				}
			}
			else if (node != null && node.GetValueKind() == JsonValueKind.Number) {
				type = Type.NUMBER;
				n = node.GetValue<float>();
			}
		}

		JsonNode Write()
		{
			switch (type) {
				case Type.NUMBER:
					return JsonValue.Create(n);
				case Type.OBJECT:
					JsonObject obj = new JsonObject();
					for (int i = 0; i < list.Count; i++) {
						obj[keys[i]] = list[i].Write();
					}
					return obj;
				case Type.ARRAY:
					JsonArray array = new JsonArray();
					foreach (JSONObject item in list) {
						array.Add(item.Write());
					}
					return array;
				default:
					return null;
			}
		}
	}
}
