/*
 * Sets the camera's normalized viewport rect once in Start, choosing cutoutSize or normalSize from
 * ScreenCutout; x, y, z and w map to x, y, width and height.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class ScreenCutoutCamera : MonoBehaviour
{
    private Camera _camera;
    /// <summary>
    /// The default leaves a 2% band at the bottom and at the top: y 0.02 plus height 0.96 ends at
    /// 0.98.
    /// </summary>
    [SerializeField] private Vector4 cutoutSize = new Vector4(0, 0.02f, 1, 0.96f);
    [SerializeField] private Vector4 normalSize = new Vector4(0, 0, 1, 1);

    private void InitCamera()
    {
        if (_camera == null)
        {
            _camera = GetComponent<Camera>();
        }
    }

    private void Start()
    {
        RefreshViewRect();
    }

    public Vector4 GetViewrectSize()
    {
        if (!ScreenCutout.IsCutoutScreen())
            return normalSize;
        else
            return cutoutSize;
    }

    private void RefreshViewRect()
    {
        var viewrect = GetViewrectSize();
        InitCamera();
        _camera.rect = new Rect(viewrect.x, viewrect.y, viewrect.z, viewrect.w);
    }
}
