// Stand-in for the Unity engine: WWW, a real HTTP GET sent only to this machine. UNITY_WWW_ADDRESS
// names the local address (e.g. http://127.0.0.1:8080) that every request goes to, keeping its path
// and query. With no setting there is no network, as on these machines: the request fails at once.
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private volatile bool done;
        private string failure;

        internal bool isDone { get { return done; } }
        public string error { get { return done ? failure : null; } }

        public WWW(string url)
        {
            Uri target = LocalTarget(url);
            if (target == null)
            {
                failure = "Could not resolve host: no network";
                done = true;
                return;
            }
            Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage response = await client.GetAsync(target);
                    if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (Exception e)
                {
                    failure = e.Message;
                }
                done = true;
            });
        }

        /// <summary>The request's path and query on the local address, or null when there is none.</summary>
        private static Uri LocalTarget(string url)
        {
            string address = Environment.GetEnvironmentVariable("UNITY_WWW_ADDRESS");
            if (string.IsNullOrEmpty(address) || !Uri.TryCreate(address, UriKind.Absolute, out Uri local) || !local.IsLoopback)
                return null;
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri original)) return null;
            return new Uri(local, original.PathAndQuery);
        }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
    }
}
