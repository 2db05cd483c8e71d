/*
 * Saved state of one world: its level list and unlock flag.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
namespace prefs
{
    public class PrefsWorldInfo
    {
        public int worldId;
        public List<PrefsLevelInfo> levels = new List<PrefsLevelInfo>();
        public bool IsUnlock;

        /// <summary>
        /// Counted again on every read and never saved. Example: 3 completed levels out of 10 gives
        /// 3.
        /// </summary>
        [JsonIgnore]
        public int CompletedCount
        {
            get
            {
                var count = 0;
                levels.ForEach(p =>
                {
                    if (p.IsCompleted)
                    {
                        count++;
                    }
                });
                return count;
            }
        }
    }
}
