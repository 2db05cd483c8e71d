// Stand-in for the Unity player: the game's scenes, set up in code (engine scenes are not written).
using System.Collections.Generic;
using Games.Quickspot;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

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
            EngineHost.RegisterScene("GameQUICKSPOT", BuildGame);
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

        // The game scene: the QuickspotGameController object with both pictures (1000x740) and their spot buttons, the
        // found-spot row, the wrong-tap marker, the guide mask, the fake hint, the red-packet button and a camera tagged
        // uiCamera, wired to the prefabs the controller instantiates. Objects are named after the fields they fill.
        static void BuildGame()
        {
            var placed = new List<Component>();
            var root = Node(null, "GameQUICKSPOT", placed, typeof(Canvas), typeof(QuickspotGameController));
            var controller = root.GetComponent<QuickspotGameController>();
            controller.canvas = root.GetComponent<Canvas>();
            controller.clickEffectPrefab = Resources.Load<GameObject>("Games/Quickspot/ClickEffect");
            Node(root, "uiCamera", placed, typeof(Camera)).tag = "uiCamera";
            foreach (var (name, y) in new[] { ("item1", 430f), ("item2", -390f) })
            {
                var item = Node(root, name, placed, typeof(GameItem));
                ((RectTransform)item.transform).anchoredPosition = new Vector2(0, y);
                var image = Node(item, "image", placed, typeof(Image));
                ((RectTransform)image.transform).sizeDelta = new Vector2(1000, 740);
                var gameItem = item.GetComponent<GameItem>();
                gameItem.maskImg = Sprite(Node(image, "maskImg", placed, typeof(Image)), "Textures/spot_mask");
                gameItem.zoomText = Node(Node(item, "zoom", placed), "zoomText", placed, typeof(Text)).GetComponent<Text>();
                gameItem.prefab = Resources.Load<GameObject>("Games/Quickspot/SpotButton");
            }
            var clickPoint = Node(root, "clickPoint", placed, typeof(GameClickPoint));
            ((RectTransform)clickPoint.transform).anchoredPosition = new Vector2(0, -850);
            clickPoint.GetComponent<GameClickPoint>().prefab = Resources.Load<GameObject>("Games/Quickspot/SpotToggle");
            var clickErr = Node(root, "clickErrObj", placed, typeof(Image), typeof(CanvasGroup));
            Sprite(clickErr, "Textures/click_err");
            clickErr.SetActive(false);
            controller.clickErrCG = clickErr.GetComponent<CanvasGroup>();
            Sprite(Node(root, "guideMaskGo", placed, typeof(Image)), "Textures/guide_mask").gameObject.SetActive(false);
            // The greyed hint shown while the real one is off (during a guide): it does nothing when tapped.
            var fakeHint = Node(root, "fakeHint", placed, typeof(Button), typeof(HintButton));
            fakeHint.GetComponent<Button>().interactable = false;
            fakeHint.GetComponent<HintButton>().btn = fakeHint.GetComponent<Button>();
            Node(fakeHint, "hintText", placed, typeof(Text)).GetComponent<Text>().text = "免费";
            Sprite(Node(fakeHint, "adIcon", placed, typeof(Image)), "Textures/icon_video");
            fakeHint.SetActive(false);
            // The red-packet button: the balance, or the can-open image while a packet waits to be opened.
            var redPackage = Node(root, "redPackageBtn", placed, typeof(RedPackageButton));
            Node(redPackage, "btn", placed, typeof(Button), typeof(ButtonAudio));
            Sprite(Node(redPackage, "imageCanOpen", placed, typeof(Image)), "View/RedPackage/btn_can_open");
            // The debug controls are not in play.
            foreach (var component in placed)
                EngineHost.Fill(component, component == controller ? new[] { "slider", "inputField", "btnToLevel", "btnMask" } : new string[0]);
        }

        static GameObject Node(GameObject parent, string name, List<Component> placed, params System.Type[] components)
        {
            var go = new GameObject(name, typeof(RectTransform));
            if (parent != null) go.transform.SetParent(parent.transform, false);
            foreach (var type in components) placed.Add(go.AddComponent(type));
            return go;
        }

        static Image Sprite(GameObject go, string path)
        {
            var image = go.GetComponent<Image>();
            image.sprite = Resources.Load<Sprite>(path);
            return image;
        }
    }
}
