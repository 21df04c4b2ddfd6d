/*
 * Wraps an array in an object with an Items field, because Unity's JsonUtility cannot read or
 * write a top-level array.
 */
using System;
using UnityEngine;

public static class JsonHelper
{
    [Serializable]
    class Wrapper<T>
    {
        /// <summary>
        /// The JSON key must be Items exactly, as in {"Items":[...]}.
        /// </summary>
        public T[] Items;
    }

    public static T[] FromJson<T>(string json)
    {
        Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(json);
        return wrapper.Items;
    }

    public static string ToJson<T>(T[] array)
    {
        Wrapper<T> wrapper = new Wrapper<T> { Items = array };
        return JsonUtility.ToJson(wrapper);
    }

    public static string ToJson<T>(T[] array, bool prettyPrint)
    {
        Wrapper<T> wrapper = new Wrapper<T> { Items = array };
        return JsonUtility.ToJson(wrapper, prettyPrint);
    }
}
