/*
 * Places tappable spot buttons over a puzzle picture and lets the player zoom and pan that picture
 * within limits. Init shows the picture at imgPath, records the picture size, puts any old buttons
 * back into a reuse queue and places one button per rect config, keyed by its index. Pointer and drag events are passed on to
 * QuickspotGameController. SetScale sets the zoom and computes the pan limit that SetMove, both
 * Move overloads and Update clamp against. SetScale relies on the size Init records; before Init
 * that size is zero, so every pan limit is zero.
 */
using ixlenia;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using DG.Tweening;

namespace Games.Quickspot
{
public class GameItem : MonoBehaviour, IPointerClickHandler, IBeginDragHandler, IEndDragHandler, IDragHandler, IPointerExitHandler
{

    /// <summary>
    /// Buttons that Clear has put back wait here; GetBtn takes from this queue before it
    /// instantiates new ones, so reused buttons stay children of image.
    /// </summary>
    Queue<BtnItme> _cache = new Queue<BtnItme>();

    private BtnItme GetBtn()
    {
        if (_cache.Count > 0)
        {
            return _cache.Dequeue();
        }
        // Each new button is parented to image with its world position not kept, so it scales and
        // pans together with the picture.
        return GameObject.Instantiate(prefab, image.transform, false).GetComponent<BtnItme>();
    }

    private void Clear()
    {
        // Each button is disposed and queued for reuse, then the map is emptied, so the next Init
        // can add the same indexes again without a duplicate-key error.
        foreach (var item in itemDic)
        {
            item.Value.Dispose();
            _cache.Enqueue(item.Value);
        }
        itemDic.Clear();
    }

    public UnityEngine.UI.Image maskImg;
    public Image image;
    public GameObject prefab;
    Color hindColor = new Color(1, 1, 1, 0);
    static Color lucencyColor = new Color(0, 0, 0, 0);

    public GameObject zoom;
    public GameObject guideZoom;
    public Text zoomText;

    /// <summary>
    /// Maps a config index to its button; CreateBtn fills it, Clear empties it, and Get, Move,
    /// ShowOverEffect and SetGuideMask read it.
    /// </summary>
    Dictionary<int, BtnItme> itemDic = new Dictionary<int, BtnItme>();
    Vector2 size = Vector2.zero;
    Vector2 scale = Vector2.one;
    /// <summary>
    /// Half the extra width and height the picture gains when zoomed; the picture may be panned at
    /// most this far from the centre on each axis.
    /// </summary>
    Vector2 maxPos = Vector2.zero;

    public Vector2 clickPosition;
    public Vector2 clickPressPosition;

    /// <summary>
    /// The zoom percent shown last, used as the start value of the next animated count in SetScale.
    /// </summary>
    int lastScale;

    public void Init(ConfigRect[] configs, string imgPath, string group)
    {
        maskImg.gameObject.SetActive(false);
        guideZoom.SetActive(false);
        image.sprite = Resources.Load<Sprite>(imgPath);
        // The size must be read here because SetScale computes the pan limits from it.
        size = image.rectTransform.rect.size;
        Clear();

        for (int i = 0; i < configs.Length; i++)
        {
            CreateBtn(i, configs[i]);
        }
    }


    public void SwitchMask()
    {
        // Both components must be on this object. Each one is flipped, so if they start in
        // opposite states, exactly one of them stays enabled.
        var mask = GetComponent<Mask>();
        var soft = GetComponent<SoftMasking.SoftMask>();
        mask.enabled = !mask.enabled;
        soft.enabled = !soft.enabled;
    }

    void CreateBtn(int index, ConfigRect rect)
    {
        var btn = GetBtn();
        var rectTrans = btn.GetComponent<RectTransform>();
        rectTrans.sizeDelta = new Vector2(rect.w, rect.h);
        rectTrans.localPosition = GetCenterPos(rect);
        rectTrans.rotation = Quaternion.Euler(0, 0, rect.angle);
        // The 1.2 scale makes each hit area 20% larger than the configured rect on both axes.
        rectTrans.localScale = Vector3.one * 1.2f;
        btn.Init(index, this);
        // Dictionary.Add throws on a duplicate index; Clear in Init keeps the map empty before the
        // loop adds indexes 0 to Length-1.
        itemDic.Add(index, btn);
    }

    /// <summary>
    /// Moves a config point from a top-left origin with y pointing down to a centre origin with y
    /// pointing up. Example: picture 1000x800, rect x=100, y=100 gives (100-500, -(100-400)) =
    /// (-400, 300).
    /// </summary>
    Vector2 GetCenterPos(ConfigRect rect)
    {
        var size = image.rectTransform.rect.size;
        Vector2 center = new Vector2(rect.x, rect.y);
        center.x -= size.x * 0.5f;
        center.y -= size.y * 0.5f;
        center.y = -center.y;
        return center;
    }



    /// <summary>
    /// Clicks handled by this object are reported to the controller as errors, with the screen
    /// position of the click.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        QuickspotGameController.Instance.OnClickError(eventData.position);
    }

    public BtnItme Get(int index)
    {
        return itemDic.TryGet(index);
    }

