/*
 * Pause menu that tells the game to pause on entry and to resume on exit through Message.Send.
 * Button listeners are added in OnEnter and removed in OnExit, so repeated showings do not stack
 * listeners.
 */
using UnityEngine;
using UnityEngine.UI;
using UI;

public class PauseView : AnimateView
{
    public Button btnOk;
    public Button btnCenter;

    private PauseContext context;
	
    public override void OnEnter(BaseContext _context)
    {
        context = _context as PauseContext;
        SetActive(true);
        base.OnEnter(_context);
        btnOk.onClick.AddListener(OnOkClick);
        btnCenter.onClick.AddListener(OnCenterClick);
        Message.Send(MsgType.GAME_PLAY_STATE, MsgSubType.GAME_PAUSE);
    }

    private void OnCenterClick()
    {
        UIPopSelf();
    }

    private void OnOkClick()
    {
        UIPopSelf();
        Singleton<GameMgr>.Instance.BackHome(source);
    }

    public override void OnExit(BaseContext _context)
    {
        btnOk.onClick.RemoveListener(OnOkClick);
        btnCenter.onClick.RemoveListener(OnCenterClick);
        // Resume is sent before the base exit, matching the pause sent in OnEnter, whichever
        // button closed the view.
        Message.Send(MsgType.GAME_PLAY_STATE, MsgSubType.GAME_RESUME);
        base.OnExit(_context);
    }

    protected override void OnExitAnimateEnd(BaseContext context)
    {
        base.OnExitAnimateEnd(context);
        
        SetActive(false);
    }
    /// <summary>
    /// 返回主界面
    /// </summary>
    public void OnBtnHome()
    {
        //关闭其他界面
        Singleton<UI.ContextManager>.Instance.PopAll();
        //延迟返回到主界面中
        SceneMgr.DelayLoadToHome(0.5f, true);
    }
    
}
