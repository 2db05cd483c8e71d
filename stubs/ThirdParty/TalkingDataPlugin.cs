// Stand-in for the TalkingData analytics SDK's TalkingDataPlugin: sessions and events are written to the log.
using System;
using System.Collections.Generic;
using System.Linq;

public static class TalkingDataPlugin
{
    public static void SessionStarted(string appId, string channelId)
        => Console.WriteLine("TalkingData session started app=" + appId + " channel=" + channelId);

    public static void SessionStoped() => Console.WriteLine("TalkingData session stopped");

    /// <summary>Logs "TalkingData event NAME {k=v, ...}" (the label too when it differs from the name).</summary>
    public static void TrackEventWithParameters(string actionId, string actionLabel, Dictionary<string, object> parameters)
    {
        string label = actionLabel == actionId || string.IsNullOrEmpty(actionLabel) ? "" : " (" + actionLabel + ")";
        string args = parameters == null ? "" : string.Join(", ", parameters.Select(kv => kv.Key + "=" + kv.Value));
        Console.WriteLine("TalkingData event " + actionId + label + " {" + args + "}");
    }
}
