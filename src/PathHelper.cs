/*
 * Defines where game config and level data live: a cache tree under Application.persistentDataPath
 * and a bundled tree under the project's Assets/Resources folder. Static fields initialize in
 * textual order, each built from names and directories declared above it. The readonly paths are
 * fixed at that moment, so reassigning a public name such as GAME_FILENAME later leaves the
 * derived paths unchanged. InitDirecory creates the directories these paths point into. The level
 * methods build per game type and world paths, and the URL helpers turn a download URL's last
 * segment into matching cache or Resources file names.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// persistentDataPath /Data/Levels/gameType/name.data
/// persistentDataPath /Data/game.data
/// resourcePath /Resources/game.bytes,/Resources/data.bytes
/// persistentDataPath /version
/// </summary>
public sealed class PathHelper
{
        #region Path Helper

        /// <summary>
        /// version
        /// </summary>
        public static string VERSION_FILENAME = "version";
        /// <summary>
        /// App/*
        /// </summary>
        public static string APP_IS_TEST_FILENAME = "app";
        /// <summary>
        /// game
        /// </summary>
        public static string GAME_FILENAME = "game";
        /// <summary>
        /// data
        /// </summary>
        public static string DATA_FILENAME = "data";
        /// <summary>
        /// sections
        /// </summary>
        public static string SECTIONS_DIRECTORY_NAME = "sections";
        /// <summary>
        /// leveldata
        /// </summary>
        public static string LEVELDATA_DIRECTORY_NAME = "leveldata";
        /// <summary>
        /// .data
        /// </summary>
        public static string CACHE_FILE_EXTENSION = ".data";
        /// <summary>
        ///.bytes
        /// </summary>
        public static string RES_FILE_EXTENSION = ".bytes";
        /// <summary>
        /// "game" + ".data
        /// </summary>
        public static readonly string GAME_DATA_FILENAME = GAME_FILENAME + CACHE_FILE_EXTENSION;

        /// <summary>
        /// persistentDataPath
        /// </summary>
        public static readonly string CACHE_ROOT_DIRECTORY =
                Application.persistentDataPath
                        ;

        /// <summary>
        /// persistentDataPath/Data
        /// </summary>
        public static string CACHE_GAME_DATA_DIRECTORY = Path.Combine(CACHE_ROOT_DIRECTORY, "Data");

        /// <summary>
        /// persistentDataPath
        /// </summary>
        public static string VERSION_FILEPATH = Path.Combine(CACHE_ROOT_DIRECTORY, VERSION_FILENAME);

        /// <summary>
        /// App test or not
        /// </summary>
        public static string APP_IS_TEST_FILEPATH = Path.Combine(CACHE_ROOT_DIRECTORY, APP_IS_TEST_FILENAME);

        /// <summary>
        /// persistendataPath/Data/game.data
        /// </summary>
        public static readonly string CACHE_GAME_DATA_FILEPATH = Path.Combine(CACHE_GAME_DATA_DIRECTORY,
                GAME_DATA_FILENAME);

        /// <summary>
        /// 持久化data目录
        /// </summary>
        public static readonly string PB_CACHE_GAME_DATA_FILEPATH = Path.Combine(CACHE_GAME_DATA_DIRECTORY, "pb_" + GAME_DATA_FILENAME);

        /// <summary>
        /// 持久化远程配置路径 /data/data/data/remote.data
        /// </summary>
        public static string CACHE_REMOTE_CONFIG_FILE = Path.Combine(Path.Combine(CACHE_ROOT_DIRECTORY, "data"), "remote.data");

        /// <summary>
        /// persistentDataPath/Data/leveldata
        /// </summary>
        public static readonly string CACHE_LEVELDATA_ROOT = Path.Combine(CACHE_GAME_DATA_DIRECTORY, LEVELDATA_DIRECTORY_NAME);

        /// <summary>
        /// /Assets/Resources
        /// </summary>
        public static readonly string RES_ROOT = Path.Combine(Path.Combine(Environment.CurrentDirectory, "Assets"), "Resources");

        /// <summary>
        /// /Assets/Resources/leveldata
        /// </summary>
        public static readonly string RES_LEVELSDATA_ROOT = Path.Combine(RES_ROOT, LEVELDATA_DIRECTORY_NAME);

        /// <summary>
        /// /Assets/Resources/game
        /// </summary>
        public static readonly string RES_GAME_FILEPATH = Path.Combine(RES_ROOT, GAME_FILENAME);

        /// <summary>
        /// resources路径下game.bytes
        /// </summary>
        public static readonly string RES_GAME_FILENAME_WITHEXTENSION = RES_GAME_FILEPATH + RES_FILE_EXTENSION;

        /// <summary>
        /// resources路径下pb_game
        /// </summary>
        public static readonly string PB_RES_GAME_FILEPATH = Path.Combine(RES_ROOT, "pb_" + GAME_FILENAME);

        /// <summary>
        /// resources路径下pb_game.bytes
        /// </summary>
        public static readonly string PB_RES_GAME_FILENAME_WITHEXTENSION = PB_RES_GAME_FILEPATH + RES_FILE_EXTENSION;

        /// <summary>
        /// resources 路径下data.bytes
        /// </summary>
        public static readonly string RES_DATA_FILEPATH_WITHEXTENSION = Path.Combine(RES_ROOT, DATA_FILENAME) +
                RES_FILE_EXTENSION;

        /// <summary>
        /// persistentDataPath的data文件
        /// </summary>
        public static readonly string CACHE_DATA_FILEPATH = Path.Combine(CACHE_GAME_DATA_DIRECTORY, DATA_FILENAME) +
                CACHE_FILE_EXTENSION;

        /// <summary>
        /// resources 路径下pb_data.bytes
        /// </summary>
        public static readonly string PB_RES_DATA_FILEPATH_WITHEXTENSION = Path.Combine(RES_ROOT, "pb_" + DATA_FILENAME) +
                RES_FILE_EXTENSION;

        /// <summary>
        /// persistentDataPath的pb_data文件
        /// </summary>
        public static readonly string PB_CACHE_DATA_FILEPATH = Path.Combine(CACHE_GAME_DATA_DIRECTORY, "pb_" + DATA_FILENAME) +
                CACHE_FILE_EXTENSION;
        /// <summary>
        /// 获取serverdata配置表文件名
        /// </summary>
        public static string RES_SERVERDATA_FILEPATH
        {
                get
                {
                        // Returns the bare name "data" with no directory or extension, unlike the
                        // full paths above.
                        return DATA_FILENAME;
                }
        }
        #region Method

        public static string GetCacheLevelPathName(string gameType, int worldId)
        {
                // gameType "Sudoku" with worldId 3 gives
                // <persistentDataPath>/Data/leveldata/sudoku/sudoku_section_3.data. InitDirecory
                // does not create the game-type subfolder.
                var pathName = Path.Combine(CACHE_LEVELDATA_ROOT, GetLevelFileName(gameType, worldId)) + CACHE_FILE_EXTENSION;
                return pathName;
        }

        public static string GetResourceLevelPathName(string gameType, int worldId)
        {
                // Uses the same relative name under the Resources leveldata folder but with no
                // extension: Sudoku world 3 gives
                // .../Assets/Resources/leveldata/sudoku/sudoku_section_3.
                return Path.Combine(RES_LEVELSDATA_ROOT, GetLevelFileName(gameType, worldId));
        }

        private static string GetLevelFileName(string gameType, int worldId)
        {
                // Lowercases the game type in both the folder and the file name, so "Sudoku" and
                // "sudoku" map to one file. A null gameType throws.
                return Path.Combine(gameType.ToLower(),
                        string.Format("{0}_section_{1}", gameType.ToLower(), worldId));
        }

        /// <summary>
        /// 初始化目录
        /// </summary>
        public static void InitDirecory()
        {
                // Creates parents before children: the persistent root, then Data, then
                // Data/leveldata. Existing directories are left untouched, so repeat calls change
                // nothing. The lowercase data folder holding CACHE_REMOTE_CONFIG_FILE is not among
                // them.
                if (!Directory.Exists(CACHE_ROOT_DIRECTORY))
                {
                        Directory.CreateDirectory(CACHE_ROOT_DIRECTORY);
                }

                if (!Directory.Exists(CACHE_GAME_DATA_DIRECTORY))
                {
                        Directory.CreateDirectory(CACHE_GAME_DATA_DIRECTORY);
                }

                if (!Directory.Exists(CACHE_LEVELDATA_ROOT))
                {
                        Directory.CreateDirectory(CACHE_LEVELDATA_ROOT);
                }

                // The Resources level folder is created only in the editor, where
                // Environment.CurrentDirectory is the project folder that RES_ROOT is built from.
                if (Application.isEditor)
                {
                        if (!Directory.Exists(RES_LEVELSDATA_ROOT))
                        {
                                Directory.CreateDirectory(RES_LEVELSDATA_ROOT);
                        }
                }
        }

        /// <summary>
        /// 格式化输出
        /// </summary>
        public static string ToReadable()
        {
                // Builds a multi-line debug dump covering only some of the names and paths, one
                // "label:value" per line. The pb_ paths and the data file paths are left out.
                StringBuilder builder = new StringBuilder();
                builder.Append(string.Format("VERSION_FILENAME(版本号文件名):{0}\n", VERSION_FILENAME));
                builder.Append(string.Format("GAME_FILENAME(game配置文件名):{0}\n", GAME_FILENAME));
                builder.Append(string.Format("SECTIONS_FILENAME(sectins目录名):{0}\n", SECTIONS_DIRECTORY_NAME));
                builder.Append(string.Format("LEVELDATA_DIRECTORY_NAME(leveldata目录名):{0}\n", LEVELDATA_DIRECTORY_NAME));
                builder.Append(string.Format("FILE_EXTENSION(文件后缀名):{0}\n", CACHE_FILE_EXTENSION));
                builder.Append(string.Format("GAME_DATA_FILENAME(game 文件名):{0}\n", GAME_DATA_FILENAME));

                builder.Append(string.Format("CACHE_ROOT_DIRECTORY(持久化数据跟目录):{0}\n", CACHE_ROOT_DIRECTORY));
                builder.Append(string.Format("CACHE_GAME_DATA_DIRECTORY(持久化数据目录):{0}\n", CACHE_GAME_DATA_DIRECTORY));
                builder.Append(string.Format("CACHE_GAME_DATA_FILEPATH(持久化数据game.data文件路径):{0}\n", CACHE_GAME_DATA_FILEPATH));
                builder.Append(string.Format("CACHE_LEVELS_PATH(持久化leveldata目录):{0}\n", CACHE_LEVELDATA_ROOT));

                builder.Append(string.Format("RES_GAME_FILEPATH(resource中game文件目录):{0}\n", RES_GAME_FILEPATH));

                return builder.ToString();
        }
        #endregion

        #endregion Path Helper
        #region Path UtilityMethod
        /// <summary>
        /// 从url中获取文件名
        /// </summary>
        public static string GetFileNameFromUrl(string url)
        {
                try
                {
                        // LastIndexOf returns -1 when there is no slash, so the whole string comes
                        // back. A trailing slash gives an empty name, and any query string stays
                        // attached. "a/b/sudoku_section_3" gives "sudoku_section_3".
                        int index = url.LastIndexOf('/') + 1;
                        return url.Substring(index, url.Length - index);
                }
                catch (Exception e)
                {

                        // A null url lands here. The error is logged and the exception is rethrown
                        // to the caller.
                        LogUtil.LogError(string.Format("从url[{0}]中获取文件名异常", url));
                        throw e;
                }
        }

        /// <summary>
        /// 从服务器URL中获取leveldata下不带后缀的文件名
        /// </summary>
        public static string GetFileNameWithoutExtensionFromUrl(string url)
        {
                // Returns a relative leveldata/<name> path. No extension is removed or added, so
                // the result keeps whatever the URL's last segment had.
                return Path.Combine(LEVELDATA_DIRECTORY_NAME, GetFileNameFromUrl(url));
        }

        /// <summary>
        /// 从url获取R中资源文件名
        /// </summary>
        public static string GetResFileNameFromUrl(string url)
        {
                // Appends .bytes, the extension used for bundled Resources files, so "x/world_1"
                // gives "world_1.bytes".
                return GetFileNameFromUrl(url) + RES_FILE_EXTENSION;
        }

        /// <summary>
        /// 获取持久化的level文件名
        /// </summary>
        public static string GetCacheFileNameFromUrl(string url)
        {
                // Appends .data, the persistent cache extension, so "x/world_1" gives
                // "world_1.data".
                return GetFileNameFromUrl(url) + CACHE_FILE_EXTENSION;
        }

        /// <summary>
        /// 获取res中level文件路径
        /// </summary>
        public static string GetResFullNameFromUrl(string url)
        {
                // Puts the file directly in the Resources leveldata folder, without the game-type
                // subfolder that GetResourceLevelPathName adds.
                return Path.Combine(RES_LEVELSDATA_ROOT, GetResFileNameFromUrl(url));
        }

        /// <summary>
        /// 获取持久化中的level文件路径
        /// </summary>
        public static string GetCacheFullNameFromUrl(string url)
        {
                // The cache counterpart gives <persistentDataPath>/Data/leveldata/<name>.data,
                // again without a game-type subfolder, so it differs from GetCacheLevelPathName's
                // layout.
                return Path.Combine(CACHE_LEVELDATA_ROOT, GetCacheFileNameFromUrl(url));
        }
        #endregion
}
