using UnityEngine;

/// <summary>
/// global game switch,other than game logic intend to break game switch
/// </summary>
public class GlobalGameController: Singleton<GlobalGameController>
{
    GlobalGameConfig mGlobalGameConfig;

    /// <summary>
    /// Must run before IsValid or GetGameIcon, which use the config without a null check.
    /// </summary>
    public void Initialize(GlobalGameConfig globalGameConfig) 
    {
        this.mGlobalGameConfig = globalGameConfig;
    }

    public static bool IsValid(GameType gameType) 
    {
        return Singleton<GlobalGameController>.Instance.mGlobalGameConfig.IsValid(gameType);
    }

    public Sprite GetGameIcon(GameType gameType)
    {
        return mGlobalGameConfig.GetGameIcon(gameType);
    }
}
