/*
 * Backs a dialog that downloads the attachments of selected crew expenses. Refresh receives the
 * list of export details and counts their image ids, and ExportCommand is enabled only when that
 * count is above zero. Export passes IsMergeFile and the details to
 * DownloadAttachmentsManager.Instance to download in the background, then closes the dialog. A
 * private chain also exists: GetPdfFile calls GetImagePathList, which saves each image into a
 * folder and records the paths in _attachmentPathList. It then calls GetPDFFilePath, which turns
 * those paths into PDFs, merges them into one named file and hands it to the document service.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewExpenses;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Helper;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpensesModule.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpensesModule.SubViewModels
{
    public class DownloadAttachmentsViewModel : BaseNavigationViewModel
    {
        #region Private Member

        /// <summary>
        /// Filled by GetImagePathList and read by GetPDFFilePath, so the two must run in that
        /// order. The list is cleared at the start of each fill, so it only holds the paths from
        /// the latest call.
        /// </summary>
        private List<string> _attachmentPathList;

        /// <summary>
        /// Total image ids across all ImageDetails entries; CanExport enables the command only when
        /// this is above zero.
        /// </summary>
        private int _totalFilesSelected;
        private List<ExpenseExportAndMergeDetails> _imageDetails;
        private bool _isMergeFile;
        private RelayCommand _exportCommand;
        #endregion Private Member

        #region Public Type
        public int TotalFilesSelected
        {
            get => _totalFilesSelected;
            set => base.Set(() => TotalFilesSelected, ref _totalFilesSelected, value);
        }
        public List<ExpenseExportAndMergeDetails> ImageDetails
        {
            get => _imageDetails;
            set => base.Set(() => ImageDetails, ref _imageDetails, value);
        }
        public bool IsMergeFile
        {
            get => _isMergeFile;
            set => base.Set(() => IsMergeFile, ref _isMergeFile, value);
        }
        public RelayCommand ExportCommand
        {
            // Built lazily on first read. Cleanup sets the field to null, so a later read builds a
            // new command.
            get => _exportCommand ?? (_exportCommand = new RelayCommand(Export, CanExport));
        }
        #endregion Public Type

        #region Constructor
        public DownloadAttachmentsViewModel()
            : base("Download", "Download", (BaseIconViewModel)null)
        {
            IsMergeFile = true;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Only a List&lt;ExpenseExportAndMergeDetails&gt; replaces ImageDetails; null or any other
        /// type keeps the current list.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null && parameter is List<ExpenseExportAndMergeDetails>)
            {
                this.ImageDetails = parameter as List<ExpenseExportAndMergeDetails>;
            }

            // For example, two entries with 3 and 2 image ids give 5. A null or empty list leaves
            // the previous count unchanged.
            if (ImageDetails != null && ImageDetails.Any())
            {
                TotalFilesSelected = ImageDetails.SelectMany(detail => detail.ImageIds).Count();
            }
            // Re-evaluates CanExport now that the count may have changed. The null check covers a
            // command that has not been created yet.
            _exportCommand?.RaiseCanExecuteChanged();
        }
        private async Task GetPDFFilePath(string folderPath, int imageCount, ExpenseExportAndMergeDetails fileDetails)
        {
            List<string> pdfFilePathist = new List<string>();

            if (_attachmentPathList != null && _attachmentPathList.Any())
            {
                foreach (var imagePath in _attachmentPathList)
                {
                    // Busy state is raised and lowered around each conversion, so it stays on
                    // while images are converted one after another.
                    AddIsBusy();
                    // use helper to get PDF file path  
                    var pdfFilePath = await FileProcessingHelper.GetPdfFileFromImageAsync(imagePath);
                    RemoveIsBusy();
                    pdfFilePathist.Add(pdfFilePath);
                }
            }

            // When no fileDetails is given, the first ImageDetails entry names the file. If there
            // is none, nothing is merged or saved.
            var imageDetail = fileDetails ?? (ImageDetails != null && ImageDetails.Any()
                ? ImageDetails.FirstOrDefault()
                : null);

            if (pdfFilePathist != null && pdfFilePathist.Any() && imageDetail != null)
            {
                // SubmittedOnDate is converted to text and parsed back with the current culture,
                // so text that does not parse throws FormatException.
                DateTime dateTimeValue = DateTime.Parse(imageDetail.SubmittedOnDate.ToString());
                string submittedDate = dateTimeValue.ToString("dd MMM yyyy"); // eg: "10 May 2025"

                string fileCount = imageCount.ToString();

                // Empty fields are skipped so the name never has doubled underscores. For example,
                // Category "Travel", empty rank and last name, Pcn "123", date "10 May 2025" and 3
                // images give "Travel_123_10 May 2025_3.pdf".
                var components = new List<string>();

                if (!string.IsNullOrEmpty(imageDetail.Category))
                    components.Add(imageDetail.Category);

                if (!string.IsNullOrEmpty(imageDetail.RankShortCode))
                    components.Add(imageDetail.RankShortCode);

                if (!string.IsNullOrEmpty(imageDetail.CrewLastName))
                    components.Add(imageDetail.CrewLastName);

                if (!string.IsNullOrEmpty(imageDetail.CrewPcn))
                    components.Add(imageDetail.CrewPcn);

                if (!string.IsNullOrEmpty(submittedDate))
                    components.Add(submittedDate);

                // imageCount.ToString() is never empty, so the count is always the last part of
                // the name.
                if (!string.IsNullOrEmpty(fileCount))
                    components.Add(fileCount);

                string fileName = string.Join("_", components) + ".pdf";

                AddIsBusy();
                // The merged file is written straight into folderPath, the same folder that holds
                // the downloaded images.
                string pdfDownloadFolderPath = Path.Combine(folderPath, fileName);
                string filePath = await FileProcessingHelper.GetMergePdfFileAsync(pdfFilePathist, pdfDownloadFolderPath);
                RemoveIsBusy();
                if (!string.IsNullOrWhiteSpace(filePath))
                {
                    // The read stream is handed to the document service through the response; it
                    // is not closed in this method.
                    Stream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                    var response = new ShipSureDocumentDownloadResponse();
                    response.ByteStream = fileStream;
                    response.Identifier = fileName;

                    // Unlike the per-image saves, this one sets HideDownloadedDocumentOnUI to
                    // false and gives no FilePath.
                    string path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(),
                        new CustomQueueRequest { HideDownloadedDocumentOnUI = false });

                    if (!string.IsNullOrWhiteSpace(path))
                    {
                        // Starts the path returned by the document service. An empty path skips
                        // this but still shows the success message.
                        Process.Start(path);
                    }
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Document downloaded successfully.");
                }
                else
                {
                    // An empty or whitespace result from the merge helper is reported as a failed
                    // download.
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to download document.");
                }
            }
        }
        private bool CanExport()
        {
            return TotalFilesSelected > 0;
        }
        private void Export()
        {
            // Export does not wait for the download. The dialog closes right away and the message
            // only says the files will arrive later.
            DownloadAttachmentsManager.Instance.DownloadAttachmentsInBackgroud(IsMergeFile, ImageDetails);
            VMService.DialogService.AlertOnUI(MessageType.Information, "Documents will be downloaded shortly!");
            CloseAfterSave();
        }
        private async Task GetPdfFile(string folderPath, List<int> imageIds, ExpenseExportAndMergeDetails fileDetails = null)
        {
            // Awaited first so that _attachmentPathList is filled before GetPDFFilePath reads it.
            // imageIds.Count goes into the file name even when some images fail to download.
            await GetImagePathList(folderPath, imageIds);
            await GetPDFFilePath(folderPath, imageIds.Count, fileDetails);
        }
        private void CleanUpTempFiles(string folderPath)
        {
            // Runs in the background and is not awaited. Any exception, such as a missing folder
            // or a locked file, is swallowed. Only files directly in folderPath are deleted, not
            // subfolders.
            Task.Run(() =>
            {
                try
                {
                    var files = Directory.GetFiles(folderPath);
                    foreach (var file in files)
                    {
                        File.Delete(file);
                    }
                }
                catch { }
            });
        }
        private async Task GetImagePathList(string folderPath, List<int> imageIds)
        {
            if (_attachmentPathList != null && _attachmentPathList.Any())
            {
                _attachmentPathList.Clear();
            }

            if (imageIds != null && imageIds.Any())
            {
                foreach (int imageId in imageIds)
                {
                    CrewExpenseDocumentDownloadResponse thumbnailImage = null;

                    // An id of 0 is skipped, and the name-building count is not reduced for it.
                    if (imageId != 0)
                    {
                        try
                        {
                            thumbnailImage = await VMService.DataService.CrewExpensesService.DownloadImageFromCloudStorageByExpenseImageId(imageId, GetCurrentCancellationToken());
                        }
                        catch (OperationCanceledException) { }

                        if (thumbnailImage != null && thumbnailImage.ByteStream != null)
                        {
                            // Rewinds the stream so the save reads the image from its first byte.
                            thumbnailImage.ByteStream.Seek(0, SeekOrigin.Begin);

                            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
                            response.ByteStream = thumbnailImage.ByteStream;
                            response.Identifier = thumbnailImage.FileName;

                            string path = null;
                            string filePath = null;
                            // If the folder cannot be ensured, path stays null and the image is
                            // not added to the list.
                            if (Directories.EnsureDirectoryExists(folderPath, VMService.LoggerService))
                            {
                                filePath = Path.Combine(folderPath, thumbnailImage.FileName);

                                try
                                {
                                    path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(),
                                        new CustomQueueRequest { HideDownloadedDocumentOnUI = true, FilePath = filePath });
                                }
                                catch (OperationCanceledException) { }
                                finally { }
                            }

                            // Created here on first use, so the list exists only after at least
                            // one image stream was received.
                            if (_attachmentPathList == null)
                            {
                                _attachmentPathList = new List<string>();
                            }

                            if (!string.IsNullOrWhiteSpace(path))
                            {
                                _attachmentPathList.Add(path);
                            }
                            path = null;
                            filePath = null;
                        }
                    }
                    thumbnailImage = null;
                }
            }
        }

        #endregion Private Methods
        public override void Cleanup()
        {
            if (ImageDetails != null)
            {
                // ImageDetails is the same list object passed to Refresh, so clearing it also
                // empties the caller's list.
                ImageDetails.Clear();
                ImageDetails = null;
            }

            if (_attachmentPathList != null)
            {
                _attachmentPathList.Clear();
                _attachmentPathList = null;
            }
            _exportCommand = null;
            base.Cleanup();
        }
    }
}
