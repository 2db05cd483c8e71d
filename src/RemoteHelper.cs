/*
 * Fetches the remote configuration with a GET request and a 10-second timeout. On success it
 * parses the text into RemoteConfig, initialises MonkeySDK with isEnableRP, sends
 * REMOTE_CONFIG_REFRESH and initialises red packets. On failure it only logs the error. In both
 * cases the request is disposed and then the callback runs.
 */
using System.Collections;
using System.Collections.Generic;
 using ThirdInnerSdk;
 using UnityEngine;
 using UnityEngine.Networking;

/// <summary>
/// 远程配置
/// </summary>
public class RemoteHelper : SimpleSingleton<RemoteHelper>
{
    // The setting GAME_SERVER (a base URL), when set, replaces the code's own host.
    private static string RemoteConfigUrl => (System.Environment.GetEnvironmentVariable("GAME_SERVER") ?? "https://api.config-host.example") + "/admin/main/ss/android/android_config.json";

    public IEnumerator RequestRemoteConfig(System.Action callback)
    {
        Debug.Log("RequestRemoteConfig() called. RemoteConfigUrl=" + RemoteConfigUrl);
        string url = RemoteConfigUrl;
        // The current UTC time in milliseconds is appended as the query string, so each request
        // uses a different URL.
        url = url + "?" + GameUtil.Time.GetMillisecondsByUtcNow();
        UnityWebRequest remoteConfigRequest = UnityWebRequest.Get(url);
        //设置请求超时时间，默认的10秒无响应算作超时
        remoteConfigRequest.timeout = 10;

        var async = remoteConfigRequest.SendWebRequest();
        yield return async;
        // An empty error string counts as success. Only then is the response text passed on.
        if (string.IsNullOrEmpty(remoteConfigRequest.error))//请求成功
        {
            RemoteConfig.Init(remoteConfigRequest.downloadHandler.text);
            ThirdInnerSdk.MonkeySDK.inst.Init(RemoteConfig.Instance.isEnableRP);
            Message.Send(OPERATION.REMOTE_CONFIG_REFRESH, null);
            RedPacketManager.Instance.Init();
        }
        else
        {
            Debug.Log("RequestRemoteConfig() return error = " + remoteConfigRequest.error);
        }
        remoteConfigRequest.Dispose();
        // The callback may be null.
        if(callback!=null)
        {
            callback();
        }
    }
 }
