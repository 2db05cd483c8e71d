/*
 * Ad kinds backed by int, where ZenrivexInterstitial is 0 and ZenrivexForceLoadAds is 1.
 */
using UnityEngine;

public enum AdType : int
{
    ZenrivexInterstitial,
    ZenrivexForceLoadAds,
}
