/// <summary>
/// Declares UI event IDs, event kinds and parameter kinds, a parameter struct with one field per
/// kind, and HUIEvent, which pairs an event ID with those parameters and an in-use flag.
/// </summary>
public enum enUIEvent
{
}

public enum enUIEventID
{
    None = 0,
    Max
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

//事件参数，用户自己定义
public struct stUIEventParams
{
    public CParamsVoid _Void;
    public CParamsInt _int;
    public CParamsFloat _Float;
    public CParamsBool _Bool;
    public CParamsString _string;
    public CParamsObject _object;
    public CParamsTransform _Transform;
    public CParamsGameObject _GameObject;

};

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
