// Stand-in for Unity (UnityEngine.Networking): UnityWebRequest.Get reads file:// and http(s):// URLs
// for real on a worker thread. A request is done from the frame after it was sent: asking then waits
// for the answer, so the time a download takes does not depend on how fast frames run.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly string url;
        Task<(byte[] data, string httpError, string networkError)> task;
        int sentFrame;

        UnityWebRequest(string url) { this.url = url; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public string error { get; private set; }
        public bool isHttpError { get; private set; }
        public bool isNetworkError { get; private set; }

        public bool isDone
        {
            get
            {
                if (task == null || Engine.frame <= sentFrame) return false;
                var (data, httpError, networkError) = task.Result;
                downloadHandler.data = data;
                isHttpError = httpError != null;
                isNetworkError = networkError != null;
                error = httpError ?? networkError;
                return true;
            }
        }

        /// <summary>Lets go of the request and its downloaded bytes.</summary>
        public void Dispose()
        {
            task = null;
            downloadHandler.data = null;
        }

        public float downloadProgress => isDone ? 1 : 0;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            sentFrame = Engine.frame;
            task = Task.Run(Fetch);
            return new UnityWebRequestAsyncOperation();
        }

        async Task<(byte[], string, string)> Fetch()
        {
            try
            {
                var uri = new Uri(url);
                if (uri.IsFile)
                    return File.Exists(uri.LocalPath) ? (File.ReadAllBytes(uri.LocalPath), null, null) : (null, null, "Cannot connect to destination host");
                using (HttpResponseMessage response = await client.GetAsync(uri))
                {
                    byte[] body = await response.Content.ReadAsByteArrayAsync();
                    return response.IsSuccessStatusCode ? (body, null, null) : (body, "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase, null);
                }
            }
            catch (Exception e)
            {
                return (null, null, e.Message);
            }
        }
    }
}
