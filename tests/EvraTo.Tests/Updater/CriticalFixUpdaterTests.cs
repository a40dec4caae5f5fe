using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;
using Newtonsoft.Json;
using Xunit;

namespace EvraTo.Tests.Updater
{
    /// <summary>
    /// The critical fix: metadata and fix archives fetched from the update service on 127.0.0.1 and unpacked into the
    /// application folder (two levels above the test binaries).
    /// </summary>
    public class CriticalFixUpdaterTests : IDisposable
    {
        /// <summary>
        /// Same prefix as the service-client tests, so both classes share one listener; no
        /// authorization filter is given, so every request is counted.
        /// </summary>
        private readonly LoopbackServer _server = new LoopbackServer("http://127.0.0.1:5391/");
        /// <summary>
        /// Fixes are unpacked here rather than into _work, which is why Cleanup has to remove them.
        /// </summary>
        private readonly string _applicationPath = Constants.ParentApplicationPath;
        /// <summary>
        /// A unique temp folder per test instance holds the source tree and the zip built by
        /// FixArchive.
        /// </summary>
        private readonly string _work = Path.Combine(Path.GetTempPath(), "EvraToFixTest" + Guid.NewGuid().ToString("N"));

        public CriticalFixUpdaterTests()
        {
            // Only the token value matters here; without a token the updater sends nothing, as
            // WithoutATokenNothingIsFetched shows.
            UserDetails._token = new AccessToken { Token = "token-3" };
            Directory.CreateDirectory(_work);
            // Removes leftovers of an aborted run, so a stale metadata file with the same key
            // cannot make the updater skip the fix.
            Cleanup();
        }

        public void Dispose()
        {
            _server.Dispose();
            UserDetails._token = null;
            Cleanup();
            Directory.Delete(_work, true);
        }

        private void Cleanup()
        {
            File.Delete(Path.Combine(_applicationPath, "CriticalFixMetaData.xml"));
            if (Directory.Exists(Path.Combine(_applicationPath, "FixedModules")))
            {
                Directory.Delete(Path.Combine(_applicationPath, "FixedModules"), true);
            }
        }

        /// <summary>
        /// The JSON shape the client reads for a file; Newtonsoft writes the byte array into
        /// FileStream as a base64 string.
        /// </summary>
        private static string FileReply(byte[] content)
        {
            return JsonConvert.SerializeObject(new { IsFileExists = true, FileStream = content });
        }

        private byte[] FixArchive()
        {
            // The archive root holds a FixedModules folder, so unpacking into the application
            // folder yields FixedModules/Fixed.dll there.
            var source = Path.Combine(_work, "fix");
            Directory.CreateDirectory(Path.Combine(source, "FixedModules"));
            File.WriteAllBytes(Path.Combine(source, "FixedModules", "Fixed.dll"), new byte[] { 9, 8, 7 });
            var zip = Path.Combine(_work, "fix1.zip");
            ZipFile.CreateFromDirectory(source, zip);
            return File.ReadAllBytes(zip);
        }

        /// <summary>Runs the fix as the updater window's background worker does, off the UI thread.</summary>
        private static bool ApplyInTheBackground()
        {
            // Task.Run puts the call on a thread-pool thread with no synchronization context, and
            // .Result blocks until StartCriticalFix returns.
            return Task.Run(() => new CriticalFixUpdater("9.9").StartCriticalFix()).Result;
        }

        [Fact]
        public void ANewFixIsAppliedOnceAndTheSameKeyIsNotAppliedAgain()
        {
            var metadata = Encoding.UTF8.GetBytes(
                "<CriticalFix><SecretKey>key-2</SecretKey><ShipsureUpdateFile>fix1.zip</ShipsureUpdateFile></CriticalFix>");
            var archive = FixArchive();
            // Two replies: a request whose query names fix1.zip gets the archive, and the other
            // one, the metadata request, gets the metadata bytes.
            var serving = _server.Serve(2, request => FileReply(request.PathAndQuery.Contains("fix1.zip") ? archive : metadata));

            Assert.True(ApplyInTheBackground());
            // Waits until both replies are written, so Requests holds both entries before they are
            // read.
            serving.Wait();

            Assert.Equal("/api/v1/OfficeUpdaterAPI/CriticalFix?version=9.9&FileName=CriticalFixMetaData.xml", _server.Requests[0].PathAndQuery);
            Assert.Equal("/api/v1/OfficeUpdaterAPI/CriticalFix?version=9.9&FileName=fix1.zip", _server.Requests[1].PathAndQuery);
            Assert.Equal(new byte[] { 9, 8, 7 }, File.ReadAllBytes(Path.Combine(_applicationPath, "FixedModules", "Fixed.dll")));
            Assert.Equal(metadata, File.ReadAllBytes(Path.Combine(_applicationPath, "CriticalFixMetaData.xml")));

            // The installed metadata now carries the same key, so only the metadata is fetched again.
            serving = _server.Serve(1, request => FileReply(metadata));
            Assert.True(ApplyInTheBackground());
            serving.Wait();
            // Two requests from the first run plus one metadata request now; the archive is not
            // asked for again.
            Assert.Equal(3, _server.Requests.Count);
        }

        [Fact]
        public void WithoutATokenNothingIsFetched()
        {
            UserDetails._token = null;

            Assert.False(new CriticalFixUpdater("9.9").StartCriticalFix());
            Assert.Empty(_server.Requests);
        }

        [Fact]
        public void AFixWhoseLaterFileIsMissingIsNotMarkedAppliedAndIsFetchedAgainOnTheNextRun()
        {
            var metadata = Encoding.UTF8.GetBytes(
                "<CriticalFix><SecretKey>key-2</SecretKey><ShipsureUpdateFile>fix1.zip</ShipsureUpdateFile><ShipsureUpdateFile>fix2.zip</ShipsureUpdateFile></CriticalFix>");
            var archive = FixArchive();
            // Three replies: the metadata, the fix1.zip archive, and for fix2.zip a reply saying
            // the file does not exist.
            var serving = _server.Serve(3, request => request.PathAndQuery.Contains("fix2.zip")
                ? JsonConvert.SerializeObject(new { IsFileExists = false })
                : FileReply(request.PathAndQuery.Contains("fix1.zip") ? archive : metadata));

            // The run reports failure even though fix1.zip was delivered.
            Assert.False(ApplyInTheBackground());
            serving.Wait();
            // Without saved metadata the key is not recorded, so the next run treats the fix as
            // new.
            Assert.False(File.Exists(Path.Combine(_applicationPath, "CriticalFixMetaData.xml")));

            serving = _server.Serve(3, request => FileReply(request.PathAndQuery.Contains(".zip") ? archive : metadata));
            Assert.True(ApplyInTheBackground());
            serving.Wait();
            // Requests 0 to 2 belong to the failed run and 3 to 5 to this one (metadata, fix1.zip,
            // fix2.zip), so index 5 is fix2.zip.
            Assert.Equal("/api/v1/OfficeUpdaterAPI/CriticalFix?version=9.9&FileName=fix2.zip", _server.Requests[5].PathAndQuery);
            Assert.Equal(metadata, File.ReadAllBytes(Path.Combine(_applicationPath, "CriticalFixMetaData.xml")));
        }
    }
}
