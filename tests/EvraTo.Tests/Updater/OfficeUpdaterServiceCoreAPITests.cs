/*
 * Exercises OfficeUpdaterServiceCoreAPI against a LoopbackServer at the address the client is
 * configured with. The tests check each call's HTTP method, path, query, bearer header and JSON
 * body, and how replies are read. Failures come back as null or false, and the client writes them
 * to a LogMonitoring log. ReadLog opens that log from the Updater Logs folder under the test
 * binaries, by log name plus today's date. The server counts only requests bearing "Bearer
 * token-1", so a late request from another test cannot use up a Serve count.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.OfficeClientUpdater;
using EvraTo.Framework.AppUpdater;
using EvraTo.Framework.AppUpdater.Datasevices.CoreApiServices;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Updater
{
    /// <summary>
    /// The updater's service client against a listener on 127.0.0.1, at the address App.config gives it.
    /// </summary>
    public class OfficeUpdaterServiceCoreAPITests : IDisposable
    {
        private const string Address = "http://127.0.0.1:5391/";
        private readonly LoopbackServer _server = new LoopbackServer(Address, "Bearer token-1");
        /// <summary>
        /// A unique log name per instance keeps each test's log file apart, so ReadLog sees only
        /// this test's entries.
        /// </summary>
        private readonly string _logName = "UpdaterTest" + Guid.NewGuid().ToString("N");
        private readonly LogMonitoring _logger;

        public OfficeUpdaterServiceCoreAPITests()
        {
            // The client sends this as "Bearer token-1", the header the server's filter requires.
            UserDetails._token = new AccessToken { Token = "token-1" };
            _logger = new LogMonitoring(_logName);
        }

        public void Dispose()
        {
            _server.Dispose();
            UserDetails._token = null;
        }

        private string ReadLog()
        {
            var folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Updater Logs");
            // The file name is the log name, then the date as eight digits in yyyyMMdd form, then
            // .txt.
            return File.ReadAllText(Path.Combine(folder, _logName + DateTime.Now.Date.ToString("yyyyMMdd") + ".txt"));
        }

        [Fact]
        public async Task PostsTheRequestAsJsonWithTheTokenAndReadsTheReply()
        {
            var serving = _server.Serve(1, HttpStatusCode.OK,
                "{\"NoOfUpdatesAvailable\":2,\"UpdateDetails\":[{},{}]}");
            var client = new OfficeUpdaterServiceCoreAPI(_logger);

            var result = await client.GetAvailableUpdateDetails(new DownloadRequest { CurrentVersionNumber = "1.2.3", VersionId = "V7" });
            await serving;

            var request = _server.Requests[0];
            Assert.Equal("POST", request.Method);
            Assert.Equal("/api/v1/OfficeUpdaterAPI/GetAvailableUpdateDetails", request.PathAndQuery);
            Assert.Equal("Bearer token-1", request.Authorization);
            // The body is parsed as JSON, so property order and spacing in what the client sends
            // do not matter.
            var sent = JObject.Parse(request.Body);
            Assert.Equal("1.2.3", (string)sent["CurrentVersionNumber"]);
            Assert.Equal("V7", (string)sent["VersionId"]);
            Assert.Equal(2, result.NoOfUpdatesAvailable);
            Assert.Equal(2, result.UpdateDetails.Count);
        }

        [Fact]
        public async Task GetsWithTheValuesInTheQuery()
        {
            // One body answers both calls: "AQI=" is expected to read back as the bytes 1 and 2,
            // and the retry-count call is expected to give 0 from this same body.
            var serving = _server.Serve(2, HttpStatusCode.OK, "{\"IsFileExists\":true,\"FileStream\":\"AQI=\"}");
            var client = new OfficeUpdaterServiceCoreAPI(_logger);

            var fix = await client.CriticalFix("4.5", "fix.zip");
            var retries = await client.GetFileDownloadRetryCount();
            await serving;

            Assert.Equal("GET", _server.Requests[0].Method);
            Assert.Equal("/api/v1/OfficeUpdaterAPI/CriticalFix?version=4.5&FileName=fix.zip", _server.Requests[0].PathAndQuery);
            Assert.True(fix.IsFileExists);
            Assert.Equal(new byte[] { 1, 2 }, fix.FileStream);
            Assert.Equal("/api/v1/OfficeUpdaterAPI/GetFileDownloadRetryCount", _server.Requests[1].PathAndQuery);
            Assert.Equal(0, retries);
        }

        [Fact]
        public async Task AServerErrorGivesNoResultAndIsLogged()
        {
            var serving = _server.Serve(1, HttpStatusCode.InternalServerError, "boom");
            var client = new OfficeUpdaterServiceCoreAPI(_logger);

            var result = await client.GetUpdateFileDetails(new DownloadRequest { FileId = "F1" });
            await serving;

            // A 500 reply yields null rather than an exception.
            Assert.Null(result);
            Assert.Contains("PostAsJSon to api/v1/OfficeUpdaterAPI/GetUpdateFileDetails resulted in error.", ReadLog());
        }

        [Fact]
        public async Task AValidationFailureLogsItsFirstDetailMessage()
        {
            // Both calls get a 412 whose body has a top-level ErrorMessage and a Detail list.
            var serving = _server.Serve(2, HttpStatusCode.PreconditionFailed,
                "{\"ErrorMessage\":\"top\",\"Detail\":[{\"ErrorMessage\":\"Version is required\"}]}");
            var client = new OfficeUpdaterServiceCoreAPI(_logger);

            var created = await client.CreateErrorLog(new ErrorLogDetail { VersionId = "V1", ErrorMessage = "x" });
            var deleted = await client.DeleteErrorLogForUser(new ErrorLogDetail { User = "u" });
            await serving;

            Assert.False(created);
            Assert.False(deleted);
            Assert.Contains("Version is required", ReadLog());
            // Only the first Detail entry's message is logged, not the top-level ErrorMessage.
            Assert.DoesNotContain(" - top", ReadLog());
        }

        [Fact]
        public async Task WithoutATokenNoRequestIsSent()
        {
            UserDetails._token = null;
            var client = new OfficeUpdaterServiceCoreAPI(_logger);

            // With no token the client logs the GET as failed and returns null without contacting
            // the server.
            var result = await client.GetAvailableUpdateFileDetails("V1");

            Assert.Null(result);
            Assert.Empty(_server.Requests);
            Assert.Contains("Get to api/v1/OfficeUpdaterAPI/GetAvailableUpdateFileDetails?versionId=V1 resulted in error.", ReadLog());
        }
    }
}
