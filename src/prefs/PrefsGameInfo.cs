/*
 * Holds one game's saved progress for Newtonsoft.Json: its worlds and their levels, the last
 * played position, and unlock and guide flags. World lookups use an index built from the worlds
 * list on the first GetWorld call; the index is left out of the JSON. Worlds added to the list
 * after that first call are missing from the index. On an unknown world or an out-of-range level
 * index, the level setters only log an error.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
namespace prefs
{
    public class PrefsGameInfo
    {
        public int version;
        public int gId;
        public List<PrefsWorldInfo> worlds = new List<PrefsWorldInfo>();

        public bool IsUnlock;
        /// <summary>
        /// Both fields start at -1, meaning nothing has been played yet.
        /// </summary>
        public int lastPlayWorldId = -1;
        public int lastPlayLevelIndex = -1;
        public bool IsGuide;
        [JsonIgnore]
        public Dictionary<int, PrefsWorldInfo> worldDic;


        public PrefsWorldInfo GetWorld(int worldId)
        {
            if (worldDic == null)
            {
                worldDic = new Dictionary<int, PrefsWorldInfo>();
                // Add throws if two saved worlds share a worldId.
                worlds.ForEach(p => worldDic.Add(p.worldId, p));
            }
            if (worldDic.TryGetValue(worldId, out var world))
            {
                return world;
            }
            Debug.LogErrorFormat("{0} GetWorld {1} failed.", gId, worldId);
            return null;
        }

        public PrefsLevelInfo GetLevel(int worldId,int levelIndex)
        {
            var world = GetWorld(worldId);
            // Valid indexes are 0 to Count-1; anything else logs an error and returns null.
            if (world != null && levelIndex >= 0 && levelIndex <= world.levels.Count - 1)
            {
                return world.levels[levelIndex];
            }
            Debug.LogErrorFormat("{0} GetLevel {1}-{2} failed.", gId, worldId, levelIndex);
            return null;
        }

        //得到已完成所有的关卡
        public int GetAllCompleteCount()
        {
            var count = 0;
            worlds.ForEach(p=>count+=p.CompletedCount);
            return count;
        }

        //得到某世界已完成的关卡
        public int GetCompleteCount(int worldId)
        {
            // GetWorld returns null for an unknown id, so this line then throws
            // NullReferenceException.
            return GetWorld(worldId).CompletedCount;
        }

        public void SetLevelCompleted(int worldId, int levelIndex)
        {
            var level = GetLevel(worldId, levelIndex);
            if (level != null)
            {
                level.IsCompleted = true;
            }
        }

        public void SetLevelUnlock(int worldId, int levelIndex)
        {
            var level = GetLevel(worldId, levelIndex);
            if (level!=null)
            {
                level.IsUnlock = true;
            }
        }
    }
}
