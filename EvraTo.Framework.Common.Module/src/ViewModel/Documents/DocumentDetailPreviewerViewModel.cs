/*
 * Shows a document preview from one of two sources. ShowDocumentAsync takes the cloud route when
 * both identifiers are set: it fetches data into _cloudFileDetail, then calls
 * LoadDocumentPreview(false). Otherwise it uses a local file, but only if that file exists on
 * disk. The rendering hooks are empty virtual methods here, so subclasses supply the real preview.
 */
using System;
using EvraTo.Framework.Common.Services;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model.DocumentAPI;
using System.IO;

namespace EvraTo.Framework.Common.Module.ViewModel.Documents
{
    public class DocumentDetailPreviewerViewModel : Framework.Common.ViewModel.BaseViewModel
    {
        /// <summary>
        /// Empty virtual hook for subclasses. Nothing in this class calls it.
        /// </summary>
        public virtual void LoadLocalDocumentPreview()
        {
        }

        protected string _ettId;
        protected DocumentCategory _documentCategory;
        protected string _datId;
        protected string _fileType;
        protected string _localFilePath;
        protected CloudDocumentData _cloudFileDetail;

        /// <summary>
        /// Protected, so only subclasses can build one. The caller picks the source by which
        /// identifiers or path it passes.
        /// </summary>
        protected DocumentDetailPreviewerViewModel(INavigationContext navigationContext, string ettId, DocumentCategory documentCategory, string datId, string localFilePath)
            : base(navigationContext)
        {
            _ettId = ettId;
            _documentCategory = documentCategory;
            _datId = datId;
            _localFilePath = localFilePath;
        }

        /// <summary>
        /// Does nothing here; subclasses override it. The flag tells the override whether to render
        /// _cloudFileDetail (false) or the file at _localFilePath (true).
        /// </summary>
        public virtual async Task LoadDocumentPreview(bool isLocalFile)
        {
            return;
        }

        /// <summary>
        /// The cloud identifiers take priority over the local path. If neither branch matches, the
        /// method returns and shows nothing.
        /// </summary>
        public async Task ShowDocumentAsync()
        {
            if (!string.IsNullOrWhiteSpace(_datId) && !string.IsNullOrWhiteSpace(_ettId))
            {
                // The fetch is awaited before the preview so that _cloudFileDetail is filled
                // first.
                await GetCloudDocumentData();
                await LoadDocumentPreview(false);
            }
            else if (!string.IsNullOrWhiteSpace(_localFilePath) && File.Exists(_localFilePath))
            {
                await LoadDocumentPreview(true);
            }
        }

        /// <summary>
        /// If the fetch is cancelled, the exception is swallowed and _cloudFileDetail keeps its
        /// earlier value.
        /// </summary>
        protected async Task GetCloudDocumentData()
        {
            // AddIsBusy is paired with RemoveIsBusy in the finally block, so every exit path
            // clears the busy state.
            AddIsBusy();
            var token = GetCurrentCancellationToken();
            var request = GetDownloadDocumentRequest();
            try
            {
                // The request is null when _ettId is blank; in that case no service call is made.
                if (request is not null)
                {
                    _cloudFileDetail = await VMService.DataService.SolmeLixDocumentServiceAPI.GetCloudDocumentData(request, token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private DownloadDocumentRequest GetDownloadDocumentRequest()
        {
            if (!string.IsNullOrWhiteSpace(_ettId))
            {
                // EtxId is always the same fixed literal; only EttId comes from this instance.
                return new DownloadDocumentRequest() { EttId = _ettId, EtxId = "GLAS00000129" };
            }
            return null;
        }

        public string EttId
        {
            get { return _ettId; }
            set
            {
                _ettId = value;
                // Notifies on every set, even when the value is unchanged.
                RaisePropertyChanged(() => EttId);
            }
        }

        public DocumentCategory DocumentCategory
        {
            get { return _documentCategory; }
            set
            {
                _documentCategory = value;
                RaisePropertyChanged(() => DocumentCategory);
            }
        }
    }
}
