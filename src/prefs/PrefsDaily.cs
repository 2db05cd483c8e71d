/*
 * Saved state of the daily challenges. The one-letter fields are what go into the JSON; the
 * readable properties are marked JsonIgnore and only wrap those fields, so saved data holds only
 * the short keys.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace prefs
{
    public class DailyInfo
    {
        public bool isGuide;
        /// <summary>
        /// -1 means unset, for both the year and the month.
        /// </summary>
        public int firstYear = -1;
        public int firstMonth = -1; //最早那个月
        public List<int> r = new List<int>();
        public List<DailyDayInfo> d = new List<DailyDayInfo>();

        /// <summary>
        /// The data property wraps d, and playingLevelId wraps r.
        /// </summary>
        [JsonIgnore]
        public List<DailyDayInfo> data
        {
            get { return d; }
            set { d = value; }
        }
        [JsonIgnore]
        public List<int> playingLevelId
        {
            get { return r; }
            set { r = value; }
        }
    }

    /// <summary>
    /// One saved day entry; year, month, day and progress wrap y, m, d and p and are not serialized
    /// themselves.
    /// </summary>
    public class DailyDayInfo
    {
        public int y;
        public int m;
        public int d;
        public int p;

        [JsonIgnore]
        public int year
        {
            get { return y; }
            set { y = value; }
        }
        [JsonIgnore]
        public int month
        {
            get { return m; }
            set { m = value; }
        }
        [JsonIgnore]
        public int day
        {
            get { return d; }
            set { d = value; }
        }
        [JsonIgnore]
        public int progress
        {
            get { return p; }
            set { p = value; }
        }
    }
}
