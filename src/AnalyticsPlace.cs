//分析打点的触发点
public enum AnalyticsPlace : int
{
    Init = 0,//初始化打点 
    /// <summary>
    /// The members after Init take consecutive values from 1. Inserting a member shifts every value
    /// after it, which matters if these values are stored or sent as numbers.
    /// </summary>
    LevelComplete,//关卡完成
    LevelStart,//关卡开始
    LevelReStart,//关卡重新开始
    LevelItemAutoUse,//关卡中道具自动触发
    LevelItemManulUse,//关卡中道具手动使用
    Revive,//复活界面复活
    ReviveBox,//复活界面宝箱掉落
    ReviveGameStart,//关卡开始界面复活
    RewardLogin,//早5晚8领取
    CollectInGame,//主界面货币item获取事件
    AutoRecovery,//体力自动回复
    Shop,//商城购买
    CoinExchange,//货币兑换
    FirstReward,////首次奖励来源统计，需要根据首次成功，首次失败的玩家分别计算， 事件id：first_reward_item 参数1 道具名称 参数2 获取途径
    AppResume,////唤醒来自结算上架广告
    LevelBox,////点击关卡中礼包
    RewardBox,// 点击日常奖励宝箱按钮
    CheckUpdate,// 检测版本更新
}
