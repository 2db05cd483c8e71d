/*
 * Reports start-up attribution only for builds whose application identifier ends in ".cn". Init
 * sets that flag and sends START_APP. SendAnalyticsEvent drops every event until Init has set the
 * flag, and after that it forwards only "Level_Finish" to ReportFinish.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GDTActionSDK
{
    private static readonly GDTActionSDK _inst = new GDTActionSDK();
    private bool isCn;
    private const string GDTSDKActionNameStartApp = "START_APP";
    private const string actionSetId = "YOUR_ACTION_SET_ID";
    private const string secretKey = "YOUR_SECRET_KEY";

    public static GDTActionSDK inst
    {
        get { return _inst; }
    }

    public void Init()
    {
        isCn = Application.identifier.EndsWith(".cn");
        if (!isCn)
        {
            return;
        }

        SendAnalyticsEvent(GDTSDKActionNameStartApp, new Dictionary<string, object>());
    }

    public void SendAnalyticsEvent(string actionName, IDictionary<string, object> actionParam)
    {
        if (!isCn)
        {
            return;
        }

        if (actionName == AnalyticsDefine.LEVEL_FINISH)
            ReportFinish(actionParam);
    }

    private void ReportFinish(IDictionary<string, object> actionParam)
    {
    }
}
