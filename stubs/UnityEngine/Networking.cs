// Stand-in for Unity's engine: UnityWebRequest as a real HTTP GET through HttpClient, which
// follows the standard proxy setting (http_proxy, or HttpClient.DefaultProxy).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UnityWebRequest : IDisposable
    {
        readonly string url;
        readonly Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public UnityWebRequest(string url)
        {
            this.url = url;
        }

        /// <summary>
        /// Null once a success response came, else the failure's message.
        /// </summary>
        public string error { get; private set; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            UnityWebRequestAsyncOperation operation = new UnityWebRequestAsyncOperation();
            Task.Run(async () =>
            {
                try
                {
                    using HttpClient client = new HttpClient();
                    using HttpResponseMessage response = await client.GetAsync(url);
                    foreach (KeyValuePair<string, IEnumerable<string>> header in response.Headers.Concat(response.Content.Headers))
                    {
                        headers[header.Key] = string.Join(", ", header.Value);
                    }
                    error = response.IsSuccessStatusCode ? null : "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
                operation.done = true;
            });
            return operation;
        }

        public string GetResponseHeader(string name)
        {
            return headers.TryGetValue(name, out string value) ? value : null;
        }

        /// <summary>
        /// Nothing native to release here: each request's HttpClient is disposed when it ends.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
