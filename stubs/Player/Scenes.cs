// Stand-in for the Unity player: the game's scenes, set up in code (engine scenes are not written).
using UnityEngine;
using UnityEngine.EventSystems;

namespace Player
{
    public static class Scenes
    {
        public const string First = "GameLauncher";

        /// <summary>Registers every scene the game loads by name.</summary>
        public static void Register()
        {
            EngineHost.RegisterScene(First, () => new GameObject("FirstScene").AddComponent<FirstScene>());
            EngineHost.RegisterScene("Loading", BuildLoading);
            EngineHost.RegisterScene("Home", () => { });
            // The game scene: the QuickspotGameController object with its pictures, row and effects, wired in its prefab.
            EngineHost.RegisterScene("GameQUICKSPOT", () => Object.Instantiate(Resources.Load<GameObject>("Scenes/GameQUICKSPOT")).name = "GameQUICKSPOT");
        }

        /// <summary>Registers the scenes and loads the first one, as the player does on launch.</summary>
        public static void Launch()
        {
            Register();
            EngineHost.LoadScene(First);
        }

        // GameLaunch, the launcher screen, and what the UI framework looks for: CanvasRoot, the UI camera
        // (tagged MainCamera) and an EventSystem, kept across scenes as the UI framework caches them;
        // ZenrivexSettings, whose Awake starts the ad-event counting (it keeps itself across scenes).
        static void BuildLoading()
        {
            var camera = new GameObject("UICamera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.AddComponent<AudioListener>();
            Object.DontDestroyOnLoad(camera);
            var canvasRoot = new GameObject("CanvasRoot", typeof(RectTransform));
            canvasRoot.AddComponent<Canvas>();
            Object.DontDestroyOnLoad(canvasRoot);
            var eventSystem = new GameObject("EventSystem");
            eventSystem.AddComponent<EventSystem>();
            Object.DontDestroyOnLoad(eventSystem);
            Object.Instantiate(Resources.Load<GameObject>("View/LauncherView")).name = "LauncherView";
            new GameObject("GameLaunch").AddComponent<GameLaunch>();
            new GameObject("ZenrivexSettings").AddComponent<ZenrivexSettings>();
        }
    }
}
