/*
 * Declares every screen and dialog the UI can open as a fixed, shared UIType instance. Each
 * instance holds a resource path, a display name derived from that path, a canvas configuration
 * and a cutout configuration. The constructor fills in a default canvas or cutout configuration
 * when none is passed. Callers refer to these static instances rather than building their own. All
 * properties have private setters, so a UIType never changes after construction.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI {
    public class UIType {

        /// <summary>
        /// Entries built with a null canvas argument and BLACK_CUTOUTCONFIG, here and for HomeView,
        /// WorldSelectView and LevelSelectView, get a freshly built default canvas configuration
        /// from the constructor.
        /// </summary>
        public static readonly UIType LauncherView = new UIType("View/LauncherView", null, CutoutConfig.BLACK_CUTOUTCONFIG);

        /// <summary>
        /// Entries that pass only a canvas configuration get a new default cutout from the
        /// constructor.
        /// </summary>
        public static readonly UIType SceneLoadingView = new UIType("View/SceneLoadingView", CanvansConfig.OVERLAY_CANVANS_CONFIG);

        public static readonly UIType HomeView = new UIType("View/HomeView", null, CutoutConfig.BLACK_CUTOUTCONFIG);

        public static readonly UIType DailyView = new UIType("View/DailyView", CanvansConfig.NORMAL_CANVANS_CONFIG);

        public static readonly UIType GameView = new UIType("View/GameView", CanvansConfig.NORMAL_CANVANS_CONFIG);

        public static readonly UIType LevelCompleteView = new UIType("View/Dialogs/LevelCompleteView", CanvansConfig.DIALOG_CANVANS_CONFIG);

        public static readonly UIType NetworkErrorView = new UIType("View/Dialogs/NetworkErrorView", CanvansConfig.OVERLAY_CANVANS_CONFIG);

        public static readonly UIType TipView = new UIType("View/Dialogs/TipView", CanvansConfig.OVERLAY_CANVANS_CONFIG);

        public static readonly UIType DialogView = new UIType("View/Dialogs/DialogView", CanvansConfig.OVERLAY_CANVANS_CONFIG);

        public static readonly UIType ExitAffirmView = new UIType("View/Dialogs/ExitAffirmView", CanvansConfig.OVERLAY_CANVANS_CONFIG);

        public static readonly UIType PauseView = new UIType("View/Dialogs/PauseView", CanvansConfig.DIALOG_CANVANS_CONFIG);

        public static readonly UIType DailyCompleteView = new UIType("View/Dialogs/DailyCompleteView", CanvansConfig.DIALOG_CANVANS_CONFIG);

        public static readonly UIType DailyGuideView = new UIType("View/Dialogs/DailyGuideView", CanvansConfig.DIALOG_CANVANS_CONFIG);

        public static readonly UIType DownloadView = new UIType("View/Dialogs/DownloadView", CanvansConfig.OVERLAY_CANVANS_CONFIG);

        public static readonly UIType LoadingTipView = new UIType("View/Dialogs/LoadingTipView", CanvansConfig.OVERLAY_CANVANS_CONFIG);

        public static readonly UIType LoadingGameView = new UIType("View/Dialogs/LoadingGameView", CanvansConfig.OVERLAY_CANVANS_CONFIG);

        public static readonly UIType TimesUpView = new UIType("View/Dialogs/TimesUpView", CanvansConfig.OVERLAY_CANVANS_CONFIG);

        public static readonly UIType WorldSelectView = new UIType("View/WorldSelectView", null, CutoutConfig.BLACK_CUTOUTCONFIG);

        public static readonly UIType LevelSelectView = new UIType("View/LevelSelectView", null, CutoutConfig.BLACK_CUTOUTCONFIG);

        public static readonly UIType RedPackageFlyView = new UIType("View/RedPackage/RedPackageFly", CanvansConfig.OVERLAY_CANVANS_CONFIG);

        public static readonly UIType RedPackageView1 = new UIType("View/RedPackage/RedPackageView1", CanvansConfig.OVERLAY_CANVANS_CONFIG);

        public static readonly UIType RedPackageView2 = new UIType("View/RedPackage/RedPackageView2", CanvansConfig.OVERLAY_CANVANS_CONFIG);

        public static readonly UIType RedPackageView3 = new UIType("View/RedPackage/RedPackageView3", CanvansConfig.OVERLAY_CANVANS_CONFIG);

        public static readonly UIType RedPackageView4 = new UIType("View/RedPackage/RedPackageView4", CanvansConfig.OVERLAY_CANVANS_CONFIG);

        public static readonly UIType RedPackageView5 = new UIType("View/RedPackage/RedPackageView5", CanvansConfig.OVERLAY_CANVANS_CONFIG);

        public static readonly UIType RedPackageDialog = new UIType("View/RedPackage/RedDialogView", CanvansConfig.OVERLAY_CANVANS_CONFIG);

        public static readonly UIType RedCommonDialog = new UIType("View/RedPackage/DialogView", CanvansConfig.OVERLAY_CANVANS_CONFIG);

        public static readonly UIType RedPackageHistoryView = new UIType("View/RedPackage/RedRedrawHistoryView", CanvansConfig.OVERLAY_CANVANS_CONFIG);

        public static readonly UIType BattleMainView = new UIType("View/Battle/BattleMainView", CanvansConfig.OVERLAY_CANVANS_CONFIG);

        public static readonly UIType BattleGameView = new UIType("View/Battle/BattleGameView", CanvansConfig.OVERLAY_CANVANS_CONFIG);

        public static readonly UIType BattleFailedView = new UIType("View/Battle/BattleFailedView", CanvansConfig.OVERLAY_CANVANS_CONFIG);

        public static readonly UIType BattleWinView = new UIType("View/Battle/BattleWinView", CanvansConfig.OVERLAY_CANVANS_CONFIG);

        public static readonly UIType BattleHistoryView = new UIType("View/Battle/BattleHistoryView", CanvansConfig.OVERLAY_CANVANS_CONFIG);

        public static readonly UIType BattleNotifyView = new UIType("View/Battle/BattleNotifyView", CanvansConfig.OVERLAY_CANVANS_CONFIG);

        /// <summary>
        /// Resource path relative to the view root, such as "View/Dialogs/TipView".
        /// </summary>
        public string Path { get; private set; }

        /// <summary>
        /// Last path segment, computed once in the constructor.
        /// </summary>
        public string Name { get; private set; }

        public CanvansConfig canvansConfig { get; private set; }

        public CutoutConfig cutoutConfig { get; private set; }

        public UIType(string path, CanvansConfig _canvansConfig = null, CutoutConfig _cutoutConfig = null) {
            Path = path;
            // Each null argument gets its own new CanvansConfig (Normal camera type,
            // MatchWidthOrHeight, match value 0). The default is never shared between UIType
            // instances.
            canvansConfig = _canvansConfig == null ? new CanvansConfig(CameraType.Normal, CanvasScaler.ScreenMatchMode.MatchWidthOrHeight, 0) : _canvansConfig;
            // Same defaulting for the cutout: a new CutoutConfig coloured with
            // CutoutConfig.normalColor is built for each UIType that passed null.
            cutoutConfig = _cutoutConfig == null ? new CutoutConfig("").SetColor(CutoutConfig.normalColor) : _cutoutConfig;
            // Takes the text after the last '/': "View/RedPackage/RedDialogView" gives
            // "RedDialogView". A path with no '/' makes LastIndexOf return -1, so the whole path
            // becomes the name.
            Name = path.Substring(path.LastIndexOf('/') + 1);
        }

        /// <summary>
        /// Example: TipView prints "path : View/Dialogs/TipView name : TipView".
        /// </summary>
        public override string ToString() {
            return string.Format("path : {0} name : {1}", Path, Name);
        }
    }
}
