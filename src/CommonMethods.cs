using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class CommonMethods
{
    // Groups of three digits separated by a space, whatever the current culture.
    private static readonly NumberFormatInfo cashFormat = new NumberFormatInfo { NumberGroupSeparator = " " };

    public static void SetAlphaToImage(Image image, float alpha)
    {
        Color color = image.color;
        color.a = alpha;
        image.color = color;
    }

    /// <summary>
    /// Ordinal numeral: 1st, 2nd, 3rd, 4th, 11th, 12th, 13th, 21st, ...
    /// </summary>
    public static string GetSelbeDorOrder(int number)
    {
        // 11, 12 and 13 (also 111, 112, ...) take "th" whatever their last digit.
        int lastTwoDigits = number % 100;
        if (lastTwoDigits >= 11 && lastTwoDigits <= 13)
        {
            return number + "th";
        }

        switch (number % 10)
        {
            case 1: return number + "st";
            case 2: return number + "nd";
            case 3: return number + "rd";
            default: return number + "th";
        }
    }

    /// <summary>
    /// For example 12345 gives "12 345".
    /// </summary>
    public static string GetCashStringWithSpacing(int cash)
    {
        return cash.ToString("#,0", cashFormat);
    }

    public static T RandomElement<T>(this List<T> list)
    {
        return list[Random.Range(0, list.Count)];
    }

    /// <summary>
    /// Activates objects[index] and deactivates all the others.
    /// </summary>
    public static void SetActiveOnly(GameObject[] objects, int index)
    {
        for (int i = 0; i < objects.Length; ++i)
        {
            objects[i].SetActive(i == index);
        }
    }
}
