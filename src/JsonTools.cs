/*
 * Reads JSON with Newtonsoft.Json but writes it with Unity's JsonUtility, so the two directions
 * follow different serialization rules.
 */
using UnityEngine;
using Newtonsoft.Json;

public static class JsonTools
{
    public static T ReadObject<T>(string jsonObj)
    {
        var temp = JsonConvert.DeserializeObject<T>(jsonObj);
        return temp;
    }

    public static string WriteObject<T>(T jsonObj)
    {
        return JsonUtility.ToJson(jsonObj);
    }
}
