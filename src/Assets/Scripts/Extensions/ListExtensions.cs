/*
 * Appends the same item count times; a zero or negative count adds nothing.
 */
using System.Collections.Generic;

public static class ListExtensions
{
    public static void Populate<T>(this List<T> list, T item, int count)
    {
        for (int i = 0; i < count; i++)
        {
            list.Add(item);
        }
    }
}
