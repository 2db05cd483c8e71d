/*
 * On enable, in the editor too, stretches a title bar upward by the top cutout height and sets its
 * height to defaultHeight plus that amount; on other screens it restores a zero top offset and
 * defaultHeight.
 */
using UnityEngine;


[ExecuteInEditMode]
public class CutoutTitleAdapter : MonoBehaviour
{
    [SerializeField] private float defaultHeight;
    private RectTransform _rectTransform;

    private RectTransform rectTransform
    {
        get
        {
            if (_rectTransform == null)
            {
                _rectTransform = GetComponent<RectTransform>();
            }

            return _rectTransform;
        }
    }

    private void Awake()
    {
    }


    private void OnEnable()
    {
        setSaveArea();
        setRectHeight();
    }

    private void setSaveArea()
    {
        rectTransform.offsetMax = Vector2.zero;
        if (ScreenCutout.IsCutoutScreen())
        {
            // A positive offset lifts the top edge above the parent's top.
            rectTransform.offsetMax = new Vector2(0, ScreenCutout.GetTopHeight());
        }
    }

    /// <summary>
    /// 对于刘海屏需顶部占据刘海屏高度 非刘海屏高度还原成默认值
    /// </summary>
    private void setRectHeight()
    {
        if (ScreenCutout.IsCutoutScreen())
        {
            // Example: defaultHeight 120 gives 210 on a cutout screen.
            this.rectTransform.SetHeight((defaultHeight + ScreenCutout.GetTopHeight()));
        }
        else
        {
            rectTransform.SetHeight(defaultHeight);
        }
    }
}
