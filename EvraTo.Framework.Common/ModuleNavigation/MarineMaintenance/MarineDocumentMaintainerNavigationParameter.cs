using EvraTo.Framework.Common.Model.DocumentAPI;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Document;
namespace EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance
{
    /// <summary>
    /// The values a view of the MarineMaintenance area is opened with.
    /// </summary>
    public class MarineDocumentMaintainerNavigationParameter
    {
        /// <summary>
        /// Gets or sets ParentId.
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets DocumentCategoryTypeId.
        /// </summary>
        public string DocumentCategoryTypeId { get; set; }

        /// <summary>
        /// Gets or sets DocumentCategoryHeader.
        /// </summary>
        public EvraTo.Contracts.Custom.MarineDocumentMaintainer.MarineDocumentMaintainerResponse DocumentCategoryHeader { get; set; }

        /// <summary>
        /// Gets or sets DocumentCategory.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory DocumentCategory { get; set; }

        /// <summary>
        /// Gets or sets EtxId.
        /// </summary>
        public string EtxId { get; set; }

        /// <summary>
        /// Gets or sets SourceId.
        /// </summary>
        public string SourceId { get; set; }

        /// <summary>
        /// Gets or sets SubModuleId.
        /// </summary>
        public string SubModuleId { get; set; }

        /// <summary>
        /// Gets or sets UserName.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets PopupTitle.
        /// </summary>
        public string PopupTitle { get; set; }

        /// <summary>
        /// Gets or sets Document.
        /// </summary>
        public DocumentDetail Document { get; set; }

        /// <summary>
        /// Gets or sets FileFilter.
        /// </summary>
        public string FileFilter { get; set; }

        /// <summary>
        /// Gets or sets HideAddButton.
        /// </summary>
        public bool HideAddButton { get; set; }

        /// <summary>
        /// Gets or sets IsViewMode.
        /// </summary>
        public bool IsViewMode { get; set; }

        /// <summary>
        /// Gets or sets UpdateAction.
        /// </summary>
        public System.Action<object> UpdateAction { get; set; }

        /// <summary>
        /// Gets or sets BookmarkTitle.
        /// </summary>
        public string BookmarkTitle { get; set; }

        /// <summary>
        /// Gets or sets IsEditMode.
        /// </summary>
        public bool IsEditMode { get; set; }

        /// <summary>
        /// Gets or sets CloudEntityExtensionDetails.
        /// </summary>
        public List<CloudEntityExtensionDetail> CloudEntityExtensionDetails { get; set; }

        /// <summary>
        /// Gets or sets SelectedDocumentEntity.
        /// </summary>
        public DocumentDetail SelectedDocumentEntity { get; set; }
    }
}
