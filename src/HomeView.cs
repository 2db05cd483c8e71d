/*
 * Drives the home screen for the QUICKSPOT game. Entering sets the game type, subscribes to
 * stamina-change events and, when the game info's IsGuide is false, launches a game at once. The
 * red-packet button is shown and resumed when the red-packet manager is already working; otherwise
 * the manager is initialised. A start-user-account message listener is added on each enter and
 * removed both by its own handler and by OnExit. isStartGame stops a second launch until the next
 * enter.
 */
using ThirdInnerSdk;
using UnityEngine;
using UnityEngine.UI;
public class HomeContext : UI.BaseContext
{
    public HomeContext()
        : base(UI.UIType.HomeView)
    {
    }
}
public class HomeView : UI.AnimateView
{
    private bool isStartGame;
    public RedPackageButton btnRedPackage;
    public PlayerInfoUI playerInfoUI;

    protected override void OnInit()
    {
        base.OnInit();
        // Registers the player info panel in the base class's anims list so it is animated with
        // this view.
        anims.Add(playerInfoUI);
    }

    public override void OnEnter(UI.BaseContext context)
    {
        SetActive(true);
        base.OnEnter(context);
        Singleton<HUIEventManager>.Instance.
           AddUIEventListener(
               enUIEventID.Data_PlayerVit_Changed, OnVitChangedEvent);
        // Reset on every enter so the start button works again after returning home.
        isStartGame = false;
        Singleton<GameMgr>.Instance.gameType = GameType.QUICKSPOT;
        if (!Singleton<GameData>.Instance.GetGameInfo(
            GameType.QUICKSPOT).IsGuide)
        {
            // With IsGuide false the game starts immediately, without waiting for a tap.
            OnClickButton_start();
        }
        btnRedPackage.gameObject.SetActive(MonoSingletionBase<RedPacketManager>.Instance.IsRedPacketWorking());
        if(MonoSingletionBase<RedPacketManager>.Instance.IsRedPacketWorking())
        {
            MonoSingletionBase<RedPacketManager>.Instance.OnRedPacketResumeUi(btnRedPackage);
            btnRedPackage.SetAnim(false);
            // The manager is resumed with this screen's button and its animation turned off.
            MonkeySDK.inst.UserData.hasUnopenReward = false;
        }
        else
        {
            MonoSingletionBase<RedPacketManager>.Instance.Init();
        }
        Message.AddListener(OPERATION.START_USER_ACCOUNT, OnStartUser);
    }

    /// <summary>
    /// One-shot handler: after an account start it shows and resumes the red-packet button if the
    /// manager is working, then unsubscribes itself.
    /// </summary>
    private void OnStartUser(object obj)
    {
        if(MonoSingletionBase<RedPacketManager>.Instance.IsRedPacketWorking())
        {
            btnRedPackage.gameObject.SetActive(true);
            MonoSingletionBase<RedPacketManager>.Instance.OnRedPacketResumeUi(btnRedPackage);
        }
        Message.RemoveListener(OPERATION.START_USER_ACCOUNT, OnStartUser);
    }

    public override void OnExit(UI.BaseContext context)
    {
        Singleton<HUIEventManager>.Instance.
           RemoveUIEventListener(
               enUIEventID.Data_PlayerVit_Changed, OnVitChangedEvent);
        Message.RemoveListener(OPERATION.START_USER_ACCOUNT, OnStartUser);
        base.OnExit(context);
        ClearCaches();
        SetActive(false);
    }

    private void OnVitChangedEvent(HUIEvent uiEvent)
    {
        playerInfoUI.Refresh();
    }

    protected override void OnExitAnimateEnd(UI.BaseContext context)
    {
        SetActive(false);
    }

    public void OnClickButton_start()
    {
        // Launching needs stamina from GameData.CheckVit; the flag is set only after a launch, so
        // a failed check leaves the button usable.
        if (isStartGame) return;
        if(GameData.CheckVit())
        {
            Singleton<GameMgr>.Instance.GameLaunch(GameType.QUICKSPOT);
            isStartGame = true;
        }
    }

    public void OnClickButton_world()
    {
        Singleton<UI.ContextManager>.Instance.Push(new WorldSelectContext());
    }

    public void OnClickButton_daily()
    {

    }
}
