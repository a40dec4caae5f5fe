using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails.MaintenanceHistory
{
    /// <summary>
    /// Defines the <see cref="HdmHistoryWOAttachmentTabViewModel" />
    /// </summary>
    public class HdmHistoryWOAttachmentTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Defines the _workOrderHistoryId
        /// </summary>
        private string _workOrderHistoryId;

        /// <summary>
        /// Defines the _vesselId
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Defines the _attachments
        /// </summary>
        private DocumentDetailCollectionViewModel _attachments;

        /// <summary>
        /// Gets or sets the Attachments
        /// </summary>
        public DocumentDetailCollectionViewModel Attachments
        {
            get { return this._attachments; }
            set { this.Set(nameof(this.Attachments), ref this._attachments, value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HdmHistoryWOAttachmentTabViewModel"/> class.
        /// </summary>
        /// <param name="context">The context<see cref="INavigationContext"/></param>
        /// <param name="changeTabOnDirty">The changeTabOnDirty<see cref="bool"/></param>
        /// <param name="vesselId">The vesselId<see cref="string"/></param>
        /// <param name="workOrderHistoryId">The workOrderHistoryId<see cref="string"/></param>
        public HdmHistoryWOAttachmentTabViewModel(INavigationContext context, bool changeTabOnDirty, string vesselId, string workOrderHistoryId) : base(context, "ATTACHMENTS", changeTabOnDirty, false)
        {
            _vesselId = vesselId;
            _workOrderHistoryId = workOrderHistoryId;
            // The history id is set as the tab parameter so Refresh calls made for this tab carry
            // it.
            Parameter = _workOrderHistoryId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HdmHistoryWOAttachmentTabViewModel"/> class.
        /// </summary>
        public HdmHistoryWOAttachmentTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "ATTACHMENTS", false, false)
        {
            if (this.IsInDesignMode)
            {
                this.Attachments = new DocumentDetailCollectionViewModel();
            }
        }

        /// <summary>
        /// The Refresh
        /// </summary>
        public override void Refresh(object parameter)
        {
            // The collection is created once on first refresh and then reused; later refreshes
            // only reset its parameters and reload.
            if (this.Attachments == null)
            {
                this.Attachments = new DocumentDetailCollectionViewModel(this.NavigationContext, new EvraTo.Framework.Common.ModuleNavigation.Common.AttachmentParameters());
            }

            // If Parameters is null, the reload below still runs, without the vessel, source or
            // category filter.
            if (this.Attachments != null && this.Attachments.Parameters != null)
            {
                this.Attachments.Parameters.VesselId = _vesselId;
                this.Attachments.Parameters.SourceId = _workOrderHistoryId;
                this.Attachments.Parameters.DocumentSubModule = SubModule.HotelDrillingMaintenance;
                this.Attachments.Parameters.Category = EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.HdmWorkOrderHistory;
                // Fixed EtxId sent with every attachment query for work order history.
                this.Attachments.Parameters.EtxId = "GLAS00000103";
            }
            this.Attachments.Refresh();
        }

        /// <summary>
        /// The Cleanup
        /// </summary>
        public override void Cleanup()
        {
            if (this.Attachments != null)
            {
                this.Attachments.Cleanup();
                this.Attachments = null;
            }
            base.Cleanup();
        }
    }
}
