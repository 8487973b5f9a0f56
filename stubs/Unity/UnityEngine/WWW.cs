// Stand-in for UnityEngine.WWW: really fetches http:// and file:// addresses. A coroutine that
// yields it resumes once the fetch has ended (the stand-in waits for it, so runs are repeatable).
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task task;

        /// <summary>
        /// Only a URL constructor exists, so each request is a GET or a file read. Unity's WWW also
        /// takes a WWWForm, or post bytes with headers.
        /// </summary>
        public WWW(string url)
        {
            this.url = url;
            task = Task.Run(async () =>
            {
                try
                {
                    if (url.StartsWith("file://"))
                        bytes = File.ReadAllBytes(new Uri(url).LocalPath);
                    else
                    {
                        using (HttpResponseMessage r = await client.GetAsync(url))
                        {
                            if (!r.IsSuccessStatusCode)
                                error = (int)r.StatusCode + " " + r.ReasonPhrase;
                            else
                                bytes = await r.Content.ReadAsByteArrayAsync();
                        }
                    }
                }
                catch (Exception e)
                {
                    error = e.GetBaseException().Message;
                }
            });
        }

        public string url { get; }
        public bool isDone { get { return task.IsCompleted; } }
        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        public string text { get { return bytes == null ? string.Empty : System.Text.Encoding.UTF8.GetString(bytes); } }
        public override bool keepWaiting { get { return !isDone; } }

        internal void Wait() { task.Wait(TimeSpan.FromSeconds(15)); }
    }
}
