/// <summary>
/// States of the game flow, from loading and the map through play, pause, shops and popups to the
/// win, fail and return-to-map steps. The values follow declaration order from 0, so Loading is 0
/// and UserReturnToMap is 25.
/// </summary>
public enum ZenrivexGameState
{
    Loading,
    Map,
    PlayMenu,
    Playing,
    Highscore,
    OutOfMoves,
    GameOver,
	PreFailed,
    Pause,
    WinProccess,
    WinBanner,
    WinMenu,
	WaitForPopup,
    WaitAfterClose,
    BlockedGame,
    Tutorial,
	PrePlayBanner,
	WaitForTarget2,
	UserClickedNextLevelInWinMenu,
	BoosterShop,
	CoinShop,
	LifeShop,
	PlayAgain,
	UserCloseRedPacketAfterRewarded,
	UserCloseRedPacketBeforeRewarded,
	UserReturnToMap,
	Init,
	Initialized,
}
