/*
 * Extension helpers for UI: tweened integer counters on Text, tweened Slider values, and
 * RectTransform position and size setters. Each tween drives a captured local variable through
 * DOTween and copies it to its target in OnUpdate. The returned tween can be chained, delayed or
 * killed by the caller. Equal from and to values give a zero duration, so the tween finishes at
 * once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Plugins;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public static class UIExtension {
    public static Tween DoIntValueTween(this Text text, int from, int to)
    {
        int v = from;
        // Runs for one second unless from equals to; the null check lets the tween keep running
        // after the Text is destroyed.
        Tweener tween = DOTween.To(()=>v, (x) => v = x, to, from == to ? 0 : 1);

        tween.OnUpdate(() => {
            if (text != null)
            {
                text.text = v.ToString();
            }
        });
        return tween;
    }

    /// <summary>
    /// Instead of writing to a Text, hands each intermediate value as a string to onUpdate, which
    /// may be null.
    /// </summary>
    public static Tween DoIntValueTween(this Text text, int from, int to, Action<string> onUpdate) {
        int v = from;
        Tweener tween = DOTween.To(() => v, (x) => v = x, to, from == to ? 0 : 1);

        tween.OnUpdate(() => {
            if (onUpdate != null)
            {
                onUpdate(v.ToString());
            }
        });
        return tween;
    }

    public static Tween DoIntValueTween(this Text text, int from, int to, float animTime) {
        int v = from;
        Tweener tween = DOTween.To(() => v, (x) => v = x, to, from == to ? 0 : animTime);

        tween.OnUpdate(() => {
            if (text != null) {
                text.text = v.ToString();
            }
        });
        return tween;
    }

    /// <summary>
    /// format goes to string.Format with the value as {0}, so "x{0}" at 42 shows "x42".
    /// </summary>
    public static Tween DoIntValueTween(this Text text, int from, int to, float animTime, string format = "{0}") {
        int v = from;
        Tweener tween = DOTween.To(() => v, (x) => v = x, to, from == to ? 0 : animTime);

        tween.OnUpdate(() => {
            if (text != null)
            {
                text.text = string.Format(format, v);
            }
        });
        return tween;
    }

    public static Tweener DoSliderValueTween(this Slider slider, float from, float to)
    {
        float v = from;
        // Fixed 0.8 second duration; slider.value is written with no null check, so the Slider
        // must outlive the tween.
        var tween = DOTween.To(() => v, (x) => v = x, to, 0.8f);
        tween.OnUpdate(() => {
            slider.value = v;
        });
        return tween;
    }

    public static Tweener DoSliderValueTween(this Slider slider, float from, float to, float duration, Action action)
    {
        float v = from;
        var tween = DOTween.To(() => v, (x) => v = x, to, duration);
        tween.OnUpdate(() => {
            slider.value = v;
        });
        if (action != null)
        {
            // OnComplete is attached only when an action is given.
            tween.OnComplete(()=> action());
        }
        return tween;
    }

    /// <summary>
    /// The Transform must be a RectTransform; otherwise the as cast yields null and the assignment
    /// throws.
    /// </summary>
    public static void SetAnchoredPosition3D(this Transform transform,Vector3 pos) {
        (transform as RectTransform).anchoredPosition3D = pos;
    }

    public static void SetAnchoredPosition3D_X(this Transform transform, float x) {
        RectTransform trans = (transform as RectTransform);
        Vector3 pos = trans.anchoredPosition3D;
        pos.x = x;
        trans.anchoredPosition3D = pos;
    }

    public static void SetAnchoredPosition3D_Y(this Transform transform, float y) {
        RectTransform trans = (transform as RectTransform);
        trans.anchoredPosition3D = new Vector3(trans.anchoredPosition3D.x, y, trans.anchoredPosition3D.z);
    }

    public static void SetHeight(this Transform trans, float height) {
        RectTransform t = (trans as RectTransform);
        t.sizeDelta = new Vector2(t.sizeDelta.x, height);
    }

    /// <summary>
    /// Linear layout offset, start + index × (itemHeight + spacing): start 10, height 100, spacing
    /// 20 and index 3 give 370.
    /// </summary>
    public static float GetItemPosition(this ICollection collection, int index, float startPosition, float itemHeight, float spacing) {
        return startPosition + itemHeight * index + index * spacing;
    }

    public static float GetItemPosition(int index, float startPosition, float itemHeight, float spacing) {
        return startPosition + itemHeight * index + index * spacing;
    }
}
