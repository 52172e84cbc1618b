// Plain stand-in for the Unity engine API that the game's scripts call; not the engine.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string name, string value) => fields.Add(new KeyValuePair<string, string>(name, value));
        public void AddField(string name, int value) => AddField(name, value.ToString());
    }

    public class WWW
    {
        static readonly HttpClient http = new HttpClient(new HttpClientHandler { UseProxy = false });
        static int busy;
        readonly Task task;
        public string url { get; }
        public string error { get; private set; }
        public byte[] bytes { get; private set; }

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            // Only loopback URLs are fetched in this stub; others fail at once, unlike Unity,
            // which sends the request.
            if (!Uri.TryCreate(url, UriKind.Absolute, out var u) || !u.IsLoopback)
            {
                error = "Could not resolve host: " + (u?.Host ?? url);
                task = Task.CompletedTask;
                return;
            }
            Interlocked.Increment(ref busy);
            task = Task.Run(async () =>
            {
                try
                {
                    var r = form == null ? await http.GetAsync(u) : await http.PostAsync(u, new FormUrlEncodedContent(form.fields));
                    bytes = await r.Content.ReadAsByteArrayAsync();
                    if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
                catch (Exception e) { error = e.Message; }
            });
            task.ContinueWith(_ => Interlocked.Decrement(ref busy), TaskContinuationOptions.ExecuteSynchronously);
        }

        public bool isDone => task.IsCompleted;
        public string text => bytes == null ? "" : Encoding.UTF8.GetString(bytes);
        /// <summary>
        /// Gives an empty texture here, ignoring bytes, unlike Unity, which decodes the downloaded
        /// image.
        /// </summary>
        public Texture2D texture => new Texture2D(0, 0);
        public static string UnEscapeURL(string s) => WebUtility.UrlDecode(s);
        internal static bool WaitAll(int milliseconds = 10000) => SpinWait.SpinUntil(() => busy == 0, milliseconds);
    }
}
