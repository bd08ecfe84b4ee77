// Stands in for Unity's WWW and WWWForm: real HTTP through HttpClient (GET, and POST of the form),
// started at construction. Every http/https URL goes to the game-server stand-in named by the
// environment variable GTB_SERVER_URL (host dropped, path and query kept); without it the request fails.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }
    }

    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        /// <summary>Requests not answered yet.</summary>
        internal static int Pending;

        volatile bool done;
        string _text = "";
        string _error;
        Texture2D _texture;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            Interlocked.Increment(ref Pending);
            Task.Run(() => Fetch(url, form));
        }

        async Task Fetch(string url, WWWForm form)
        {
            try
            {
                string target = Redirect(url);
                using (HttpResponseMessage response = form == null
                    ? await client.GetAsync(target)
                    : await client.PostAsync(target, new FormUrlEncodedContent(form.fields)))
                {
                    if (response.IsSuccessStatusCode)
                        _text = await response.Content.ReadAsStringAsync();
                    else
                        _error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                _text = "";
                _error = e.Message;
            }
            done = true;
            Interlocked.Decrement(ref Pending);
        }

        /// <summary>The host waits for the answers at the start of each frame, so a run does not hang on how fast the machine is.</summary>
        internal static void WaitPending() => SpinWait.SpinUntil(() => Pending == 0, 30000);

        static string Redirect(string url)
        {
            int s = url == null ? -1 : url.IndexOf("://", StringComparison.Ordinal);
            string scheme = s < 0 ? "" : url.Substring(0, s).ToLowerInvariant();
            if (scheme != "http" && scheme != "https")
                throw new Exception("Cannot resolve destination host: " + url);
            string server = Environment.GetEnvironmentVariable("GTB_SERVER_URL");
            if (string.IsNullOrEmpty(server))
                throw new Exception("Cannot connect to destination host");
            string rest = url.Substring(s + 3);
            int p = rest.IndexOfAny(new[] { '/', '?' });
            string pathAndQuery = p < 0 ? "/" : rest.Substring(p);
            if (pathAndQuery[0] == '?') pathAndQuery = "/" + pathAndQuery;
            return server.TrimEnd('/') + pathAndQuery;
        }

        public bool isDone => done;

        public override bool keepWaiting => !done;

        public string text => done ? _text : "";

        public string error => done ? _error : null;

        public Texture2D texture => _texture ?? (_texture = new Texture2D(8, 8));

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }
    }
}
