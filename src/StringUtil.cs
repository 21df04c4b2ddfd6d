/*
 * Extension methods that parse a string to int, long or float, returning 0 when parsing fails,
 * since TryParse then sets its out value to zero.
 */
using UnityEngine;

public static class StringUtil
{
    public static int ToInt(this string str)//设置this意思是扩展方法
    {
        int i;
        int.TryParse(str, out i);
        return i;

    }
    public static long ToLong(this string str)
    {
        long l;
        long.TryParse(str, out l);
        return l;
    }

    public static float ToFloat(this string str)
    {
        float f;
        float.TryParse(str, out f);
        return f;
    }
}
