/*
 * Shows a scrollable list of past withdrawal records. RedPackageHistoryContext.Push carries the
 * record array onto the context stack, and RedPackageHistoryView rebuilds its rows from that array
 * each time it is entered. The close button and the background button both pop the screen.
 */
using Newtonsoft.Json;
using ThirdInnerSdk;
using UI;
using UnityEngine;

public class RedPackageHistoryContext : BaseContext
{
    public RedrawHistoryData[] datas;

    public RedPackageHistoryContext(RedrawHistoryData[] datas) : base(UIType.RedPackageHistoryView)
    {
        this.datas = datas;
    }

    public static void Push(RedrawHistoryData[] datas)
    {
        ContextManager.PushContext(new RedPackageHistoryContext(datas),true);
    }
}

public class RedPackageHistoryView : AnimateView
{
    public UnityEngine.UI.ScrollRect scrollRect;
    public GameObject listItemTemp;
    public UnityEngine.UI.Button closeBtn;
    public UnityEngine.UI.Button bgBtn;

    protected override void OnInit()
    {
        base.OnInit();
        closeBtn.onClick.AddListener(UIPopSelf);
        bgBtn.onClick.AddListener(UIPopSelf);
    }

    public override void OnEnter(BaseContext context)
    {
        SetActive(true);
        base.OnEnter(context);
        var _context = context as RedPackageHistoryContext;
        float height = 0;
        // Clears rows from any earlier visit so that reopening the screen does not duplicate them.
        scrollRect.content.DestroyChildren();
        foreach (var data in _context.datas)
        {
            scrollRect.content.AddChildFromPrefab(listItemTemp.transform, data.redrawM).GetOrAddComponent<RedPackageHistoryItem>().SetInfo(data);
            // Content height grows by the template row's height for each record, so every row is
            // taken to be the same size. For example, 4 records with a 120-unit template give a
            // height of 480.
            height += listItemTemp.transform.rectTransform().rect.height;
        }

        scrollRect.content.SetHeight(height);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        SetActive(false);
    }
}
