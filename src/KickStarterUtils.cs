/*
 * Utility helpers: in-place Fisher–Yates shuffles for arrays and lists driven by a caller-supplied
 * System.Random, and a uniform random pick of an enum value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class KickStarterUtils 
{ 
    public static void Shuffle<T>(System.Random rng, T[] array)
    {
        int n = array.Length;
        while (n > 1)
        {
            // rng.Next(n) returns 0..n-1 before the decrement, so the element at the last
            // unshuffled position swaps with any position up to and including itself. With 3
            // elements, position 2 swaps with 0..2, then position 1 swaps with 0..1.
            int k = rng.Next(n--);
            T temp = array[n];
            array[n] = array[k];
            array[k] = temp;
        }
    }

    public static void Shuffle<T>(System.Random rng, IList<T> list)
    {
        int n = list.Count;
        while (n > 1)
        {
            int k = rng.Next(n--);
            T temp = list[n];
            list[n] = list[k];
            list[k] = temp;
        }
    }

    public static T GetRandomEnum<T>()
    {
        Array values = System.Enum.GetValues(typeof(T));
        // The integer Random.Range excludes its maximum, so every declared value is possible.
        return (T)values.GetValue(UnityEngine.Random.Range(0, values.Length));
    }
}
