// Stand-in for SimpleJSON, the small JSON reader the app parses its CMS data with: JSON.Parse and
// JSONNode, here a thin view over System.Text.Json's JsonNode. A stand-in written from the app's
// callers, not the library's code.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	public static class JSON
	{
		/// <summary>Parses JSON text. Null, empty or unreadable text gives null (the last is logged).</summary>
		public static JSONNode Parse(string text)
		{
			if (string.IsNullOrWhiteSpace(text))
				return null;
			try
			{
				return JSONNode.Wrap(JsonNode.Parse(text));
			}
			catch (JsonException ex)
			{
				UnityEngine.Debug.Log("JSON parse error: " + ex.Message);
				return null;
			}
		}
	}

	/// <summary>
	/// One value of a JSON document: an object, an array, a string, a number or a bool. A missing key
	/// or index, and a JSON null, give null.
	/// </summary>
	public class JSONNode
	{
		readonly JsonNode node;

		JSONNode(JsonNode node)
		{
			this.node = node;
		}

		internal static JSONNode Wrap(JsonNode node)
		{
			return node == null ? null : new JSONNode(node);
		}

		/// <summary>An object's member by key; null when missing or when this is not an object.</summary>
		public JSONNode this[string key]
		{
			get
			{
				if (key != null && node is JsonObject obj && obj.TryGetPropertyValue(key, out JsonNode child))
					return Wrap(child);
				return null;
			}
		}

		/// <summary>An array's item, or an object's member by position; null when out of range.</summary>
		public JSONNode this[int index]
		{
			get
			{
				if (node is JsonArray array)
					return index >= 0 && index < array.Count ? Wrap(array[index]) : null;
				if (node is JsonObject obj)
					return index >= 0 && index < obj.Count ? Wrap(obj[index]) : null;
				return null;
			}
		}

		/// <summary>The number of items of an array or members of an object; 0 for other values.</summary>
		public int Count
		{
			get
			{
				if (node is JsonArray array)
					return array.Count;
				if (node is JsonObject obj)
					return obj.Count;
				return 0;
			}
		}

		/// <summary>A string's text, a number's digits, "true" or "false"; an object's or array's JSON text.</summary>
		public string Value
		{
			get
			{
				switch (node.GetValueKind())
				{
					case JsonValueKind.String:
						return node.GetValue<string>();
					case JsonValueKind.Number:
						return node.ToJsonString();
					case JsonValueKind.True:
						return "true";
					case JsonValueKind.False:
						return "false";
					default:
						return ToString();
				}
			}
		}

		/// <summary>The value as an int (a fractional number is cut); 0 when it is not a number.</summary>
		public int AsInt
		{
			get { return (int)AsDouble; }
		}

		/// <summary>The value as a float; 0 when it is not a number.</summary>
		public float AsFloat
		{
			get { return (float)AsDouble; }
		}

		/// <summary>true for true, "true" and non-zero numbers.</summary>
		public bool AsBool
		{
			get
			{
				switch (node.GetValueKind())
				{
					case JsonValueKind.True:
						return true;
					case JsonValueKind.Number:
						return AsDouble != 0;
					case JsonValueKind.String:
						bool result;
						return bool.TryParse(Value, out result) && result;
					default:
						return false;
				}
			}
		}

		/// <summary>This node when it is an array, else null.</summary>
		public JSONNode AsArray
		{
			get { return node is JsonArray ? this : null; }
		}

		double AsDouble
		{
			get
			{
				double result;
				return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0;
			}
		}

		/// <summary>The node as JSON text.</summary>
		public override string ToString()
		{
			return node.ToJsonString(TextOptions);
		}

		static readonly JsonSerializerOptions TextOptions = new JsonSerializerOptions
		{
			Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
		};

		public static implicit operator string(JSONNode node)
		{
			return node is null ? null : node.Value;
		}
	}
}
