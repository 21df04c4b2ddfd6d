/*
 * Wraps a raw JSON array under a "list" key so that JsonList<T> can deserialize it.
 */
using System.Collections.Generic;

public static class JsonAssistTool {

    public static string GetJsonList(string json) {
        return "{\"list\":" + json + "}";
    }
    
}

[System.Serializable]
public class JsonList<T> {
    public List<T> list;
}
