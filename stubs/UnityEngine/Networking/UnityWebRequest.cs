// Stand-in for UnityEngine.Networking: UnityWebRequest over HttpClient. SendWebRequest returns an operation a coroutine
// can yield on; it completes when the HTTP call does, with Unity's result and error strings.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine.Networking
{
    public class UploadHandler
    {
        internal byte[] data;
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) => this.data = data;
    }

    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result
        {
            InProgress,
            Success,
            ConnectionError,
            ProtocolError
        }

        private static readonly HttpClient Client = new HttpClient();
        private readonly Dictionary<string, string> _headers = new Dictionary<string, string>();
        private readonly string _url;
        private readonly string _method;
        private AsyncOperation _operation;

        public UnityWebRequest(string url, string method)
        {
            _url = url;
            _method = method;
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };

        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public Result result { get; private set; }
        public string error { get; private set; }
        public bool isDone => _operation != null && _operation.isDone;

        public void SetRequestHeader(string name, string value) => _headers[name] = value;

        public AsyncOperation SendWebRequest()
        {
            _operation = new AsyncOperation();
            var message = new HttpRequestMessage(new HttpMethod(_method), _url);
            if (uploadHandler != null) message.Content = new ByteArrayContent(uploadHandler.data);
            foreach (var header in _headers)
                if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value))
                    message.Content?.Headers.TryAddWithoutValidation(header.Key, header.Value);
            // The continuation runs on a thread-pool thread, so result, error and the operation's
            // completion are set off the main thread, where Unity finishes its requests.
            Client.SendAsync(message).ContinueWith(task =>
            {
                if (task.IsFaulted || task.IsCanceled)
                {
                    result = Result.ConnectionError;
                    error = "Cannot connect to destination host";
                }
                else
                {
                    var response = task.Result;
                    if (downloadHandler != null) downloadHandler.text = response.Content.ReadAsStringAsync().Result;
                    result = response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
                    if (!response.IsSuccessStatusCode) error = $"HTTP/1.1 {(int)response.StatusCode} {response.ReasonPhrase}";
                }

                _operation.Complete();
            });
            return _operation;
        }

        /// <summary>
        /// Empty here; Unity's Dispose releases the request's native resources.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
