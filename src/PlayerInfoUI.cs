/*
 * Widget that shows vitality, its recovery countdown and a rewarded-ad button, and plays a fly-in
 * effect when vitality is gained. It implements AnimateView.IAnim so an owning AnimateView can
 * play its Animator's enter and exit states. When isRefresh is set, Refresh writes the vitality
 * count on Start and on each enable. Update rewrites the countdown and asks GameData to check
 * recovery every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PlayerInfoUI: MonoBehaviour, UI.AnimateView.IAnim
{
    public bool isRefresh = true;

    [Header("体力")]
    public Text vitTxt;
    public Image vitIconImg;
    public Transform vitStartFlyPoint;
    public Transform vitEndFlyPoint;
    public Text reTxt;

    [Header("金币")]
    public Text txtCoin;
    public Image coinIconImg;
    public Transform coinStartFlyPoint;
    public Transform coinEndFlyPoint;

    [Header("星星")]
    public Text txtStar;
    public Image starIconImg;
    public Transform starStartFlyPoint;
    public Transform starEndFlyPoint;

    [SerializeField] private Animator animator; 

    public void Refresh()
    {
        vitTxt.text = GameData.Vit.ToString();
    }
    
    private void CheckPoint()
    {
        if(vitEndFlyPoint == null)
        {
            // Falls back to the icon's own transform when no end point was assigned, so the fly
            // effect lands on the icon.
            vitEndFlyPoint = vitIconImg.transform;
        }
    }

    void Start()
    {
        if(isRefresh)
        {
            Refresh();
        }
    }

    void OnDestroy()
    {
    }

    void OnEnable()
    {
        if(isRefresh)
        {
            Refresh();
        }
    }

    void Update()
    {
        if (gameObject.activeSelf)
        {
            if (reTxt)
            {
                reTxt.text = GameData.Instance.GetRecoverVitTime();
            }

            GameData.Instance.CheckRecoverVit(true);
        }
    }

    public void PlayEnter()  
    {
		// Normalized time 0 restarts the named state from its beginning even if it is already
		// playing.
		animator.Play("OnEnter", -1, 0);
    }

    public void PlayExit()  
    {
		animator.Play("OnExit", -1, 0);
    }

    public void OnBtnAddVit()
    {
        string source = "btn_add";
        if (AdTool.inst.IsRewardAvaiable(true))
        {
            AdTool.inst.ShowVideo(source, () =>
            {
                // Vitality is added in the callback passed to ShowVideo, not when the button is
                // pressed.
                GameData.Instance.AddVit(1, source, true, 0f);
            }, null, null, null, true);
        }
    }

    void UI.AnimateView.IAnim.OnEnter()
    {
        PlayEnter();
    }

    void UI.AnimateView.IAnim.OnExit()
    {
        PlayExit();
    }

    public void PlayFlyVit(int fromValue, int toValue, System.Action callback = null)
    {
        CheckPoint();

        FlyPanelController.showFlySprite(vitIconImg.sprite, vitStartFlyPoint.position,
        vitEndFlyPoint.position, null, () => 
        {
            // On arrival the icon pulses for 0.2 s, which ShowReachAnim turns into 2 loops, while
            // the text counts from fromValue to toValue over the same time.
            ShowReachAnim(0.2f,vitIconImg.transform);
            vitTxt.DoIntValueTween(fromValue, toValue, 0.2f);
            callback?.Invoke();
        });
    }

    public void PlayFlyStar(System.Action callback = null)
    {

    }

    public void PlayFlyCoin(int fromValue, int toValue, System.Action callback = null)
    {

    }

    public void ShowReachAnim(float animTime, Transform tf)
    {
        float t = 0.1f;
        // Counts the whole 0.1 s pulses that fit. With animTime 0.25 this gives 2, the remainder
        // check below adds a third, and the pulse lasts 0.3 s.
        int loops = (int)(animTime / t);
        
        //余数法,逃出末尾的尾巴
        if (animTime % t > 0)
        {
            loops++;
        }

        // Each loop scales up to 1.4 and back to 1 in 0.05 s steps, so the transform ends at scale
        // 1.
        Sequence sq = DOTween.Sequence();
        sq.Append(tf.DOScale(1.4f, t / 2));
        sq.Append(tf.DOScale(1f, t/2));
        sq.SetLoops(loops);
    } 
}
