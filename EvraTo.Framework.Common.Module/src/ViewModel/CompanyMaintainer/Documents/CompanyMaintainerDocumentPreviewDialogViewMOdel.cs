/*
 * Shows a read-only preview of one company document inside a dialog. Refresh takes the company,
 * metadata, status and ViX ids, fetches the matching document details, and downloads the file into
 * a shared temp folder under a name made of the document id and extension. The downloaded path
 * then flows through ShowDocuments and SetSourceForViewer, which set either a bitmap or a PDF
 * source on the DocumentDetails model and clear the other. Excel files are not downloaded; a
 * placeholder image is shown instead. Cleanup deletes every file in the temp folder and drops the
 * preview sources.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using Telerik.Windows.Documents.Fixed;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Model;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Documents
{
    public partial class CompanyMaintainerDocumentPreviewDialogViewMOdel : BaseNavigationViewModel
    {
        private string _documentId;
        /// <summary>
        /// Extensions, compared in lowercase, that are shown as images. Any other file must end in
        /// .pdf to be previewed.
        /// </summary>
        private List<string> _imagesExtensionList;
        private string _documentLoadFolder;
        private string _companyId;
        private DocumentDetailsDTO _editRequest;
        private CompanyMaintainerDocumentPreviewViewModel _documentDetails;

        public CompanyMaintainerDocumentPreviewDialogViewMOdel() : base("Document Preview", "Document Preview", null)
        {
            _imagesExtensionList = SharedFunctions.GetImageExtensionList();
            // Shared download folder. Cleanup removes every file in it, not only this dialog's
            // document.
            _documentLoadFolder = Path.Combine(Directories.GetLocalDirectory(), "Temp", "Shipsure");            
            DocumentDetails = new CompanyMaintainerDocumentPreviewViewModel();
        }

        /// <summary>
        /// Fetches the document list for the given ids and keeps the first entry. Convert.ToInt32
        /// turns a null status into 0 and throws on non-numeric text before any request is sent.
        /// Any failure during the fetch is swallowed, and an empty result leaves _editRequest as it
        /// was.
        /// </summary>
        private async Task GetDocumentDetailsForEdit(string metadataId, string statusId, string vixID)
        {
            var request = new GetDocumentsRequest
            {
                CompanyId = _companyId,
                DocumentMetaDataId = metadataId,
                DocumentStatus = Convert.ToInt32(statusId),
                ViXId = vixID,
            };

            var getResponse = new List<DocumentDetailsDTO>();
            AddIsBusy();
            try
            {
                getResponse = await VMService.DataService.ShipsureMaintainerService.GetCompanyDocumentList(request, CreateCurrentCancelationToken());
            }
            catch (Exception)
            {
                // Ignore exception
            }
            finally
            {
                RemoveIsBusy();
            }
            if (getResponse != null && getResponse.Any())
            {
                _editRequest = getResponse.FirstOrDefault();                
            }
        }

        /// <summary>
        /// Sets HasDocument when the file exists, and sets IsImage from its lowercased extension.
        /// When the file is missing, both flags keep their previous values.
        /// </summary>
        private void CheckForIsImageOrPdf()
        {
            if (File.Exists(DocumentDetails.DocumentPath))
            {
                var file = new FileInfo(DocumentDetails.DocumentPath);
                if (file != null)
                {
                    DocumentDetails.HasDocument = true;
                    DocumentDetails.IsImage = _imagesExtensionList.Contains(file.Extension.ToLower());
                }
            }
        }

        /// <summary>
        /// Excel files skip the download and show a bundled placeholder as an image.
        /// </summary>
        private async Task DownloadFileLocally(string extension)
        {
            if (!(extension == ".xls" || extension == ".xlsx"))
            {
                var downloadRequest = new CloudDocumentDownloadRequest
                {
                    Identifier = _documentId,
                    DocumentCategory = DocumentCategory.ShipSureCategory,
                };

                // Allow to extract only to default temp directory
                var fileName = _documentId + extension;
                CheckIfDirectoryExists();
                var customQueue = new CustomQueueRequest
                {
                    FilePath = Path.Combine(_documentLoadFolder, fileName),
                    HideDownloadedDocumentOnUI = true,
                };
                // A file left at the target path by an earlier preview is deleted first. If that
                // delete fails, the failure is ignored and the download still goes ahead.
                if (File.Exists(customQueue.FilePath))
                {
                    try
                    {
                        File.Delete(customQueue.FilePath);
                    }
                    catch
                    {
                        // Ignore
                    }
                }

                string tempPath = null;
                AddIsBusy();
                try
                {
                    // HideDownloadedDocumentOnUI keeps the download queue from displaying the
                    // file. Any exception leaves tempPath null.
                    tempPath = await VMService.DataService.DocumentService.GetCloudDocumentDownloadedPath(downloadRequest, new ProgressIndicator(), customQueue, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {
                    // Ignore
                }
                catch (Exception)
                {
                    // Ignore
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (!string.IsNullOrWhiteSpace(tempPath))
                {
                    DocumentDetails.DocumentPath = tempPath;
                    ShowDocuments();
                }
                else
                {
                    // Without a downloaded path, all preview sources are cleared so no earlier
                    // document stays visible.
                    DocumentDetails.HasDocument = false;
                    DocumentDetails.PdfDocument = null;
                    DocumentDetails.PdfDocumentPath = null;
                    DocumentDetails.DocumentImage = null;
                }
            }
            else
            {
                DocumentDetails.IsImage = true;
                DocumentDetails.HasDocument = true;
                DocumentDetails.DocumentImage = new BitmapImage(new Uri("pack://application:,,,/EvraTo.Framework.Resource;component/Images/Inspections/No_Image_Available.jpg"));
                DocumentDetails.PdfDocument = null;
                DocumentDetails.PdfDocumentPath = null;
            }          

        }

        /// <summary>
        /// Clears the previous preview and sets a new source only when the file exists and is at
        /// least one byte long. An empty file leaves the viewer blank.
        /// </summary>
        private void ShowDocuments()
        {
            DocumentDetails.DocumentImage = null;
            DocumentDetails.PdfDocument = null;
            DocumentDetails.PdfDocumentPath = null;
            if (File.Exists(DocumentDetails.DocumentPath))
            {
                var file = new FileInfo(DocumentDetails.DocumentPath);
                var fileSize = file.Length;
                if (fileSize >= 1)
                {
                    SetSourceForViewer();
                }
            }
        }

        /// <summary>
        /// Being async void, this cannot be awaited by its callers, so the bitmap may appear after
        /// ShowDocuments and DownloadFileLocally have returned.
        /// </summary>
        private async void SetSourceForViewer()
        {
            CheckForIsImageOrPdf();
            if (DocumentDetails.IsImage && DocumentDetails.HasDocument)
            {
                DocumentDetails.DocumentImage = await GetBitmapImageAsync();
                DocumentDetails.PdfDocument = null;
                DocumentDetails.PdfDocumentPath = null;
            }
            else if (!DocumentDetails.IsImage && DocumentDetails.HasDocument)
            {
                var fileName = DocumentDetails.DocumentPath;
                if (File.Exists(fileName))
                {
                    var file = new FileInfo(fileName);
                    // Only a file whose extension is exactly ".pdf" gets a PDF source.
                    if (file != null && file.Extension == ".pdf")
                    {
                        DocumentDetails.PdfDocument = new PdfDocumentSource(new Uri(fileName));
                        DocumentDetails.PdfDocumentPath = fileName;
                        DocumentDetails.DocumentImage = null;
                    }
                }
            }
            else
            {
                DocumentDetails.PdfDocument = null;
                DocumentDetails.PdfDocumentPath = null;
                DocumentDetails.DocumentImage = null;
                // Reached when HasDocument is still false after the extension check.
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Document type not available");
            }
        }

        /// <summary>
        /// Loads the image on a worker thread. OnLoad reads the whole file during EndInit, so no
        /// handle stays open on the temp file, and Freeze lets the bitmap cross to the UI thread.
        /// </summary>
        private Task<BitmapImage> GetBitmapImageAsync()
        {
            if (File.Exists(DocumentDetails.DocumentPath))
            {
                var fileName = DocumentDetails.DocumentPath;
                return Task.Run(() =>
                {
                    BitmapImage bitmapImage = new BitmapImage();
                    bitmapImage.BeginInit();
                    bitmapImage.UriSource = new Uri(fileName);
                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                    bitmapImage.EndInit();
                    bitmapImage.Freeze();
                    return bitmapImage;
                });
            }
            else
                return null;

        }


        private void CheckIfDirectoryExists()
        {
            if (!Directory.Exists(_documentLoadFolder))
            {
                Directory.CreateDirectory(_documentLoadFolder);
            }
        }

        /// <summary>
        /// A file that cannot be deleted is skipped, and the remaining files are still attempted.
        /// </summary>
        private void DeleteAllFilesFromDirectory()
        {
            if (Directory.Exists(_documentLoadFolder))
            {
                DirectoryInfo di = new DirectoryInfo(_documentLoadFolder);

                foreach (FileInfo files in di.GetFiles())
                {
                    try { files.Delete(); } catch (Exception) { /* Ignore */ }
                }
            }
        }


        /// <summary>
        /// Returns the ShipsureApplicationClientId app setting, or null when the key is absent.
        /// </summary>
        private string GetDocumentSourceFromConfig()
        {
            var appConfigValue = ConfigurationManager.AppSettings["ShipsureApplicationClientId"];

            if (appConfigValue != null)
            {
                return appConfigValue.ToString();
            }

            return null;
        }

        #region "Overrides"

        /// <summary>
        /// Reads the parameter dictionary with direct casts, so a present key holding a non-string
        /// value throws. The base refresh runs only after the details fetch and the download have
        /// completed.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            var param = parameter as Dictionary<string, object>;
            if (param != null)
            {
                _companyId = param.ContainsKey("CompanyId") ? (string)param["CompanyId"] : null;
                string documentMetadatId = param.ContainsKey("DocumentMetadataId") ? (string)param["DocumentMetadataId"] : null;
                string statusId = param.ContainsKey("DocumentStatusId") ? (string)param["DocumentStatusId"] : null;
                string vixId = param.ContainsKey("VixID") ? (string)param["VixID"] : null;

                await GetDocumentDetailsForEdit(documentMetadatId, statusId, vixId);

                if (_editRequest != null)
                {
                    _documentId = _editRequest.DocumentId;
                    DocumentDetails.DocumentName = _editRequest.DocumentTitle;
                    DocumentDetails.UploadedOn = _editRequest.UpdatedOn;
                    DocumentDetails.FileSize = SharedFunctions.GetFileSizeInBytes(_editRequest.FileSize);
                    var extension = Path.GetExtension(_editRequest.FileName);
                    await DownloadFileLocally(extension);
                }
            }
            base.Refresh(parameter);
        }
        /// <summary>
        /// Deletes the downloaded files first, then clears the preview sources before releasing the
        /// model and the extension list.
        /// </summary>
        public override void Cleanup()
        {
            DeleteAllFilesFromDirectory();
            if (DocumentDetails != null)
            {
                DocumentDetails.DocumentPath = null;
                DocumentDetails.DocumentImage = null;
                DocumentDetails.PdfDocument = null;
                DocumentDetails.PdfDocumentPath = null;
            }
            if (_imagesExtensionList != null)
            {
                _imagesExtensionList.Clear();
                _imagesExtensionList = null;
            }           
            DocumentDetails = null;
            _editRequest = null;
            base.Cleanup();
        }

        #endregion

        public string CompanyId
        {
            get { return _companyId; }
            set
            {
                _companyId = value;
                RaisePropertyChanged(() => CompanyId);
            }
        }

        public CompanyMaintainerDocumentPreviewViewModel DocumentDetails
        {
            get { return _documentDetails; }
            set
            {
                _documentDetails = value;
                RaisePropertyChanged(() => DocumentDetails);
            }
        }
    }

}
