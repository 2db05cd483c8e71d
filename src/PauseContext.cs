/*
 * Context that opens PauseView and carries no data.
 */
using UI;

public class PauseContext : BaseContext
{
    public PauseContext() : base(UIType.PauseView)
    {
        
    }
}
