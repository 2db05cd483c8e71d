/*
 * Extension methods for config strings, collections, dictionaries, circular indices, clock and
 * Unix time, and hex colors. Every method is a stateless static helper, so they can be called in
 * any order from any script. The only side effects are error logs and, for TryAdd and
 * TryGetInstance, writes into the caller's dictionary. ToInt32 and SplitReward report bad input
 * through LogUtil and return a fallback value instead of throwing, so callers must check for that
 * fallback.
 */
using System;
using System.Text.RegularExpressions;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class CoreExtension
{
        /// <summary>
        /// sting to int
        /// </summary>
        public static int ToInt32(this string str)
        {
                int result = -1;
                // int.TryParse always assigns its out argument, so the -1 above is overwritten. An
                // unparsable or null string therefore returns 0 after the error log, the same
                // value that "0" parses to.
                if (!int.TryParse(str, out result))
                {
                        LogUtil.LogError("toInt32 error:" + str);
                }

                return result;
        }

        /// <summary>
        /// Joins the list items into a single string with the specified split characters.
        /// </summary>
        /// <param name="collection">Collection.</param>
        /// <param name="splitChar">Split char.</param>
        public static string Join(this ICollection collection, string splitChar)
        {
                // A null or empty collection returns an empty string rather than throwing.
                if (collection == null || collection.Count <= 0)
                {
                        return string.Empty;
                }

                StringBuilder contentBuilder = new StringBuilder();
                int count = collection.Count;
                int i = 0;
                foreach (object item in collection)
                {
                        // Append(object) writes each item's ToString. A null item adds nothing,
                        // but it still gets its separator.
                        contentBuilder.Append(item);
                        // The separator goes only between items, so 1, 2, 3 with "," give "1,2,3"
                        // with no trailing separator. The counter i is needed because ICollection
                        // offers no index.
                        if (i < count - 1)
                        {
                                contentBuilder.Append(splitChar);
                        }

                        i++;
                }

                return contentBuilder.ToString();
        }

        /// <summary>
        /// Splits the string.
        /// </summary>
        /// <returns>The string.</returns>
        public static string[] SplitStr(this string str)
        {
                if (string.IsNullOrEmpty(str))
                {
                        return new string[0];
                }

                // Splits on both the ASCII comma and the full-width comma and drops empty pieces,
                // so "a,,b，c" gives a, b, c.
                return str.Split(new char[] { ',', '，' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public static string[] ConfigSplit(this string str)
        {
                // Uses the same splitting rules as SplitStr and returns an empty array for null or
                // empty input.
                return SplitStr(str);
        }


        /// <summary>
        /// array parameterCheck.
        /// </summary>
        /// <param name="array1">Array1.</param>
        /// <param name="array2">Array2.</param>
        /// <returns></returns>
        public static bool CheckLength(this Array array1, Array array2)
        {
                // True only when both arrays are non-empty and equal in length. Two empty arrays
                // give false, and a null array throws.
                return array1.Length > 0 && array2.Length > 0 && array1.Length == array2.Length;
        }
        /// <summary>
        /// param,for example， "coin10".SplitReward(out type value);
        /// </summary>
        /// <param name="rewardStr">Reward string.</param>
        /// <param name="strType">String type.</param>
        /// <param name="value">Value.</param>
        public static bool SplitReward(this string rewardStr, out string strType, out int value)
        {
                // The first run of letters becomes the type and the first run of digits anywhere
                // becomes the value, so "coin10" gives coin and 10, and "10coin" gives the same. A
                // null string makes Regex.Match throw.
                var match = new Regex("[a-zA-Z]+").Match(rewardStr);
                bool parsed;
                strType = "unKnown";
                value = -1;
                if (match.Success)
                {
                        string idStr = match.Value;
                        match = new Regex("[0-9]+").Match(rewardStr);
                        // Letters without digits still return true with value left at -1, so
                        // "coin" gives coin and -1.
                        if (match.Success)
                        {
                                // A digit run too long for int goes through ToInt32's failure path
                                // and yields 0.
                                value = match.Value.ToInt32();
                        }

                        parsed = true;
                        strType = idStr;

                }
                else
                {
                        // Input with no letters, such as "10", leaves the type as "unKnown" and
                        // returns false.
                        LogUtil.LogError("UnKnown rewards:" + rewardStr);
                        parsed = false;
                }

                return parsed;
        }

        /// <summary>
        /// Tries the add.
        /// </summary>
        /// <param name="dictionary">Dictionary.</param>
        /// <param name="key">Key.</param>
        /// <param name="value">Value.</param>
        /// <typeparam name="TK">The 1st type parameter.</typeparam>
        /// <typeparam name="TV">The 2nd type parameter.</typeparam>
        public static void TryAdd<TK, TV>(this IDictionary<TK, TV> dictionary, TK key, TV value)
        {
                // An existing key keeps its current value, and the new value is dropped without
                // notice.
                if (!dictionary.ContainsKey(key))
                {
                        dictionary.Add(key, value);
                }
        }

        /// <summary>
        /// Tries the get.
        /// </summary>
        /// <returns>The get.</returns>
        /// <param name="dictionary">Dictionary.</param>
        /// <param name="key">Key.</param>
        /// <typeparam name="TK">The 1st type parameter.</typeparam>
        /// <typeparam name="TV">The 2nd type parameter.</typeparam>
        public static TV TryGet<TK, TV>(this IDictionary<TK, TV> dictionary, TK key)
        {
                // A null or empty dictionary yields default(TV), so this overload accepts null
                // where the other dictionary helpers would throw.
                if (dictionary == null || dictionary.Count == 0)
                {
                        return default(TV);
                }

                // A missing key also yields default(TV), such as 0 for int or null for a reference
                // type. That result cannot be told apart from a stored default.
                if (dictionary.ContainsKey(key))
                {
                        return dictionary[key];
                }

                return default(TV);
        }

        /// <summary>
        /// Tries the get instance.
        /// </summary>
        /// <returns>The get instance.</returns>
        /// <param name="dictionary">Dictionary.</param>
        /// <param name="key">Key.</param>
        /// <typeparam name="TK">The 1st type parameter.</typeparam>
        /// <typeparam name="TV">The 2nd type parameter.</typeparam>
        public static TV TryGetInstance<TK, TV>(this IDictionary<TK, TV> dictionary, TK key)
        {
                if (dictionary.ContainsKey(key))
                {
                        return dictionary[key];
                }

                // TV needs a public parameterless constructor. The new instance is stored, so the
                // next call with the same key returns that same object.
                TV value = Activator.CreateInstance<TV>();
                dictionary.Add(key, value);
                return value;
        }

        /// <summary>
        /// Tries the get.
        /// </summary>
        /// <returns>The get.</returns>
        /// <param name="dictionary">Dictionary.</param>
        /// <param name="key">Key.</param>
        /// <param name="defaultValue">Default value.</param>
        /// <typeparam name="TK">The 1st type parameter.</typeparam>
        /// <typeparam name="TV">The 2nd type parameter.</typeparam>
        public static TV TryGet<TK, TV>(this IDictionary<TK, TV> dictionary, TK key, TV defaultValue)
        {
                // Unlike the two-argument TryGet, this overload throws on a null dictionary.
                if (dictionary.ContainsKey(key))
                {
                        return dictionary[key];
                }

                return defaultValue;
        }

        #region Array Helper

        public static int GetNextIndex<T>(this List<T> input, T value)
        {
                // IndexOf finds the first equal item. A value that is not in the list gives -1,
                // which advances to index 0. With three items, the value at index 2 wraps to 0.
                int nextIndex = input.IndexOf(value);
                nextIndex++;
                // An empty list also returns 0, which is not a valid index for it.
                if (nextIndex >= input.Count)
                {
                        nextIndex = 0;
                }

                return nextIndex;
        }

        public static int GetNextIndex<T>(this List<T> input, int currentIndex)
        {
                // currentIndex is not range-checked: in a list of 3, 1 gives 2, 2 gives 0, and -5
                // gives -4.
                int nextIndex = currentIndex;
                nextIndex++;
                if (nextIndex >= input.Count)
                {
                        nextIndex = 0;
                }

                return nextIndex;
        }

        /// <summary>
        /// Gets the cursor count.
        /// </summary>
        /// <returns>The cursor count.</returns>
        /// <param name="collection">Collection.</param>
        /// <param name="from">From.</param>
        /// <param name="to">To.</param>
        public static int GetCursorCount(this ICollection collection, int from, int to)
        {
                // Counts forward steps around a circular collection from "from" up to, but not
                // including, "to". With 10 items, from 8 to 2 wraps: (10 - 8) + 2 = 4, covering 8,
                // 9, 0, 1. Equal from and to give 0.
                int len = collection.Count;
                if (from <= to)
                {
                        return to - from;
                }

                return (len - from) + to;
        }

        /// <summary>
        /// for collectionView only
        /// </summary>
        public static int[] GetCursores(this ICollection collection, int from, int to)
        {
                int len = collection.Count;
                // The array length comes from GetCursorCount, so the loops below must fill exactly
                // that many slots.
                int[] cursor = new int[collection.GetCursorCount(from, to)];
                if (from <= to)
                {
                        int curor = from;
                        for (int i = 0; i < cursor.Length; i++)
                        {
                                cursor[i] = curor;
                                curor++;
                        }
                }
                else
                {
                        // In the wrapping case, the array gets the indices from "from" to the last
                        // item, then 0 up to "to". So 10 items with from 8 and to 2 give [8, 9, 0,
                        // 1].
                        int index = 0;
                        int curor = from;
                        for (int i = from; i < len; i++)
                        {
                                cursor[index] = curor;
                                curor++;
                                index++;
                        }

                        curor = 0;
                        for (int i = 0; i < to; i++)
                        {
                                cursor[index] = curor;
                                curor++;
                                index++;
                        }
                }

                return cursor;
        }

        #endregion

        #region Time Helper

        /// <summary>
        /// Vamps the zero.
        /// </summary>
        /// <returns>The zero.</returns>
        /// <param name="value">Value.</param>
        private static string VampZero(int value)
        {
                // Negative components, as in a negative TimeSpan, show as "00". Values of 10 and
                // up print unchanged.
                if (value < 0)
                {
                        return "00";
                }

                if (value < 10)
                {
                        return "0" + value;
                }

                return value.ToString();
        }

        /// <summary>
        /// Gets the time span string.
        /// </summary>
        /// <returns>The time span string.</returns>
        /// <param name="timeSpan">Time span.</param>
        public static string GetTimeSpanStr(this TimeSpan timeSpan)
        {
                // Only the Hours, Minutes and Seconds components are used, so whole days are
                // dropped: 1 day 2 h 3 m 4 s prints "02:03:04".
                return string.Format("{0}:{1}:{2}", VampZero(timeSpan.Hours), VampZero(timeSpan.Minutes),
                        VampZero(timeSpan.Seconds));
        }

        /// <summary>
        /// timest since 1970(1000)
        /// </summary>
        /// <returns>The unix time.</returns>
        /// <param name="date">Date.</param>
        public static long ToUnixTime(this DateTime date)
        {
                // The date is first converted to UTC, and a DateTime of unspecified kind is
                // treated as local for that step. 621355968000000000 is the tick count of the Unix
                // epoch, and one second is 10,000,000 ticks. The result is whole seconds,
                // truncated toward zero.
                return (date.ToUniversalTime().Ticks - 621355968000000000L) / 10000000;
        }

        /// <summary>
        /// unixs the time stamp to date time.
        /// </summary>
        /// <returns>The time stamp to date time.</returns>
        /// <param name="unix">Unix.</param>
        public static DateTime ToDateTime(this long unix)
        {
                // Builds the epoch, converts it with the current time zone's ToLocalTime, then
                // adds unix as seconds, so the result is a local time.
                return TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddSeconds(Convert.ToDouble(unix));
        }

        public static double GetToTatalDays(this DateTime d2, DateTime d1)
        {
                //d2 减去 d1
                var quot = d2.Year - d1.Year;
                // When the years differ, d2's year is compared with d1's. A later d2 year gives
                // the fractional TotalDays: Jan 1 12:00 minus Dec 31 0:00 of the prior year is
                // 1.5. An earlier d2 year gives 0.
                if (quot > 0)
                {
                        //d2年份比较大
                        return (d2 - d1).TotalDays;
                }
                else if (quot < 0)
                {
                        //d1年份大
                        return 0;
                }

                // Within the same year, only calendar days are compared; time of day is ignored,
                // and the result can be negative. Mar 5 against Mar 2 gives 3, and Mar 2 against
                // Mar 5 gives -3.
                return d2.DayOfYear - d1.DayOfYear;
        }

        #endregion

        /// <param name="hexColor">Hex color.</param>
        /// <returns>The color.</returns>
        public static Color parseColorStr(this string hexColor)
        {
                Color color = Color.clear;
                // ColorUtility.TryParseHtmlString accepts forms such as #RGB, #RRGGBB, #RRGGBBAA
                // and color names.
                ColorUtility.TryParseHtmlString(hexColor, out color);
                return color;
        }
}
