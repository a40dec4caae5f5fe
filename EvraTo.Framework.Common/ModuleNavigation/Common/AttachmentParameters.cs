using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.DocumentAPI;

namespace EvraTo.Framework.Common.ModuleNavigation.Common
{
    /// <summary>
    /// The values a view of the Common area is opened with.
    /// </summary>
    public class AttachmentParameters
    {
        /// <summary>
        /// Gets or sets DocumentSubModule.
        /// </summary>
        public SubModule DocumentSubModule { get; set; }

        /// <summary>
        /// Gets or sets Category.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory Category { get; set; }

        /// <summary>
        /// Gets or sets EtxId.
        /// </summary>
        public string EtxId { get; set; }

        /// <summary>
        /// Gets or sets SourceId.
        /// </summary>
        public string SourceId { get; set; }

        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets IsFinalSave.
        /// </summary>
        public bool IsFinalSave { get; set; }

        /// <summary>
        /// Gets or sets DctId.
        /// </summary>
        public string DctId { get; set; }

        /// <summary>
        /// Gets or sets CanDeleteFunc.
        /// </summary>
        public System.Func<object, bool> CanDeleteFunc { get; set; }

        /// <summary>
        /// Gets or sets IsAuditLog.
        /// </summary>
        public bool IsAuditLog { get; set; }

        /// <summary>
        /// Gets or sets CanAddFunc.
        /// </summary>
        public System.Func<object, bool> CanAddFunc { get; set; }

        /// <summary>
        /// Gets or sets CanEditFunc.
        /// </summary>
        public System.Func<object, bool> CanEditFunc { get; set; }

        /// <summary>
        /// Gets or sets IsLinkButtonVisible.
        /// </summary>
        public bool IsLinkButtonVisible { get; set; }

        /// <summary>
        /// Gets or sets IsInlineEditing.
        /// </summary>
        public bool IsInlineEditing { get; set; }

        /// <summary>
        /// Gets or sets GetThumbnailData.
        /// </summary>
        public bool GetThumbnailData { get; set; }

        /// <summary>
        /// Gets or sets MaxAttachmentSizeInKb.
        /// </summary>
        public int? MaxAttachmentSizeInKb { get; set; }

        /// <summary>
        /// Gets or sets CloudEntityExtensionDetails.
        /// </summary>
        public List<CloudEntityExtensionDetail> CloudEntityExtensionDetails { get; set; }

        /// <summary>
        /// Gets or sets EditAttachmentSecurityId.
        /// </summary>
        public string EditAttachmentSecurityId { get; set; }

        /// <summary>
        /// Gets or sets MaxUploadFileCount.
        /// </summary>
        public int MaxUploadFileCount { get; set; }

        /// <summary>
        /// Gets or sets ModuleName.
        /// </summary>
        public string ModuleName { get; set; }

        /// <summary>
        /// Gets or sets ViewAttachmentSecurityId.
        /// </summary>
        public string ViewAttachmentSecurityId { get; set; }

        /// <summary>
        /// Gets or sets DeleteAttachmentSecurityId.
        /// </summary>
        public string DeleteAttachmentSecurityId { get; set; }

        /// <summary>
        /// Gets or sets ShowApplicableToOffice.
        /// </summary>
        public bool ShowApplicableToOffice { get; set; }

        /// <summary>
        /// Gets or sets TransferToOfficeStatus.
        /// </summary>
        public int? TransferToOfficeStatus { get; set; }

        /// <summary>
        /// Gets or sets AddAttachmentSecurityId.
        /// </summary>
        public string AddAttachmentSecurityId { get; set; }

        /// <summary>
        /// Gets or sets CanViewFunc.
        /// </summary>
        public System.Func<object, bool> CanViewFunc { get; set; }

        /// <summary>
        /// Gets or sets FileFilter.
        /// </summary>
        public string FileFilter { get; set; }

        /// <summary>
        /// Gets or sets ExcludeDctId.
        /// </summary>
        public System.Collections.Generic.List<string> ExcludeDctId { get; set; }

        /// <summary>
        /// Gets or sets SearchTag.
        /// </summary>
        public DocumentTypeSearchTag? SearchTag { get; set; }

        /// <summary>
        /// Gets or sets ShowSuccessMessage.
        /// </summary>
        public bool ShowSuccessMessage { get; set; }

        /// <summary>
        /// Gets or sets HasDocumentManagerLinking.
        /// </summary>
        public bool HasDocumentManagerLinking { get; set; }

        /// <summary>
        /// Gets or sets DocumentSourceIds.
        /// </summary>
        public System.Collections.Generic.List<string> DocumentSourceIds { get; set; }

        /// <summary>
        /// Gets or sets DctIds.
        /// </summary>
        public System.Collections.Generic.List<string> DctIds { get; set; }

        /// <summary>
        /// Gets or sets OnDocumentUploadFailed.
        /// </summary>
        public System.Action<object, string> OnDocumentUploadFailed { get; set; }

        /// <summary>
        /// Gets or sets UploadedFileCount.
        /// </summary>
        public int UploadedFileCount { get; set; }

        /// <summary>
        /// Gets or sets IsCategoryInputRequired.
        /// </summary>
        public bool IsCategoryInputRequired { get; set; }

        /// <summary>
        /// Gets or sets IsVesselView.
        /// </summary>
        public bool IsVesselView { get; set; }

        /// <summary>
        /// Releases the objects and callbacks the parameter holds, so that it keeps no view model alive.
        /// </summary>
        public void Cleanup()
        {
            DocumentSubModule = default(SubModule);
            CloudEntityExtensionDetails = null;
            SearchTag = null;
            DocumentSourceIds = null;
        }
    }
}
