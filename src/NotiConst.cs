/*
 * Defines message names for framework notifications; StartUpCommand registers SocketCommand under
 * DISPATCH_MESSAGE.
 */
using UnityEngine;
using LuaFramework;

/// <summary>
/// 自定义 消息集合
/// </summary>
public class NotiConst 
{
    public const string START_UP="StartUp";
    public const string DISPATCH_MESSAGE="DispatchMessage";
    public const string UPDATE_MESSAGE = "UpdateMessage";

    /// <summary>
    /// 解压缩
    /// </summary>
    public const string UPDATE_EXTRACT = "UpdateExtract";
    public const string UPDATE_DOWNLOAD = "UpdateDownload";
    public const string UPDATE_PROGRESS = "UpdateProgress";
}
