/// <summary>
/// Declares UI event kinds and parameter kinds, and HUIEvent, which pairs an event ID with its
/// parameters (enUIEventID and stUIEventParams in Data.cs) and an in-use flag.
/// </summary>
public enum enUIEvent
{
}

public enum enUIEventType
{
    Click = 1,          //< 点击
    Press,              //< 长按
    Hover               //< 悬浮
};


public enum enUIEventParamType
{
    Void,
    Int,
    Float,
    Bool,
    String,
    Object,
    Transform,
    GameObject,
}

public class HUIEvent
{
    public enUIEventID m_eventID;
    public stUIEventParams m_eventParams;
    public bool m_inUse;

    /// <summary>
    /// Resets the ID and the in-use flag but keeps m_eventParams.
    /// </summary>
    public void Clear()
    {
        m_eventID = enUIEventID.None;
        m_inUse = false;
    }
}
