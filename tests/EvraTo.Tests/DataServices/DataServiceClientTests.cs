/*
 * Runs the data-service clients against a LoopbackServer listening on a fixed local port, with a
 * LogMonitoring logger that writes to its own file for each test instance. A typical test queues
 * one reply with Serve, makes a single client call, and awaits the serving task before reading the
 * recorded request. It then checks the request's method, path, Authorization header and body, and
 * the value the client returned. Failure tests read the day's log file back to find the logged
 * message. The cancellation test queues no reply at all, and the last test checks
 * QueryString.Value without any client.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Tests.Updater;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.DataServices
{
    /// <summary>
    /// Data-service clients against a listener on 127.0.0.1, at the addresses App.config gives them.
    /// </summary>
    public class DataServiceClientTests : IDisposable
    {
        /// <summary>
        /// Base address the listener binds; the request paths asserted below are relative to it.
        /// </summary>
        private const string Address = "http://127.0.0.1:5392/";
        /// <summary>
        /// The server is built with the header value that pairs with _token: "Bearer " followed by
        /// the token text.
        /// </summary>
        private readonly LoopbackServer _server = new LoopbackServer(Address, "Bearer token-2");
        /// <summary>
        /// A GUID in "N" format (32 hex digits, no dashes) gives each test instance its own log
        /// file, so ReadLog never picks up another test's entries.
        /// </summary>
        private readonly string _logName = "ClientTest" + Guid.NewGuid().ToString("N");
        private readonly LogMonitoring _logger;
        /// <summary>
        /// Handed to every client; its Token is the text the Authorization assertion expects after
        /// "Bearer ".
        /// </summary>
        private readonly AccessToken _token = new AccessToken { Token = "token-2" };

        public DataServiceClientTests()
        {
            _logger = new LogMonitoring(_logName);
        }

        public void Dispose()
        {
            _server.Dispose();
        }

        private string ReadLog()
        {
            var folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Updater Logs");
            // Rebuilds the log path as the "Updater Logs" folder under the base directory, then
            // the log name, then today's date as yyyyMMdd, then ".txt", for example
            // ClientTest<guid>20240301.txt.
            return File.ReadAllText(Path.Combine(folder, _logName + DateTime.Now.Date.ToString("yyyyMMdd") + ".txt"));
        }

        [Fact]
        public async Task PostsTheRequestAsJsonToTheMethodsRouteAndReadsTheReply()
        {
            // The reply is queued for one request; the task is awaited after the call so that
            // Requests[0] is complete when it is read.
            var serving = _server.Serve(1, HttpStatusCode.OK, "[{\"AttributeName\":\"A1\",\"AttributeDescription\":\"Alpha\"}]");
            var client = new SSSharedAPI(_logger, _token);

            var result = await client.GetTableAttributesForTableList(new List<string> { "Ports", "Flags" }, CancellationToken.None);
            await serving;

            var request = _server.Requests[0];
            Assert.Equal("POST", request.Method);
            Assert.Equal("/api/v1/SSSharedAPI/GetTableAttributesForTableList", request.PathAndQuery);
            Assert.Equal("Bearer token-2", request.Authorization);
            // The body is parsed back into an array, so order and content are compared without
            // depending on whitespace.
            Assert.Equal(new[] { "Ports", "Flags" }, JArray.Parse(request.Body).ToObject<string[]>());
            Assert.Single(result);
            Assert.Equal("A1", result[0].AttributeName);
            Assert.Equal("Alpha", result[0].AttributeDescription);
        }

        [Fact]
        public async Task GetsWithThePlainValuesEscapedInTheQuery()
        {
            // A bare JSON number, which the client has to turn into an int.
            var serving = _server.Serve(1, HttpStatusCode.OK, "7");
            var client = new VesselServiceCoreAPI(_logger, _token);

            // The space and the ampersand test escaping: the space becomes %20 and "&" becomes
            // %26, giving vesselId=GL%207%268.
            var count = await client.GetAwaitingRequestCount("GL 7&8", CancellationToken.None);
            await serving;

            Assert.Equal("GET", _server.Requests[0].Method);
            Assert.Equal("/api/v1/VesselAPI/GetAwaitingRequestCount?vesselId=GL%207%268", _server.Requests[0].PathAndQuery);
            Assert.Equal(7, count);
        }

        [Fact]
        public async Task AValidationFailureIsLoggedAndGivesTheDefault()
        {
            // A 412 reply whose Detail list holds the message the assert later looks for in the
            // log.
            var serving = _server.Serve(1, HttpStatusCode.PreconditionFailed,
                "{\"ErrorMessage\":\"top\",\"Detail\":[{\"ErrorMessage\":\"The list is empty.\"}]}");
            var client = new SSSharedAPI(_logger, _token);

            var result = await client.GetTableAttributesForTableList(new List<string>(), CancellationToken.None);
            await serving;

            // The failure is not thrown; the caller gets the default value, which is null for the
            // list.
            Assert.Null(result);
            Assert.Contains("The list is empty.", ReadLog());
        }

        [Fact]
        public async Task AServerErrorIsLoggedAndGivesTheDefault()
        {
            // A 500 reply whose body is not JSON.
            var serving = _server.Serve(1, HttpStatusCode.InternalServerError, "boom");
            var client = new VesselServiceCoreAPI(_logger, _token);

            var count = await client.GetAwaitingRequestCount("V1", CancellationToken.None);
            await serving;

            // The default for an int is 0, so from the result alone a failed call looks the same
            // as a zero count.
            Assert.Equal(0, count);
            Assert.Contains("Get to api/v1/VesselAPI/GetAwaitingRequestCount?vesselId=V1 resulted in error.", ReadLog());
        }

        [Fact]
        public async Task ACancelledCallThrowsToTheCaller()
        {
            var client = new VesselServiceCoreAPI(_logger, _token);
            using (var source = new CancellationTokenSource())
            {
                // The token is cancelled before the call and no reply is queued.
                source.Cancel();

                // ThrowsAnyAsync also accepts derived types such as TaskCanceledException.
                await Assert.ThrowsAnyAsync<OperationCanceledException>(() => client.GetAwaitingRequestCount("V1", source.Token));
            }
        }

        [Fact]
        public void QueryValuesUseTheInvariantCultureAndRoundTripDates()
        {
            Assert.Equal("1.5", QueryString.Value(1.5m));
            // The expected text is lowercase "true", unlike bool.ToString(), which gives "True".
            Assert.Equal("true", QueryString.Value(true));
            Assert.Equal(string.Empty, QueryString.Value(null));
            // A round-trip format with seven fractional digits and no offset, because the
            // DateTime's Kind is Unspecified; the colons are escaped as %3A.
            Assert.Equal("2024-03-01T10%3A20%3A30.0000000", QueryString.Value(new DateTime(2024, 3, 1, 10, 20, 30)));
        }
    }
}
