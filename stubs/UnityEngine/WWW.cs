// Stand-in for Unity's WWW and WWWForm: real HTTP through HttpClient (a form makes a POST); the
// standard http_proxy setting routes the game's fixed hosts to this machine.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    public class WWW : YieldInstruction, IDisposable
    {
        static readonly HttpClient client = CreateClient();
        readonly Task task;

        static HttpClient CreateClient()
        {
            string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
            var handler = new HttpClientHandler();
            if (!string.IsNullOrEmpty(proxy)) { handler.Proxy = new WebProxy(proxy); handler.UseProxy = true; }
            return new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(15) };
        }

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            task = Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage res = form == null ? await client.GetAsync(url)
                        : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                    text = await res.Content.ReadAsStringAsync();
                    if (!res.IsSuccessStatusCode) error = (int)res.StatusCode + " " + res.ReasonPhrase;
                }
                catch (Exception e) { error = e.GetBaseException().Message; text = string.Empty; }
            });
        }

        public string url { get; private set; }
        public bool isDone { get { return task.IsCompleted; } }
        public string text { get; private set; }
        public string error { get; private set; }
        /// <summary>
        /// Dispose does nothing in this stub, unlike Unity, where it aborts a request still running
        /// and frees its resources.
        /// </summary>
        public void Dispose() { }
    }
}
