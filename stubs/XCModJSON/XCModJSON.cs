// Stand-in for XCModJSON: JSON text to and from Hashtable, ArrayList and plain values, handed on to
// Newtonsoft.Json. Text that is not JSON decodes to null.
using System.Collections;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class XCModJSON
{
    public static string jsonEncode(object json) => JsonConvert.SerializeObject(json);

    public static object jsonDecode(string json)
    {
        try { return Convert(JToken.Parse(json)); }
        catch (JsonException) { return null; }
    }

    static object Convert(JToken token)
    {
        switch (token)
        {
            case JObject o:
                var table = new Hashtable();
                foreach (JProperty p in o.Properties()) table[p.Name] = Convert(p.Value);
                return table;
            case JArray a:
                return new ArrayList(a.Select(Convert).ToList());
            default:
                return ((JValue)token).Value;
        }
    }
}
