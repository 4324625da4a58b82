/*
 * Adds a linear Contains for arrays and RandomRange wrappers around Unity's Random.Range that can
 * be called on any MonoBehaviour.
 */
using UnityEngine;

public static class ArrayContainsExtension
{
    public static bool Contains<T>(this T[] array, T item)
    {
        for ( int i = 0; i < array.Length; i++)
        {
            if(array[i].Equals(item))
            {
                return true;
            }
        }
        return false;
    }

    public static int RandomRange(this MonoBehaviour mb, int min, int max)
    {
        // The integer overload excludes max, so (0, 3) yields 0, 1 or 2.
        return Random.Range(min, max);
    }

    public static float RandomRange(this MonoBehaviour mb, float min, float max)
    {
        return Random.Range(min, max);
    }
}
