/*
 * Stand-in for the Prime31 plug-ins' JSON helper: jsonDecode turns JSON text into Hashtable
 * (objects), ArrayList (arrays), double (numbers), string, bool or null; bad text gives null.
 */
using System.Collections;
using System.Text.Json;
using UnityEngine;

namespace Prime31
{
	public static class Json
	{
		public static object jsonDecode(string json)
		{
			if (json == null) return null;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json))
					return Convert(doc.RootElement);
			}
			catch (JsonException e)
			{
				Debug.LogWarning("jsonDecode: " + e.Message);
				return null;
			}
		}

		static object Convert(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Hashtable table = new Hashtable();
					foreach (JsonProperty p in e.EnumerateObject())
						table[p.Name] = Convert(p.Value);
					return table;
				case JsonValueKind.Array:
					ArrayList list = new ArrayList();
					foreach (JsonElement item in e.EnumerateArray())
						list.Add(Convert(item));
					return list;
				case JsonValueKind.Number:
					return e.GetDouble();
				case JsonValueKind.String:
					return e.GetString();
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
