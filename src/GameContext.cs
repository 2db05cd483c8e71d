/*
 * Context that opens GameView, carrying an optional title that defaults to empty.
 */
using UI;

public class GameContext : BaseContext
{
    public string title;

    public GameContext(string title = "") : base(UIType.GameView)
    {
        this.title = title;
    }
}
