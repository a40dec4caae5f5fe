/*
 * Fetches the first guidance document stored under the OtherDocuments category and the Guidance
 * sub-module, downloads it and shows it as a PDF through Document. RefreshAsync runs the download
 * with showProgressBar true, and DownloadCommand runs it with false; the flag is passed on as
 * HideDownloadedDocumentOnUI. DownloadCommand is enabled only once Document is set, and Download
 * re-raises its can-execute state at the end of every run.
 */
namespace EvraTo.Framework.EnvironmentalManagement.ViewModel
{
    using System.Linq;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.ViewModel;
    using System.Threading;
    using EvraTo.Contracts.Custom.Document;
    using EvraTo.Framework.Common.Model.Document;
    using EvraTo.DataServices.Shared.Enumerations.Document;
    using System.IO;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using System.Windows.Media;
    using System;
    using EvraTo.DataServices.Shared.Enumerations;
    using Telerik.Windows.Documents.Fixed;

    public class EmissionGuidanceDocumentNavigationViewModel : BaseNavigationViewModel
    {
        #region Properties

        private ImageSource _imageSource;
        public ImageSource ImageSource
        {
            get { return this._imageSource; }
            set { Set(() => ImageSource, ref this._imageSource, value); }
        }

        private FixedDocumentStreamSource _document;
        public FixedDocumentStreamSource Document
        {
            get { return this._document; }
            set { Set(() => Document, ref this._document, value); }
        }

        private RelayCommand _downloadCommand;
        public RelayCommand DownloadCommand
        {
            get
            {
                return this._downloadCommand ?? (this._downloadCommand = new RelayCommand(async () => await this.Download(false), this.CanDownload));
            }
        }
        #endregion

        public EmissionGuidanceDocumentNavigationViewModel() : base("Emission & GHG Rating Guidance Document", "Emission & GHG Rating Guidance Document", null)
        {
        }

        private bool CanDownload()
        {
            // The command stays disabled until a first download has produced a document, so it can
            // only fetch the document again.
            return Document != null;
        }

        /// <summary>
        /// The document lookup and the file download share one cancellation token. Cancellation at
        /// either step is swallowed and leaves Document unchanged.
        /// </summary>
        private async Task Download(bool showProgressBar)
        {
            DocumentDetail docDetails = null;
            CancellationToken cancelToken = this.GetCurrentCancellationToken();
            string documentPath = null;

            this.AddIsBusy();
            try
            {
                var documents = await VMService.DataService.SSMarineDocumentAPI.GetDocumentDetails(new DocumentDetailRequest()
                {
                    SourceId = EnumsHelper.GetKeyValue(DocumentCategoryType.OtherDocuments),
                    SsmId = EnumsHelper.GetKeyValue(SubModule.Guidance),
                }, cancelToken);

                // When several documents match, only the first one returned is used.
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
                this.RemoveIsBusy();
            }
            // With no matching document or a cancelled lookup, no download is attempted, but the
            // command state is still refreshed below.
            if (docDetails != null)
            {
                CloudDocumentDownloadRequest request = new CloudDocumentDownloadRequest();
                request.Identifier = docDetails.EttId;
                request.DocumentCategory = DocumentCategory.EnforcementDocument;
                request.DocumentFileType = EnumsHelper.GetValues<DocumentFileType>().Where(x => EnumsHelper.GetKeyValue(x) == Path.GetExtension(docDetails.CloudFileName)).FirstOrDefault();

                this.AddIsBusy();
                try
                {
                    // The download is addressed by the document's EttId and DatId, and the
                    // returned string is used as the file path.
                    documentPath = await VMService.DataService.DocumentService.DownloadMOCCloudDocument(docDetails.EttId, docDetails.DatId, DocumentCategory.EnforcementDocument, new ProgressIndicator(), cancelToken,
                        new CustomQueueRequest() { HideDownloadedDocumentOnUI = showProgressBar });
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }
                // A null or empty path leaves the previous Document in place.
                if (!string.IsNullOrEmpty(documentPath))
                {
                    // The file is always opened as a PDF source, whatever its extension.
                    Document = new PdfDocumentSource(new Uri(documentPath, UriKind.RelativeOrAbsolute));
                }
            }
            // Re-evaluates DownloadCommand now that Document may have changed.
            this.RaiseCommandChanges();
        }

        public override async Task RefreshAsync(object parameter)
        {
            // Awaited so the refresh completes only after the download attempt ends.
            await this.Download(true);
        }

        public override void RaiseCommandChanges()
        {
            if (this.DownloadCommand != null)
            {
                this.DownloadCommand.RaiseCanExecuteChanged();
            }
        }

        public override void Cleanup()
        {
            // Clears the image and document and drops the cached command before base.Cleanup; a
            // later DownloadCommand get builds a new command.
            if (this._imageSource != null)
            {
                this._imageSource = null;
            }
            if (this.Document != null)
            {
                this.Document = null;
            }
            this._downloadCommand = null;

            base.Cleanup();
        }
    }
}
