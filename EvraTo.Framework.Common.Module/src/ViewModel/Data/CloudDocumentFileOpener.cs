using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// Opens a cloud document and logs its download against the cloud document id, adding the
    /// current vessel when opened from a vessel view.
    /// </summary>
    public class CloudDocumentFileOpener : DocumentFileOpener
    {
        protected string _dmcId;

        public CloudDocumentFileOpener(INavigationContext context, string dmfId, string ettId, string dmcId) : base(context, dmfId)
        {
            this._ettId = ettId;
            this._dmcId = dmcId;
        }

        /// <summary>
        /// Opens a document manager file by its id alone; its download is logged by document.
        /// </summary>
        public CloudDocumentFileOpener(INavigationContext context, string dmfId) : base(context, dmfId)
        {
        }

        /// <summary>
        /// Opens the cloud document of a document manager row; a file in a controlled folder
        /// follows the published version rules.
        /// </summary>
        public CloudDocumentFileOpener(INavigationContext context, string ettId, string dmcId, bool isControlledFolder) : base(context, (string)null)
        {
            this._ettId = ettId;
            this._dmcId = dmcId;
            this._isControlledFolder = isControlledFolder;
        }

        protected override LogFileDownloadRequest GetLogFileDownloadRequest()
        {
            // A blank or whitespace cloud id falls back to the base request, so the download is
            // still logged by document.
            if (!string.IsNullOrWhiteSpace(_dmcId))
                return new LogFileDownloadRequest
                {
                    DmcId = _dmcId,
                    VesselId = IsVesselView ? VMService.ModuleService.VesselDetails.VesselId : null
                };
            else
                return base.GetLogFileDownloadRequest();
        }

        public string DmcId
        {
            get { return _dmcId; }
            set
            {
                _dmcId = value;
                RaisePropertyChanged(() => DmcId);
            }
        }
    }
}
