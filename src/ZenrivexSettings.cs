/*
 * Keeps one settings object across scene loads, publishes it as THIS, then starts ad event
 * counting.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZenrivexSettings : MonoBehaviour
{
    public static ZenrivexSettings THIS;

    public List<AdItem> adsEvents = new List<AdItem>();

    private void Awake()
    {
        DontDestroyOnLoad(this);
        THIS = this;
        ZenrivexAdsEvents.Init();
    }
}
