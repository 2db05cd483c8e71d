/*
 * Builds the level grid for the current world and turns a cell tap into starting that level.
 * initUI creates one cell per level config: cells below the saved progress and the cell at
 * progress are playable, later ones are locked, and the cell at progress counts as current. It
 * then scrolls the grid so the current row is in view. A tap checks the network, refuses locked
 * levels with a tip, then plays exit animations before popping and starting the game. An unlock
 * event refreshes the cached cells against the new progress.
 */
using DG.Tweening;
using System.Collections;
using System.Linq;
using ThirdInnerSdk;
using ThirdSdk;
using UnityEngine;
using UnityEngine.UI;
public class LevelSelectContext : UI.BaseContext
{
    public LevelSelectContext()
        : base(UI.UIType.LevelSelectView)
    {
    }
}
public class LevelSelectView : UI.AnimateView
{
    private enum ItemState
    {
        Lock,
        Current,
        Unlock
    }

    public GridLayoutGroup group;

    public GameObject levelPrefab;

    public Text title;

    private IConfigWorld curWorldConfig;

    private ColorBlock _origincb;

    [SerializeField]
    private ScrollRect scrollRect;

    private bool isTempGameUnlock;

    public override void OnEnter(UI.BaseContext context)
    {
        SetActive(true);
        base.OnEnter(context);
        initUI();
        Singleton<HUIEventManager>.Instance.
            AddUIEventListener(enUIEventID.Data_UnLockSection, OnUnLockSection);
    }


    public override void OnExit(UI.BaseContext context)
    {
        base.OnExit(context);
        // OnExitAnimateEnd is called directly here, so the view hides and clears its caches
        // without waiting for an exit animation.
        Singleton<HUIEventManager>.Instance.
           RemoveUIEventListener(enUIEventID.Data_UnLockSection, OnUnLockSection);
        PlayFlyOutAudioDelay(0.1f);
        OnExitAnimateEnd(context);
    }

    protected override void OnExitAnimateEnd(UI.BaseContext context)
    {
        SetActive(false);
        ClearCaches();
    }

    private void initUI()
    {
        this.curWorldConfig = Singleton<GameMgr>.Instance.GetCurWorld;
        this.title.text = ConfigExtend.GetName(this.curWorldConfig);
        IConfigLevel[] levelConfigs = this.curWorldConfig.Levels;
       
        // Progress is the index of the current level; every index below it counts as done.
        int progress = Singleton<GameMgr>.Instance.GetProgress();
        int length = levelConfigs.Length;
        int currentIndex = 0;
        for (int i = 0; i < length; i++)
        {
            IConfigLevel config = levelConfigs[i];
            GameObject cell = Instantiate(levelPrefab);
            cell.name = config.uId.ToString();
            cell.transform.SetParent(this.group.transform);
            cell.transform.localScale = Vector3.one;
            cell.transform.localPosition = Vector3.zero;
            cell.transform.Find("img_bg/Text").GetComponent<Text>().text = (i + 1) + "";
            Button button = cell.GetComponent<Button>();
            Transform imgBg = cell.transform.Find("img_bg");
            Transform imgUnlock = cell.transform.Find("img_unlock");
            bool isPlayable;

            // A playable cell (done or current) shows img_bg; a locked one shows img_unlock.
            if (i < progress)
            {
                isPlayable = true;
            }
            else if (i == progress)
            {
                isPlayable = true;
                currentIndex = i;
                // The current level's star is hidden, and this index is kept for the scroll
                // position.
                cell.transform.Find("img_bg/img_star").gameObject.SetActive(false);
            }
            else
            {
                isPlayable = false;
            }

            imgBg.gameObject.SetActive(isPlayable);
            imgUnlock.gameObject.SetActive(!isPlayable);
            // A per-iteration copy gives each click delegate its own level index; progress is the
            // value captured when the grid was built.
            int itemIndex = i;
            button.onClick.AddListener(delegate ()
            {
                // With no network, a NetworkErrorContext is pushed whose retry callback runs the
                // same click.
                if (!GameUtil.IsNetworkReachability())
                {
                    Singleton<UI.ContextManager>.Instance.Push(new NetworkErrorContext(delegate
                    {
                        onItemClick(itemIndex, progress);
                    }, null));
                    return;
                }
                onItemClick(itemIndex, progress);
            });
        }

        // Example: 20 levels, 4 per row gives 5 rows; currentIndex 8 gives 1 - 8/4/5 + 1/5 = 1 -
        // 0.4 + 0.2 = 0.8.
        int rows = Mathf.CeilToInt((float)length / group.constraintCount);
        scrollRect.verticalNormalizedPosition = 1f - (float)currentIndex / (float)group.constraintCount / rows + 1.0f / rows;

        AudioManager.PlayOneShot(eAudioId.audio_Slide);
    }

    private void refreshUI()
    {
        IConfigWorld sectionConfig = Singleton<GameMgr>.Instance.GetCurWorld;
        int progress = Singleton<GameMgr>.Instance.GetProgress();
        for (int i = 0; i < ConfigExtend.LevelCount(sectionConfig); i++)
        {
            if (i < mCaches.Count)
            {
                {
                    GameObject obj = mCaches[i];
                    obj.transform.Find("lock").gameObject.SetActive(false);
                    Button button = obj.GetComponent<Button>();
                    // For each cached cell, the lock child is hidden; cells up to progress also
                    // get the stored colour block back.
                    if (i <= progress)
                    {
                        button.colors = _origincb;
                    }
                }
            }
        }
    }



    private void onItemClick(int levelIndex, int progress)
    {
        // Indices above progress are locked: the tip is shown for 2 s and nothing starts.
        if (levelIndex > progress)
        {
            TipsManager.Instance.Add("当前关卡未解锁!", 2f);
            return;
        }
        Singleton<GameMgr>.Instance.currentLevelIndex = levelIndex;
        PlayAnimation("OnExit", -1, 0f);
        // The game starts only after the cell exit animations have had time to play.
        StartCoroutine(PlayItemAnimation(false, delegate
        {
            UIPopSelf();
            Singleton<GameMgr>.Instance.PlayGame();
        }));
        
    }

    public void OnBackClicked()
    {
        PlayAnimation("OnBack", -1, 0f);
        StartCoroutine(PlayItemAnimation(false, delegate
        {
            UIPopSelf();
            // Going back reopens world select with no new-achievement section (-1) and the extend
            // flag off.
            Singleton<UI.ContextManager>.Instance.Push(new WorldSelectContext(-1,false));
           
        }));
      
    }



    /// <summary>
    /// Activates every cached cell, plays its OnExit state, waits for the length of the named
    /// animation state, then runs the callback.
    /// </summary>
    private IEnumerator PlayItemAnimation(bool isBack = false, System.Action callback = null)
    {
        string playName = isBack ? "OnBack" : "OnExit";
        for (int i = 0; i < mCaches.Count; i++)
        {
            GameObject item = mCaches[i];
            item.SetActive(true);
            item.GetComponent<Animator>().Play("OnExit");
        }
        yield return new WaitForSeconds(GetAnimationStateLenght(playName));
        callback?.Invoke();
    }

    private void OnUnLockSection(HUIEvent hUIEvent)
    {
        isTempGameUnlock=false;
        refreshUI();
    }
}
