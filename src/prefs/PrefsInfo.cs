/*
 * Root of all saved data: the per-game progress list, user counters, daily state and global flags.
 * New saves start with hasFreeHint and hasFreeRedPack set to true, and lastPlayGame at -1, meaning
 * no game yet.
 */
using UnityEngine;
using System.Collections.Generic;



namespace prefs
{
    public class PrefsInfo
    {
        public int version;
        public List<PrefsGameInfo> games = new List<PrefsGameInfo>();
        public PrefsUserInfo user = new PrefsUserInfo();
        public DailyInfo daily = new DailyInfo();
        public int lastPlayGame = -1; //最后的游戏
        public long lastRecoverVitTime;
        public bool hasFinishTutorial;
        public bool hasFreeHint = true;
        public bool hasFreeRedPack = true;
    }
}
