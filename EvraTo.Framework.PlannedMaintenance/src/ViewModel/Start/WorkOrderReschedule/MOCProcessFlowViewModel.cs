/*
 * Loads and shows the reschedule request instructions as a PDF. Download asks the document API for
 * documents registered under the instruction category and the planned-maintenance submodule, then
 * takes the first one. It downloads that file through the document service and wraps the local
 * path in a PdfDocumentSource. RefreshAsync and DownloadCommand both run Download, and each
 * awaited call is wrapped in AddIsBusy/RemoveIsBusy. Cancellation is swallowed and leaves the
 * current document in place.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media;
using Telerik.Windows.Documents.Fixed;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Document;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrderReschedule
{
    public class MOCProcessFlowViewModel : BaseNavigationViewModel
    {
        private ImageSource _mOCProcessFlowImageSource;
        public ImageSource MOCProcessFlowImageSource
        {
            get { return _mOCProcessFlowImageSource; }
            set { Set(() => MOCProcessFlowImageSource, ref _mOCProcessFlowImageSource, value); }
        }

        private FixedDocumentStreamSource _mOCDocument;

        public FixedDocumentStreamSource MOCDocument
        {
            get { return _mOCDocument; }
            set
            {
                Set(() => MOCDocument, ref _mOCDocument, value);
            }
        }

        private RelayCommand _downloadCommand;
        public RelayCommand DownloadCommand
        {
            // The command runs Download with false, while RefreshAsync passes true. That flag
            // becomes HideDownloadedDocumentOnUI on the queue request.
            get { return _downloadCommand ?? (_downloadCommand = new RelayCommand(async () => await Download(false), CanDownload)); }
        }

        public MOCProcessFlowViewModel() : base("Reschedule Request Instructions", "Reschedule Request Instructions")
        {
        }

        private bool CanDownload()
        {
            // The command is enabled only once a document has loaded, so before the first
            // successful refresh it stays disabled.
            return MOCDocument != null;
        }

        private async Task Download(bool showProgressBar)
        {
            DocumentDetail docDetails = null;
            // One token covers both the lookup and the download, so cancelling stops whichever
            // stage is running.
            var cancelToken = GetCurrentCancellationToken();

            string documentPath = null;
            AddIsBusy();
            try
            {
                var documents = await VMService.DataService.SSMarineDocumentAPI.GetDocumentDetails(new DocumentDetailRequest()
                {
                    SourceId = EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.DocumentCategoryType.RescheduleRequestInstructions),
                    SsmId = EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.SubModule.PlannedMaintenance)
                }, cancelToken);

                // Only the first returned document is used. An empty or null result leaves
                // docDetails null and skips the download, though commands are still re-evaluated.
                if (documents != null && documents.Any())
                {
                    docDetails = documents.FirstOrDefault();
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // The finally block keeps the busy counter balanced even when the lookup throws or
                // is cancelled.
                RemoveIsBusy();
            }

            if (docDetails != null)
            {
                var request = new CloudDocumentDownloadRequest();
                request.Identifier = docDetails.EttId;
                request.DocumentCategory = DocumentCategory.PlannedMaintenanceOperationsAttachmentDocuments;
                request.DocumentFileType = 
                    EnumsHelper.GetValues<DocumentFileType>().Where(x => EnumsHelper.GetKeyValue(x) == System.IO.Path.GetExtension(docDetails.CloudFileName)).FirstOrDefault();
                
                AddIsBusy();
                try
                {
                    // The extra arguments to this call are the file's identifier, its DatId and
                    // the fixed attachment category. The flag is passed in as
                    // HideDownloadedDocumentOnUI.
                    documentPath = await VMService.DataService.DocumentService.DownloadMOCCloudDocument(
                        docDetails.EttId, docDetails.DatId, DocumentCategory.PlannedMaintenanceOperationsAttachmentDocuments,
                        new ProgressIndicator(), cancelToken, new Common.Model.CustomQueueRequest() { HideDownloadedDocumentOnUI = showProgressBar });
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // A null or empty path, for example after cancellation, keeps the previous
                // MOCDocument.
                if (!string.IsNullOrEmpty(documentPath))
                {
                    // RelativeOrAbsolute lets a plain local file path be turned into a Uri for the
                    // PDF source.
                    MOCDocument = new PdfDocumentSource(new System.Uri(documentPath, System.UriKind.RelativeOrAbsolute));
                }
            }

            // Runs after every attempt, so the command's enabled state follows whether MOCDocument
            // is now set.
            RaiseCommandChanges();
        }

        public override async Task RefreshAsync(object parameter)
        {
            await Download(true);
        }

        public override void RaiseCommandChanges()
        {
            if (DownloadCommand != null)
            {
                DownloadCommand.RaiseCanExecuteChanged();
            }
        }

        public override void Cleanup()
        {
            if (_mOCProcessFlowImageSource != null)
            {
                _mOCProcessFlowImageSource = null;
            }
            // Clearing through the property setter raises a change notification, so bound viewers
            // release the document. The image source field is cleared without one.
            if (MOCDocument != null)
            {
                MOCDocument = null;
            }

            _downloadCommand = null;
            base.Cleanup();
        }
    }
}
