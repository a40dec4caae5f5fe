/*
 * Tests a side filter's text search and the file limits of the document-adding base view model,
 * through small test subclasses. The Filter subclass exposes the protected search and clear
 * commands and counts every RaiseFilterChange call, so a test can see how many filter changes each
 * action raised. The Attachments subclass hands the base constructor a file list with either a
 * type filter or a count limit, and turns each accepted path into a Document that carries only its
 * file name. The attachment test writes real files to a fresh temporary folder and deletes that
 * folder whatever the outcome.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using Xunit;

namespace EvraTo.Tests.Core
{
    /// <summary>
    /// The search of the side filters and the file limits of the document-adding dialogs.
    /// </summary>
    public class FilterAndAttachmentTests
    {
        private sealed class Filter : BaseFilterViewModel
        {
            /// <summary>
            /// Counts filter changes. It rises only through the override below, so the asserts show
            /// how many changes search and clear raised.
            /// </summary>
            public int Applied { get; private set; }

            public void Search()
            {
                SearchCommand.Execute(null);
            }

            public void ClearSearch()
            {
                ClearSearchCommand.Execute(null);
            }

            /// <summary>
            /// The count is taken before calling the base, so the base's own change handling still
            /// runs after it.
            /// </summary>
            protected override void RaiseFilterChange()
            {
                Applied++;
                base.RaiseFilterChange();
            }
        }

        /// <summary>
        /// Minimal upload item: only the file name is set, the upload state and thumbnail keep
        /// their defaults, and Save completes at once without writing anything.
        /// </summary>
        private sealed class Document : IDocumentUpload
        {
            public Document(string fileName)
            {
                FileName = fileName;
            }

            public string FileName { get; }

            public EvraTo.Framework.Common.Model.UploadStates UploadState { get; }

            public BaseImageViewModel Thumbnail { get; }

            public System.Threading.Tasks.Task Save()
            {
                return System.Threading.Tasks.Task.FromResult(0);
            }
        }

        private sealed class Attachments : BaseAttachmentViewModel
        {
            /// <summary>
            /// Passes the file list with a maximum count and the number already uploaded; the other
            /// base arguments are null.
            /// </summary>
            public Attachments(List<string> files, int maxCount, int uploadedCount)
                : base(null, null, files, null, maxCount, uploadedCount)
            {
            }

            /// <summary>
            /// Passes the file list with a dialog-style type filter instead of count limits.
            /// </summary>
            public Attachments(List<string> files, string filter)
                : base(null, null, files, null, filter)
            {
            }

            /// <summary>
            /// Turns the accepted paths into items. ToList materializes them once, so repeated
            /// reads of Items see the same Document objects.
            /// </summary>
            public override IEnumerable<IDocumentUpload> OnItemCreation(IEnumerable<string> files)
            {
                return files.Select(f => new Document(f)).ToList();
            }
        }

        [Fact]
        public void ASearchFiltersByTheTextAndClearingRemovesIt()
        {
            var filter = new Filter();
            // With no search text yet, the search command can't run.
            Assert.False(filter.SearchCommand.CanExecute(null));

            filter.SearchText = "pump";
            filter.Search();
            Assert.True(filter.IsTextSearch);
            // One search raises exactly one filter change.
            Assert.Equal(1, filter.Applied);

            filter.ClearSearch();
            Assert.False(filter.IsTextSearch);
            // Clearing resets the text to null rather than to empty and raises a second change, so
            // Applied goes from 1 to 2.
            Assert.Null(filter.SearchText);
            Assert.Equal(2, filter.Applied);
        }

        [Fact]
        public void FilesBecomeItemsWithinTheTypeAndCountLimits()
        {
            // A random folder name under the temp path keeps runs from sharing files.
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                var pdf = Path.Combine(folder, "a.pdf");
                var exe = Path.Combine(folder, "b.exe");
                // Both files exist on disk before construction, so the only difference between
                // them is the extension.
                File.WriteAllText(pdf, "x");
                File.WriteAllText(exe, "x");

                // The filter admits only *.pdf, so b.exe is dropped and a.pdf becomes both the
                // single item and the selected document.
                var typed = new Attachments(new List<string> { pdf, exe }, "Pdf Files (*.pdf)|*.pdf");
                Assert.Equal(new[] { pdf }, typed.Items.Select(i => i.FileName));
                Assert.Equal(pdf, typed.SelectedDocument.FileName);

                // With a maximum of 2 and 1 already uploaded there is room for one more, yet two
                // files are offered, so none is added.
                var full = new Attachments(new List<string> { pdf, exe }, 2, 1);
                Assert.Empty(full.Items);
            }
            finally
            {
                // A recursive delete removes the folder and both files even when an assertion has
                // failed.
                Directory.Delete(folder, true);
            }
        }
    }
}
