/*
 * Hosts the attachments sub tab of a defect work order. The constructor stores the vessel id, the
 * work order id and the view-mode flag, then calls Refresh. On its first call, Refresh builds a
 * DocumentDetailCollectionViewModel from those values; on every call, it refreshes that
 * collection. Cleanup tears the collection down and nulls it, so the next Refresh builds a new
 * one. The fields must be set before the first Refresh, because they are copied into the
 * attachment parameters only when the collection is created.
 */
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.Common;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect
{
    ///<summary>
    ///  Used for Defect Attachments
    ///</summary>

    public class DefectReportDetailAttachmentSubTabViewModel : TabItemViewModel
    {
        #region private properties
        /// <summary>
        /// Held only so Refresh can pass the vessel and work order ids to the attachment collection
        /// the first time it builds it.
        /// </summary>
        private string _vesselId;
        private string _defectWorkOrderId;
        #endregion private properties
        #region Public Methods

        #region Constructor

        public DefectReportDetailAttachmentSubTabViewModel(INavigationContext navigtionContext, bool canChangeTabOnDirty, string vesselId, string defectWorkOrderId, bool canAddAttachmentInViewMode)
            : base(navigtionContext, "ATTACHMENTS", canChangeTabOnDirty, false)
        {
            // These assignments must come before Refresh(null), which reads them into
            // AttachmentParameters.
            _vesselId = vesselId;
            _defectWorkOrderId = defectWorkOrderId;
            CanAddAttachmentInViewMode = canAddAttachmentInViewMode;
            // Refresh ignores its parameter, so null is passed.
            Refresh(null);
        }

        /// <summary>
        /// Builds against NavigationContext.DesignContext() and never calls Refresh, so Items stays
        /// null and both ids stay null.
        /// </summary>
        public DefectReportDetailAttachmentSubTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "ATTACHMENTS", true)
        {
        }

        #endregion Constructor

       

        public override void Refresh(object parameter)
        {
            // The collection is created once and reused on later calls, so changing
            // CanAddAttachmentInViewMode afterwards does not reach IsFinalSave of an existing
            // collection.
            if (Items == null)
            {
                AttachmentParameters attachmentViewParameters = new AttachmentParameters
                {
                    SourceId = _defectWorkOrderId,
                    VesselId = _vesselId,
                    DocumentSubModule = SubModule.DefectReportEdit,
                    Category = DocumentCategory.DefectManager_StartTabAttachmentsSubTab,
                    IsFinalSave = CanAddAttachmentInViewMode,
                    EtxId = "GLAS00000092"
                };

                // The parameters are handed over here, and the ids are not read again while this
                // collection lives.
                Items = new DocumentDetailCollectionViewModel(this.NavigationContext, attachmentViewParameters);
            }
            Items.Refresh();
        }

        public override void Cleanup()
        {
            if (Items != null)
            {
                Items.Cleanup();
                // Nulling Items lets a later Refresh rebuild the collection instead of refreshing
                // a cleaned-up one.
                Items = null;
            }

            // The child collection is released before the base class cleans up.
            base.Cleanup();
        }

        #endregion Public Methods

        #region Public Properties

        #region Attachments

        private DocumentDetailCollectionViewModel _items;
        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            // Assigned through the inherited Set helper so bound views are told when the
            // collection is created or released.
            set { Set(() => Items, ref _items, value); }
        }

        private bool _canAddAttachmentInViewMode;
        public bool CanAddAttachmentInViewMode
        {
            get { return _canAddAttachmentInViewMode; }
            set { Set(() => CanAddAttachmentInViewMode, ref _canAddAttachmentInViewMode, value); }
        }

        #endregion Attachments
        #endregion Public Properties

    }
}
