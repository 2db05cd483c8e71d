/*
 * Pairs a context with a view that only shows itself on enter and hides itself on exit, without
 * calling the base handlers.
 */
using UnityEngine;
public class SceneLoadingContext : UI.BaseContext
{
    public SceneLoadingContext()
        : base(UI.UIType.SceneLoadingView)
    {
    }
}
public class SceneLoadingView : UI.BaseView
{
    public override void OnEnter(UI.BaseContext context)
    {
        SetActive(true);
    }

    public override void OnExit(UI.BaseContext context)
    {
        SetActive(false);
    }
}
