/*
 * Represents large display numbers as a mantissa plus a unit suffix from GameTool.numberStr.
 * numberFirst is the unit's index in that table, or -1 for no unit, and each step up is one factor
 * of GameTool.baseNumber, called B below. The operators align units, combine mantissas, carry
 * upward while the mantissa reaches B, and rebuild showInfo to about three significant digits.
 * Comparisons rank by unit index first and by mantissa second.
 */
using UnityEngine;
using System;
public struct NumberInfo
{
    public float showNumber;
    public string unit;
    public string showInfo;
    public int numberFirst;


    public NumberInfo(float showNumber = 0, string unit = "")
    {
        this.showNumber = showNumber;
        this.unit = unit;
        numberFirst = -1;
        // The whole table is scanned, so if a unit appears twice the later index wins.
        for (int i = 0; i < GameTool.numberStr.Length; i++)
        {
            if (unit.Equals(GameTool.numberStr[i].ToString()))
            {
                numberFirst = i;
            }
        }
        showInfo = showNumber + unit;
    }


    public static NumberInfo operator +(NumberInfo a, NumberInfo b)
    {
        // If a's unit is more than two steps above b's, b is too small to matter and a is returned
        // unchanged.
        int spaceIndex =  a.numberFirst -b.numberFirst;
        if (spaceIndex > 2 && spaceIndex >0)
            return a;
        spaceIndex = Mathf.Abs(spaceIndex);
        NumberInfo c = new NumberInfo(a.showNumber, a.unit);
        float tempBNumber = b.showNumber;
        // The operand with the lower unit is scaled into the higher unit; for example, b two steps
        // below a has its mantissa divided by B². When b's unit is higher, a is scaled down and
        // takes b's unit.
        if (c.numberFirst > b.numberFirst)
        {
            tempBNumber /= (int)Mathf.Pow(GameTool.baseNumber,spaceIndex);
        }
        else
        {
            c.showNumber /= (int)Mathf.Pow(GameTool.baseNumber,spaceIndex);
            c.unit = b.unit;
            c.numberFirst = b.numberFirst;
        }
        c.showNumber += tempBNumber;
          

        // Carry: each pass moves up one unit and divides the mantissa by B, so the mantissa ends
        // below B.
        while (c.showNumber >= GameTool.baseNumber)
        {
            c.numberFirst += 1;
            c.unit = GameTool.numberStr[c.numberFirst].ToString();
            c.showNumber /= GameTool.baseNumber;
        }

        // Counts integer digits to keep about three significant figures: 45.678 has two and rounds
        // to 45.7, 123.4 has three and shows as 123, and 0.56789 has none and rounds to 0.568.
        int tempNumber = 0;
        int chengCount = (int)c.showNumber;
        while (chengCount > 0)
        {
            chengCount /= 10;
            tempNumber++;
        }
        if (tempNumber >= 3)
        {
            c.showInfo = ((int)c.showNumber) + c.unit;
        }
        else
        {
            c.showNumber = (float)System.Math.Round(c.showNumber, 3 - tempNumber);
            c.showInfo = c.showNumber + c.unit;
        }
        return c;
    }
    public static NumberInfo operator -(NumberInfo a, NumberInfo b)
    {
        int spaceIndex = a.numberFirst - b.numberFirst;
        if (spaceIndex > 2 && spaceIndex > 0)
            return a;
        spaceIndex = Mathf.Abs(spaceIndex);

        NumberInfo c = new NumberInfo(a.showNumber, a.unit);
        float tempBNumber = b.showNumber;
        // When a's unit is higher, a moves down one unit (mantissa times B) and loses its suffix
        // once the index drops below 0. b is divided by B only if the gap exceeds one step, so a =
        // 2 one step above b = 5 becomes 2B − 5 in b's unit.
        if(c.numberFirst > b.numberFirst)
        {
            c.showNumber *= (int)Mathf.Pow(GameTool.baseNumber, 1);
            c.numberFirst--;
            if (c.numberFirst < 0)
            {
                c.unit = "";
            }
            else
            {
                c.unit = GameTool.numberStr[c.numberFirst].ToString();
            }
            if (spaceIndex > 1)
            {
                tempBNumber /= (int)Mathf.Pow(GameTool.baseNumber, 1);
            }

        }
        else
        {
            tempBNumber *= (int)Mathf.Pow(GameTool.baseNumber, spaceIndex);
        }
        c.showNumber -= tempBNumber;
        while (c.showNumber >= GameTool.baseNumber)
        {
            c.numberFirst += 1;
            c.unit = GameTool.numberStr[c.numberFirst].ToString();
            c.showNumber /= GameTool.baseNumber;
        }

        int tempNumber = 0;
        int chengCount = (int)c.showNumber;
        while (chengCount > 0)
        {
            chengCount /= 10;
            tempNumber++;
        }
        if (tempNumber >= 3)
        {
            c.showInfo = ((int)c.showNumber) + c.unit;
        }
        else
        {
            c.showNumber = (float)System.Math.Round(c.showNumber, 3 - tempNumber);
            c.showInfo = c.showNumber + c.unit;
        }
        return c;
    }








