// Stand-in for the SimpleJSON library: only the members the game calls, parsing handed on to System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            return JSONNode.Parse(text);
        }
    }

    // A read-only view of one JSON value; a missing value has ValueKind Undefined.
    public class JSONNode
    {
        protected readonly JsonElement element;

        internal JSONNode(JsonElement element)
        {
            this.element = element;
        }

        public static JSONNode Parse(string text)
        {
            using (JsonDocument doc = JsonDocument.Parse(text))
            {
                return Wrap(doc.RootElement.Clone());
            }
        }

        internal static JSONNode Wrap(JsonElement e)
        {
            return e.ValueKind == JsonValueKind.Array ? new JSONArray(e) : new JSONNode(e);
        }

        public JSONNode this[string key]
        {
            get
            {
                if (element.ValueKind == JsonValueKind.Object && key != null
                    && element.TryGetProperty(key, out JsonElement child))
                {
                    return Wrap(child);
                }
                return new JSONNode(default);
            }
        }

        public JSONNode this[int index]
        {
            get
            {
                if (element.ValueKind == JsonValueKind.Array
                    && index >= 0 && index < element.GetArrayLength())
                {
                    return Wrap(element[index]);
                }
                return new JSONNode(default);
            }
        }

        // Text of the value: strings as-is, numbers as written, "true"/"false"/"null"; "" otherwise.
        public string Value
        {
            get
            {
                switch (element.ValueKind)
                {
                    case JsonValueKind.String: return element.GetString();
                    case JsonValueKind.Number: return element.GetRawText();
                    case JsonValueKind.True: return "true";
                    case JsonValueKind.False: return "false";
                    case JsonValueKind.Null: return "null";
                    default: return "";
                }
            }
        }

        public bool AsBool
        {
            get
            {
                return element.ValueKind == JsonValueKind.True
                    || (element.ValueKind == JsonValueKind.String
                        && string.Equals(element.GetString(), "true", System.StringComparison.OrdinalIgnoreCase));
            }
        }

        // Numbers and numeric strings, truncated toward zero; 0 when not a number.
        public int AsInt
        {
            get
            {
                if (double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double d)
                    && d > int.MinValue - 1.0 && d < int.MaxValue + 1.0)
                {
                    return (int)d;
                }
                return 0;
            }
        }

        public JSONArray AsArray
        {
            get { return this as JSONArray; }
        }

        // Elements of an array or values of an object; empty for anything else.
        public IEnumerable<JSONNode> Children
        {
            get
            {
                if (element.ValueKind == JsonValueKind.Array)
                {
                    foreach (JsonElement e in element.EnumerateArray())
                    {
                        yield return Wrap(e);
                    }
                }
                else if (element.ValueKind == JsonValueKind.Object)
                {
                    foreach (JsonProperty p in element.EnumerateObject())
                    {
                        yield return Wrap(p.Value);
                    }
                }
            }
        }
    }

    public class JSONArray : JSONNode
    {
        internal JSONArray(JsonElement element) : base(element)
        {
        }

        public int Count
        {
            get { return element.GetArrayLength(); }
        }
    }
}
