/*
 * Counts game events and shows or preloads ads once an event's count reaches a configured or
 * remote threshold. Init preloads ads, adds a rule for closing the red packet after a rewarded ad,
 * and restores every rule's count from PlayerPrefs. CheckAdsEvents then increments and saves the
 * count of the matching rule and decides whether to fire it. Both work on
 * ZenrivexSettings.THIS.adsEvents, so that instance must be set first.
 */
using System;
using UI.Tools;
using UnityEngine;


[Serializable]
public class AdItem
{
    public ZenrivexGameState gameEvent;
    public AdType adType;

    public int callsTreshold;
    /// <summary>
    /// Running count for this event, saved in PlayerPrefs under "call_" plus the event name.
    /// </summary>
    public int calls;

    /// <summary>
    /// Second rule: from callsFloor2 on, every callsTreshold2-th call also fires. A value of 0 or
    /// less turns it off.
    /// </summary>
    public int callsFloor2;
    public int callsTreshold2;
}

public static class ZenrivexAdsEvents
{
    public static void Init()
    {
        LoadAds();

        var postRewardedItem = new AdItem();
        postRewardedItem.gameEvent = ZenrivexGameState.UserCloseRedPacketAfterRewarded;
        postRewardedItem.adType = AdType.ZenrivexInterstitial;
        var callsTreshold = RemoteConfig.Instance.redIntCallThreshold;
        // Clamped to at least 1 so the modulo in CheckAdsEvents never divides by zero for this
        // rule.
        postRewardedItem.callsTreshold = callsTreshold < 1 ? 1 : callsTreshold;
        postRewardedItem.callsFloor2 = RemoteConfig.Instance.redIntCallFloor2;
        postRewardedItem.callsTreshold2 = RemoteConfig.Instance.redIntCallThreshold2;
        ZenrivexSettings.THIS.adsEvents.Add(postRewardedItem);

        foreach (var adItem in ZenrivexSettings.THIS.adsEvents)
        {
            adItem.calls = PlayerPrefs.GetInt(GenerateName(adItem), 0);
        }
    }

    private static void LoadAds()
    {
        DebugUtils.Log("AdsEvents", "LoadAds()");
        AdTool.inst.RequestIntDefault("GAME_EVENTS");
        AdTool.inst.RequestReward("GAME_EVENTS");
        AdTool.inst.RequestNative("GAME_EVENTS");
    }

    private static string GenerateName(AdItem item)
    {
        return "call_" + item.gameEvent;
    }

    public static void CheckAdsEvents(ZenrivexGameState state)
    {
        foreach (var adItem in ZenrivexSettings.THIS.adsEvents)
        {
            if (adItem.gameEvent == state)
            {
                adItem.calls++;
                PlayerPrefs.SetInt(GenerateName(adItem), adItem.calls);
                // With threshold 3, floor 5 and threshold2 2, calls 3, 6, 8 and 9 fire, while 4, 5
                // and 7 do not.
                var isCalled2 = adItem.callsTreshold2 > 0
                   && adItem.calls >= adItem.callsFloor2
                   && (adItem.calls % adItem.callsTreshold2 == 0);
                var isCalled = adItem.calls % adItem.callsTreshold == 0;

                DebugUtils.Log("AdsEvents", "CheckAdsEvents() event = "
                   + adItem.gameEvent + ", step2 = "
                   + isCalled2 + ", step1 = " + isCalled);

                if (isCalled2 || isCalled)
                {
                    ShowAdByType(adItem.gameEvent, adItem.adType);
                }

                // Only the first rule matching the state is counted. Lifecycle states without a
                // rule reach the preload below.
                return;
            }
        }

        if (state == ZenrivexGameState.Init ||
            state == ZenrivexGameState.Pause ||
            state == ZenrivexGameState.Initialized ||
            state == ZenrivexGameState.PrePlayBanner ||
            state == ZenrivexGameState.PlayAgain)
        {
            LoadAds();
        }
    }

    private static void ShowAdByType(ZenrivexGameState itemGameEvent, AdType adType)
    {
        DebugUtils.Log("AdsEvents", "ShowAd event = "
           + itemGameEvent + ", adType = " + adType);

        if (adType == AdType.ZenrivexForceLoadAds)
        {
            AdTool.inst.RequestIntDefault(itemGameEvent.ToString());
            AdTool.inst.RequestReward(itemGameEvent.ToString());
        }
        else
        {
            AdTool.inst.ShowIntAd(itemGameEvent.ToString(), null, null, false);
        }
    }
}