    public static NumberInfo operator *(NumberInfo a, float multiplyValue)
    {
        NumberInfo c = new NumberInfo(a.showNumber, a.unit);
        //乘以某一个数
        c.showNumber *= multiplyValue;
        while (c.showNumber >= GameTool.baseNumber)
        {
            c.numberFirst += 1;
            c.unit = GameTool.numberStr[c.numberFirst].ToString();
            c.showNumber /= GameTool.baseNumber;
        }
        int tempNumber = 0;
        int chengCount = (int)c.showNumber;
        while (chengCount > 0)
        {
            chengCount /= 10;
            tempNumber++;
        }
        // With no unit, the product is truncated before rounding, so 12.34 × 3 = 37.02 shows as
        // 37.
        if (c.numberFirst == -1)
        {
            c.showNumber = (int)c.showNumber;
        }
        c.showNumber = (float)System.Math.Round(c.showNumber, 3 - tempNumber);
        c.showInfo = c.showNumber + c.unit;
        return c;
    }

    /// <summary>
    /// A higher unit wins outright, so 1 in unit 2 is &gt;= 900 in unit 1; the mantissas decide
    /// only when the units match.
    /// </summary>
    public static bool operator >=(NumberInfo a, NumberInfo b)
    {
        bool tempValue = false;
        if (a.numberFirst > b.numberFirst)
        {
            tempValue = true;
        }
        else if (a.numberFirst == b.numberFirst && a.showNumber >= b.showNumber)
        {
            tempValue = true;
        }
        else
        {
            tempValue = false;
        }
        return tempValue;
    }

    public static bool operator <=(NumberInfo a, NumberInfo b)
    {
        bool tempValue = false;
        if (a.numberFirst < b.numberFirst)
        {
            tempValue = true;
        }
        else if (a.numberFirst == b.numberFirst && a.showNumber <= b.showNumber)
        {
            tempValue = true;
        }
        else
        {
            tempValue = false;
        }
        return tempValue;
    }

    /// <summary>
    /// These overloads compare only the mantissa and ignore the unit.
    /// </summary>
    public static bool operator >=(NumberInfo a, float value)
    {
        bool tempValue = false;
        if (a.showNumber >= value)
        {
            tempValue = true;
        }
        else
        {
            tempValue = false;
        }
        return tempValue;
    }

    public static bool operator <=(NumberInfo a, float value)
    {
        bool tempValue = false;
        if (a.showNumber <=  value)
        {
            tempValue = true;
        }
        else
        {
            tempValue = false;
        }
        return tempValue;
    }

    /// <summary>
    /// Resets the value to a unitless zero.
    /// </summary>
    public void Clear()
    {
        showNumber = 0;
        unit = "";
        numberFirst = -1;
        showInfo = "0";
    }

}
