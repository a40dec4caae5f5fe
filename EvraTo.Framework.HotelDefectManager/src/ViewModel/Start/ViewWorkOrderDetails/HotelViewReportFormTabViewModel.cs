/*
 * Report-form tab that shows a vessel header, a shared HDMReportWorkOrder for display, and a
 * HotelReportFormMainViewModel. The constructor sets the header from a vessel preview, stores the
 * shared object, and builds the report form from the parent and grouping keys and tables it is
 * given. Cleanup releases only the report form.
 */
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails
{
    public class HotelViewReportFormTabViewModel : TabItemViewModel
    {
        private Framework.HotelDefectManager.ViewModel.Start.ReportForm.HotelReportFormMainViewModel _reportForm;
        public Framework.HotelDefectManager.ViewModel.Start.ReportForm.HotelReportFormMainViewModel ReportForm
        {
            get => _reportForm;
            set => Set(() => ReportForm, ref _reportForm, value);
        }

        private VesselHeaderDetailViewModel _headerDetail;
        public VesselHeaderDetailViewModel HeaderDetail
        {
            get => _headerDetail;
            set => Set(() => HeaderDetail, ref _headerDetail, value);
        }

        private HDMReportWorkOrder _sharedObject;
        public HDMReportWorkOrder SharedObject
        {
            get => _sharedObject;
            set => Set(() => SharedObject, ref _sharedObject, value);
        }

      

        public HotelViewReportFormTabViewModel(INavigationContext context, Common.Module.ViewModel.VesselDashboard.VesselPreviewViewModel headerDetail, HDMReportWorkOrder sharedObject, string parentId,
            FormParentTable parentTable, string groupingId, FormGroupTable groupTable, bool canChangeTabOnDirty, bool showBottomMargin) : base(context, "REPORT FORM", canChangeTabOnDirty, false)
        {
            // The header is set up before the report form is created. Its view model is created
            // with this tab's ID.
            SetVesselHeaderDetail(headerDetail);
            SharedObject = sharedObject;

            // The parent and grouping ids and tables pass straight through to the form, which
            // decides what form data to show.
            ReportForm = new Framework.HotelDefectManager.ViewModel.Start.ReportForm.HotelReportFormMainViewModel(context, parentId, parentTable, groupingId, groupTable, showBottomMargin);
        }

        /// <summary>
        /// Creates HeaderDetail only once and reuses it on later calls. When the caller's preview
        /// has an entity, that entity is wrapped in a new preview bound to this tab's
        /// NavigationContext. A null preview or entity gives an empty preview instead.
        /// </summary>
        private void SetVesselHeaderDetail(Common.Module.ViewModel.VesselDashboard.VesselPreviewViewModel vesselHeaderDetail)
        {
            if (HeaderDetail == null)
            {
                HeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            if (vesselHeaderDetail != null && vesselHeaderDetail.Entity != null)
            {
                HeaderDetail.VesselDetail = new Common.Module.ViewModel.VesselDashboard.VesselPreviewViewModel(vesselHeaderDetail.Entity, NavigationContext);
            }
            else
            {
                HeaderDetail.VesselDetail = new Common.Module.ViewModel.VesselDashboard.VesselPreviewViewModel(NavigationContext);
            }
        }
        /// <summary>
        /// Designer-only constructor: sample form and work-order values appear only in design mode.
        /// </summary>
        public HotelViewReportFormTabViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "REPORT FORM", true, false)
        {
            if (IsInDesignMode)
            {
                ReportForm = new Framework.HotelDefectManager.ViewModel.Start.ReportForm.HotelReportFormMainViewModel();
                SharedObject = new HDMReportWorkOrder()
                {
                    JobName = "Check Length and Remarks",
                    ComponentName = "Main Engine",
                    DueDate = System.DateTime.Now,
                    DueInterval = 6,
                    DueDateIntervalType = "Months",
                    JobType = "Adjust",
                    ApproverRank = "Chief Engineer",
                    OfficeApprovalRequired = true,
                    ReportedBy = "Smith, Jordan",
                    ReportedOn = System.DateTime.Now.AddDays(-5)
                };
            }
        }

        public override void Cleanup()
        {
            // HeaderDetail and SharedObject are left as they are; only the report form is cleaned
            // before the base cleanup.
            if (ReportForm != null)
            {
                ReportForm.Cleanup();
                ReportForm = null;
            }
            base.Cleanup();
        }

    }
}
