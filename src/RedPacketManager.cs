/*
 * Decides when a reward packet appears and keeps the reward button in step with the SDK state.
 * Stage hooks reset per-stage counters and pick a random spot trigger. Spot clicks, level
 * completion and taps all go through TryShowRedPacket, which checks that the SDK is working and
 * logged in, rolls the configured odds, then pushes the fly view or the packet view. Native
 * callbacks update the button, whose reference is bound by the UI resume hook and cleared on
 * destroy.
 */
using ThirdInnerSdk;
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UI;
using UI.Tools;
using Kyub.Extensions;

public class RedPacketManager : MonoSingleton<RedPacketManager>
{
    public const string RP_SOURCE_FLY = "fly";
    public const string RP_SOURCE_BUTTON = "button";


    /// <summary>
    /// Bound by OnRedPacketResumeUi and cleared by OnRedPacketDestroyUi; every button helper checks
    /// for null, so the helpers do nothing while it is unbound.
    /// </summary>
    public RedPackageButton redPackageButton;
    /// <summary>
    /// True from OnStageStart to OnStageComplete; pause and resume messages are sent only while it
    /// is set.
    /// </summary>
    private bool isStageStarted = false;

    /// <summary>
    /// Starts at -1 each stage, so the first found spot makes it 0.
    /// </summary>
    private int currentStageFoundSpotCount = -1;
    /// <summary>
    /// Allows at most one successful spot-click packet per stage.
    /// </summary>
    private bool shownRedPacketOnSpotItem = false;
    /// <summary>
    /// Found-spot count at which a click packet may appear; -1 turns the spot trigger off.
    /// </summary>
    private int triggerIndex = -1;

    


    /// <summary>
    /// isNew is false here, so the odds roll is skipped and a not-logged-in tip is shown.
    /// </summary>
    internal void OnRedPacketClick(string source, bool canOpen)
    {
        Debug.Log("Android OnRedPacketClick called. triggerIndex = " + triggerIndex + ", currentStageFoundSpotCount = " + currentStageFoundSpotCount);
        var res = TryShowRedPacket(canOpen, false, source);
        Debug.Log("Android OnRedPacketClick RES = " + res);
    }

    /// <summary>
    /// isNew false always passes, and the free-packet flag forces a pass. Otherwise the rate comes
    /// from tiers of totalCash / 100 (250 gives 2.5). Below ControlStep1Lv it uses defaultRate,
    /// below Step2Lv it uses Step1Value, below Step3Lv it uses Step2Value, and above that
    /// Step3Value. A 0..1 roll at or below that rate passes.
    /// </summary>
    public bool CheckChance(bool isNew)
    {
        if (!isNew) return true;

        bool chance = false;

        // A default config is created when none has arrived, so the reads below never meet null.
        if (RemoteConfig.Instance.monkeyConfig == null) {
            RemoteConfig.Instance.monkeyConfig = new MonkeyConfig();
        }
         

        float value = MonkeySDK.inst.UserData.totalCash / 100f;
        float rate = UnityEngine.Random.Range(0f, 1f);                 

        if (GameData.HasFreeRedPack) //New Player
        {
            chance = true;
        }
        else
        {
            if (value < RemoteConfig.Instance.monkeyConfig.ControlStep1Lv)
            {
                chance = rate <= RemoteConfig.Instance.monkeyConfig.defaultRate;
            }
            else
            {
                Debug.Log("Red Chance = " + rate);
                if (value < RemoteConfig.Instance.monkeyConfig.ControlStep2Lv)
                {
                    chance = rate <= RemoteConfig.Instance.monkeyConfig.ControlStep1Value;
                }
                else if (value < RemoteConfig.Instance.monkeyConfig.ControlStep3Lv)
                {
                    chance = rate <= RemoteConfig.Instance.monkeyConfig.ControlStep2Value;
                }
                else
                {
                    chance = rate <= RemoteConfig.Instance.monkeyConfig.ControlStep3Value;
                }
            }
        }        

        return chance;
    }
    /// <summary>
    /// Returns true only when the packet view is pushed. If the SDK is not working or not logged
    /// in, it logs rp_error and returns false at once. forced skips the odds. With isNew set and an
    /// unopened reward pending, the fly view is pushed, success stays false and NOT_SHOWED is
    /// logged. canOpen false pushes RedPackageContext3 and also returns false.
    /// </summary>
    public bool TryShowRedPacket(bool canOpen, bool isNew, string source, bool forced = false)
    {
        if (!IsRedPacketWorking())
        {
            Debug.Log("RedPacketManager::TryShowRedPacket IsRedPacketWorking() = false");

            AnalyticsTool.inst.EventBuild("rp_error", "Code", ErrorCodeDefine.NOT_WORKING.ToString());

            return false;
        }
        if (!MonkeySDK.inst.isLogin)
        {
            if (!isNew)
            {
                MonoSingletionBase<TipsManager>.Instance.Add(LocalizationManager.GetText(88016, "账号初始化中，请稍后"), 2);
            }
            AnalyticsTool.inst.EventBuild("rp_error", "Code", ErrorCodeDefine.NOT_LOGIN.ToString());

            Debug.Log("RedPacketManager::TryShowRedPacket isLogin = false");
            return false;
        }
        bool success = false;
                
        if (canOpen)
        {
            if (forced || CheckChance(isNew))
            { 
                Debug.Log("RedPacketManager::TryShowRedPacket chance ok = " + true);
                // Starts loading a reward ad under this source when none is reported ready.
                if (!AdTool.inst.IsRewardAvaiable(!GameData.HasFreeRedPack))
                {
                    Debug.Log("RedPacketManager::TryShowRedPacket RequestReward");
                    AdTool.inst.RequestReward(source);
                }

                if (isNew && MonkeySDK.inst.UserData.hasUnopenReward)
                {
                    Debug.Log("RedPacketManager::TryShowRedPacket fly");
                    RedPackageFlyContext.Push();
                }
                else
                {
                    Debug.Log("RedPacketManager::TryShowRedPacket view1");
                    RedPackageContext1.Push();
                    success = true;
                }

                SendRedGetEvent(source);
            }
            else
            {
                Debug.Log("RedPacketManager::TryShowRedPacket chance ok = " + false);
            }
        }
        else
        {
            RedPackageContext3.Push();
        }

        // Only a pushed packet view stops the pulse and pauses play; the matching resume comes
        // from OnRedPacketDismiss.
        if (success)
        {
            SetRedPacketButtonAnimate(false);
            PauseGame();
        }
        else
        {
            Debug.LogWarning("Can't call tryShowRedPacket!");
            AnalyticsTool.inst.EventBuild("rp_error", "Code", ErrorCodeDefine.NOT_SHOWED.ToString());
        }

        return success;
    }

