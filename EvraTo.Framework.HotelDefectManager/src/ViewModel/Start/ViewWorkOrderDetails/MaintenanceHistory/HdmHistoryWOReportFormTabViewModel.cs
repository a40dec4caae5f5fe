/*
 * Builds the "REPORT FORM" tab of a work order's maintenance history, pairing a vessel header, the
 * shared work-order record and a hotel report form view model. The runtime constructor fills these
 * in order: header first, then the shared record, then a report form built from the parent and
 * grouping ids and their table kinds. The parameterless constructor uses the design context and,
 * only in design mode, loads a sample report form and work order. Cleanup releases the report form
 * before the base tab cleans up.
 */
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.ReportForm;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails.MaintenanceHistory
{
    public class HdmHistoryWOReportFormTabViewModel : TabItemViewModel
    {
        #region Variables

        private HotelReportFormMainViewModel _reportForm;
        private VesselHeaderDetailViewModel _headerDetail;
        private HDMReportWorkOrder _sharedObject;

        #endregion

        #region Properties

        public HotelReportFormMainViewModel ReportForm
        {
            get { return _reportForm; }
            set { Set(() => ReportForm, ref _reportForm, value); }
        }

        public VesselHeaderDetailViewModel HeaderDetail
        {
            get { return _headerDetail; }
            set { Set(() => HeaderDetail, ref _headerDetail, value); }
        }

        public HDMReportWorkOrder SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        #endregion

        #region Constructor

        public HdmHistoryWOReportFormTabViewModel(INavigationContext context, VesselPreviewViewModel headerDetail,
         HDMReportWorkOrder sharedObject, string parentId, FormParentTable parentTable, string groupingId,
            FormGroupTable groupTable, bool canChangeTabOnDirty, bool showBottomMargin)
            : base(context, "REPORT FORM", canChangeTabOnDirty, false)
        {
            // The header is built from this tab's NavigationContext and ID, which are read here
            // after the base constructor has already run.
            SetVesselHeaderDetail(headerDetail);
            SharedObject = sharedObject;
            // showBottomMargin passes straight through, and the final argument is always null from
            // this constructor.
            ReportForm = new HotelReportFormMainViewModel(context, parentId, parentTable, groupingId,
                groupTable, showBottomMargin, null);
        }

        public HdmHistoryWOReportFormTabViewModel() : base(NavigationContext.DesignContext(), "REPORT FORM", true, false)
        {
            if (IsInDesignMode) GetDummyDetails();
        }

        #endregion

        #region Dummy Data

        void GetDummyDetails()
        {
            ReportForm = new HotelReportFormMainViewModel();
            SharedObject = new HDMReportWorkOrder
            {
                JobName = "Check Length and Remarks",
                ComponentName = "Main Engine",
                DueDate = System.DateTime.Now,
                DueInterval = 6,
                DueDateIntervalType = "Months",
                JobType = "Adjust",
                ApproverRank = "Chief Engineer",
                OfficeApprovalRequired = true,
                ReportedBy = "Doe, Jane",
                ReportedOn = System.DateTime.Now.AddDays(-5)
            };
        }

        #endregion

        #region Methods

        private void SetVesselHeaderDetail(VesselPreviewViewModel vesselHeaderDetail)
        {
            // The header is created only when none exists, so a repeated call keeps the existing
            // header and replaces only its vessel detail.
            if (HeaderDetail == null)
            {
                HeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            // A preview with an entity is copied into a new VesselPreviewViewModel tied to this
            // tab's context; a null preview, or one without an entity, yields an empty preview, so
            // VesselDetail is never left null.
            if (vesselHeaderDetail != null && vesselHeaderDetail.Entity != null)
            {
                HeaderDetail.VesselDetail = new VesselPreviewViewModel(vesselHeaderDetail.Entity, NavigationContext);
            }
            else
            {
                HeaderDetail.VesselDetail = new VesselPreviewViewModel(NavigationContext);
            }
        }

        public override void Cleanup()
        {
            // Only the report form is cleaned here, and it is set to null so a second Cleanup
            // skips it.
            if (ReportForm != null)
            {
                ReportForm.Cleanup();
                ReportForm = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
