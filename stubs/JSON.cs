// Stand-in for Boomlagoon JSON (the game's copy has the namespace renamed to JSON): JSONObject, JSONArray and JSONValue
// as UIRankUserList reads them, a thin wrapper over System.Text.Json. As in Boomlagoon, Parse gives null on bad input,
// and a missing key gives null (GetString, GetObject, GetArray) or NaN (GetNumber).
using System.Text.Json;

namespace JSON {
	public class JSONObject {
		readonly JsonElement element;

		JSONObject(JsonElement element) {
			this.element = element;
		}

		public static JSONObject Parse(string jsonString) {
			if (string.IsNullOrEmpty(jsonString)) {
				return null;
			}
			try {
				using (JsonDocument document = JsonDocument.Parse(jsonString)) {
					if (document.RootElement.ValueKind != JsonValueKind.Object) {
						return null;
					}
					return new JSONObject(document.RootElement.Clone());
				}
			}
			catch (JsonException) {
				return null;
			}
		}

		public bool ContainsKey(string key) {
			JsonElement value;
			return element.TryGetProperty(key, out value);
		}

		public double GetNumber(string key) {
			JsonElement value;
			if (element.TryGetProperty(key, out value) && value.ValueKind == JsonValueKind.Number) {
				return value.GetDouble();
			}
			return double.NaN;
		}

		public string GetString(string key) {
			JsonElement value;
			if (element.TryGetProperty(key, out value) && value.ValueKind == JsonValueKind.String) {
				return value.GetString();
			}
			return null;
		}

		public JSONObject GetObject(string key) {
			JsonElement value;
			if (element.TryGetProperty(key, out value) && value.ValueKind == JsonValueKind.Object) {
				return new JSONObject(value);
			}
			return null;
		}

		public JSONArray GetArray(string key) {
			JsonElement value;
			if (element.TryGetProperty(key, out value) && value.ValueKind == JsonValueKind.Array) {
				return new JSONArray(value);
			}
			return null;
		}
	}

	public class JSONArray {
		readonly JsonElement element;

		internal JSONArray(JsonElement element) {
			this.element = element;
		}

		public int Length {
			get { return element.GetArrayLength(); }
		}

		public JSONValue this[int index] {
			get { return new JSONValue(element[index]); }
		}
	}

	public class JSONValue {
		readonly JsonElement element;

		internal JSONValue(JsonElement element) {
			this.element = element;
		}

		// The value's JSON text (an object comes out as "{...}", ready for JSONObject.Parse).
		public override string ToString() {
			return element.GetRawText();
		}
	}
}
