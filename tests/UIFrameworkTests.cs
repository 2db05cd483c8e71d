// Issue 17: the UI framework (UIManager, BaseView) and the loading and looping-text views, in-process.
using UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test calls InProcess.Reset first, then builds only the objects it needs and moves the
    /// engine forward itself with EngineHost.Frame.
    /// </summary>
    public class UIFrameworkTests
    {
        /// <summary>
        /// Exposes the Instantiate that a BaseView inherits, so the test can copy a template
        /// through a view and check where the copy lands.
        /// </summary>
        class CopyingView : BaseView
        {
            public GameObject Copy(GameObject template) => Instantiate(template);
        }

        /// <summary>
        /// Counts 30 frames per second of play: 0.5 gives 15 frames, 4 gives 120 and 4.5 gives 135.
        /// </summary>
        static void Frames(float seconds)
        {
            for (int i = 0; i < seconds * 30; i++) EngineHost.Frame();
        }

        [Fact]
        public void AScreenPreloadedAsTheWrongTypeStillOpensAndViewCopiesArePlacedAtZero()
        {
            InProcess.Reset();
            new GameObject("CanvasRoot", typeof(RectTransform)).AddComponent<Canvas>();
            var camera = new GameObject("UICamera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            // Texture2D is the wrong type for a screen, yet after a single frame GetSingleUI must
            // still return an object carrying a TipView.
            Singleton<UIManager>.Instance.PreloadObject<Texture2D>(UIType.TipView);
            EngineHost.Frame();
            Assert.NotNull(Singleton<UIManager>.Instance.GetSingleUI(UIType.TipView).GetComponent<TipView>());

            var template = new GameObject("template");
            template.transform.localPosition = new Vector3(5, 6, 0);
            // The template sits at (5, 6, 0); the copy must come out at local zero while the
            // template keeps its own position.
            var copy = new GameObject("view").AddComponent<CopyingView>().Copy(template);
            Assert.Equal(Vector3.zero, copy.transform.localPosition);
            Assert.Equal(new Vector3(5, 6, 0), template.transform.localPosition);
        }

        [Fact]
        public void TheLoadingIconCirclesItsOwnCentreEachTimeAndStopsOnExit()
        {
            InProcess.Reset();
            var view = new GameObject("LoadingGameView").AddComponent<LoadingGameView>();
            view.icon = new GameObject("icon").transform;
            var center = new Vector3(100, 200, 0);
            view.icon.position = center;
            var context = new LoadingGameContext(UIType.LoadingGameView);
            // Two rounds of enter and exit check that a second enter circles the same centre again
            // rather than starting from wherever the first exit left the icon.
            for (int enter = 0; enter < 2; enter++)
            {
                view.OnEnter(context);
                Frames(0.5f);
                // After 15 frames the icon must be about 50 units from where it started, which
                // puts it on a circle around its own starting point.
                Assert.InRange(Vector3.Distance(view.icon.position, center), 48f, 50.1f);
                view.OnExit(context);
                var stopped = view.icon.position;
                // Another 15 frames after OnExit must leave the icon exactly where it was when
                // exit was called.
                Frames(0.5f);
                Assert.Equal(stopped, view.icon.position);
            }
        }

        [Fact]
        public void LoopingTextStopsAfterScrollingOnceItsWidthEvenWhenSetAgain()
        {
            InProcess.Reset();
            var loop = new GameObject("LoopText").AddComponent<LoopText>();
            loop.text = new GameObject("text", typeof(RectTransform)).AddComponent<Text>();
            loop.text.rectTransform.sizeDelta = new Vector2(200, 40);
            loop.fitter = loop.text.gameObject.AddComponent<ContentSizeFitter>();
            loop.Init("first");
            Frames(4);
            // Init is called again after 4 seconds of scrolling; the text is then given 4.5
            // seconds more, which at 100 units a second would reach -450 if it never stopped.
            loop.Init("second");
            Frames(4.5f);
            // 200 wide: it stops just past -360, at 100 units a second.
            Assert.InRange(loop.text.rectTransform.anchoredPosition.x, -365f, -360f);
        }
    }
}
