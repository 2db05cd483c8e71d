/*
 * Small extension helpers that round a Vector2's axes to ints, test whether two lists share any
 * element, and compare two int grids cell by cell.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ExtentionGame
{
    public static int getIntX(this Vector2 position)
    {
        // Mathf.RoundToInt rounds halves to even, so 2.5 gives 2 and 3.5 gives 4.
        return Mathf.RoundToInt(position.x);
    }
    public static int getIntY(this Vector2 position)
    {
        return Mathf.RoundToInt(position.y);
    }
    public static bool isIntersectWith<T>(this List<T> list,List<T> other)
    {
        if(list.Exists(x=> other.Contains(x)))
        {
            return true;
        }
        return false;
    }

    public static bool deepEqual(this int[,] array,int[,] other)
    {
        // Grids of different shape are never equal.
        if (array.GetLength(0) != other.GetLength(0) || array.GetLength(1) != other.GetLength(1))
        {
            return false;
        }

        for(var i=0;i< array.GetLength(0);i++)
        {
            for(var j=0;j< array.GetLength(1);j++)
            {
                if(array[i,j] != other[i,j])
                {
                    return false;
                }
            }
        }
        return true;
    }
}
