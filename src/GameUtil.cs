/*
 * Collects unrelated static helpers for a Unity game: screen-size scaling, file and stream
 * copying, reflection lookups, logging wrappers, layer assignment, time-stamp math, MD5, DES, XOR
 * and Base64 transforms, path normalisation and Android device queries. Most methods are stateless
 * and stand alone. The shared state is small. A pair of Android Java handles is built when the
 * class is first touched and is used by the device ID lookup. A per-thread StringBuilder is reused
 * by every Format overload, and the format-style log helpers and the time-string helpers both go
 * through it. Nested static classes group the time, MD5, path, DES and XOR helpers.
 */
using DG.Tweening;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// 游戏辅助工具
/// </summary>
public static class GameUtil
{
    /// <summary>
    /// Multiplies component by component, so (2,3) scaled by (10,0.5) gives (20,1.5). origin is a
    /// struct copy, so the caller's vector is not changed.
    /// </summary>
    public static Vector2 ScaleVector(Vector2 origin, Vector2 scale)
    {
        origin.x *= scale.x;
        origin.y *= scale.y;
        return origin;
    }

    /// <summary>
    /// Maps a size written for a 1080x1920 layout onto the current screen, scaling each axis on its
    /// own. On a 540x960 screen, (100,200) becomes (50,100).
    /// </summary>
    public static Vector2 ConvertSize(Vector2 origin)
    {
        var realValue_width = Screen.width * origin.x / 1080f;
        var realValue_height = Screen.height * origin.y / 1920f;
        return new Vector2(realValue_width, realValue_height);
    }

    /// <summary>
    /// Returns a new random GUID in its default hyphenated 36-character form.
    /// </summary>
    public static string GetUUID()
    {
        return Guid.NewGuid().ToString();
    }

    /// <summary>
    ///  通过连接Android插件得到设备ID
    /// </summary>
    public static string GetDeviceIdfa()
    {
        var uUID = GetUUID();
        var str = "";
        // Calls the Java helper's static GetDeviceId and passes the current activity.
        // androidHelper and androidContext are null on other platforms, so this call works only on
        // an Android device.
        str = androidHelper.CallStatic<string>("GetDeviceId", new object[]
        {
            androidContext
        });
        // The current UTC tick count is appended, so the result changes from call to call as time
        // passes.
        return (str + DateTime.UtcNow.Ticks);
    }

    public static float GetScaleFactor()
    {
        float scaleFactor = 1f;
        return scaleFactor;
    }
    
    /// <summary>
    /// 获得手机刘海屏安全区
    /// </summary>
    public static Rect GetSafeArea()
    {
        float x = 0;
        float width = Screen.width;
        float height = Screen.height;
        float y = 0;

        x = 0;
        width = Screen.width;
        height = Screen.height;
        return new Rect(y, x, width, height);
    }

    /// <summary>
    /// Appends to dirs every file ending in .unity under dirPath whose slash-normalised path
    /// contains "Assets/". dirs must already exist.
    /// </summary>
    public static void GetDirs(string dirPath, ref List<string> dirs, bool searchSubFolder = true)
    {
        foreach (string file in Directory.GetFiles(dirPath))
        {
            string filePath = file.Replace('\\', '/');
            if (System.IO.Path.GetExtension(filePath) == ".unity" && filePath.IndexOf("Assets/") >= 0)
            {
                // Keeps the part of the path from "Assets/" onward, so
                // C:\proj\Assets\Scenes\Main.unity is stored as Assets/Scenes/Main.unity.
                dirs.Add(filePath.Substring(filePath.IndexOf("Assets/")));
            }
        }
        // When searchSubFolder is set, recurses depth-first into each subfolder. Nested calls
        // always pass true, so the whole tree below is searched.
        if (searchSubFolder && Directory.GetDirectories(dirPath).Length > 0)
        {
            foreach (string subDirPath in Directory.GetDirectories(dirPath))
            {
                GetDirs(subDirPath, ref dirs, true);
            }
        }
  
    }

    /// <summary>
    /// Copies input to output in chunks of at most 2000 bytes. If totalLength is above zero, it
    /// stops after that many bytes. Otherwise it copies until Read returns 0.
    /// </summary>
    public static void CopyStream(Stream input, Stream output, int totalLength = -1)
    {
        byte[] buffer = new byte[2000];
        int count;//此次复制的实际字节数
        int remainingLength = 2000;
        if (totalLength > 0)
        {
            // Caps the first read so it never asks for more than totalLength bytes.
            remainingLength = totalLength > remainingLength ? remainingLength : totalLength;
        }
        while ((count = input.Read(buffer, 0, remainingLength)) > 0)
        {
            output.Write(buffer, 0, count);
            if (totalLength > 0)
            {
                totalLength -= count;
            }
            // For example, totalLength 4500 reads 2000, then 2000, then 500. totalLength then
            // reaches 0 and the loop breaks without another Read.
            remainingLength = 2000;
            if (totalLength > 0)
            {
                remainingLength = totalLength > remainingLength ? remainingLength : totalLength;
            }
            else if (totalLength == 0) 
            {
                break;
            }
        }
        // Flushes once at the end. Neither stream is closed here, so both stay owned by the
        // caller.
        output.Flush();
    }

