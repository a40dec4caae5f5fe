/*
 * Provides the "RWD DETAILS" tab, which shows report-of-work-done information for a hotel defect
 * work order. It builds two sub tabs, details and attachments, from the work order details it
 * receives and hosts them in a TabCollectionViewModel. The main constructor stores the vessel id
 * and name before building the sub tabs, because InitialiseSubTabs reads them. A parameterless
 * constructor with a design context exists for the designer, and Cleanup tears down the sub tab
 * collection.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.EditReportWorkDone;
using Default = EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddHotelDefect
{
    public class ViewDefectRwdTabViewModel : TabItemViewModel<HotelDefectWorkOrderViewModel>
    {
        private string _vesselId;
        private HotelDefectManagerStartParameter _selectedWorkOrder;
        private string _hdwId;

        private EditReportWorkDoneDetailsTabViewModel _detailsTab;
        private EditReportWorkDoneTaskDetailsTabViewModel _taskDetailTab;
        private EditReportWorkDoneAttachmentsTabViewModel _attachmentTab;
        private string _vesselName;

        #region Properties
        private TabCollectionViewModel _subItems;
        public TabCollectionViewModel SubItems
        {
            get
            {
                return _subItems;
            }
            set
            {
                Set(() => SubItems, ref _subItems, value);

            }
        }
        #endregion

        #region Constructor

        public ViewDefectRwdTabViewModel(INavigationContext navigtionContext, string vesselId, HotelDefectManagerStartParameter selectedWO, HotelDefectReportWorkOrderViewModel workOrderDetails, string vesselName)
            : base(navigtionContext, "RWD DETAILS", isCollapsable: false, isDialog: false)
        {
            // An empty or whitespace HdwId is normalised to null, as is a missing work order.
            _hdwId = selectedWO != null && !string.IsNullOrWhiteSpace(selectedWO.HdwId) ? selectedWO.HdwId : null;
            _selectedWorkOrder = selectedWO;
            _vesselId = vesselId;
            _vesselName = vesselName;
            // This must run after the vessel fields are set, since the sub tabs are given
            // _vesselName and _vesselId.
            InitialiseSubTabs(workOrderDetails);
        }

        /// <summary>
        /// This constructor builds no sub tabs, so SubItems stays null, and Cleanup's null check
        /// covers that case.
        /// </summary>
        public ViewDefectRwdTabViewModel()
            : base(Default.NavigationContext.DesignContext(), "RWD DETAILS", isCollapsable: false) { }

        #endregion

        #region Methods

        private void InitialiseSubTabs( HotelDefectReportWorkOrderViewModel _workOrderDetails)
        {
            // The details tab receives the vessel name, while the attachments tab receives the
            // vessel id.
            this._detailsTab = new EditReportWorkDoneDetailsTabViewModel(this.NavigationContext, _workOrderDetails, true, _vesselName);
            this._attachmentTab = new EditReportWorkDoneAttachmentsTabViewModel(this.NavigationContext, _workOrderDetails, _vesselId,true);

            // The order of the arguments sets the tab order: details first, then attachments.
            SubItems = new TabCollectionViewModel(NavigationContext, true, this._detailsTab,
                this._attachmentTab);
        }

        /// <summary>
        /// Clean Up
        /// </summary>
        public override void Cleanup()
        {
            if (SubItems != null)
            {
                // The collection is cleaned before being released so that each sub tab is torn
                // down with this tab.
                SubItems.Cleanup();
                SubItems = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
