/*
 * Sets every entry to one value. An empty dictionary is first filled with each value of TKey,
 * which must then be an enum.
 */
using System.Collections.Generic;

public static class DictionaryExtensions
{
    public static void Populate<TKey, T>(this Dictionary<TKey, T> d, T value)
    {
        if (d.Count == 0)
        {
            if (System.Enum.GetValues (typeof(TKey)).Length > 0)
            {
                foreach (TKey key in System.Enum.GetValues (typeof(TKey)))
                    d [key] = value;
            }
        } 
        else
        {
            // Keys are copied so the loop does not enumerate the live key collection while
            // writing.
            foreach (TKey key in new List<TKey>(d.Keys))
                d [key] = value;
        }
    }
}