    //配合 UGUI_Tools 的中用起来更好用，就不考虑Screen.widht的了
    public static int ReviseValuesY(int value)
    {
        // Scales a value written for a 1280-pixel screen height. On a 2560-pixel screen, 100
        // becomes 200, and the int cast drops any fraction.
        var curWidth = Screen.height; //直接用curWidth，不用*ratio
        return (int)((float)value / 1280f * curWidth); //offset要/ 配合 UGUI_Tools 的中用起来更好用
    }

    /// <summary> 
    /// 判定是否属于 层级 
    /// </summary> 
    /// <param name="layerMask"></param> 
    /// <param name="layer"></param> 
    /// <returns></returns> 
    public static bool IsMask(LayerMask layerMask, int layer)
    {
        //判断当前物体的layer是否被包含在 射线锁包含的Layer里面 
        int n = (int)Mathf.Pow(2, layer);

        // n is the single bit for the layer, so layer 5 gives 32. The result is true only when
        // that bit is set in the mask.
        if ((layerMask.value & n) == n)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 依照自定义格式添加日志
    /// </summary>
    /// <param name="channel"> 日志渠道 and tag、type </param>
    /// <param name="content"> 日志内容 </param>
    [Conditional("ENABLE_LOG")]
    public static void Log(string channel, string content)
    {
        var strings = new StringBuilder();
        strings.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff "))
            .Append("Debug ").Append(channel).Append(",");
        string[] results = content.Split(new[] { '\n' });
        for (int i = 0; i < results.Length; i++)
        {
            strings.AppendFormat("{0}\n", results[i]);
            if ( (i > 0 && i%45 == 0) || i == results.Length - 1)
            {
                strings.Remove(0, strings.Length);
            }
        }
    }

    /// <summary>
    /// Each method marked Conditional("ENABLE_LOG") is dropped by the compiler at the call site
    /// when that symbol is not defined. The evaluation of its arguments is dropped too.
    /// </summary>
    [Conditional("ENABLE_LOG")]
    public static void Log(object msg)
    {
        UnityEngine.Debug.Log(msg);
    }

    /// <summary>
    /// 依照自定义格式添加日志
    /// </summary>
    /// <param name="format"></param>
    /// <param name="args"></param>
    [Conditional("ENABLE_LOG")]
    public static void LogFormat(string format, params object[] args)
    {
        // Formats through the shared per-thread builder, then hands the finished string to Unity's
        // console.
        UnityEngine.Debug.Log(Format(format, args));
    }

    [Conditional("ENABLE_LOG")]
    public static void LogWarning(object msg)
    {
        UnityEngine.Debug.LogWarning(msg);
    }

    /// <summary>
    /// 依照自定义格式添加警告日志
    /// </summary>
    /// <param name="format"></param>
    /// <param name="args"></param>
    [Conditional("ENABLE_LOG")]
    public static void LogWarningFormat(string format, params object[] args)
    {
        UnityEngine.Debug.LogWarning(Format(format, args));
    }


    [Conditional("ENABLE_LOG")]
    public static void LogWarningFormat(UnityEngine.Object context, string format, params object[] args)
    {
        // Unity uses the context object to highlight that object when the console entry is
        // selected.
        UnityEngine.Debug.LogWarning(Format(format, args), context);
    }

    [Conditional("ENABLE_LOG")]
    public static void LogError(object msg)
    {
        UnityEngine.Debug.LogError(msg);
    }

    /// <summary>
    /// 依照自定义格式添加错误日志
    /// </summary>
    /// <param name="format"></param>
    /// <param name="args"></param>
    [Conditional("ENABLE_LOG")]
    public static void LogErrorFormat(string format, params object[] args)
    {
        UnityEngine.Debug.LogError(Format(format, args));
    }


    /// <summary>
    /// 默认清除控制台，发布版本不支持该特性
    /// </summary>
    [Conditional("UNITY_EDITOR")]
    public static void ClearConsole()
    {
    }

    [Conditional("ENABLE_LOG")]
    public static void LogException(Exception exception)
    {
        UnityEngine.Debug.LogException(exception);
    }

    /// <summary>
    /// Draws a line between specified start and end points.
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="color"></param>
    [Conditional("UNITY_EDITOR")]
    public static void DrawLine(Vector3 start, Vector3 end, Color color)
    {
        // Marked Conditional on UNITY_EDITOR, so player builds drop these drawing calls entirely.
        UnityEngine.Debug.DrawLine(start, end, color);
    }

    /// <summary>
    /// 绘制一条不会被遮挡的线段
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="color"></param>
    /// <param name="duration"></param>
    [Conditional("UNITY_EDITOR")]
    public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
    {
        // The line stays visible for duration seconds instead of a single frame.
        UnityEngine.Debug.DrawLine(start, end, color, duration);
    }

    internal static bool isDebugBuild()
    {
        // True in any editor session and in development player builds.
        return UnityEngine.Debug.isDebugBuild || UnityEngine.Application.isEditor;
    }

    /// <summary>
    /// 通过类型字符串获取Type对象
    /// </summary>
    public static Type GetTypeByName(string TypeName, string assemblyName = "Assembly-CSharp")
    {

        // Loads the assembly by name, Assembly-CSharp by default. GetType returns null when that
        // assembly has no type with the given full name.
        Assembly asm = Assembly.Load(assemblyName);
        return asm.GetType(TypeName);

    }

    /// <summary>
    /// 静态变量 反射 #非泛型
    /// </summary>
    public static T GetStaticField<T>(string typeName, string fieldName)
    {
        // Without an assembly-qualified name, Type.GetType searches only the calling assembly and
        // mscorlib. If typeName is not found there, the method returns default.
        Type type = Type.GetType(typeName);
        if (type != null)
        {
            FieldInfo field = type.GetField(fieldName, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            if (field != null)
            {
                // GetRawConstantValue reads a compile-time literal, so the field must be a const.
                // A static field that is not const throws here.
                return (T)field.GetRawConstantValue();
            }
        }
        return default(T);
    }

    /// <summary>
    /// Public成员变量反射 #非泛型
    /// </summary>
    public static T GetPublicField<T>(object instance, string fieldname)
    {
        try
        {
            BindingFlags bindFlags = BindingFlags.Public | BindingFlags.Instance;
            FieldInfo field = instance.GetType().GetField(fieldname, bindFlags);
            // A missing field gives default. A field found with a value that cannot be cast to T
            // throws inside the try.
            return (field == null) ? default(T) : (T)field.GetValue(instance);//静态成员返回null
        }
        catch (Exception)
        {
            // Any failure is swallowed and yields default(T). This includes a null instance, which
            // fails at GetType, and a cast that does not fit.
            return default(T);
        }
    }

    /// <summary>
    /// Private成员变量反射 #非泛型
    /// </summary>
    public static T GetPrivateField<T>(object instance, string fieldname)
    {
        BindingFlags bindFlags = BindingFlags.NonPublic | BindingFlags.Instance/*实例成员*/;
        // This method has no try, so a null instance or a value that cannot be cast to T throws to
        // the caller.
        FieldInfo field = instance.GetType().GetField(fieldname, bindFlags);
        return (field == null) ? default(T) : (T)field.GetValue(instance);//静态成员返回null
    }

    /// <summary>
    /// Private成员变量，设置属性值 #非泛型
    /// </summary>
    public static void SetField(object instance, string fieldname, object value)
    {
        try
        {
            // Only non-public instance fields are found. A missing field does nothing, and any
            // exception from SetValue, such as a value of the wrong type, is swallowed.
            BindingFlags bindFlags = BindingFlags.NonPublic | BindingFlags.Instance;
            FieldInfo field = instance.GetType().GetField(fieldname, bindFlags);
            if (field != null)
            {
                field.SetValue(instance, value);
            }
        }
        catch (Exception)
        {
        }
    }

    public static string GetUIURL(string uiName)
    {
        // Reads a const string field named URL from the class named uiName. A missing type or
        // field becomes an empty string.
        string url = GameUtil.GetStaticField<string>(uiName, "URL");
        return url == null ? "" : url;
    }

    /// <summary>
    /// 合并多个数组（将几个数组的数值合并成一个List）
    /// </summary>
    public static List<T> CombineArray2List<T>(params T[][] srcLists)
    {
        // Merges the arrays in order and skips any item already present, so {1,2} and {2,3} give
        // [1,2,3]. Each Contains scans the list, so the cost grows with the square of the total
        // item count.
        List<T> data = new List<T>();

        for (int i = 0; i < srcLists.Length; ++i)
        {
            T[] srcList = srcLists[i];
            // A null inner array throws here.
            for (int j = 0; j < srcList.Length; j++)
            {
                T item = srcList[j];
                if (!data.Contains(item))
                {
                    data.Add(item);
                }
            }
        }

        return data;
    }

    ///结点原始位置,旋转角度
    public static Vector3 V3RotateAround(Vector3 origin, float angle)
    {
        // Rotates about the Z axis through the world origin, so (1,0,0) turned by 90 degrees gives
        // (0,1,0).
        return V3RotateAround(origin, angle, Vector3.zero, Vector3.forward);
    }

    /// 结点原始位置,旋转角度,中心点位置,相对中心点的向量(轴)
    public static Vector3 V3RotateAround(Vector3 origin, float angle, Vector3 point, Vector3 axis)
    {
        Quaternion quaternion = Quaternion.AngleAxis(angle, axis);
        // Moves origin into coordinates relative to point, rotates it, then moves it back. point
        // itself stays fixed and only the offset turns.
        Vector3 v = origin - point;
        v = quaternion * v;
        return point + v;
    }

    /// <summary>
    /// 获取数组中特定索引处的内容，如果为越界，则返回默认值
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="arr"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public static T GetIndex<T>(T[] arr, int index)
    {
        // A null array, or an index outside 0 to Length-1, returns default(T) instead of throwing.
        if (arr != null && index >= 0 && index < arr.Length)
        {
            return arr[index];
        }

        return default(T);
    }

    /// <summary>
    /// 判断数组参数长度是否一致
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    public static bool CheckArrayLengthEqual(params object[] args)
    {
        // Null or no arguments count as equal and return true.
        if (args != null && args.Length > 0)
        {
            int el = -1;
            for (int i = 0; i < args.Length; i++)
            {
                // Any argument that is not an array fails the check at once, including a null
                // entry.
                if (args[i] is Array)
                {
                    if (i == 0)
                    {
                        // The first array's length is the reference that every later array must
                        // match. int[3] and string[3] pass, while int[3] and int[2] fail.
                        el = (args[i] as Array).Length;
                    }
                    else
                    {
                        if (el != (args[i] as Array).Length)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// 更改layer、SortingLayer(静态)
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="layer"></param>
    public static void SetLayer(GameObject obj, int layer, string sourtingLayer)
    {
        // A null or destroyed object ends this branch of the recursion.
        if (!obj)
        {
            return;
        }
        // Sets the layer on every object in the hierarchy. The sorting layer changes only where a
        // Renderer sits on that same object.
        obj.layer = layer;
        Renderer rd = obj.GetComponent<Renderer>();
        if (rd)
        {
            rd.sortingLayerName = sourtingLayer;
        }
        if (obj.transform.childCount > 0)
        {
            for (int i = 0; i < obj.transform.childCount; i++)
            {
                // Visits the whole subtree depth-first, inactive children included, because
                // GetChild ignores active state.
                SetLayer(obj.transform.GetChild(i).gameObject, layer, sourtingLayer);
            }
        }
    }

    /// <summary>
    /// Built once when GameUtil is first used. On every other platform this handle is null.
    /// </summary>
    public static AndroidJavaClass androidHelper = Application.platform == RuntimePlatform.Android ? new AndroidJavaClass("com.cytarex.utils.helper.Helper") : null;
    /// <summary>
    /// The current Unity activity, passed as the context argument to the Java helper.
    /// </summary>
    public static AndroidJavaObject androidContext = Application.platform == RuntimePlatform.Android ? new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity") : null;

    /// <summary>
    /// 打印字节数组
    /// </summary>
    /// <param name="bytes"></param>
    public static void PrintByteArray(Byte[] bytes)
    {
        // Writes each byte in decimal followed by a comma, so bytes 1 and 255 log info=1,255, with
        // a trailing comma. This method is not gated by ENABLE_LOG.
        string info = "";
        foreach (var item in bytes)
        {
            info += item + ",";
        }
        UnityEngine.Debug.LogFormat("info={0}", info);
    }

    /// <summary>
    /// Try Catch 一条龙服务（对Monotor的回调函数无效）
    /// </summary>
    /// <param name="callback"></param>
    public static void TryCatchAction(Action callback, Action<string> failCallBack = null)
    {
        try
        {
            // A null callback does nothing. An exception is logged with its stack trace, and only
            // its message is passed to failCallBack when one is given.
            if (callback != null)
                callback();
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.LogErrorFormat("TryCatchAction Exception (callback)  , error : {0} , stackTrace: {1} .", e.Message, e.StackTrace);
            if (failCallBack != null)
                failCallBack(e.Message);
        }
    }

    /// <summary>
    /// Try Catch 一条龙服务（对Monotor的回调函数无效）
    /// </summary>
    /// <param name="callback"></param>
    public static T TryCatchAction<T>(Func<T> callback)
    {
        try
        {
            // A null callback and a thrown exception both fall through to default(T). Callers
            // cannot tell either case apart from a real default result.
            if (callback != null)
                return callback();
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.LogErrorFormat("TryCatchAction Exception <T: '{0}' >(callback)  , error : {1} , stackTrace: {2} .",typeof(T), e.Message, e.StackTrace);
        }
        return default(T);
    }

    /// <summary>
    /// 转　Sprite 
    /// </summary>
    public static Sprite TextureToSprite(Texture texture)
    {

        Sprite spri = null;
        if (texture)
        {
            // This cast throws for any Texture that is not a Texture2D, such as a RenderTexture.
            var t2d = (Texture2D)texture;
            // Uses the whole texture, with the pivot at the bottom-left corner.
            spri = Sprite.Create(t2d, new Rect(0, 0, t2d.width, t2d.height), Vector2.zero);
        }

        return spri;
    }

    /// <summary>
    /// Base64解密
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string Base64Decode(string str)
    {
        // Undoes Base64Encode. The text was Base64-encoded twice, so it is decoded twice, with the
        // platform default encoding used for each byte-to-text step.
        byte[] key = Convert.FromBase64String(str);
        key = Convert.FromBase64String(Encoding.Default.GetString(key));
        return Encoding.Default.GetString(key);
    }

    /// <summary>
    /// Base64加密
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string Base64Encode(string str)
    {
        // Encodes twice: "a" becomes "YQ==" after the first pass and "WVE9PQ==" after the second.
        // Base64Decode must mirror both passes with the same Encoding.Default.
        string key = Convert.ToBase64String(Encoding.Default.GetBytes(str));
        key = Convert.ToBase64String(Encoding.Default.GetBytes(key));
        return key;
    }


    private static MethodInfo clearMethod = null;

    /// <summary>
    /// Holds one builder per thread, so Format calls on different threads do not share a buffer.
    /// </summary>
    [ThreadStatic] private static StringBuilder s_CachedStringBuilder;
    // A ThreadStatic initializer runs on the first thread only, so each thread makes its own builder here.
    private static StringBuilder CachedStringBuilder => s_CachedStringBuilder ??= new StringBuilder(1024);
    public static string Format(string format, object arg0)
    {
        // A null format yields an empty string instead of an exception.
        if (format == null)
        {
            return string.Empty;
        }
        // Reading the property first makes sure this thread's builder exists. The next lines use
        // the field directly and depend on that order.
        CachedStringBuilder.Length = 0;
        s_CachedStringBuilder.AppendFormat(format, arg0);
        // ToString returns a new string, so the builder can be cleared and reused by the next
        // Format call while the returned text stays intact.
        return s_CachedStringBuilder.ToString();
    }

    /// <summary>
    /// 参考 Utility.text
    /// </summary>
    /// <param name="format"></param>
    /// <param name="arg0"></param>
    /// <param name="arg1"></param>
    /// <returns></returns>
    public static string Format(string format, object arg0, object arg1)
    {
        if (format == null)
        {
            return string.Empty;
        }

        CachedStringBuilder.Length = 0;
        s_CachedStringBuilder.AppendFormat(format, arg0, arg1);
        return s_CachedStringBuilder.ToString();
    }

    /// <summary>
    /// 参考 Utility.text
    /// </summary>
    /// <param name="format"></param>
    /// <param name="arg0"></param>
    /// <param name="arg1"></param>
    /// <param name="arg2"></param>
    /// <returns></returns>
    public static string Format(string format, object arg0, object arg1, object arg2)
    {
        if (format == null)
        {
            return string.Empty;
        }

        CachedStringBuilder.Length = 0;
        s_CachedStringBuilder.AppendFormat(format, arg0, arg1, arg2);
        return s_CachedStringBuilder.ToString();
    }

    /// <summary>
    /// 参考 Utility.text
    /// </summary>
    /// <param name="format"></param>
    /// <param name="args"></param>
    /// <returns></returns>
    public static string Format(string format, params object[] args)
    {
        if (format == null)
        {
            return string.Empty;
        }

        // A null args array also yields an empty string.
        if (args == null)
        {
            return string.Empty;
        }

        CachedStringBuilder.Length = 0;
        s_CachedStringBuilder.AppendFormat(format, args);
        return s_CachedStringBuilder.ToString();
    }


    /// <summary>
    /// 转换一个Time类(GameUtil.Time)
    /// </summary>
    public static class Time
    {
        /// <summary>
        /// Seconds per minute, hour and day, used by the formatting helpers below.
        /// </summary>
        public const int TOTAL_MINUTE_SECOND = 60;
        public const int TOTAL_HOUR_SECOND = 3600;
        public const int TOTAL_DAY_SECOND = 86400;

        /// <summary>
        /// 通过时间戳算时间
        /// </summary>
        /// <param name="timeStamp">时间戳</param>
        /// <param name="isMilliseconds">是否是毫秒</param>
        /// <returns></returns>
        public static DateTime GetDateTimeByTimeStamp(long timeStamp, bool isMilliseconds = false)
        {
            // The epoch has Unspecified kind and no zone shift is applied, so the result reads as
            // UTC only if the stamp was taken in UTC. 86400 gives one day after the epoch.
            DateTime staring = new DateTime(1970, 1, 1, 0, 0, 0);
            if (isMilliseconds)
                return staring.AddMilliseconds(timeStamp);
            return staring.AddSeconds(timeStamp);
        }

        /// <summary>
        /// 通过本地时间算时间戳
        /// </summary>
        public static Int64 GetTimeStampByDateTime(System.DateTime time)
        {
            // Subtracts the Unix epoch without converting time's zone, so a local DateTime gives a
            // stamp offset by the local zone. Convert rounds fractional seconds to the nearest
            // whole number.
            Int64 timestamp = Convert.ToInt64((time - new System.DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
            return timestamp;
        }

        /// <summary>
        /// 以UTC时间获取时间戳
        /// </summary>
        public static Int64 GetTimeStampByUtcNow()
        {
            var timeStamp = GetTimeStampByDateTime(System.DateTime.UtcNow);
            return timeStamp;
        }

        /// <summary>
        /// 当前UTC时间的毫秒数
        /// </summary>
        public static Int64 GetMillisecondsByUtcNow()
        {
            // The same epoch difference, in milliseconds, for the current UTC time.
            Int64 millseconds = Convert.ToInt64((DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds);
            return millseconds;
        }

        /// <summary>
        /// 今天零点的毫秒数
        /// </summary>
        public static Int64 GetZeroMillisecondsByUtcNow()
        {
            // Midnight at the start of the current UTC day, as milliseconds since the epoch.
            TimeSpan ts = new System.DateTime(System.DateTime.UtcNow.Year, System.DateTime.UtcNow.Month, System.DateTime.UtcNow.Day, 0, 0, 0, 0) - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            return Convert.ToInt64(ts.TotalMilliseconds);
        }

        /// <summary>
        /// 今天零点的秒数
        /// </summary>
        public static Int64 GetZeroSecondsByNow()
        {
            // Takes today's local date at midnight and counts seconds from the epoch with no zone
            // conversion.
            TimeSpan ts = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, 0, 0, 0, 0) - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            return Convert.ToInt64(ts.TotalSeconds);
        }

        /// <summary>
        /// 今天过去了多少秒
        /// </summary>
        public static Int64 GetTotalSecondNow()
        {
            // Seconds since local midnight, so 01:00:30 local time gives 3630.
            TimeSpan ts = DateTime.Now - new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, 0, 0, 0, 0);
            return Convert.ToInt64(ts.TotalSeconds);
        }

        /// <summary>
        /// 今天还剩余多少秒
        /// </summary>
        public static Int64 GetTotalLeftSecondNow()
        {
            // Local midnight tomorrow minus now, so at 23:59:00 this returns 60.
            TimeSpan ts = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, 0, 0, 0, 0).AddDays(1) - DateTime.Now;
            return Convert.ToInt64(ts.TotalSeconds);
        }

        public static string GetTimeStampStrByUtcNow()
        {
            return GetTimeStampByDateTime(System.DateTime.UtcNow).ToString();
        }

        /// <summary>
        /// FormatTimeStr
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static string GetTimeStrToMMSS(int time)
        {
            // Splits the seconds into one digit each for tens of minutes, minutes, tens of seconds
            // and seconds. 754 gives 1, 2, 3 and 4, which print as 12:34. From 6000 seconds
            // upward, the first part takes two digits.
            int h = time / 600;
            time -= h * 600;
            int m = time / TOTAL_MINUTE_SECOND;
            time -= m * TOTAL_MINUTE_SECOND;
            int s = time / 10;
            time -= s * 10;
            return GameUtil.Format("{0}{1}:{2}{3}", h, m, s, time);
        }

        /// <summary>
        /// FormatTimeStr 将一定数量的秒转换成hh:mm:ss的格式
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static string GetTimeStr(int time)
        {

            // Only values strictly above a day show days, so exactly 86400 falls to the hour
            // branch and shows 24 hours.
            if (time > TOTAL_DAY_SECOND)
            {
                return GameUtil.Format("{0} 天", time / TOTAL_DAY_SECOND);
            }
            else if (time >= TOTAL_HOUR_SECOND)
            {
                // Whole hours, truncated, so 7199 shows 1 hour.
                return GameUtil.Format("{0} 小时", time / TOTAL_HOUR_SECOND);
            }
            else
            {
                int h = time / 600;
                time -= h * 600;
                int m = time / TOTAL_MINUTE_SECOND;
                time -= m * TOTAL_MINUTE_SECOND;
                int s = time / 10;
                time -= s * 10;
                // Below ten minutes the leading zero is dropped, so 65 gives 1:05 while 754 gives
                // 12:34.
                if (h == 0)
                {
                    return GameUtil.Format("{0}:{1}{2}", m, s, time);
                }
                else
                {
                    return GameUtil.Format("{0}{1}:{2}{3}", h, m, s, time);
                }
            }
        }

        /// <summary>
        /// 通过网络获取时间戳，失败时使用本地UTC时间
        /// </summary>
        public static IEnumerator GetTimeStampByNet(Action<Int64> action)
        {
            // This is a coroutine, so the caller must run it with StartCoroutine. action fires
            // once, after the request finishes.
            WWW webReq = new WWW(@"http://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=1");
            yield return webReq;
            // An empty or whitespace-only reply falls back to the local UTC stamp.
            if (string.IsNullOrEmpty(webReq.text) || string.IsNullOrEmpty(webReq.text.Trim()))
            {
                if (action != null)
                    action(GameUtil.Time.GetTimeStampByUtcNow());
            }
            else
            {
                // 解析时间戳
                long timeStamp;
                if (action != null)
                    action(Int64.TryParse(webReq.text.Substring(2), out timeStamp) ? timeStamp : GameUtil.Time.GetTimeStampByUtcNow());
            }
        }
    }

    /// <summary>
    /// MD5计算工具类
    /// </summary>
    public static class MD5Util
    {
        /// <summary>
        /// 获取文本
        /// </summary>
        /// <param name="input">输入的字符文本</param>
        /// <returns>返回一个经过MD5处理的字符文本</returns>
        public static string GetMD5Hash(string input)
        {
            // Returns the digest as 32 lowercase hex characters. MD5Encrypt gives the same digest
            // in uppercase.
            MD5 md5Hash = MD5.Create();
            //将输入字符串转换为字节数组并计算哈希数据
            byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));
            //创建一个stringBuilder来收集字节并创建字符串
            StringBuilder sBuilder = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }
            string str_md5_out = "";
            foreach (byte b in data)
            {
                string strTemp = Convert.ToString(Convert.ToInt16(b), 16);
                if (strTemp.Length < 2)
                {
                    strTemp = "0" + strTemp;
                }
                str_md5_out = str_md5_out + strTemp;
            }
            return sBuilder.ToString();//返回加密后的字符串
        }

        /// <summary>
        /// Md5加密
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string MD5Encrypt(string input)
        {
            // Uses UTF-8, so the same text always gives the same 32 uppercase hex characters.
            return MD5Encrypt(input, new UTF8Encoding());
        }

        /// <summary>
        /// Md5加密
        /// </summary>
        /// <param name="input"></param>
        /// <param name="length">16位或者32位</param>
        /// <returns></returns>
        public static string MD5Encrypt(string input, int length)
        {
            string ret = MD5Encrypt(input, new UTF8Encoding());

            // Any length other than 16 keeps all 32 characters. 16 keeps the first half of the hex
            // string.
            if (length == 16)
            {
                ret = ret.Substring(0, 16);
            }

            return ret;
        }

        public static string MD5Encrypt(string input, Encoding encode)
        {
            // Null or empty input returns null, so callers must check for null even after passing
            // an empty string.
            if (string.IsNullOrEmpty(input))
            {
                return null;
            }
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] hash = md5.ComputeHash(encode.GetBytes(input));
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                // X2 writes two uppercase hex digits per byte, for 16 bytes in all.
                sb.Append(hash[i].ToString("X2"));
            }
            return sb.ToString();
        }

        public static byte[] MD5Byte(string input, Encoding encode)
        {
            // Follows the same null-on-empty rule but returns the raw 16-byte digest.
            if (string.IsNullOrEmpty(input))
            {
                return null;
            }
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            return md5.ComputeHash(encode.GetBytes(input));
        }
    }

    public static class Path
    {
        /// <summary>
        /// Computed once when Path is first used: the project's Assets folder with forward slashes.
        /// </summary>
        static string UNITY_PATH = GetRegularPath(UnityEngine.Application.dataPath);
        public static string GetUnityAssetPath(string path)
        {
            // Replaces that absolute prefix with Assets, so <dataPath>/Textures/a.png becomes
            // Assets/Textures/a.png. A path outside it comes back only slash-normalised.
            return GetRegularPath(path).Replace(UNITY_PATH, "Assets");
        }

        public static string GetRegularPath(string path)
        {
            return path == null ? null : path.Replace('\\', '/');
        }

        public static string GetCombinePath(params string[] path)
        {
            // Null or no parts give null. A single part is only slash-normalised.
            if (path == null || path.Length < 1)
                return null;
            string regularPath = path[0];
            for (int i = 1; i < path.Length; i++)
            {
                // Path.Combine drops everything before a later rooted part, so combining a and /b
                // gives /b.
                regularPath = System.IO.Path.Combine(regularPath, path[i]);
            }
            return GetRegularPath(regularPath);
        }
    }

    /// <summary>
    /// Symmetric DES with a fixed key and IV taken from the static strings below. The ciphertext is
    /// carried as Base64, and DESDecrypt reverses DESEncrypt.
    /// </summary>
    public sealed class StringSecurity
    {
        static byte[] key = System.Text.ASCIIEncoding.ASCII.GetBytes("DES_KEY_PLACEHOLDER");
        static byte[] iv = System.Text.ASCIIEncoding.ASCII.GetBytes("DES_IV_PLACEHOLDER");
        private StringSecurity() { }

        public static string DESEncrypt(string inputString)
        {
            MemoryStream mStream = null;
            CryptoStream cStream = null;
            StreamWriter sWriter = null;
            DESCryptoServiceProvider ds = new DESCryptoServiceProvider();
            try
            {
                mStream = new MemoryStream();
                cStream = new CryptoStream(mStream,
                   ds.CreateEncryptor(key, iv), CryptoStreamMode.Write);
                sWriter = new StreamWriter(cStream);
                // The StreamWriter writes UTF-8 text into the encrypting stream. Both flushes must
                // happen before the buffer is read, and FlushFinalBlock adds the padded last
                // block.
                sWriter.Write(inputString);
                sWriter.Flush();
                cStream.FlushFinalBlock();
                // GetBuffer can be longer than the data written, so only Length bytes are encoded.
                return Convert.ToBase64String(mStream.GetBuffer(), 0, (int)mStream.Length);
            }
            finally
            {
                // Closes in reverse order of creation. Closing the writer also closes the streams
                // beneath it, and the later Close calls then do nothing.
                if (sWriter != null) sWriter.Close();
                if (cStream != null) cStream.Close();
                if (mStream != null) mStream.Close();
            }
        }

        public static string DESDecrypt(string inputString)
        {
            MemoryStream mStream = null;
            CryptoStream cStream = null;
            StreamReader sReader = null;
            DESCryptoServiceProvider ds = new DESCryptoServiceProvider();
            try
            {
                // Input must be Base64 produced by DESEncrypt with the same key and IV. Otherwise
                // FromBase64String or the padding check throws, and nothing here catches it.
                mStream = new MemoryStream(Convert.FromBase64String(inputString));
                cStream = new CryptoStream(mStream,
                   ds.CreateDecryptor(key, iv), CryptoStreamMode.Read);
                sReader = new StreamReader(cStream);
                return sReader.ReadToEnd();
            }
            finally
            {
                if (sReader != null) sReader.Close();
                if (cStream != null) cStream.Close();
                if (mStream != null) mStream.Close();
            }
        }
    }



    /// <summary>
    /// Repeating-key XOR. Applying the same code twice restores the original, so the same method
    /// both scrambles and unscrambles.
    /// </summary>
    public static class Encryption
    {
        /// <summary>
        /// The Quick variants change only the first 220 bytes and leave the rest as they are.
        /// </summary>
        public const int QuickEncryptLength = 220;

        public static byte[] GetQuickXorBytes(byte[] bytes, byte[] code)
        {
            return GetXorBytes(bytes, code, QuickEncryptLength);
        }

        public static void GetQuickSelfXorBytes(byte[] bytes, byte[] code)
        {
            GetSelfXorBytes(bytes, code, QuickEncryptLength);
        }

        public static byte[] GetXorBytes(byte[] bytes, byte[] code)
        {
            return GetXorBytes(bytes, code, -1);
        }

        public static void GetSelfXorBytes(byte[] bytes, byte[] code)
        {
            GetSelfXorBytes(bytes, code, -1);
        }

        public static byte[] GetXorBytes(byte[] bytes, byte[] code, int length)
        {
            if (bytes == null)
            {
                return null;
            }
            int sourceLength = bytes.Length;
            byte[] resultBytes = new byte[sourceLength];
            // Works on a copy, so the caller's array is not changed.
            Buffer.BlockCopy(bytes, 0, resultBytes, 0, sourceLength);
            GetSelfXorBytes(resultBytes, code, length);
            return resultBytes;
        }

        public static void GetSelfXorBytes(byte[] bytes, byte[] code, int length)
        {
            if (bytes == null)
            {
                return;
            }
            // A null or empty code throws, while a null data array simply returns.
            if (code == null)
            {
                throw new Exception("Code is invalid.");
            }
            int codeLength = code.Length;
            if (codeLength <= 0)
            {
                throw new Exception("Code length is invalid.");
            }
            int sourceLength = bytes.Length;
            // A negative length, or one longer than the array, means the whole array.
            if (length < 0 || length > sourceLength)
            {
                length = sourceLength;
            }
            int codeIndex = 0;
            for (int i = 0; i < length; i++)
            {
                // The code repeats: with a 3-byte code, bytes 0 to 4 use code bytes 0, 1, 2, 0 and
                // 1.
                bytes[i] ^= code[codeIndex++];
                codeIndex %= codeLength;
            }
        }
    }

    ///<summary>
    ///网络状态查询
    ///</summary>
    public static bool IsNetworkReachability()
    {
        // Any reachable network counts, whether through a local network or mobile data.
        switch (UnityEngine.Application.internetReachability)
        {
            case UnityEngine.NetworkReachability.NotReachable:
                return false;//没有联网
            case UnityEngine.NetworkReachability.ReachableViaLocalAreaNetwork:
                return true;//无线连接
            case UnityEngine.NetworkReachability.ReachableViaCarrierDataNetwork:
                return true;//无线连接
            default:
                return false;
        }
    }

    /// 把键值对转换为json
    public static string ConvertKeyValue2Json(params string[] infos)
    {
        // An odd count or no arguments give an empty string. A null array throws here.
        if (infos.Length % 2 != 0 || infos.Length == 0)
        {
            return "";
        }
        Dictionary<string, string> msg = new Dictionary<string, string>();
        for (int i = 0; i < infos.Length; i += 2)
        {
            string key = infos[i];
            string info = infos[i + 1];
            // Add throws on a repeated key, so each key may appear only once. ("a","1","b","2")
            // gives {"a":"1","b":"2"}.
            msg.Add(key, info);
        }
        return JsonMapper.ToJson(msg);
    }

    //将sbyte数组转化为byte数组  
    static public Byte[] ConvertSbyteArray2byteArray(SByte[] sbytes)
    {
        Byte[] bytes = new Byte[sbytes.Length];
        // BlockCopy copies the raw bits, so -1 becomes 255 and 127 stays 127.
        Buffer.BlockCopy(sbytes, 0, bytes, 0, sbytes.Length);
        return bytes;
    }

    /// <summary>
    /// 获取设备码
    /// </summary>
    /// <returns></returns>
    public static string GetMacAddress()
    {
        string Mac_Address = "";
        NetworkInterface[] networkInterfaceArray = NetworkInterface.GetAllNetworkInterfaces();
        foreach (NetworkInterface networkInterface in networkInterfaceArray)
        {
            // Logs each interface description while scanning.
            UnityEngine.Debug.Log(networkInterface.Description);

            // An interface described as en0 is taken at once. Otherwise the first interface with a
            // non-empty address is used, and an empty string is returned when none has one.
            if (networkInterface.Description == "en0")
            {
                Mac_Address = networkInterface.GetPhysicalAddress().ToString();
                break;
            }
            Mac_Address = networkInterface.GetPhysicalAddress().ToString();
            if (Mac_Address != "")
            {
                break;
            }
        }
        return Mac_Address;
    }

    /// <summary>
    ///  取到主渠道
    /// </summary>
    public static string GetMainChannel(string channel)
    {
        try
        {
            // Asks the Java AdManager class for its main channel ID. Any failure, such as running
            // off Android, is written with Console.WriteLine, and the given channel is returned
            // instead.
            return new AndroidJavaObject("com.cytarex.utils.mopub.AdManager").CallStatic<string>("GetMainChannelId");
        }
        catch(Exception ex)
        {
            Console.WriteLine(ex);
        }
        return channel;

    }

}
