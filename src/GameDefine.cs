/*
 * Result codes for checking a pipe-connection puzzle, and the four directions used when checking
 * neighbouring nodes.
 */
using UnityEngine;

public enum ECheckResult
{
    UnKnown,         //   状态未知
    Success,         //   成功
    NoConnectedAll,  //   没有全部连起来
    HasNoColorPipes, // 有的颜色没有全部连上
    ColorError,      // 颜色路径传递不对等
}

public enum EDirection // 检测节点方向
{
    East,
    West,
    South,
    North,
}
