/// <summary>
/// Compile-time string constants for the ad and analytics setup: the app keys and IDs for each SDK,
/// one ad unit ID per ad format (normal and resume interstitial, rewarded, banner, native card,
/// native banner, native full, splash), and the name of a full-screen layout type. Because these
/// are const, each value is copied into the calling code when it is compiled, so a changed value
/// takes effect only after every assembly that uses it is rebuilt.
/// </summary>
public static class ADDefine
{
    public const string UMENG_APPKEY = "YOUR_UMENG_APPKEY"; // Android&IOS
    public const string REYUN_APPKEY = "YOUR_REYUN_APPKEY"; // Android IOS
    public const string TKDATA_APPID = "YOUR_TKDATA_APPID"; // Android IOS
    public const string FacebookAppID = ""; // Android IOS
    public const string GADApplicationIdentifier = ""; // Android IOS
    public const string APPSFLYER_DEV_KEY = "YOUR_APPSFLYER_DEV_KEY"; // Android IOS
    public const string APP_STORE_ID = ""; // Android IOS
    public const string AD_APPID = "YOUR_AD_APPID"; // Android IOS
    public const string AD_APPKEY = "YOUR_AD_APPKEY"; // Android IOS
    public const string AD_UNIT_INT_NORMAL = "YOUR_AD_UNIT_INT_NORMAL"; // Android IOS
    public const string AD_UNIT_INT_RESUME = "xxx"; // Android IOS
    public const string AD_UNIT_REWARD = "YOUR_AD_UNIT_REWARD"; // Android IOS
    public const string AD_UNIT_BANNER = "YOUR_AD_UNIT_BANNER"; // Android IOS
    public const string AD_UNIT_NATIVE_CARD = "YOUR_AD_UNIT_NATIVE_CARD"; // Android IOS
    public const string AD_UNIT_NATIVE_BANNER = "xxx2"; // Android IOS
    public const string AD_UNIT_NATIVE_FULL = "";
    public const string AD_UNIT_SPLASH = "YOUR_AD_UNIT_SPLASH";
    public const string FULL_LAYOUT_TYPE = "type1";
}
