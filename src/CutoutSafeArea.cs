/*
 * Fits a RectTransform to ScreenCutout's top and bottom heights plus an extra bottom offset from
 * OfficeBottom, reapplying on enable and on each accepted OfficeBottom change.
 */
using UnityEngine;


public class CutoutSafeArea : MonoBehaviour
{
    private RectTransform _rectTransform;
    private float officeBottom;
    public bool isDisposeBannerOffice = true;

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

    private void OnEnable()
    {
        setSaveArea();
    }

    private void setSaveArea()
    {
        Debug.Log("setSaveArea : IsCutoutScreen:" + ScreenCutout.IsCutoutScreen());
        if (ScreenCutout.IsCutoutScreen())
        {
            // Example on a cutout screen with OfficeBottom 50: the top edge moves down 90 and the
            // bottom edge up 102 + 50 = 152.
            this.rectTransform.offsetMax = new Vector2(0, -ScreenCutout.GetTopHeight());
            this.rectTransform.offsetMin = new Vector2(0, ScreenCutout.GetBottomHeight() + officeBottom);
            return;
        }

        this.rectTransform.offsetMax = Vector2.zero;
        this.rectTransform.offsetMin = new Vector2(0, officeBottom);
    }

    public float OfficeBottom
    {
        set
        {
            // With isDisposeBannerOffice false, new values are ignored and the previous bottom
            // offset stays.
            if (!isDisposeBannerOffice)
            {
                return;
            }

            officeBottom = value;
            setSaveArea();
        }
    }
}
