// Stand-in for the easy.JSON parser, on System.Text.Json: objects become Hashtables, arrays
// ArrayLists, numbers int (long past int, double with a fraction), and success tells whether the
// text parsed.
using System.Collections;
using System.Text.Json;

namespace easy
{
    public static class JSON
    {
        public static object JsonDecode(string json, ref bool success)
        {
            try
            {
                using (var doc = JsonDocument.Parse(json))
                {
                    success = true;
                    return Convert(doc.RootElement);
                }
            }
            catch (JsonException)
            {
                success = false;
                return null;
            }
        }

        static object Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var table = new Hashtable();
                    foreach (var p in e.EnumerateObject()) table[p.Name] = Convert(p.Value);
                    return table;
                case JsonValueKind.Array:
                    var list = new ArrayList();
                    foreach (var item in e.EnumerateArray()) list.Add(Convert(item));
                    return list;
                case JsonValueKind.Number:
                    if (e.TryGetInt32(out int i)) return i;
                    if (e.TryGetInt64(out long l)) return l;
                    return e.GetDouble();
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }
}
