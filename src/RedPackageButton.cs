/*
 * Reward button that shows either the balance text or a can-open image. A tap goes to
 * RedPacketManager along with the current can-open state. Remote config decides whether the button
 * is visible. The button registers with the manager on Awake and unregisters on destroy.
 */
using ThirdInnerSdk;
using static UI.AnimateView;
using UnityEngine;
using UnityEngine.UI;
using UI;

public class RedPackageButton : MonoBehaviour, IAnim
{
    public Text txt;
    public Animator anim;
    public Button btn;

    public GameObject imageCanOpen;
    public GameObject imageBalance;
    private bool isCanOpen = false;

    /// <summary>
    /// The manager's create hook runs on Awake and preloads a reward ad; visibility is applied at
    /// once and again on each config refresh.
    /// </summary>
    void Awake()
    {        
        btn.onClick.AddListener(OnClick);

        OnRefresh(null);
        Message.AddListener(OPERATION.REMOTE_CONFIG_REFRESH, OnRefresh);

        MonoSingletionBase<RedPacketManager>.Instance.OnRedPacketCreateUi();
    }
    void OnDestroy()
    {
        if (MonoSingletionBase<RedPacketManager>.Instance != null)
        {
            MonoSingletionBase<RedPacketManager>.Instance.OnRedPacketDestroyUi();
        }
        Message.RemoveListener(OPERATION.REMOTE_CONFIG_REFRESH, OnRefresh);
    }

    void OnEnable()
    {
        Debug.Log("RedPackageButton::OnEnable()");

    }

    void OnRefresh(object obj)
    {
        bool visible = RemoteConfig.Instance.isEnableRP;
        Debug.Log("RedPackageButton::OnStartUser() visible = " + visible);
        btn.gameObject.SetActive(visible);
       
    }

    void OnDisable()
    {
        Debug.Log("RedPackageButton::OnDisable()");
    }
    void OnClick()
    {
        MonoSingletionBase<RedPacketManager>.Instance.OnRedPacketClick(RedPacketManager.RP_SOURCE_BUTTON, isCanOpen);
    }

    public void SetText(string context)
    {
        txt.text = context;
    }

    /// <summary>
    /// value swaps which image shows, drives the Animator's isPlay flag and becomes the canOpen
    /// flag that OnClick sends.
    /// </summary>
    public void SetAnim(bool value)
    {
        isCanOpen = value;
        txt.gameObject.SetActive(!value);
        anim.SetBool("isPlay", value);       
        imageCanOpen.SetActive(value);
        imageBalance.SetActive(!value);
    }

    void IAnim.OnEnter()
    {
    }

    void IAnim.OnExit()
    {
    }
}
