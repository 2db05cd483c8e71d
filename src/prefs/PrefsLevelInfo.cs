/*
 * Saved state of one level, with unlock and completed flags that PrefsGameInfo sets by world and
 * index.
 */
using UnityEngine;
namespace prefs
{
    public class PrefsLevelInfo
    {
        public int Id;//关卡id
        public int worldId;//世界id
        public int index; //自己的obj index
        public bool IsUnlock;//是否解锁
        public bool IsCompleted; //是否已完成
        public bool IsTemp;//是否是临时关卡（每日一关）

        /// <summary>
        /// Copies the ids from the level config and returns this instance for chaining; IsUnlock
        /// and IsCompleted are left as they were.
        /// </summary>
        public PrefsLevelInfo Fill(IConfigLevel level,int _index,bool isTemp = false)
        {
            Id = level.uId;
            worldId = level.worldId;
            index = _index;
            IsTemp = isTemp;
            return this;
        }
    }
}
