/*
 * Fetches the port-alert guideline document and exposes it as a PDF source for a dialog. Download
 * first asks the document API for detail records of the guideline category, takes the first
 * record, then downloads that file through the document service and wraps the returned local path
 * in a PdfDocumentSource assigned to Document. RefreshAsync and DownloadCommand both run Download
 * and differ only in the flag they pass. Busy state is raised around each awaited stage, and the
 * command's enabled state is re-evaluated after every attempt because it depends on Document.
 */
using GalaSoft.MvvmLight.Command;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Helpers;
using System.Windows.Media;
using Telerik.Windows.Documents.Fixed;
using EvraTo.Contracts.Custom.Document;
using System.Linq;
using System.IO;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Common;
using System;
using EvraTo.DataServices.Shared;
using System.Collections.Generic;

namespace EvraTo.Framework.Common.Module.ViewModel.Port
{
    public class PortAlertGuidelinesDialogViewModel : BaseNavigationViewModel
    {
        private ImageSource _imageSource;
        private FixedDocumentStreamSource _document;

        private RelayCommand _downloadCommand;

        public ImageSource ImageSource
        {
            get { return _imageSource; }
            set { Set(() => ImageSource, ref _imageSource, value); }
        }

        public FixedDocumentStreamSource Document
        {
            get { return _document; }
            set { Set(() => Document, ref _document, value); }
        }


        /// <summary>
        /// Created on first access; CanDownload keeps it disabled until an earlier download has set
        /// Document, so it repeats a download rather than starting the first one.
        /// </summary>
        public RelayCommand DownloadCommand => _downloadCommand ?? (_downloadCommand = new RelayCommand(async () => await Download(false), CanDownload));

        private bool CanDownload()
        {
            return Document != null;
        }

        private async Task Download(bool showProgressBar)
        {
            DocumentDetail docDetails = null;
            // One token serves both the lookup and the file download, so a single cancellation
            // stops whichever stage is running.
            CancellationToken cancelToken = GetCurrentCancellationToken();
            string documentPath = null;

            AddIsBusy();
            try
            {
                // We only need to download the first document in the collection and use that for this dialog
                List<DocumentDetail> documents = await VMService.DataService.SSMarineDocumentAPI.GetDocumentDetails(new DocumentDetailRequest
                {
                    SourceId = DocumentCategoryType.SSM_Port_Alert_Guideline.GetKeyValue(),
                    SsmId = SubModule.PortAlert.GetKeyValue()
                }, cancelToken);

                // A null or empty result leaves docDetails null, which skips the download and
                // leaves Document unchanged.
                if (documents != null && documents.Any())
                {
                    docDetails = documents.FirstOrDefault();
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs on success, cancellation or any other exception, so each AddIsBusy is
                // matched; exceptions other than cancellation still propagate after it.
                RemoveIsBusy();
            }

            if (docDetails != null)
            {
                // Path.GetExtension returns the extension with its leading dot, and the first
                // DocumentFileType whose key value equals it is chosen, or the enum default when
                // none matches.
                CloudDocumentDownloadRequest request = new CloudDocumentDownloadRequest
                {
                    Identifier = docDetails.EttId,
                    DocumentCategory = DocumentCategory.MOC,
                    DocumentFileType = EnumsHelper.GetValues<DocumentFileType>().Where(x => x.GetKeyValue() == Path.GetExtension(docDetails.CloudFileName)).FirstOrDefault(),
                    
                };

                AddIsBusy();
                try
                {
                    // The caller's flag becomes HideDownloadedDocumentOnUI: RefreshAsync passes
                    // true, the command passes false.
                    documentPath = await VMService.DataService.DocumentService.DownloadMOCCloudDocument(docDetails.EttId, docDetails.DatId, DocumentCategory.MOC, new ProgressIndicator(), cancelToken, new CustomQueueRequest { HideDownloadedDocumentOnUI = showProgressBar });
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // A cancelled download or an empty path keeps whatever Document was loaded before.
                if (!string.IsNullOrEmpty(documentPath))
                {
                    Document = new Telerik.Windows.Documents.Fixed.PdfDocumentSource(new Uri(documentPath, UriKind.RelativeOrAbsolute));
                }
            }
           
            // Must follow the Document assignment so bound controls re-query CanDownload.
            RaiseCommandChanges();
        }

        public async override Task RefreshAsync(object parameter)
        {
            await Download(true);
        }

        public override void RaiseCommandChanges()
        {
            // Reading DownloadCommand rebuilds the command if Cleanup had set it to null.
            if (DownloadCommand != null)
            {
                DownloadCommand.RaiseCanExecuteChanged();
            }
        }

        public override void Cleanup()
        {
            // _imageSource is cleared through the field without change notification, while
            // Document goes through its setter and notifies; clearing _downloadCommand makes the
            // next access create a fresh command.
            if (_imageSource != null)
            {
                _imageSource = null;
            }
            if (Document != null)
            {
                Document = null;
            }

            _downloadCommand = null;

            base.Cleanup();
        }

    }
}