    private void PauseGame()
    {     
        Debug.Log("Android PauseGame");
        if (isStageStarted)
        {
            Message.Send(MsgType.GAME_PLAY_STATE, MsgSubType.GAME_PAUSE);
        }
        else
        {
            Debug.LogWarning("Game not started when trying to invke pause!");
        }      
    }

    private void ResumeGame()
    {       
       Debug.Log("Android ResumeGame");
       if (isStageStarted)
       {
            Message.Send(MsgType.GAME_PLAY_STATE, MsgSubType.GAME_RESUME);
       }
       else
       {
            Debug.LogWarning("Game not started when trying to invke resume!");
       }      
    }

    /// <summary>
    /// param is "canOpen|open" and must contain a '|', or reading index 1 throws. With canOpen
    /// "true", the button pulses only when open is "false"; the fly view sends "true|false".
    /// needResume false skips the resume, which the fly path uses because it never paused.
    /// </summary>
    public void OnRedPacketDismiss(string param, bool needResume = true)
    {
        string[] splitedStr = param.Split('|');
        string canOpen = splitedStr[0];
        string open = splitedStr[1];

        Debug.Log("Android onRedPacketDismiss! canOpen = " + canOpen + ", open = " + open);

        SetRedPacketButtonActive(IsRedPacketWorking());

        if (canOpen.Equals("true"))
        {
            SetRedPacketButtonAnimate(open.Equals("false"));
        }
        
        if (needResume)
        {
            ResumeGame();
        }
    }

    public void OnRedPacketShow(string canOpen)
    {
        bool isBalanceLargerThanZero = canOpen == "true";

    }

    public void OnRedPacketAdShow()
    {
        Debug.Log("Android onRedPacketAdShow!");
    }

    /// <summary>
    /// Disables the spot trigger for the rest of the stage; OnStageStart picks a new index.
    /// </summary>
    public void OnRedPacketAdReward(string p)
    {
        Debug.Log("Android onRedPacketAdReward!");
        Debug.Log("Android reset trigger index to -1.");
        triggerIndex = -1;
        SetRedPacketButtonAnimate(false);
    }

    public void OnRedPacketAdClick()
    {
        Debug.Log("Android onRedPacketAdClick!");
    }

    internal void OnRedPacketCreateUi()
    {
        Debug.Log("Android OnRedPacketCreateUi! + gameView.redPackBtn");
        AdTool.inst.RequestReward("AUTO");
    }
    
