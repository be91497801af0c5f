// Stand-in for the SDK's ML prediction server: a small HTTP server on 127.0.0.1. POST /ml_features answers
// {"prediction": bool, "prediction_id": int} computed from the request (404 for an unknown model_name);
// POST /ml_revenue answers 200.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace MLServer
{
    public static class Server
    {
        /// <summary>The models this server can predict with.</summary>
        private static readonly string[] Models = { "ad_frequency" };
        private static HttpListener _listener;

        /// <summary>Starts listening on 127.0.0.1:port; later calls do nothing once it listens.</summary>
        public static void Start(int port)
        {
            if (_listener != null) return;
            _listener = new HttpListener();
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            try
            {
                _listener.Start();
            }
            catch (HttpListenerException e)
            {
                Debug.LogWarning($"[MLServer] cannot listen on port {port}: {e.Message}");
                _listener = null;
                return;
            }

            Task.Run(async () =>
            {
                while (true) Answer(await _listener.GetContextAsync());
            });
        }

        private static void Answer(HttpListenerContext context)
        {
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            var status = 404;
            var answer = "{}";
            if (context.Request.HttpMethod == "POST" && context.Request.Url.AbsolutePath == "/ml_revenue") status = 200;
            else if (context.Request.HttpMethod == "POST" && context.Request.Url.AbsolutePath == "/ml_features" &&
                     JObject.Parse(body) is var request && Models.Contains((string)request["model_name"]))
            {
                // The same features always give the same prediction (FNV-1a hash of the features).
                foreach (var key in new[] { "token", "package", "platform" }) request.Remove(key);
                var hash = request.ToString().Aggregate(2166136261u, (h, c) => (h ^ c) * 16777619u);
                status = 200;
                answer = new JObject { ["prediction"] = (hash & 1) == 1, ["prediction_id"] = (int)(hash % 1000) }.ToString();
            }

            var bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
