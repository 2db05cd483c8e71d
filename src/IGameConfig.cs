/*
 * Exposes the config's worlds and levels as List objects, which any caller holding the interface
 * can change in place.
 */
using System.Collections.Generic;

public interface IGameConfig
{
    /// <summary>
    /// 缓存所有场景列表
    /// </summary>
    List<IConfigWorld> Worlds { get; }

    List<IConfigLevel> Levels { get; }

}
