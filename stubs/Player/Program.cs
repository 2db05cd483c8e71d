// Stand-in for the Unity player: launches the game and plays it from commands on standard input, one a line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public static class Program
    {
        /// <summary>Game seconds run after each command, so that its effects show.</summary>
        const float Settle = 1f;

        public static int Main(string[] args)
        {
            Scenes.Launch();
            Commands.Wait(5f);
            Console.WriteLine("ready: screen | tap PATH | drag PATH DX DY | pinch PATH FROM TO | type PATH TEXT | key Escape | wait SECONDS | quit");
            string line;
            while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                Console.WriteLine("> " + line);
                try
                {
                    if (!Commands.Run(line)) break;
                }
                catch (Exception e)
                {
                    Console.WriteLine("! " + e.Message);
                }
            }
            if (!EngineHost.QuitRequested) EngineHost.Quit();
            return 0;
        }
    }

    /// <summary>What a person does to the game through the player; the tests use the same calls.</summary>
    public static class Commands
    {
        /// <summary>Runs one command line; false when the game is to quit.</summary>
        public static bool Run(string line)
        {
            var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string arg(int i) => i < parts.Length ? parts[i] : throw new ArgumentException("missing argument for " + parts[0]);
            switch (parts[0])
            {
                case "screen": Console.Write(Screen()); return true;
                case "tap": Tap(arg(1)); break;
                case "key": Key(arg(1)); break;
                case "drag": Drag(arg(1), Number(arg(2)), Number(arg(3))); break;
                case "pinch": Pinch(arg(1), Number(arg(2)), Number(arg(3))); break;
                case "type": Type(arg(1), string.Join(" ", parts.Skip(2))); break;
                case "wait": Wait(float.Parse(arg(1), System.Globalization.CultureInfo.InvariantCulture)); return true;
                case "quit": EngineHost.Quit(); return false;
                default: throw new ArgumentException("unknown command: " + parts[0]);
            }
            Wait(1f);
            return true;
        }

        /// <summary>
        /// Runs the game for some seconds of game time, as fast as the machine goes, but at the device's pace
        /// while a web request or load is under way, so that game time and the network's time agree.
        /// </summary>
        public static void Wait(float seconds)
        {
            for (int i = (int)Math.Ceiling(seconds / EngineHost.FrameTime - 1e-3); i > 0 && !EngineHost.QuitRequested; i--)
            {
                if (EngineHost.PendingOperations > 0) System.Threading.Thread.Sleep((int)(EngineHost.FrameTime * 1000));
                EngineHost.Frame();
            }
        }

        /// <summary>The active UI: each active object's path with its text, a button's state, an image's sprite.</summary>
        public static string Screen()
        {
            var sb = new StringBuilder();
            foreach (var root in EngineHost.RootObjects().Where(r => r.activeSelf)) Print(root.transform, root.name, sb);
            return sb.ToString();
        }

        static void Print(Transform t, string path, StringBuilder sb)
        {
            var parts = new List<string>();
            var text = t.GetComponent<Text>();
            if (text && text.enabled && !string.IsNullOrEmpty(text.text)) parts.Add("\"" + text.text.Replace("\n", "\\n") + "\"");
            var button = t.GetComponent<Button>();
            if (button) parts.Add(button.interactable ? "[button]" : "[button, not interactable]");
            var toggle = t.GetComponent<Toggle>();
            if (toggle) parts.Add(toggle.isOn ? "[toggle on]" : "[toggle off]");
            var input = t.GetComponent<InputField>();
            if (input) parts.Add("[input \"" + input.text + "\"]");
            var image = t.GetComponent<Image>();
            if (image && image.enabled && image.sprite) parts.Add("<" + image.sprite.name + ">");
            if (parts.Count > 0) sb.Append(path).Append(' ').AppendLine(string.Join(" ", parts));
            foreach (Transform child in t)
                if (child.gameObject.activeSelf) Print(child, path + "/" + child.name, sb);
        }

        /// <summary>
        /// An active object by hierarchy path ("CanvasRoot/HomeView/Start") or unique name; "PATH#N" picks the N-th
        /// (from 1, in screen order) of several that it names, such as the rows of a list.
        /// </summary>
        public static GameObject Find(string path)
        {
            int hash = path.LastIndexOf('#'), pick = 0;
            if (hash > 0 && int.TryParse(path.Substring(hash + 1), out pick)) path = path.Substring(0, hash);
            var all = new List<(string path, GameObject go)>();
            foreach (var root in EngineHost.RootObjects().Where(r => r.activeSelf)) Collect(root.transform, root.name, all);
            var hits = all.Where(a => a.path == path || a.path.EndsWith("/" + path)).ToList();
            if (hits.Count == 0) hits = all.Where(a => a.go.name == path).ToList();
            if (pick > 0 && pick <= hits.Count) return hits[pick - 1].go;
            if (hits.Count == 1 && pick == 0) return hits[0].go;
            throw new ArgumentException(hits.Count == 0 ? "nothing active at " + path
                : path + " names " + hits.Count + " objects (pick one with #N): " + string.Join(", ", hits.Select(h => h.path)));
        }

        static void Collect(Transform t, string path, List<(string, GameObject)> all)
        {
            all.Add((path, t.gameObject));
            foreach (Transform child in t)
                if (child.gameObject.activeSelf) Collect(child, path + "/" + child.name, all);
        }

        /// <summary>What a finger does: Button.onClick when interactable, else its pointer-click handlers.</summary>
        public static void Tap(string path)
        {
            var go = Find(path);
            var button = go.GetComponent<Button>();
            if (button && button.interactable && button.enabled)
            {
                button.onClick.Invoke();
                return;
            }
            var data = new PointerEventData(EventSystem.current) { position = ScreenPoint(go) };
            foreach (var handler in go.GetComponents<MonoBehaviour>().OfType<IPointerClickHandler>().ToArray())
                handler.OnPointerClick(data);
        }

        /// <summary>The screen point at the centre of an object.</summary>
        public static Vector2 ScreenPoint(GameObject go)
        {
            return RectTransformUtility.WorldToScreenPoint(null, go.transform.position);
        }

        /// <summary>What the keyboard does to an input field: its text becomes the given one (only while it is interactable).</summary>
        public static void Type(string path, string text)
        {
            var input = Find(path).GetComponent<InputField>() ?? throw new ArgumentException("no input field at " + path);
            if (!input.interactable || !input.enabled) throw new ArgumentException("the input field " + path + " is locked");
            input.text = text;
        }

        static float Number(string s) => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);

        /// <summary>One finger pressed at the centre of an object and moved by (dx, dy) pixels: its drag handlers.</summary>
        public static void Drag(string path, float dx, float dy)
        {
            var start = ScreenPoint(Find(path));
            Gesture(path, t => new[] { start + new Vector2(dx, dy) * t });
        }

        /// <summary>Two fingers either side of an object's centre, moved from FROM to TO pixels apart: its drag handlers.</summary>
        public static void Pinch(string path, float from, float to)
        {
            var centre = ScreenPoint(Find(path));
            Gesture(path, t =>
            {
                var half = new Vector2((from + (to - from) * t) / 2, 0);
                return new[] { centre - half, centre + half };
            });
        }

        // The fingers (Input touches) at t = 0 (begin drag), moved in a few frames to t = 1, then lifted (end drag).
        static void Gesture(string path, Func<float, Vector2[]> fingers)
        {
            const int steps = 5;
            var handlers = Find(path).GetComponents<MonoBehaviour>();
            var data = new PointerEventData(EventSystem.current);
            void Place(float t)
            {
                var at = fingers(t);
                Input.SetTouches(at);
                data.delta = at[0] - data.position;
                data.position = at[0];
            }
            Place(0);
            data.pressPosition = data.position;
            data.delta = Vector2.zero;
            foreach (var h in handlers.OfType<IBeginDragHandler>()) h.OnBeginDrag(data);
            for (int i = 1; i <= steps; i++)
            {
                EngineHost.Frame();
                Place((float)i / steps);
                foreach (var h in handlers.OfType<IDragHandler>()) h.OnDrag(data);
            }
            EngineHost.Frame();
            foreach (var h in handlers.OfType<IEndDragHandler>()) h.OnEndDrag(data);
            Input.SetTouches();
        }

        /// <summary>A key pressed for one frame.</summary>
        public static void Key(string name)
        {
            Input.SimulateKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), name));
        }
    }
}
