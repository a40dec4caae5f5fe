/*
 * Tests FileCompressionHelper.Decompress on real zip files built in a per-instance temp folder,
 * which Dispose deletes. Decompress is expected to return null on success and an error message,
 * not an exception, for a missing or unreadable archive. Unpacking must create a destination that
 * does not yet exist and overwrite files already there.
 */
using System;
using System.IO;
using System.IO.Compression;
using EvraTo.Framework.AppUpdater.Helpers;
using Xunit;

namespace EvraTo.Tests.Updater
{
    public class FileCompressionHelperTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "EvraToZipTest" + Guid.NewGuid().ToString("N"));

        public FileCompressionHelperTests()
        {
            Directory.CreateDirectory(_root);
        }

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        [Fact]
        public void UnpacksAPackedFolderIntoANewDestination()
        {
            var source = Path.Combine(_root, "source");
            Directory.CreateDirectory(Path.Combine(source, "bin"));
            File.WriteAllText(Path.Combine(source, "app.config"), "<configuration />");
            File.WriteAllBytes(Path.Combine(source, "bin", "module.dll"), new byte[] { 1, 2, 3, 4 });
            var zip = Path.Combine(_root, "update.zip");
            ZipFile.CreateFromDirectory(source, zip);
            // Two levels deep and absent beforehand, so Decompress has to create both the out and
            // new folders.
            var destination = Path.Combine(_root, "out", "new");
            File.WriteAllText(Path.Combine(_root, "stale.txt"), "old");

            var error = new FileCompressionHelper().Decompress(zip, destination);

            Assert.Null(error);
            Assert.Equal("<configuration />", File.ReadAllText(Path.Combine(destination, "app.config")));
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, File.ReadAllBytes(Path.Combine(destination, "bin", "module.dll")));

            // A second update over the same folder overwrites what is there.
            File.WriteAllText(Path.Combine(destination, "app.config"), "changed");
            // Null again shows that an existing file is overwritten rather than reported as a
            // clash.
            Assert.Null(new FileCompressionHelper().Decompress(zip, destination));
            Assert.Equal("<configuration />", File.ReadAllText(Path.Combine(destination, "app.config")));
        }

        [Fact]
        public void AMissingOrBrokenFileIsReportedNotThrown()
        {
            var missing = Path.Combine(_root, "missing.zip");
            // The missing-file message is the archive path followed by " not found".
            Assert.Equal(missing + " not found", new FileCompressionHelper().Decompress(missing, Path.Combine(_root, "a")));

            var broken = Path.Combine(_root, "broken.zip");
            File.WriteAllText(broken, "not a zip");
            var error = new FileCompressionHelper().Decompress(broken, Path.Combine(_root, "b"));
            // Only the message prefix is fixed; the rest may vary with the failure.
            Assert.StartsWith("An error occurred reading update", error);
        }
    }
}
