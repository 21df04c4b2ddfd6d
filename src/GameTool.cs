/*
 * Helpers for the game's large numbers. numberStr holds the unit letters, each one baseNumber times
 * the one before it, so "125a" is 125 000 and "1.5b" is 1 500 000. GetNumberInfoByString reads a
 * number with an optional unit (null or "" is zero) and GetNumberInfoByNumber a plain number; both
 * carry into the highest unit and keep two decimals. AutoCopy copies the readable properties of one
 * object onto a new object that has writable properties of the same names.
 */
using System;
using System.Reflection;

public static class GameTool
{
    public static string numberStr = "abcdefghijklmnopqrstuvwxyz";

    public static int baseNumber = 1000;

    public static NumberInfo GetNumberInfoByString(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return new NumberInfo(0, "");
        }
        int unitIndex = numberStr.IndexOf(str[str.Length - 1]);
        string number = unitIndex < 0 ? str : str.Substring(0, str.Length - 1);
        return ToNumberInfo(StringUtil.ToFloat(number), unitIndex);
    }

    public static NumberInfo GetNumberInfoByNumber(double number)
    {
        return ToNumberInfo(number, -1);
    }

    private static NumberInfo ToNumberInfo(double number, int unitIndex)
    {
        while (number >= baseNumber && unitIndex < numberStr.Length - 1)
        {
            number /= baseNumber;
            unitIndex++;
        }
        return new NumberInfo((float)Math.Round(number, 2), unitIndex < 0 ? "" : numberStr[unitIndex].ToString());
    }

    public static TOut AutoCopy<TIn, TOut>(TIn source) where TOut : new()
    {
        TOut result = new TOut();
        foreach (PropertyInfo property in typeof(TIn).GetProperties())
        {
            PropertyInfo target = typeof(TOut).GetProperty(property.Name);
            if (property.CanRead && target != null && target.CanWrite)
            {
                target.SetValue(result, property.GetValue(source));
            }
        }
        return result;
    }
}
