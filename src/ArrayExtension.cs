/*
 * Extension helpers for bool arrays that log every element, set every element to one value, or
 * count the true entries.
 */
using UnityEngine;

public static class ArrayExtension
{

    public static void PrintAllList(this bool[] array)
    {
        
        for (int i = 0; i < array.Length; i++)
        {
            Debug.Log(array[i]);
        }
    }

    public static void FillAnArrayOfBools(this bool[] array, bool alltrue)
    {
        for (int i= 0; i < array.Length; i++)
        {
            array[i] = alltrue;
        }

        
    }

    /// <summary>
    /// Static, so every call of ReturnTrueCount shares it; the method resets it to 0 first, so an
    /// empty array yields 0 and {true, false, true} yields 2.
    /// </summary>
    static int counter;
    public static int ReturnTrueCount(this bool[] array)
    {
        counter = 0;
        for(int i = 0; i < array.Length; i++)
        {
            if (array[i] == true)
            {
                counter++;
            }
        }

        return counter;
    }
	
}
