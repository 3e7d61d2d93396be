// Replacement for the JSONObject plug-in that cuerpochat reads the chat server's answers with,
// on System.Text.Json, with only the members cuerpochat uses.
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type;
	public string str;
	public List<JSONObject> list;
	public List<string> keys;

	// Text that is not JSON gives a NULL object.
	public JSONObject(string str, int maxDepth = -2, bool storeExcessLevels = false, bool strict = false)
	{
		try
		{
			// maxDepth, storeExcessLevels and strict are ignored here, unlike in the plug-in.
			using (JsonDocument doc = JsonDocument.Parse(str)) Read(doc.RootElement);
		}
		catch (JsonException) { type = Type.NULL; }
	}

	JSONObject(JsonElement e) { Read(e); }

	void Read(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				type = Type.OBJECT;
				list = new List<JSONObject>();
				keys = new List<string>();
				foreach (JsonProperty p in e.EnumerateObject()) { keys.Add(p.Name); list.Add(new JSONObject(p.Value)); }
				break;
			case JsonValueKind.Array:
				type = Type.ARRAY;
				list = new List<JSONObject>();
				foreach (JsonElement item in e.EnumerateArray()) list.Add(new JSONObject(item));
				break;
			case JsonValueKind.String: type = Type.STRING; str = e.GetString(); break;
			// Numbers go in str and booleans keep no value here; the plug-in holds them in n and
			// b.
			case JsonValueKind.Number: type = Type.NUMBER; str = e.GetRawText(); break;
			case JsonValueKind.True: case JsonValueKind.False: type = Type.BOOL; break;
			default: type = Type.NULL; break;
		}
	}

	public int Count { get { return list == null ? 0 : list.Count; } }

	public JSONObject this[int index] { get { return index >= 0 && index < Count ? list[index] : null; } }

	public JSONObject this[string key]
	{
		get
		{
			int i = keys == null ? -1 : keys.IndexOf(key);
			return i < 0 ? null : list[i];
		}
	}

	public void Add(JSONObject obj)
	{
		if (list == null) { list = new List<JSONObject>(); type = Type.ARRAY; }
		list.Add(obj);
	}

	public static implicit operator bool(JSONObject o) { return o != null; }
}
