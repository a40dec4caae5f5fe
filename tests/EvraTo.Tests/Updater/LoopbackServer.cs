using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace EvraTo.Tests.Updater
{
    /// <summary>
    /// A one-request-at-a-time HTTP server on 127.0.0.1 that records what it receives and answers with
    /// the status and body the test gives.
    /// </summary>
    internal sealed class LoopbackServer : IDisposable
    {
        /// <summary>
        /// One listener a prefix for the whole run: closing a listener while a late request of an earlier
        /// test's view model connects stops Mono's test process, so each listener stays open and hands its
        /// requests to the prefix's current server (a request with none is dropped, as a closed listener drops it).
        /// </summary>
        private static readonly Dictionary<string, LoopbackServer> Current = new Dictionary<string, LoopbackServer>();
        private readonly string _prefix;
        private readonly string _authorization;
        private Func<RecordedRequest, string> _answer;
        private HttpStatusCode _status;
        private int _remaining;
        private TaskCompletionSource<bool> _served;

        /// <param name="authorization">When given, requests with another Authorization header (a late request of
        /// an earlier test's view model) are dropped without being counted.</param>
        public LoopbackServer(string prefix, string authorization = null)
        {
            _prefix = prefix;
            _authorization = authorization;
            lock (Current)
            {
                if (!Current.ContainsKey(prefix))
                {
                    var listener = new HttpListener();
                    listener.Prefixes.Add(prefix);
                    listener.Start();
                    Task.Run(() => Pump(listener, prefix));
                }

                Current[prefix] = this;
            }
        }

        private readonly List<RecordedRequest> _requests = new List<RecordedRequest>();

        /// <summary>What the server has received so far (a copy: requests keep arriving while a test reads it).</summary>
        public List<RecordedRequest> Requests
        {
            get
            {
                lock (_requests)
                {
                    return new List<RecordedRequest>(_requests);
                }
            }
        }

        /// <summary>
        /// Answers the next <paramref name="count"/> requests with the given status and body.
        /// </summary>
        public Task Serve(int count, HttpStatusCode status, string body)
        {
            return Serve(count, request => body, status);
        }

        /// <summary>
        /// Answers the next <paramref name="count"/> requests with the body <paramref name="answer"/> gives for each.
        /// </summary>
        public Task Serve(int count, Func<RecordedRequest, string> answer, HttpStatusCode status = HttpStatusCode.OK)
        {
            lock (Current)
            {
                _answer = answer;
                _status = status;
                _remaining = count;
                _served = new TaskCompletionSource<bool>();
                return _served.Task;
            }
        }

        public void Dispose()
        {
            lock (Current)
            {
                if (Current.TryGetValue(_prefix, out var current) && current == this)
                {
                    Current[_prefix] = null;
                }
            }
        }

        private static async Task Pump(HttpListener listener, string prefix)
        {
            while (true)
            {
                var context = await listener.GetContextAsync();
                try
                {
                    string requestBody;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    {
                        requestBody = reader.ReadToEnd();
                    }

                    var recorded = new RecordedRequest
                    {
                        Method = context.Request.HttpMethod,
                        PathAndQuery = context.Request.Url.PathAndQuery,
                        Authorization = context.Request.Headers["Authorization"],
                        Body = requestBody
                    };
                    LoopbackServer server;
                    lock (Current)
                    {
                        server = Current[prefix];
                        if (server == null || server._remaining <= 0
                            || (server._authorization != null && server._authorization != recorded.Authorization))
                        {
                            server = null;
                        }
                        else
                        {
                            server._remaining--;
                        }
                    }

                    if (server == null)
                    {
                        context.Response.Abort();
                        continue;
                    }

                    var bytes = Encoding.UTF8.GetBytes(server.Answer(recorded) ?? string.Empty);
                    context.Response.StatusCode = (int)server._status;
                    context.Response.ContentType = "application/json";
                    context.Response.ContentLength64 = bytes.Length;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                    if (server != null && server._remaining == 0)
                    {
                        server._served.TrySetResult(true);
                    }
                }
                catch (Exception)
                {
                    // A client that went away: the next request is served all the same.
                }
            }
        }

        private string Answer(RecordedRequest recorded)
        {
            lock (_requests)
            {
                _requests.Add(recorded);
            }
            return _answer(recorded);
        }

        internal sealed class RecordedRequest
        {
            public string Method { get; set; }
            public string PathAndQuery { get; set; }
            public string Authorization { get; set; }
            public string Body { get; set; }
        }
    }
}
