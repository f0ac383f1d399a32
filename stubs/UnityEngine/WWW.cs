// Engine stand-in: a web request made in the background over real HTTP (or read from a file://
// URL); a coroutine that yields it resumes once it is done.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : YieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient();

        readonly string requestUrl;
        volatile bool finished;
        byte[] responseBytes = new byte[0];
        string errorText;

        public WWW(string url) : this(url, null, null)
        {
        }

        public WWW(string url, WWWForm form) : this(url, form.data, form.headers)
        {
        }

        public WWW(string url, byte[] postData) : this(url, postData, null)
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            requestUrl = url;
            Interlocked.Increment(ref EngineHost.requestsInFlight);
            Task.Run(() => Fetch(url, postData, headers));
        }

        async Task Fetch(string url, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                if (url.StartsWith("file://"))
                {
                    responseBytes = File.ReadAllBytes(new Uri(url).LocalPath);
                    return;
                }
                HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (postData != null)
                {
                    request.Content = new ByteArrayContent(postData);
                    request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                }
                if (headers != null)
                {
                    foreach (KeyValuePair<string, string> h in headers)
                    {
                        if (h.Key == "Content-Type") continue;
                        request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                }
                HttpResponseMessage response = await client.SendAsync(request);
                responseBytes = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode) errorText = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                errorText = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            finally
            {
                finished = true;
                Interlocked.Decrement(ref EngineHost.requestsInFlight);
            }
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            // Ignores version and keeps no cache, so every call downloads again, where Unity
            // reuses a cached copy of the same version.
            return new WWW(url);
        }

        public static string EscapeURL(string s)
        {
            return Uri.EscapeDataString(s);
        }

        public string url
        {
            get { return requestUrl; }
        }

        public bool isDone
        {
            get { return finished; }
        }

        public float progress
        {
            // Only 0 or 1; Unity reports partial progress while downloading.
            get { return finished ? 1f : 0f; }
        }

        public string error
        {
            get { return finished ? errorText : null; }
        }

        public string text
        {
            get { return finished ? Encoding.UTF8.GetString(responseBytes) : string.Empty; }
        }

        public byte[] bytes
        {
            get { return finished ? responseBytes : new byte[0]; }
        }

        public Texture2D texture
        {
            // Always a new blank 2 by 2 texture, since the downloaded bytes are not decoded,
            // unlike Unity.
            get { return new Texture2D(2, 2); }
        }

        public AssetBundle assetBundle
        {
            get { return finished && errorText == null ? new AssetBundle() : null; }
        }

        public void Dispose()
        {
        }

        internal override bool keepWaiting
        {
            get { return !finished; }
        }
    }
}
