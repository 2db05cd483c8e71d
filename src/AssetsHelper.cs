/*
 * Tracks, through a PlayerPrefs entry, the application version the local assets were prepared for,
 * and clears the downloaded AssetBundles folder.
 */
using System.IO;
using UnityEngine;

public static class AssetsHelper {
    public const string KEY_ASSETS_VERSION = "KEY_ASSETS_VERSION";

    /// <summary>
    /// 保存表格版本
    /// </summary>
    public static void SaveAssetVersion() {
        PlayerPrefs.SetString(KEY_ASSETS_VERSION, Application.version);
    }

    /// <summary>
    /// profiles版本是否更新
    /// </summary>
    /// <returns></returns>
    public static bool IsExpire() {
        // True whenever the stored value differs from the running Application.version; after
        // SaveAssetVersion it stays false until the app version changes.
        return !string.Equals(PlayerPrefs.GetString(KEY_ASSETS_VERSION), UnityEngine.Application.version);
    }

    /// <summary>
    /// 清空本地下载的Bundle资源
    /// </summary>
    public static void ClearLocalAssets() {
        // Only the contents are removed and the folder is kept; the existence check matters
        // because DeleteFilesInPath throws on a missing directory.
        string persistentDir = Application.persistentDataPath + "/" + "AssetBundles";//资源路径
        if (Directory.Exists(persistentDir)) {
            FileUtils.DeleteFilesInPath(persistentDir);
        }
    }
}
