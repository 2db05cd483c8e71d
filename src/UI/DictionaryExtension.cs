/*
 * Dictionary helpers that return the same dictionary so calls can be chained. TryAdd keeps the
 * existing value when the key is already present; AddOrReplace always overwrites it.
 */
using System.Collections.Generic;

namespace UI
{
    public static class DictionaryExtension
    {
        public static Dictionary<TKey, TValue> TryAdd<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, TValue value)
        {
            if (!dict.ContainsKey(key))
            {
                dict.Add(key, value);
            }
            return dict;
        }

        public static Dictionary<TKey, TValue> AddOrReplace<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, TValue value)
        {
            dict[key] = value;

            return dict;
        }
    }
}
