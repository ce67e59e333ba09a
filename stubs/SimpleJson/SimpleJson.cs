// Stand-in for the SimpleJson library: only the members the game calls, parsing handed on to System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace SimpleJson
{
    public static class SimpleJson
    {
        // Parses the text into JsonObject/JsonArray/string/double/bool/null and casts the root to T.
        public static T DeserializeObject<T>(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                return (T)ToValue(doc.RootElement);
            }
        }

        private static object ToValue(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JsonObject obj = new JsonObject();
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        obj[p.Name] = ToValue(p.Value);
                    }
                    return obj;
                case JsonValueKind.Array:
                    JsonArray arr = new JsonArray();
                    foreach (JsonElement item in e.EnumerateArray())
                    {
                        arr.Add(ToValue(item));
                    }
                    return arr;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }

    // Keeps the document's key order when enumerated.
    public class JsonObject : OrderedDictionary<string, object>
    {
        // Numbers and numeric strings, rounded to the nearest int.
        public int GetInt(string key)
        {
            return System.Convert.ToInt32(ToDouble(this[key]));
        }

        public float GetFloat(string key)
        {
            return (float)ToDouble(this[key]);
        }

        // Strings as-is, other values as their invariant text.
        public string GetString(string key)
        {
            object value = this[key];
            return value as string ?? System.Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public JsonObject GetJsonObject(string key)
        {
            return (JsonObject)this[key];
        }

        private static double ToDouble(object value)
        {
            return System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }
    }

    public class JsonArray : List<object>
    {
    }
}
