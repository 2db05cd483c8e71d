/*
 * Reads and writes protobuf-net messages as files under Application.persistentDataPath. It also
 * provides general file helpers: a human-readable size formatter, a recursive directory copy, and
 * a routine that empties a directory while keeping the directory itself.
 */
using System;
using System.IO;
using ProtoBuf;
using UnityEngine;

public class FileUtils {

    /// <summary>
    /// Serializes protoData to persistentDataPath/fileName, replacing any existing file.
    /// </summary>
    public static void SaveProtoFile(string fileName, IExtensible protoData) {

        //序列化二进制文件流到本地
        using (FileStream fs = File.Create(string.Format("{0}/{1}", Application.persistentDataPath, fileName))) {
            Serializer.NonGeneric.Serialize(fs, protoData);
        }
    }

    /// <summary>
    /// Returns default(T) both when the file does not exist and when deserialization throws; the
    /// exception is logged, and the using block closes the stream on every path.
    /// </summary>
    public static T LoadProtoFile<T>(string fileName) where T : IExtensible {
        //从本地Cache反序列化文件流
        string name = string.Format("{0}/{1}", Application.persistentDataPath, fileName);
        if(File.Exists(name)) {
            using (FileStream fr = File.Open(name, FileMode.Open)) {
                try {
                    return Serializer.Deserialize<T>(fr);
                } catch (Exception e) {
                    Debug.LogException(e);
                    return default(T);
                }
            }
        } else {
            return default(T);
        }
    }

    /// <summary>
    /// Checks the path exactly as given; unlike the proto helpers, it does not prefix
    /// persistentDataPath.
    /// </summary>
    public static bool IsExist(string fileName) {
        return File.Exists(fileName);
    }

    /// <summary>
    /// Picks the first unit the size falls below and divides by the matching power of 1024, with
    /// two decimals. For example, 512 gives "512B", 1536 gives "1.50K" and 5242880 gives "5.00M".
    /// The decimal separator follows the current culture.
    /// </summary>
    public static string GetFileSize(long size) {
        double _K = 1024;
        if (size < _K) {
            return size + "B";
        } else if(size < Math.Pow(_K, 2)) {
            return (size/_K).ToString("f2")+ "K";
        } else if (size < Math.Pow(_K, 3)) {
            return (size / Math.Pow(_K, 2)).ToString("f2") + "M";
        } else if (size < Math.Pow(_K, 4)) {
            return (size / Math.Pow(_K, 3)).ToString("f2") + "G";
        } else {
            return (size / Math.Pow(_K, 4)).ToString("f2") + "T";
        }
    }


    /// <summary>
    /// 拷贝文件夹到目标文件夹
    /// </summary>
    /// <param name="srcDir"></param>
    /// <param name="tgtDir"></param>
    public static void CopyDirectory(string srcDir, string tgtDir) {
        DirectoryInfo source = new DirectoryInfo(srcDir);
        DirectoryInfo target = new DirectoryInfo(tgtDir);

        // Rejects a target that is the source folder or inside it, ignoring case, because
        // copying a folder into itself would keep recursing into its own copies.
        char sep = Path.DirectorySeparatorChar;
        if ((target.FullName.TrimEnd(sep) + sep).StartsWith(source.FullName.TrimEnd(sep) + sep, StringComparison.CurrentCultureIgnoreCase))
            throw new Exception("父目录不能拷贝到子目录！");

        if (!source.Exists)
            return;

        if (!target.Exists)
            target.Create();

        FileInfo[] files = source.GetFiles();
        DirectoryInfo[] dirs = source.GetDirectories();
        // A source with no files and no subfolders logs an error and stops, after the target
        // folder has already been created.
        if (files.Length == 0 && dirs.Length == 0) {
            Debug.LogError("Empty Dirs!");
            return;
        }

        for (int i = 0; i < files.Length; i++) {
            // Files already in the target are overwritten; each subfolder is then copied by
            // recursing with the matching target path.
            File.Copy(files[i].FullName, Path.Combine(target.FullName, files[i].Name), true);
        }
        for (int j = 0; j < dirs.Length; j++) {
            CopyDirectory(dirs[j].FullName, Path.Combine(target.FullName, dirs[j].Name));
        }
    }


    /// <summary> 
    /// 删除指定文件夹下所有文件
    /// </summary> 
    /// <param name="strPath"></param> 
    public static void DeleteFilesInPath(string strPath) {
        // Deletes every subfolder with its contents, then every top-level file, leaving strPath
        // itself in place. The directory must exist, since Directory.GetDirectories throws
        // otherwise.
        if (Directory.GetDirectories(strPath).Length != 0) {
            string[] pathStrings = Directory.GetDirectories(strPath);
            foreach (string s in pathStrings) {
                Directory.Delete(s, true);
            }
        }
        if (Directory.GetFiles(strPath).Length != 0) {
            string[] fileStrings = Directory.GetFiles(strPath);
            foreach (string s in fileStrings) {
                File.Delete(s);
            }
        }
    }
}
