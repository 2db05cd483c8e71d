/*
 * Builds a scrolling list of world sections, one per configured world, each showing its name, star
 * progress and a lock, current or complete state. On enter, items are created and positioned, and
 * the group is moved to the first current world. A staggered enter animation plays, then fireworks
 * when a section was newly achieved. Clicking an unlocked item disables all clicks, plays the exit
 * animation, then starts a level or opens level select. Unlock events refresh the existing items,
 * matched by object name.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class WorldSelectView : AnimateView
{
    /// <summary>
    /// Layout values used both for the total group height in initUI and for each item's position in
    /// RefreshItem.
    /// </summary>
    [SerializeField]
    private float startPosition = 75f;
    [SerializeField]
    private float itemHeight = 240f;
    [SerializeField]
    private float spacingBottom = 68f;
    [SerializeField]
    private float itemAnimationIntervalTime = 0.01f;

    /// <summary>
    /// Instantiated items, each named after its world uId so refreshUI can find it.
    /// </summary>
    private List<GameObject> caches = new List<GameObject>();

    public VerticalLayoutGroup group;
    public GameObject sectionPrefab;
    public Text title;

    [SerializeField]
    private ScrollRect scrollRect;
    [SerializeField]
    private ParticleSystem p1;
    [SerializeField]
    private ParticleSystem p2;
    private WorldSelectContext mContext;

    private enum ItemState
    {
        Lock = 0,
        Current = 1,
        UnLock = 2
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        // If items already exist, the rebuild and the listener registration are skipped.
        if (caches.Count > 0)
        {
            return;
        }
        mContext = context as WorldSelectContext;
        SetActive(true);

        initUI();

        Singleton<HUIEventManager>.Instance.AddUIEventListener(enUIEventID.Data_UnLockSection, OnUnLockSection);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        Singleton<HUIEventManager>.Instance.RemoveUIEventListener(enUIEventID.Data_UnLockSection, OnUnLockSection);

        // Items are destroyed before hiding; OnExitAnimateEnd clears and hides again.
        ClearCaches();
        PlayFlyOutAudioDelay(0.1f);
        SetActive(false);
        OnExitAnimateEnd(context);
    }

    protected override void OnExitAnimateEnd(BaseContext context)
    {
        Clear();
        SetActive(false);
    }

    private void initUI()
    {
        p1.gameObject.SetActive(false);
        p2.gameObject.SetActive(false);
        // Stops any running DelayUnlock or item animation before Clear destroys the objects they
        // use.
        this.StopAllCoroutines();
        Clear();

        trans.offsetMax = new Vector2(0, -140);

        var worlds = GameMgr.GetCurConfig.Worlds;
        bool getCurrent = false;
        float sectionItemPos = 0f;

        for (int i = 0; i < worlds.Count; i++)
        {
            var item = worlds[i];
            var state = ItemState.Lock;
            var section = CreateItem(item, out state);
            caches.Add(section);
            if (state == ItemState.Current && !getCurrent)
            {
                getCurrent = true;
                // Example: itemHeight 240, spacingBottom 68, uId 3 gives (3-1)*308 = 616.
                sectionItemPos = (item.uId - 1) * (itemHeight + spacingBottom);
            }
        }

        // Example: 10 worlds give 75 + 2400 + 9*68 = 3087.
        var maxItemsHeight = startPosition + itemHeight * worlds.Count + ((worlds.Count - 1) * spacingBottom);
        group.transform.SetHeight(maxItemsHeight);
        group.transform.localPosition = new Vector3(group.transform.localPosition.x, sectionItemPos, group.transform.localPosition.z);
        this.StartCoroutine(PlayItemAnimation(false, () =>
        {
            this.StartCoroutine(PlayFire());
        }));
    }

    private ItemState RefreshItem(IConfigWorld item, GameObject section)
    {
        section.name = item.uId.ToString();
        section.transform.SetParent(group.transform);
        section.transform.localScale = Vector3.one;
        section.transform.localPosition = Vector3.zero;
        // itemIndex was already advanced by CreateItem, so it picks this item's background
        // variant.
        section.transform.Find(string.Concat("bg/", itemIndex)).gameObject.SetActive(true);

        var progress = GameMgr.Instance.GetProgress(item.uId);

        Text unlock = null;
        Text step = null;
        // "text_star" is stored and skips the color; every other text, including unlock, gets the
        // item color.
        foreach (var t in section.GetComponentsInChildren<Text>(true))
        {
            switch (t.name)
            {
                case "name":
                    t.text = ConfigExtend.GetName(item);
                    break;
                case "txt_unlock_star":
                    unlock = t;
                    break;
                case "text_star":
                    step = t;
                    continue;
            }
            t.color = sectionItemColors[itemIndex];
        }

        // Only the first world is checked with unlockByLogic set.
        var status = GetState(item, item.uId == 1);
        switch (status)
        {
            case ItemState.Lock:
                if (unlock)
                {
                    unlock.text = item.unlockStar.ToString();
                }
                section.transform.Find("lock").gameObject.SetActive(true);
                if (GameData.Instance.CheckUnlockWorld(GameMgr.Instance.gameType, item.uId))
                {
                    // Runs the delayed lock-to-current animation for a world that has just become
                    // unlockable.
                    StartCoroutine(DelayUnlock(item, section));
                }
                break;
            case ItemState.Current:
                section.transform.Find("current").gameObject.SetActive(true);
                break;
            case ItemState.UnLock:
                section.transform.Find("complete").gameObject.SetActive(true);
                break;
        }

        if (step)
        {
            step.text = string.Concat(progress, "/", ConfigExtend.LevelCount(item));
        }

        // Negative arguments place items downward from the top.
        var pos = UIExtension.GetItemPosition(item.uId - 1, -startPosition, -itemHeight, -spacingBottom);
        section.transform.SetAnchoredPosition3D_Y(pos);
        return status;
    }

    private IEnumerator DelayUnlock(IConfigWorld item, GameObject section)
    {
        yield return new WaitForSeconds(0.8f);
        // The section or view may have been destroyed during the wait; the Unity null checks skip
        // the animation then.
        if (section && this)
        {
            AudioManager.PlayOneShot(eAudioId.unlock_section);
            var lockGo = section.transform.Find("lock").gameObject;
            var currentGo = section.transform.Find("current").gameObject;
            var lockCg = lockGo.GetComponent<CanvasGroup>();
            var currentCg = currentGo.GetComponent<CanvasGroup>();
            var mashImg = section.transform.Find("lock/mash").GetComponent<Image>();

            // Sequence: the mask scales to 1, the current overlay is enabled at alpha 0, and the
            // lock fades. The mask then grows from 0.8 to 1.2, after which the lock is hidden and
            // current fades in.
            mashImg.transform.DOScale(Vector3.one, 0.3f).OnComplete(() =>
            {
                currentCg.alpha = 0;
                currentGo.SetActive(true);
                lockCg.DOFade(0f, 0.3f);
                mashImg.transform.localScale = Vector3.one * 0.8f;
                //锁定解除动效
                mashImg.transform.DOScale(Vector3.one * 1.2f, 0.3f).OnComplete(() =>
                {
                    lockGo.SetActive(false);
                    currentCg.DOFade(1f, 0.3f);
                });
            });
        }
    }

    /// <summary>
    /// Only needUnlock worlds leave Lock. They become Current when not locked, and UnLock
    /// (complete) when progress is nonzero and equals the level count, which overrides Current.
    /// </summary>
    private ItemState GetState(IConfigWorld item, bool unlockByLogic = false)
    {
        var status = ItemState.Lock;
        var isLock = GameData.Instance.IsWorldLock(GameMgr.Instance.gameType, item.uId, unlockByLogic);
        var progress = GameMgr.Instance.GetProgress(item.uId);
        if (item.needUnlock)
        {
            if (!isLock)
            {
                status = ItemState.Current;
            }

            if (progress != 0 && progress == ConfigExtend.LevelCount(item))
            {
                status = ItemState.UnLock;
            }
        }

        return status;
    }

    private GameObject CreateItem(IConfigWorld item, out ItemState state)
    {
        // Cycles through 1 to Length-1 and is not reset by Clear. Example: with 4 colors the
        // sequence is 1, 2, 3, 1.
        itemIndex++;
        if (itemIndex >= sectionItemColors.Length)
        {
            itemIndex = 1;
        }
        var section = Instantiate(sectionPrefab);
        state = RefreshItem(item, section);

        // Hidden until PlayItemAnimation activates it.
        section.SetActive(false);
        section.GetComponent<Button>().onClick.AddListener(() => onItemClick(item));
        return section;
    }

    private void refreshUI()
    {
        GameMgr.GetCurConfig.Worlds.ForEach(m =>
        {
            var section = caches.Find(j => j.name == m.uId.ToString());
            RefreshItem(m, section);
        });
    }

    private IEnumerator PlayFire()
    {
        if (mContext.newAchSectionId != -1)
        {
            p1.gameObject.SetActive(true);
            p1.Play();
            AudioManager.PlayOneShot(eAudioId.firework);
            yield return new WaitForSeconds(0.3f);
            p2.gameObject.SetActive(true);
            p2.Play();
            AudioManager.PlayOneShot(eAudioId.firework);
            // Cleared so the fireworks play only once for the achievement.
            mContext.newAchSectionId = -1;
        }
    }

    private void SelectSection(int worldId, IConfigWorld world)
    {
        // Removing the listeners blocks further clicks while the exit animation runs.
        caches.ForEach(g => g.GetComponent<Button>().onClick.RemoveAllListeners());
        GameMgr.Instance.currentWorldId = worldId;
        this.StartCoroutine(PlayItemAnimation(true, () =>
        {
            UIPopSelf();

            int level = GameMgr.Instance.GetProgress();
            // A finished world opens level select; otherwise play resumes at the current progress
            // level.
            if (level >= ConfigExtend.LevelCount(world))
            {
                ContextManager.Instance.Push(new LevelSelectContext());
            }
            else
            {
                GameMgr.Instance.PlayGame(GameMgr.Instance.gameType, world.uId, level);
            }
        }));
    }

    private void onItemClick(IConfigWorld world)
    {
        // Checked without unlockByLogic, unlike RefreshItem's check for the first world.
        var status = GetState(world);
        if (status == ItemState.Lock)
        {
            TipsManager.Instance.Add("当前关卡未解锁,请挑战关卡或每日挑战获得星星以解锁更多关卡!", 2f);
            return;
        }
        var worldId = world.uId;
        var progress = GameMgr.Instance.GetProgress(worldId);
        var noNetwork = !GameUtil.IsNetworkReachability();
        // Offline is blocked only while levels remain; the error screen retries SelectSection.
        if (noNetwork && progress < ConfigExtend.LevelCount(world))
        {
            ContextManager.Instance.Push(new NetworkErrorContext(() => { SelectSection(worldId, world); }));
        }
        else
        {
            SelectSection(worldId, world);
        }
    }

    public void OnBackClicked()
    {
        PlayAnimation("OnExit", -1, 0f);
        this.StartCoroutine(PlayItemAnimation(true));
        // Waits for the exit animation's length before returning home.
        Timer.Register(GetAnimationStateLenght("OnExit"), () =>
        {
            UIPopSelf();
            ContextManager.Instance.Push(new HomeContext());
        });
    }

    private IEnumerator PlayItemAnimation(bool isExit = false, System.Action callback = null)
    {
        var animationName = isExit ? "OnExit" : "OnEnter";
        float itemAnimationTotalTime = 0f;
        float totalTime = 0f;
        if (!isExit && mContext.newAchSectionId != -1)
        {
            var worlds = GameMgr.GetCurConfig.Worlds;
            var index = worlds.FindIndex(s => s.uId == mContext.newAchSectionId);
            // The last world scrolls to 0, otherwise 1 - index/count. Example: 10 worlds, index 2
            // gives 0.8.
            var scrollRectValue = index + 1 == worlds.Count ? 0 : 1f - (float)index / worlds.Count;
            scrollRect.verticalNormalizedPosition = scrollRectValue;
        }
        var childY = group.transform.localPosition.y;
        // Items within this band (7 item heights above the group's y) are staggered, and the waits
        // add up: item i waits i*interval. Items outside it appear at once.
        float minYPos = childY - itemHeight;
        float maxYPos = minYPos + itemHeight * 8;
        for (int i = 0; i < caches.Count; i++)
        {
            var item = caches[i];
            itemAnimationTotalTime = i * itemAnimationIntervalTime;
            if (Mathf.Abs(item.transform.localPosition.y) > minYPos &&
                Mathf.Abs(item.transform.localPosition.y) < maxYPos)
            {
                totalTime += itemAnimationTotalTime;
                yield return new WaitForSeconds(itemAnimationTotalTime);
            }
            item.SetActive(true);
            item.GetComponent<Animator>().Play(animationName, -1, 0);
        }

        if (callback != null)
        {
            // Waits out the rest of the animation, minus the time already spent staggering, before
            // the callback.
            yield return new WaitForSecondsRealtime(GetAnimationStateLenght(animationName) - totalTime);
            callback();
        }
        yield return 0;
    }

    private void Clear()
    {
        foreach (var item in caches)
        {
            Destroy(item);
        }
        caches.Clear();
    }

    [SerializeField]
    RectTransform trans;

    Toggle currentSelectToggle;

    [SerializeField]
    Color[] sectionItemColors;
    private int itemIndex;

    private bool IsTempGameUnlock = false;     //临时解锁游戏玩法 

    /// <summary>
    /// Rebuilds the displayed states of the existing items after an unlock.
    /// </summary>
    private void OnUnLockSection(HUIEvent hUIEvent)
    {
        IsTempGameUnlock = false;
        refreshUI();
    }
}
