// Stand-in for the Unity engine: UnityEngine.Networking.UnityWebRequest (and the older WWW) doing real HTTP through HttpClient.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] m_Data;
        public byte[] data => m_Data;
        public string text => m_Data == null ? "" : System.Text.Encoding.UTF8.GetString(m_Data);
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    public class UploadHandler
    {
        internal byte[] m_Data;
        public byte[] data => m_Data;
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { m_Data = data; }
    }

    // Done when the HTTP request has finished; the coroutine runner polls isDone each frame.
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequest m_Request;
        public UnityWebRequest webRequest => m_Request;
    }

    public class UnityWebRequest : IDisposable
    {
        internal static readonly HttpClient s_Client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
        readonly List<KeyValuePair<string, string>> m_Headers = new List<KeyValuePair<string, string>>();
        volatile bool m_Done;

        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };

        public string url { get; set; }
        public string method { get; set; }
        public int timeout { get; set; }            // seconds; 0 means none
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public void SetRequestHeader(string name, string value) => m_Headers.Add(new KeyValuePair<string, string>(name, value));
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public bool isDone => m_Done;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation { m_Request = this };
            AsyncOperation.Track(op, () => m_Done);
            Task.Run(Run);
            return op;
        }

        async Task Run()
        {
            try
            {
                using var cts = timeout > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeout)) : new CancellationTokenSource();
                using var req = new HttpRequestMessage(new HttpMethod(method), url);
                if (uploadHandler?.data != null) req.Content = new ByteArrayContent(uploadHandler.data);
                foreach (var h in m_Headers)
                    if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
                    { req.Content.Headers.Remove(h.Key); req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value); }
                using var resp = await s_Client.SendAsync(req, cts.Token);
                responseCode = (long)resp.StatusCode;
                var body = await resp.Content.ReadAsByteArrayAsync(cts.Token);
                if (downloadHandler != null) downloadHandler.m_Data = body;
                if (responseCode >= 400) error = $"HTTP/1.1 {responseCode} {resp.ReasonPhrase}";
            }
            catch (OperationCanceledException) { error = "Request timeout"; }
            catch (Exception e) { error = e is HttpRequestException ? "Cannot connect to destination host" : e.Message; }
            m_Done = true;
        }

        /// <summary>
        /// Does nothing, so disposing a request that is still running lets it finish, unlike Unity,
        /// which aborts the request and releases it.
        /// </summary>
        public void Dispose() { }
    }
}

namespace UnityEngine
{
    // Yielded from a coroutine as a nested enumerator that waits until the request has finished.
    public class WWW : IEnumerator, IDisposable
    {
        readonly Networking.UnityWebRequest m_Request;
        public WWW(string url)
        {
            m_Request = Networking.UnityWebRequest.Get(url);
            m_Request.SendWebRequest();
        }
        public bool isDone => m_Request.isDone;
        public string error => isDone ? m_Request.error : null;
        public string text => isDone && m_Request.error == null ? m_Request.downloadHandler.text : "";
        object IEnumerator.Current => null;
        bool IEnumerator.MoveNext() => !isDone;
        void IEnumerator.Reset() { }
        public void Dispose() { }
    }
}
