/*
 * Returns the smallest of the first num entries of an array; if num is zero or less, array[0] is
 * returned unchanged.
 */
using UnityEngine;

public class MyArrayControl
{
    static public int Min_Int(int[] array, int num)
    {
        int min = array[0];
        for (int i = 0; i < num; i++)
        {
            if (array[i]<min)
            {
                min = array[i];
            }
        }
        return min;
    }
}