    public void OnDrag(PointerEventData eventData)
    {
        QuickspotGameController.Instance.OnDrag(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        QuickspotGameController.Instance.OnEndDrag(eventData);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        QuickspotGameController.Instance.OnBeginDrag(eventData);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // This is the only handler here that checks the controller for null; the other handlers
        // assume it exists.
        if (QuickspotGameController.Instance != null)
        {
            QuickspotGameController.Instance.OnExit(eventData);
        }
    }
    public void SetScale(float _scale, bool isAnim)
    {
        // The percent is truncated, not rounded: a scale of 1.5 shows 150%, and 1.255 shows 125%.
        var zoom = (int)(_scale * 100);
        scale.x = scale.y = _scale;
        // Example: a 1000x800 picture at scale 2 gives maxPos (500, 400); at scale 1 both limits
        // are 0, so no panning is possible.
        maxPos.x = size.x * (scale.x - 1) * 0.5f;
        maxPos.y = size.y * (scale.y - 1) * 0.5f;
        this.zoom.SetActive(_scale > 1);
        if (isAnim)
        {
            image.transform.DOScale(scale, 0.2f);
            // The position is reset to the centre because the old offset may lie outside the new,
            // smaller limits.
            image.transform.DOLocalMove(Vector3.zero, 0.2f);
            zoomText.DoIntValueTween(lastScale, zoom, 0.2f, "{0}%");
        }
        else
        {
            image.transform.localScale = scale;
            image.transform.localPosition = Vector3.zero;
            zoomText.text = string.Format("{0}%", zoom);
        }
        lastScale = zoom;
    }

    public void SetMove(Vector2 v2)
    {
        // At 100% zoom there is nothing to pan, so the picture is snapped back to the centre and
        // the offset is ignored.
        if (scale == Vector2.one)
        {
            if (image.transform.localPosition != Vector3.zero)
            {
                image.transform.localPosition = Vector3.zero;
            }
            return;
        }
        var pos = image.transform.localPosition;
        pos.x += v2.x;
        pos.y += v2.y;
        // Clamping to ±maxPos keeps a zoomed picture's edge from moving inside its original area.
        pos.x = Mathf.Clamp(pos.x, -maxPos.x, maxPos.x);
        pos.y = Mathf.Clamp(pos.y, -maxPos.y, maxPos.y);
        image.transform.localPosition = pos;
    }

    /// <summary>
    /// Set by Move(int) and read each frame by Update until the picture gets within 1 unit of
    /// targetPos.
    /// </summary>
    Vector2 targetPos;
    bool isMove;

    public void Move(int index)
    {
        targetPos = Get(index).transform.localPosition;
        // The spot's local position is passed through GameUtil.ScaleVector with the current zoom,
        // then clamped to the pan limits.
        targetPos = GameUtil.ScaleVector(targetPos, scale);
        targetPos.x = Mathf.Clamp(targetPos.x, -maxPos.x, maxPos.x);
        targetPos.y = Mathf.Clamp(targetPos.y, -maxPos.y, maxPos.y);
        isMove = true;
    }

    public void Move(int index, float duration)
    {
        targetPos = Get(index).transform.localPosition;
        targetPos = GameUtil.ScaleVector(targetPos, scale);
        targetPos.x = Mathf.Clamp(targetPos.x, -maxPos.x, maxPos.x);
        targetPos.y = Mathf.Clamp(targetPos.y, -maxPos.y, maxPos.y);
        Debug.Log("targetPos " + targetPos);
        // The target is negated so the picture moves opposite to the spot's offset. Because the
        // clamp is symmetric, the negated value is still within the limits.
        targetPos.x = -targetPos.x;
        targetPos.y = -targetPos.y;
        image.transform.DOLocalMove(targetPos, duration);
    }

    void Update()
    {
        // Runs only while Move(int) has set isMove. The flag clears once the picture is within 1
        // unit of targetPos, but SetMove still applies and clamps that frame's offset.
        if (isMove)
        {
            Vector2 current = image.transform.localPosition;
            if (Vector2.Distance(current, targetPos) <= 1)
            {
                image.transform.localPosition = targetPos;
                isMove = false;
            }
            var v2 = targetPos - ((Vector2)image.transform.localPosition);
            SetMove(v2);
        }
    }

    public void ShowOverEffect()
    {
        var seq = DOTween.Sequence();
        // The tweens are appended, not joined, so the buttons pulse one after another, 0.18 s
        // each; five buttons take 0.9 s.
        foreach (var item in itemDic)
        {
            seq.Append(item.Value.click.transform.DOScale(Vector3.one * 1.2f, 0.1f));
            seq.Append(item.Value.click.transform.DOScale(Vector3.one, 0.08f));
        }
        seq.Play();
    }

    internal void SetGuideMask(int guideIndex, bool value)
    {
        // The mask takes the guide button's local position. The button for guideIndex must exist,
        // or this line fails.
        maskImg.transform.localPosition = Get(guideIndex).transform.localPosition;
        maskImg.gameObject.SetActive(value);
    }
}
}
