/// <summary>
/// 命名规则： [REMOTE_CFG_KEY_开关名]
/// </summary>
public static class RemoteDefine
{
    /// <summary>
    /// Only the constant's name follows the REMOTE_CFG_KEY_ prefix rule. The key string it holds
    /// does not carry that prefix.
    /// </summary>
    public const string REMOTE_CFG_KEY_CONFIG = "SYTATIA_GP_CONFIG";//json配置
}
