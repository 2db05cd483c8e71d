/*
 * Lookup helpers over game configs. Worlds and levels are found by id through per-config
 * dictionaries that are built lazily on first request, and by position through each world's Levels
 * array. The two static caches are keyed by the config object and hold every world or level by
 * uId. They are not rebuilt when a config's lists change, so UnloadCache must be called before
 * lookups see new data. Other helpers walk config.Worlds in list order to find the first, last and
 * next worlds. Convert casts interfaces to concrete types and throws on a mismatch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public static class ConfigExtend {
    #region 缓存机制
    static Dictionary<IGameConfig, Dictionary<int, IConfigWorld>> cacheWorld = new Dictionary<IGameConfig, Dictionary<int, IConfigWorld>>();
    static Dictionary<IGameConfig, Dictionary<int, IConfigLevel>> cacheLevel = new Dictionary<IGameConfig, Dictionary<int, IConfigLevel>>();


    /// <summary>
    /// Copies into a new list of the interface type, since a List&lt;T&gt; cannot be passed where a
    /// List&lt;IConfigWorld&gt; is expected.
    /// </summary>
    public static List<IConfigWorld> ToWorlds<T>(this List<T> list) where T : IConfigWorld
    {
        List<IConfigWorld> _list = new List<IConfigWorld>();
        list.ForEach(p => _list.Add(p));
        return _list;
    }

    public static List<IConfigLevel> ToLevels<T>(this List<T> list) where T : IConfigLevel
    {
        List<IConfigLevel> _list = new List<IConfigLevel>();
        list.ForEach(p => _list.Add(p));
        return _list;
    }
    public static void UnloadCache(this IGameConfig config) {
        cacheWorld.Remove(config);
        cacheLevel.Remove(config);
    }
    public static IConfigWorld GetWorld(this IGameConfig config, int worldId) {
        Dictionary<int, IConfigWorld> dic;
        if (!cacheWorld.TryGetValue(config, out dic)) {
            dic = new Dictionary<int, IConfigWorld>();
            config.Worlds.ForEach(p => dic.TryAdd(p.uId, p));
            cacheWorld.Add(config, dic);
        }
        return dic.TryGet(worldId);
    }

    public static IConfigLevel GetLevel(this IGameConfig config, int levelId)
    {
        Dictionary<int, IConfigLevel> dic;
        if (!cacheLevel.TryGetValue(config, out dic)) {
            dic = new Dictionary<int, IConfigLevel>();
            config.Levels.ForEach(p => dic.TryAdd(p.uId, p));
            cacheLevel.Add(config, dic);
        }
        return dic.TryGet(levelId);
    }

    /// <summary>
    /// Goes through the world's Levels array by position, not through the uId cache, and throws if
    /// the index is out of range.
    /// </summary>
    public static IConfigLevel GetLevel(this IGameConfig config, int worldId, int levelIndex) {
        return config.GetWorld(worldId).GetLevelByIndex(levelIndex);
    }

    public static Level GetLevel<Level>(this IGameConfig config, int worldId, int levelIndex) where Level : IConfigLevel
    {
        return config.GetLevel(worldId, levelIndex).Convert<Level>();
    }
    #endregion

    #region 额外获取
    public static int GetWorldLevelCount(this IGameConfig config, int worldId) {
        return config.GetWorld(worldId).LevelCount();
    }

    public static IConfigWorld GetLastWorld(this IGameConfig config) {
        // Worlds must not be empty, or indexing at Count - 1 throws.
        return config.Worlds[config.Worlds.Count - 1];
    }
    public static bool IsLastWorld(this IGameConfig config, int worldId) {
        return config.GetLastWorld().uId == worldId;
    }

    public static void GetFirstWorldIdAndLevelIndex(this IGameConfig config, out int worldId, out int levelIndex) {
        List<IConfigWorld> worlds = config.Worlds;
        worldId = worlds[0].uId;
        levelIndex = 0;
    }

    public static int GetFirstWorldId(this IGameConfig config) {
        return config.Worlds[0].uId;
    }
    public static int GetNextWorldId(this IGameConfig config, int worldId) {
        List<IConfigWorld> worlds = config.Worlds;
        // An unknown worldId makes FindIndex return -1, so index becomes 0 and the first world's
        // id is returned; the last world gives Count and so -1.
        int index = worlds.FindIndex(s => s.uId == worldId) + 1;
        if (index >= worlds.Count) {
            return -1;
        }
        return worlds[index].uId;
    }

    public static string GetName(this IConfigWorld world) {
        return LangProxy.Instance.getText(world.worldName);
    }

    public static int LevelCount(this IConfigWorld world) {
        return world.Levels.Length;
    }

    public static IConfigLevel GetLevelByIndex(this IConfigWorld world, int index)
    {
        // The valid range is 0 to Length - 1: with 10 levels, index 10 or -1 throws.
        if (index >= world.Levels.Length || index < 0)
        {
            throw new Exception(string.Format("the world :{0} no get level by index: {1}", world.uId, index));
        }
        return world.Levels[index];
    }

    public static List<IConfigLevel> GetLevels(this IConfigWorld world, GameType gameType) {
        // Filters the full level list of the config for gameType by worldId, so the result keeps
        // that list's order.
        return Get(gameType).Levels.FindAll(p => p.worldId == world.uId);
    }
    public static int GetLevelIndex(this IConfigLevel level) {
        // Uses the config of the current GameMgr game type, whatever config the level came from;
        // Array.FindIndex gives -1 when no level matches its uId.
        return Array.FindIndex(Get(Singleton<GameMgr>.Instance.gameType).GetWorld(level.worldId).Levels, p => p.uId == level.uId);
    }

    public static Level Convert<Level>(this IConfigLevel level) where Level : IConfigLevel
    {
        // A null level also fails the is test and throws.
        if (level is Level) {
            return (Level)level;
        }
        throw new Exception(string.Format(" convert level<T:{0}> to {1} failed. ", typeof(Level), level));
    }

    public static World Convert<World>(this IConfigWorld world) where World : IConfigWorld
    {
        if (world is World)
        {
            return (World)world;
        }
        throw new Exception(string.Format(" convert level<T:{0}> to {1} failed. ", typeof(World), world));
    }

    #endregion

    public static IGameConfig Get(GameType gameType) {
        return GameMgr.GetGameConfig(gameType);
    }
}
