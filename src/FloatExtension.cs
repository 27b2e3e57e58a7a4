/*
 * Rounds a float to digits decimal places by scaling: 3.14159 with 2 gives round(314.159) / 100 =
 * 3.14.
 */
using UnityEngine;

public static class FLoatExtension
{
    public static float Redondeo(this float value, int digits)
    {
        float mult = Mathf.Pow(10.0f, (float)digits);
        return value = Mathf.Round(value * mult) / mult;
    }
}
