/*
 * Holds two small configuration types attached to each UIType. CanvansConfig tells UIManager how
 * to render and scale a screen's canvas. CutoutConfig carries the image name and color sent with
 * each cutout update. Both provide shared preset instances.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class CanvansConfig
    {
        /// <summary>
        /// Defaults give Normal rendering matched on width alone (weight 0), whereas the three
        /// presets below use Expand with weight 1.
        /// </summary>
        public CanvansConfig(CameraType _cameraType = CameraType.Normal,
            CanvasScaler.ScreenMatchMode _screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight,
            float _matchWidthOrHeight = 0f)
        {
            cameraType = _cameraType;
            screenMatchMode = _screenMatchMode;
            matchWidthOrHeight = _matchWidthOrHeight;
        }

        public CameraType cameraType;
        public CanvasScaler.ScreenMatchMode screenMatchMode;
        public float matchWidthOrHeight;

        /// <summary>
        /// Presets are single shared instances with public fields, so changing a field affects
        /// every screen that uses that preset.
        /// </summary>
        public static readonly CanvansConfig DIALOG_CANVANS_CONFIG =
            new CanvansConfig(CameraType.Dialog, CanvasScaler.ScreenMatchMode.Expand, 1f);

        public static readonly CanvansConfig NORMAL_CANVANS_CONFIG =
            new CanvansConfig(CameraType.Normal, CanvasScaler.ScreenMatchMode.Expand, 1f);

        public static readonly CanvansConfig OVERLAY_CANVANS_CONFIG =
            new CanvansConfig(CameraType.Overlay, CanvasScaler.ScreenMatchMode.Expand, 1f);
    }

    public class CutoutConfig
    {
        public CutoutConfig(string _imgCutout = "")
        {
            imgCutout = _imgCutout;
        }

        public string imgCutout;
        public Color colorForCutout;

        /// <summary>
        /// Returns this so a color can be chained onto construction, as the presets below do.
        /// </summary>
        public CutoutConfig SetColor(Color color)
        {
            colorForCutout = color;
            return this;
        }

        public override string ToString()
        {
            return string.Format("imgCutout:{0},colorForCutout:{1}", imgCutout, colorForCutout);
        }
        //主题色初始化
        //颜色大致分两种类型（一种是全色一种不是全色的）
        //全色的颜色为上下左右镶边<刘海，下边棒（挖孔），三星系统>
        //不是全色的颜色必须镶边黄色+另外一种颜色

        //系统样式1(不变色的那种，商店，设置，系统邮箱。。。)，背景为 F6F6F6FF，镶边为474B4FFF
        public static Color normalColor = ColorUtil.HexToColor("F6F6F6FF");
        public static Color grayClolor = ColorUtil.HexToColor("474B4FFF");
        //系统样式1与全色共用（商店，设置，系统邮箱。。。）
        public static readonly CutoutConfig BLACK_CUTOUTCONFIG = new CutoutConfig("").SetColor(grayClolor);
        /// <summary>
        /// Shares the normal background color with system-style screens but adds a title image
        /// name.
        /// </summary>
        public static readonly CutoutConfig SHOP_CUTOUTCONFIG = new CutoutConfig("title-shop").SetColor(normalColor);
    }
}
