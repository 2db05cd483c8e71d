/*
 * Asset listing per-game settings, created from the Tools menu, that answers whether a game type
 * is enabled and which icon it uses.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(menuName = "Tools/GlobalGameConfig")]
public class GlobalGameConfig : ScriptableObject
{
	[SerializeField]
	private List<GameTypeConfig> gameTypeConfigs;

	private GameTypeConfig getConfigByGameType(GameType gameType) 
    {
        // Returns the first matching entry or null.
        return gameTypeConfigs.Find(p => p.gameType == gameType);
    }

    public bool IsValid(GameType gameType) 
    {
        foreach (var config in gameTypeConfigs)
        {
            // Any enabled entry for the type counts.
            if (config.gameType == gameType && config.isOn)
            {
                return true;
            }
        }
        return false;
    }
    
    public Sprite GetGameIcon(GameType gameType) 
    {
        GameTypeConfig config = getConfigByGameType(gameType);
        if (config != null) {
            return config.icon;
        }
        return null;
    }
}
