// Stand-in for the Unity engine: Screen, SystemInfo, QualitySettings, Input (with host hooks), ColorUtility and small enums.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
        public override string ToString() => $"{width} x {height} @ {refreshRate}Hz";
    }

    // A 1080 x 1920 portrait phone screen with no cutout.
    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
        public static float dpi => 420f;
        public static Rect safeArea => new Rect(0, 0, width, height);
        /// <summary>
        /// Setting only stores the value and rotates nothing, unlike Unity, which changes the
        /// device orientation; width and height stay fixed either way.
        /// </summary>
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static bool fullScreen { get; set; } = true;
        public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };
    }

    public static class SystemInfo
    {
        // Stable for a machine and data folder.
        public static string deviceUniqueIdentifier
        {
            get
            {
                var bytes = System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "|" + Application.persistentDataPath);
                return Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(bytes)).ToLowerInvariant();
            }
        }
        public static string deviceName => Environment.MachineName;
        public static string deviceModel => "PC";
        public static string processorType => RuntimeInformation.ProcessArchitecture.ToString();
        public static int processorCount => Environment.ProcessorCount;
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
        public static string operatingSystem => RuntimeInformation.OSDescription;
        public static int graphicsDeviceID => 0;
        public static string graphicsDeviceName => "Null Device";
        public static GraphicsDeviceType graphicsDeviceType => GraphicsDeviceType.Null;
        public static string graphicsDeviceVendor => "Unity Technologies";
        public static int graphicsDeviceVendorID => 0;
        public static string graphicsDeviceVersion => "NULL 1.0 [1.0]";
        public static int graphicsMemorySize => 0;
    }

    public static class QualitySettings
    {
        static int s_Level;
        public static int GetQualityLevel() => s_Level;
        /// <summary>
        /// Only stores the index, with no range check; no settings are applied and
        /// applyExpensiveChanges is ignored, unlike Unity, which switches the active quality
        /// settings.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => s_Level = index;
    }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Menu = 319 }
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    // The host (the player) presses keys and places fingers; the frame loop calls EndFrame after each frame.
    public static class Input
    {
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>(), s_Held = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
        static Touch[] s_Touches = new Touch[0];

        public static bool multiTouchEnabled { get; set; } = true;
        public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);
        public static bool GetKey(KeyCode key) => s_Held.Contains(key);
        public static bool GetKeyUp(KeyCode key) => s_Up.Contains(key);
        public static int touchCount => s_Touches.Length;
        public static Touch GetTouch(int index) => s_Touches[index];

        // Host hook: the key goes down for the next frame (GetKeyDown, GetKey) and comes up in the frame after (GetKeyUp).
        public static void SimulateKeyDown(KeyCode key) { s_Down.Add(key); s_Held.Add(key); }

        // Host hook: the fingers on the screen, in screen pixels, kept until changed; an empty call lifts them all.
        public static void SetTouches(params Vector2[] positions)
        {
            var old = s_Touches;
            var t = new Touch[positions.Length];
            for (int i = 0; i < t.Length; i++)
            {
                bool had = i < old.Length;
                var d = had ? positions[i] - old[i].position : Vector2.zero;
                t[i] = new Touch { fingerId = i, position = positions[i], deltaPosition = d, phase = !had ? TouchPhase.Began : d == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved };
            }
            // A finger left out of the new list vanishes at once with no Ended phase, unlike
            // Unity, which reports Ended in the frame a finger lifts.
            s_Touches = t;
        }

        // Called by the frame loop at the end of each frame.
        public static void EndFrame()
        {
            s_Up.Clear();
            foreach (var k in s_Down) { s_Held.Remove(k); s_Up.Add(k); }
            s_Down.Clear();
            for (int i = 0; i < s_Touches.Length; i++) { s_Touches[i].phase = TouchPhase.Stationary; s_Touches[i].deltaPosition = Vector2.zero; }
        }
    }

    public static class ColorUtility
    {
        static readonly Dictionary<string, string> s_Named = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["red"] = "ff0000", ["cyan"] = "00ffff", ["blue"] = "0000ff", ["darkblue"] = "0000a0", ["lightblue"] = "add8e6",
            ["purple"] = "800080", ["yellow"] = "ffff00", ["lime"] = "00ff00", ["fuchsia"] = "ff00ff", ["white"] = "ffffff",
            ["silver"] = "c0c0c0", ["grey"] = "808080", ["black"] = "000000", ["orange"] = "ffa500", ["brown"] = "a52a2a",
            ["maroon"] = "800000", ["green"] = "008000", ["olive"] = "808000", ["navy"] = "000080", ["teal"] = "008080",
            ["aqua"] = "00ffff", ["magenta"] = "ff00ff"
        };

        // "#RGB", "#RGBA", "#RRGGBB", "#RRGGBBAA" or a colour name.
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = default;
            if (string.IsNullOrEmpty(htmlString)) return false;
            string hex;
            if (htmlString[0] == '#') hex = htmlString.Substring(1);
            else if (!s_Named.TryGetValue(htmlString, out hex)) return false;
            if (hex.Length == 3 || hex.Length == 4)
            {
                var sb = new System.Text.StringBuilder();
                foreach (var c in hex) sb.Append(c).Append(c);
                hex = sb.ToString();
            }
            if (hex.Length != 6 && hex.Length != 8) return false;
            if (!uint.TryParse(hex, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out uint v)) return false;
            if (hex.Length == 6) v = (v << 8) | 0xFF;
            color = new Color((v >> 24) / 255f, ((v >> 16) & 0xFF) / 255f, ((v >> 8) & 0xFF) / 255f, (v & 0xFF) / 255f);
            return true;
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum GraphicsDeviceType { Null = 4, OpenGLES2 = 8, OpenGLES3 = 11, Vulkan = 21 }
}
