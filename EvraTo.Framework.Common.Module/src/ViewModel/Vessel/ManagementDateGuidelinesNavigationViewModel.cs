/*
 * Fetches the management date guidelines document and exposes it as a PDF source for the view.
 * Download first asks the marine document API for detail records that match the guidelines
 * category and submodule, and takes the first one. It then downloads that file through the
 * document service to a local path and wraps the path in a PdfDocumentSource assigned to Document.
 * RefreshAsync runs this on refresh, while DownloadCommand is enabled only once Document is set,
 * so the command can run only after a refresh has loaded something. Each service call is bracketed
 * by AddIsBusy and RemoveIsBusy so the busy state is released on every path.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.Generic;
using Telerik.Windows.Documents.Fixed.FormatProviders.Pdf;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using System.Windows.Media;
using Telerik.Windows.Documents.Fixed;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModel.Vessel
{
    public class ManagementDateGuidelinesNavigationViewModel : BaseNavigationViewModel
    {
        private static ManagementDateGuidelinesNavigationViewModel _instance;

        /// <summary>
        /// Gets the one instance that the view binds to when it is created outside navigation; navigation
        /// sets the view's own view model instead.
        /// </summary>
        public static ManagementDateGuidelinesNavigationViewModel Instance
        {
            get { return _instance ?? (_instance = new ManagementDateGuidelinesNavigationViewModel()); }
        }

        private ImageSource _imageSource;
        private FixedDocumentStreamSource _document;
        private RelayCommand _downloadCommand;
        #region Public Properties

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
        /// Built on first read and reused after that; Cleanup clears the field so the next read
        /// builds a fresh command. It passes false as the flag that Download forwards, whereas
        /// RefreshAsync passes true.
        /// </summary>
        public RelayCommand DownloadCommand
            => this._downloadCommand ?? (this._downloadCommand = new RelayCommand(async () => await this.Download(false), this.CanDownload));

        #endregion
        #region Public Methods

        private bool CanDownload() => Document != null;

        /// <summary>
        /// The flag is forwarded unchanged as HideDownloadedDocumentOnUI in the download queue
        /// request. A cancelled lookup leaves docDetails null and skips the download. A cancelled
        /// download leaves documentPath null and keeps the current Document. Other exceptions
        /// propagate after the finally blocks have released the busy count.
        /// </summary>
        private async Task Download(bool showProgressBar)
        {
            DocumentDetail docDetails = null;
            var cancelToken = this.GetCurrentCancellationToken();
            string documentPath = null;
            this.AddIsBusy();
            try
            {
                List<DocumentDetail> documents
                    = await this.VMService.DataService.SSMarineDocumentAPI.GetDocumentDetails(new DocumentDetailRequest() { SourceId = DocumentCategoryType.ManagementDateGuidelines.GetKeyValue(), SsmId = SubModule.ManagementDateGuidelines.GetKeyValue() }, cancelToken);
                // When several records match, only the first is used; a null or empty list leaves
                // docDetails null, so nothing is downloaded.
                if (documents != null && documents.Any()) { docDetails = documents.FirstOrDefault(); }
            }
            catch (OperationCanceledException) { }
            finally { this.RemoveIsBusy(); }
            if (docDetails != null)
            {
                var request = new CloudDocumentDownloadRequest();
                request.Identifier = docDetails.EttId;               
                request.DocumentCategory = DocumentCategory.ManagementDateGuidelines;
                // Matches the extension of the cloud file name against each value's key, for
                // example ".pdf" taken from "guide.pdf"; when nothing matches, FirstOrDefault
                // yields the type's default value.
                request.DocumentFileType = EnumsHelper.GetValues<DocumentFileType>().Where(x => x.GetKeyValue() == Path.GetExtension(docDetails.CloudFileName)).FirstOrDefault();
                this.AddIsBusy();

                {
                    try
                    {
                        documentPath
                            = await this.VMService.DataService.DocumentService.DownloadMOCCloudDocument
                            (
                            docDetails.EttId,
                            docDetails.DatId,
                            DocumentCategory.ManagementDateGuidelines,
                            new ProgressIndicator(),
                            cancelToken,
                            new Common.Model.CustomQueueRequest() { HideDownloadedDocumentOnUI = showProgressBar });
                    }
                    catch (OperationCanceledException) { }
                    finally { this.RemoveIsBusy(); }
                    // A null or empty path, such as after a cancelled download, leaves the
                    // previously shown document in place.
                    if (!string.IsNullOrEmpty(documentPath))
                    {
                        // RelativeOrAbsolute lets the Uri accept either a full path or a relative
                        // one, whichever the service returns.
                        this.Document = new PdfDocumentSource(new Uri(documentPath, UriKind.RelativeOrAbsolute));
                    }
                }               
            }

            // Runs on every path, including an empty or cancelled lookup, so DownloadCommand
            // re-evaluates CanDownload against the possibly new Document.
            this.RaiseCommandChanges();
        }

        public override async Task RefreshAsync(object parameter)
        {
            await this.Download(true);
        }

        public override void RaiseCommandChanges()
        {
            if (this.DownloadCommand != null) { this.DownloadCommand.RaiseCanExecuteChanged(); }
        }
        #endregion

        #region IDisposable Implementation
        /// <summary>
        /// Document is cleared through its property so bindings are notified, while the image
        /// source is cleared through its field with no notification. Nulling the command field
        /// makes DownloadCommand build a new command on its next access.
        /// </summary>
        public override void Cleanup()
        {
            if (this._imageSource != null)
            {

                _imageSource = null;
            }
            if (Document != null)
            {
                Document = null;
            }
            this._downloadCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
