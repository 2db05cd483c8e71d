/*
 * Entry button for the battle screen. Its visibility follows RemoteConfig.isEnableRP: Awake
 * applies it at once and again on each REMOTE_CONFIG_REFRESH message, and OnDestroy drops that
 * listener. A click opens the battle tab of BattleMainContext, but only when MonkeySDK reports a
 * login.
 */
using ThirdInnerSdk;
using UI;

using UnityEngine;
using UnityEngine.UI;

public class RedBattleButton : MonoBehaviour
{    
    public Button btn;

    void Awake()
    {
        
        btn.onClick.AddListener (OnClick);

        // Called directly so the button shows the current config before any refresh message
        // arrives.
        OnRefresh(null);
        Message.AddListener(OPERATION.REMOTE_CONFIG_REFRESH, OnRefresh);
    }

    void OnEnable()
    {
        Debug.Log("RedBattleButton::OnEnable()");
    }

    void OnRefresh(object obj)
    {
        bool visible = RemoteConfig.Instance.isEnableRP;
        Debug.Log("RedBattleButton::OnRefresh() "+ "visible = "+visible);
        btn.gameObject.SetActive(visible);
    }

    void OnDisable()
    {
        Debug.Log("RedBattleButton::OnDisable()");
    }

    void  OnDestroy()
    {
        Message.RemoveListener(OPERATION.REMOTE_CONFIG_REFRESH, OnRefresh);
    }

    void Update()
    {
        
    }

    void OnClick()
    {    
        if(MonkeySDK.inst.isLogin)
            BattleMainContext.Push(0); 
    }
}
