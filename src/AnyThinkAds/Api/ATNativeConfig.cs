/*
 * Holds one ATNativeItemProperty for each visual part of a native ad: the parent container and
 * each element placed inside it.
 */
using UnityEngine;

namespace AnyThinkAds.Api
{
    public class ATNativeConfig
    {
        public ATNativeItemProperty parentProperty;
        public ATNativeItemProperty appIconProperty;
        public ATNativeItemProperty mainImageProperty;
        public ATNativeItemProperty titleProperty;
        public ATNativeItemProperty descProperty;
        public ATNativeItemProperty adLogoProperty;
        public ATNativeItemProperty ctaButtonProperty;
    }
}
