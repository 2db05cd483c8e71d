/*
 * Puts this object's Canvas on the ForwardUI sorting layer, ordered just above a given base layer.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CanvasLayer : BaseAutoLayer
{
    public Canvas selfCanvas = null;

    public override void RefreshLayer(int targetLayer)
    {
        if (selfCanvas == null)
        {
            selfCanvas = GetComponent<Canvas>();
        }
        if (selfCanvas)
        {
            selfCanvas.sortingLayerName = "ForwardUI";
            // For example, targetLayer 10 at sibling index 2 gives order 13.
            selfCanvas.sortingOrder = targetLayer + transform.GetSiblingIndex() + 1;
        }
    }

    protected override void OnValidate()
    {
    }
}
