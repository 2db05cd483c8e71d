/*
 * Base for components that assign a sorting layer and order to the renderers they own.
 */
using UnityEngine;

public abstract class BaseAutoLayer : MonoBehaviour
{
    protected abstract void OnValidate();
    public abstract void RefreshLayer(int targetLayer);
}