    /// <summary>
    /// Refreshes the button's visibility, balance text and pulse from the user data. If not logged
    /// in, it subscribes so that the refresh runs again after login.
    /// </summary>
    internal void OnRedPacketResumeUi(RedPackageButton btn)
    {
        Debug.Log("Android OnRedPacketResumeUi! + gameView.redPackBtn");
        redPackageButton = btn;
        SetRedPacketButtonActive(IsRedPacketWorking());

        if (MonkeySDK.inst.UserData != null)
        {
            SetRedPacketButtonText(MonkeySDK.inst.UserData.GetTotalCashStr());
            SetRedPacketButtonAnimate(MonkeySDK.inst.UserData.hasUnopenReward);
        }       
        else
        {
            SetRedPacketButtonAnimate(false);
        }

        if (!MonkeySDK.inst.isLogin)
        {
            Message.AddListener(OPERATION.START_USER_ACCOUNT, OnStartUser);
        }
    }

    /// <summary>
    /// One-shot listener that refreshes the button if the SDK is working, then unsubscribes.
    /// </summary>
    private void OnStartUser(object obj)
    {
        if (IsRedPacketWorking())
        {
            SetRedPacketButtonActive(true);
            OnRedPacketResumeUi(redPackageButton);
        }

        Message.RemoveListener(OPERATION.START_USER_ACCOUNT, OnStartUser);
    }

    internal void OnRedPacketPauseUi()
    {
        Debug.Log("Android OnRedPacketPauseeUi! + gameView.redPackBtn");
    }

    internal void OnRedPacketDestroyUi()
    {
        Debug.Log("Android OnRedPacketDestroyUi");
        redPackageButton = null;
    }

    /// <summary>
    /// Each call adds one found spot. A packet is tried once the count reaches triggerIndex while
    /// it is still below spotCount, and a failed try repeats on later clicks. With triggerIndex 3
    /// and 10 spots, the fourth click makes the count 3 and tries.
    /// </summary>
    internal void OnSpotItemClickItem(int spotIndex, int spotCount)
    {
        Debug.LogFormat("Android OnClickItem! {0}/{1}, spot count {2}, shownRedPacketOnSpotItem {3}",
            spotIndex, spotCount, currentStageFoundSpotCount, shownRedPacketOnSpotItem);

        currentStageFoundSpotCount += 1;

        if (!shownRedPacketOnSpotItem
            && triggerIndex >= 0
            && currentStageFoundSpotCount >= triggerIndex
            && currentStageFoundSpotCount < spotCount)
        {
            if (TryShowRedPacket(true, true, "ClickSpot"))
            {
                shownRedPacketOnSpotItem = true;
            }
        }
    }
    
    public void OnStageStart(int levelId, int spotCount, GameInfo.MODE mode)
    {                   
        Debug.LogFormat("Android OnStageStart! {0}, {1}, spotCount = {2}", levelId, mode, spotCount);
        this.isStageStarted = true;

        // The spot state is reset before the early return, so it is cleared even when the feature
        // is off.
        currentStageFoundSpotCount = -1;
        shownRedPacketOnSpotItem = false;

        if (!IsRedPacketWorking())
        {
            AnalyticsTool.inst.EventBuild("RED_INIT_STAGE1");
            SetRedPacketButtonActive(false);
            return;
        }

        // Fetches remote config if it has not loaded yet, otherwise starts login.
        if (!MonkeySDK.inst.isLogin)
        {
            if (!RemoteConfig.Instance.isInited)
            {
                StartCoroutine(SimpleSingleton<RemoteHelper>.GetSingleton().RequestRemoteConfig(null));
            }
            else
            {
                AnalyticsTool.inst.EventBuild("RED_INIT_STAGE2");
                Init();
            }            
        }


        SetRedPacketButtonAnimate(MonkeySDK.inst.UserData.hasUnopenReward);

        generateTriggerIndex(spotCount);
    }

    public bool IsRedPacketWorking()
    {
        return MonkeySDK.inst.isWorking();
    }
    
    private void generateTriggerIndex(int spotCount)
    {
        Debug.LogFormat("Android generateTriggerIndex = {0}", spotCount);

        // Integer Random.Range excludes its upper bound, so 10 spots give an index from 1 to 8.
        triggerIndex = UnityEngine.Random.Range(1, spotCount - 1);

        Debug.LogFormat("Android generateTriggerIndex = {0}", triggerIndex);
    }

    internal void OnStageComplete(int levelId, bool isTimeout, GameInfo.MODE mode)
    {
        Debug.LogFormat("Android OnStateComplete! {0}, {1}, {2}", levelId, isTimeout, mode);
        this.isStageStarted = false;

        if (!IsRedPacketWorking())
        {
            SetRedPacketButtonActive(false);
            return;
        }

        // A timed-out level never tries a packet, and lower levels are gated by
        // levelLimitFinishLevelRed.
        if (!isTimeout)
        {
            if (levelId >= RemoteConfig.Instance.levelLimitFinishLevelRed)
            {
                TryShowRedPacket(true, true, "LevelComplete");
            }
        }

        SetRedPacketButtonAnimate(MonkeySDK.inst.UserData.hasUnopenReward);
    }

