/*
 * Identifies native ad slots. UGUINativeAdRoot keys its ad dictionary by these values, logs an
 * error for children left at None, and returns null from Create for None.
 */
using UnityEngine;

public enum NativeAdType
{
    None = 0,
    NativeAd1 = 1,
    NativeAd2 = 2,
    NativeAd3 = 3,
    NativeAd4 = 4,
    NativeAd5 = 5,
    NativeAd6 = 6,
    NativeAd7 = 7,
    NativeAd8 = 8,
    NativeAd9 = 9,
    NativeAd10 = 10,
    NativeAd11 = 11,
    NativeAd12 = 12,
    NativeAd13 = 13,
    NativeAd14 = 14,
    NativeAd15 = 15,
    NativeAd16 = 16,
    NativeAd17 = 17,
    NativeAd18 = 18,
    NativeAd19 = 19,
    NativeAd20 = 20,
    Banner = 21,//横幅
    LevelComplete = 22,//关卡完成
}
