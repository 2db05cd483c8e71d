// Distribution channels; TKDataSDK passes P as the fallback to GameUtil.GetMainChannel.
namespace ThirdInnerSdk {
    public enum CHANNEL {
        P,
    }
}
