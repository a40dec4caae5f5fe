/*
 * Downloads a list of documents one after another, reusing the single-document opener it derives
 * from by loading each document's ids, file name and type into the inherited state before each
 * download. Each attempt is logged, then counted as a success when it yields a non-blank path, and
 * one summary message follows the batch. Setting FolderPath before DownloadItemsAsync routes every
 * file to that folder, unopened and hidden from the download UI, through the
 * CreateCustomQueueRequest override.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class MultipleDocumentFileDownloader : CloudDocumentFileOpener
    {
        #region Fields
        private string _folderPath;
        private int _successDownloadCount;
        private int _failedDownloadCount;
        private string _fileName;
        private List<DocumentDownloaderDetail> _downloadItems;
        #endregion

        /// <summary>
        /// The batch is treated as controlled when any of its files is.
        /// </summary>
        public MultipleDocumentFileDownloader(INavigationContext context, List<DocumentDownloaderDetail> downloadItems, bool isOffline)
            : base(context, null, null, isOffline)
        {
            _downloadItems = downloadItems;
        }

        #region Voids
        public async Task DownloadItemsAsync()
        {
            // A null or empty list returns before any message is shown.
            if (_downloadItems == null || !_downloadItems.Any())
            {
                return;
            }
            ResetDownlaodCounts();
            // Documents are handled strictly in sequence because the inherited fields hold one
            // document at a time; overlapping downloads would mix their ids.
            foreach (DocumentDownloaderDetail document in _downloadItems)
            {
                _ettId = document.EttId;
                _dmcId = document.DmcId;
                _dmfId = document.DmfId;
                _fileName = document.FileName;
                SetCustomFileName(document.FileName);
                SelectedFileType = document.FileType;
                string documentPath = await DownloadDocumentAsync();
                // Logged after every attempt, failed or not.
                await LogFileDownloadAsync();
                if (!string.IsNullOrWhiteSpace(documentPath))
                {
                    _successDownloadCount++;
                }
                else
                {
                    _failedDownloadCount++;
                }
            }
            ShowDownloadMessage();
        }
        private void ShowDownloadMessage()
        {
            // Example: of three files, one succeeds and two fail, so the information message is
            // shown; the error message appears only when none succeeded.
            if (_successDownloadCount > 0)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Document(s) downloaded successfully.");
            }
            else if (_successDownloadCount == 0)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Document(s) downloaded failed.");
            }
        }
        private void ResetDownlaodCounts()
        {
            _successDownloadCount = _failedDownloadCount = 0;
        }

        protected override CustomQueueRequest CreateCustomQueueRequest()
        {
            // The short name drops the extension from the current document's file name, so
            // "report.pdf" becomes "report"; without a folder the base opener's request is used.
            if (!string.IsNullOrWhiteSpace(_folderPath))
            {
                return new CustomQueueRequest()
                {
                    FolderPath = _folderPath,
                    HideDownloadedDocumentOnUI = true,
                    OpenDownloadedFile = false,
                    ShortFileName = Path.GetFileNameWithoutExtension(_fileName)
                };
            }
            return base.CreateCustomQueueRequest();
        }
        #endregion

        #region Clean up
        public override void Cleanup()
        {
            if (_downloadItems != null)
            {
                // The list passed to the constructor is emptied too, since its reference is held.
                _downloadItems.Clear();
                _downloadItems = null;
            }
            base.Cleanup();
        }
        #endregion

        public string FolderPath
        {
            get { return _folderPath; }
            set
            {
                _folderPath = value;
                RaisePropertyChanged(() => FolderPath);
            }
        }
    }
}
