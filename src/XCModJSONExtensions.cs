/*
 * Extension methods that pass a Hashtable or a string dictionary to XCModJSON.jsonEncode, or a
 * string to jsonDecode. The decoded result is cast with as, so a different top-level JSON type
 * yields null.
 */
using System.Collections;
using System.Collections.Generic;

public static class XCModJSONExtensions
{
    public static string toJson(this Hashtable obj)
    {
        return XCModJSON.jsonEncode(obj);
    }
    public static string toJson(this Dictionary<string,string> obj)
    {
        return XCModJSON.jsonEncode(obj);
    }
    public static ArrayList arrayListFromJson(this string json)
    {
        return XCModJSON.jsonDecode(json) as ArrayList;
    }
    public static Hashtable hashtableFromJson(this string json)
    {
        return XCModJSON.jsonDecode(json) as Hashtable;
    }
}
