/*
 * Tab page that shows a report form together with a vessel header for a report work order. The
 * main constructor builds the header from the supplied vessel preview, stores the shared work
 * order and creates the report form from the parent and grouping ids. The parameterless
 * constructor fills sample data only in design mode. Cleanup releases the report form before the
 * base cleanup runs.
 */
#region Using Directives

using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.DataServices.Shared.Enumerations.Common;

#endregion Using Directives

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ReportForm
{
    public class HotelViewReportFormTabViewModel : TabItemViewModel
    {
        #region Private Fields

        private HotelReportFormMainViewModel _reportForm;
        private VesselHeaderDetailViewModel _headerDetail;
        /// <summary>
        /// The work order passed in by the caller, exposed for binding; this class only stores it.
        /// </summary>
        private ReportWorkOrder _sharedObject;

        #endregion Private Fields

        #region Public Properties

        public HotelReportFormMainViewModel ReportForm
        {
            get
            {
                return _reportForm;
            }
            set
            {
                Set(() => ReportForm, ref _reportForm, value);
            }
        }

        public VesselHeaderDetailViewModel HeaderDetail
        {
            get
            {
                return _headerDetail;
            }
            set
            {
                Set(() => HeaderDetail, ref _headerDetail, value);
            }
        }

        public ReportWorkOrder SharedObject
        {
            get
            {
                return _sharedObject;
            }
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }

        #endregion Public Properties

        #region Constructor

        public HotelViewReportFormTabViewModel(INavigationContext context, VesselPreviewViewModel headerDetail, ReportWorkOrder sharedObject,
            string parentId, FormParentTable parentTable, string groupingId, FormGroupTable groupTable, bool canChangeTabOnDirty,
            bool showBottomMargin) :
            base(context, "REPORT FORM", canChangeTabOnDirty, false)
        {
            // The header is set up before the report form is created. It uses the tab's ID, which
            // is set by the base constructor.
            SetVesselHeaderDetail(headerDetail);
            SharedObject = sharedObject;
            // The final constructor argument is passed as null.
            ReportForm = new HotelReportFormMainViewModel(context, parentId, parentTable, groupingId, groupTable, showBottomMargin, null);
        }

        public HotelViewReportFormTabViewModel() : base(NavigationContext.DesignContext(), "REPORT FORM", true, false)
        {
            if (IsInDesignMode)
            {
                ReportForm = new HotelReportFormMainViewModel();
                SharedObject = new ReportWorkOrder
                {
                    JobName = "Check Length and Remarks",
                    ComponentName = "Main Engine",
                    DueDate = DateTime.Now,
                    DueInterval = 6,
                    DueDateIntervalType = "Months",
                    JobType = "Adjust",
                    ApproverRank = "Chief Engineer",
                    OfficeApprovalRequired = true,
                    ReportedBy = "Doe, Jane",
                    ReportedOn = DateTime.Now.AddDays(-5)
                };
            }
        }

        #endregion Constructor

        #region Private Methods

        private void SetVesselHeaderDetail(VesselPreviewViewModel vesselHeaderDetail)
        {
            // The header view model is created only once; later calls just replace its
            // VesselDetail.
            if (HeaderDetail == null)
            {
                HeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            if (vesselHeaderDetail != null && vesselHeaderDetail.Entity != null)
            {
                // A fresh VesselPreviewViewModel is built around the supplied entity instead of
                // reusing the caller's view model instance.
                HeaderDetail.VesselDetail = new VesselPreviewViewModel(vesselHeaderDetail.Entity, NavigationContext);
            }
            else
            {
                // With no preview or no entity, the header gets an empty preview instead of
                // staying null.
                HeaderDetail.VesselDetail = new VesselPreviewViewModel(NavigationContext);
            }
        }

        #endregion Private Methods
        public override void Cleanup()
        {
            // Only ReportForm is cleaned up here; the header and shared work order are left to the
            // base cleanup and the caller.
            if (ReportForm != null)
            {
                ReportForm.Cleanup();
                ReportForm = null;
            }
            base.Cleanup();
        }
    }
}