    public void OnRedPacketRefreshAmount(string amount)
    {
        Debug.LogFormat("Android OnRedPacketRefreshAmount! {0}", amount);
        SetRedPacketButtonText(amount);
    }
    public void Init()
    {
        AnalyticsTool.inst.EventBuild("RED_INIT_INVOKE");
        DebugUtils.Log("Monkey", "Init");
        MonkeySDK.inst.Login();
        // The int cast keeps the low 32 bits of the tick count, so each launch seeds a different
        // sequence.
        UnityEngine.Random.InitState((int)DateTime.Now.Ticks);
    }

    private void SetRedPacketButtonAnimate(bool animate)
    {
        Debug.LogFormat("Android KKKKKKKKKKKKKKKKKK SetRedPacketButtonAnimate! {0}", animate);
        if (null != redPackageButton)
        {
            redPackageButton.SetAnim(animate);
        }
    }

    private void SetRedPacketButtonActive(bool active)
    {
        Debug.LogFormat("Android KKKKKKKKKKKKKKKKKK SetRedPacketButtonActive! {0}", active);
        if (null != redPackageButton)
        {
            redPackageButton.gameObject.SetActive(active);
        }
    }

    private void SetRedPacketButtonText(string text)
    {
        Debug.LogFormat("Android KKKKKKKKKKKKKKKKKK SetRedPacketButtonText! {0}", text);
        if (null != redPackageButton)
        {
            redPackageButton.SetText(text);
        }
    }

    /// <summary>
    /// Except for the init and first-open events, each event carries GameMgr's current level index.
    /// </summary>
    public void SendRedInitEvent(float total, string token)
    {
        AnalyticsTool.inst.EventBuild("RED_INIT_FINISH", "token", token, "storage", total.ToString());
    }

    public void SendRedFirstOpenEvent(string source)
    {
        AnalyticsTool.inst.EventBuild("RED_OPEN_FIRST", "source", source);
    }

    public void SendRedGetEvent(string source)
    {
        AnalyticsTool.inst.EventBuild("RED_GET", "level", Singleton<GameMgr>.Instance.currentLevelIndex.ToString(), "source", source);
    }

    public void SendRedOpenSendEvent(string source)
    {
        AnalyticsTool.inst.EventBuild("RED_OPEN_SEND", "level", Singleton<GameMgr>.Instance.currentLevelIndex.ToString(), "source", source);
    }

    public void SendRedOpenFinishEvent(float reward, string source, string errMsg)
    {
        AnalyticsTool.inst.EventBuild("RED_OPEN_FINISH", "msg", errMsg, "level", Singleton<GameMgr>.Instance.currentLevelIndex.ToString(), "reward", reward.ToString(), "source", source);
    }

    public void SendRedSaveSendEvent(float reward, string source)
    {
        AnalyticsTool.inst.EventBuild("RED_SAVE_SEND", "level", Singleton<GameMgr>.Instance.currentLevelIndex.ToString(), "reward", reward.ToString(), "source", source);
    }

    public void SendRedSaveFinishEvent(float reward, string source, string errMsg)
    {
        AnalyticsTool.inst.EventBuild("RED_SAVE_FINISH", "msg", errMsg, "level", Singleton<GameMgr>.Instance.currentLevelIndex.ToString(), "reward", reward.ToString(), "source", source);
    }

    public void SendRedRedrawSendEvent(string source)
    {
        AnalyticsTool.inst.EventBuild("RED_REDRAW_SEND", "level", Singleton<GameMgr>.Instance.currentLevelIndex.ToString(), "source", source);
    }

    /// <summary>
    /// This two-argument overload logs RED_REDRAW_FINISH, which closes SendRedRedrawSendEvent.
    /// </summary>
    public void SendRedSaveFinishEvent(string source, string errMsg)
    {
        AnalyticsTool.inst.EventBuild("RED_REDRAW_FINISH", "msg", errMsg, "level", Singleton<GameMgr>.Instance.currentLevelIndex.ToString(), "source", source);
    }

    /// <summary>
    /// Passes when a 0..1 draw is at or below rate: 0.3 passes about three times in ten, and 1 or
    /// more always passes.
    /// </summary>
    public static bool CheckChance(double rate)
    {
        if (RemoteConfig.Instance.monkeyConfig == null) {
            RemoteConfig.Instance.monkeyConfig = new MonkeyConfig();
        }        
        
        return UnityEngine.Random.Range(0f, 1f) <= rate;
    }
}
