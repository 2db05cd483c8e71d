/*
 * Serializable per-game entry holding its type, icon and enabled flag.
 */
using UnityEngine;

[System.Serializable]
public class GameTypeConfig 
{
	[SerializeField]
    public GameType gameType;
    [SerializeField]
    public Sprite icon;
    [SerializeField]
    public bool isOn;
}
