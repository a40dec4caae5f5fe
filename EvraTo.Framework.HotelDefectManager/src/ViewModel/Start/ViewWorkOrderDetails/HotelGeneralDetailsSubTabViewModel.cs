/*
 * Summary tab for one work order. It keeps the work-order and component view models it is given
 * and builds a HotelNonCBMSummarySubTabViewModel from them on each Refresh, exposed as Summary.
 * The tab's Parameter is the work order's HdwId, and Cleanup releases all three child view models.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.UI;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails.NonCBMJobs;
using WorkOrderDetail = EvraTo.Contracts.Custom.PlannedMaintenance.WorkOrderDetail;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails
{
    public class HotelGeneralDetailsSubTabViewModel : TabItemViewModel
    {
        private ComponentSearchResponseViewModel _componentDetail;

        private HDMReportWorkOrderViewModel _workOrderDetail;
        public HDMReportWorkOrderViewModel WorkOrderDetail
        {
            get => _workOrderDetail;
            set => Set(() => WorkOrderDetail, ref _workOrderDetail, value);
        }

        private BaseViewModel _summary;
        public BaseViewModel Summary
        {
            get => _summary;
            set => Set(() => Summary, ref _summary, value);
        }

        public HotelGeneralDetailsSubTabViewModel(INavigationContext navigtionContext, bool canChangeTabOnDirty, HDMReportWorkOrderViewModel workOrderDetail, ComponentSearchResponseViewModel componentDetail) : base(navigtionContext, "SUMMARY", canChangeTabOnDirty, true)
        {
            WorkOrderDetail = workOrderDetail;
            _componentDetail = componentDetail;

            // workOrderDetail must not be null here, or this line throws.
            Parameter = workOrderDetail.HdwId;
        }
        /// <summary>
        /// The parameterless constructor is for the designer and fills sample data only in design
        /// mode.
        /// </summary>
        public HotelGeneralDetailsSubTabViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "SUMMARY", true)
        {
            if (IsInDesignMode)
            {
                WorkOrderDetail = new HDMReportWorkOrderViewModel(Common.Services.Default.NavigationContext.DesignContext());
                Summary = new HotelNonCBMSummarySubTabViewModel();
            }
        }


        /// <summary>
        /// Ignores the parameter: each call builds a new Summary from the details stored at
        /// construction.
        /// </summary>
        public override void Refresh(object parameter)
        {
            Summary = new HotelNonCBMSummarySubTabViewModel(NavigationContext, WorkOrderDetail, _componentDetail);
        }

        /// <summary>
        /// The work-order and component view models came from the caller but are cleaned up here,
        /// so the caller must not use them after this tab is cleaned up.
        /// </summary>
        public override void Cleanup()
        {
            if(WorkOrderDetail != null)
            {
                WorkOrderDetail.Cleanup();
                WorkOrderDetail = null;
            }

            if (_componentDetail != null)
            {
                _componentDetail.Cleanup();
                _componentDetail = null;
            }

            if(Summary != null)
            {
                Summary.Cleanup();
                Summary = null;
            }

            base.Cleanup();
        }
    }
}
