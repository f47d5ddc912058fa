// Stands in for SimpleJSON, which NuGet does not serve: JSON.Parse and the JSONNode members the
// scripts read, on System.Text.Json.
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        // Text that holds no JSON, as a failed request's empty text, gives null.
        public static JSONNode Parse(string text)
        {
            try
            {
                return new JSONNode(JsonDocument.Parse(text).RootElement);
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }

    // A missing key or index gives an empty node, never null, so lookups can be chained.
    public class JSONNode
    {
        readonly JsonElement element;

        internal JSONNode(JsonElement element)
        {
            this.element = element;
        }

        public JSONNode this[string key]
        {
            get
            {
                JsonElement child = default;
                bool found = element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out child);
                return new JSONNode(found ? child : default);
            }
        }

        public JSONNode this[int index]
        {
            get
            {
                bool found = element.ValueKind == JsonValueKind.Array && index >= 0 && index < element.GetArrayLength();
                return new JSONNode(found ? element[index] : default);
            }
        }

        public string Value
        {
            get
            {
                switch (element.ValueKind)
                {
                    case JsonValueKind.String:
                        return element.GetString();
                    case JsonValueKind.Number:
                        return element.GetRawText();
                    case JsonValueKind.True:
                        return "true";
                    case JsonValueKind.False:
                        return "false";
                    default:
                        return "";
                }
            }
        }

        public float AsFloat => float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0;

        public int AsInt => (int)AsFloat;
    }
}
