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
        private readonly HttpListener _listener = new HttpListener();

        public LoopbackServer(string prefix)
        {
            _listener.Prefixes.Add(prefix);
            _listener.Start();
        }

        public List<RecordedRequest> Requests { get; } = new List<RecordedRequest>();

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
            return Task.Run(async () =>
            {
                for (var i = 0; i < count; i++)
                {
                    var context = await _listener.GetContextAsync();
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
                    Requests.Add(recorded);

                    var bytes = Encoding.UTF8.GetBytes(answer(recorded) ?? string.Empty);
                    context.Response.StatusCode = (int)status;
                    context.Response.ContentType = "application/json";
                    context.Response.ContentLength64 = bytes.Length;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            });
        }

        public void Dispose()
        {
            _listener.Close();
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
