/// <summary>
/// Subtypes for in-client events, numbered explicitly from 0 to 18, so reordering the members
/// changes no value.
/// </summary>
public enum MsgSubType : int
{
    //客户端内派发事件的子类型定义
    LEFT_KEY = 0,
    RIGHT_KEY = 1,
    JUMP_KEY = 2,
    ATTACK_KEY = 3,

    ACTIVE = 4,//激活事件
    INACTIVE = 5,//未激活事件
    

    CAMERA_NO_OFFSET = 6,
    CAMERA_HAS_OFFSET = 7,
    CAMERA_FREEZE = 8,
    CAMERA_ACTIVE = 9,
    CAMERA_LOADING_OPEN = 10,
    CAMERA_LOADING_CLOSE = 11,
    CAMERA_FOCUS_ON = 12,
    CAMERA_FOCUS_OFF = 13,
    CAMERA_SHAKE = 14,

    //native type
    AD_Native = 15,

    GAME_PAUSE = 16,
    GAME_RESUME = 17,
    EXIT_GAME = 18,
}
