/*
 * Shows the details sub-tab of the last report-work-done view and offers a command that opens the
 * report-work-done editor for the same work order. The parent tab passes in a
 * WorkOrderDetailsViewModel that is already loaded; this tab exposes it for binding and cleans it
 * up later. The edit command is enabled only while the stored status id equals the open job status
 * key. When it runs, it packs the work order, history and schedule task ids and the vessel into a
 * dictionary for the module navigation service.
 */
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder
{
    public class LastReportWorkDoneDetailSubTabViewModel : TabItemViewModel
    {
        #region Private Member Declarations

        private string _workOrderId;
        private UserMenuItem _selectedVessel;
        private string _workOrderStatusId;
        private string _scheduleTaskId;

        /// <summary>
        /// This tab owns the instance once it is assigned: Cleanup calls its Cleanup and then drops
        /// the reference.
        /// </summary>
        private WorkOrderDetailsViewModel _workOrderDetails;

        #endregion Private Member Declarations

        #region Public Properties

        public WorkOrderDetailsViewModel WorkOrderDetails
        {
            get { return _workOrderDetails; }
            set
            {
                Set(() => WorkOrderDetails, ref _workOrderDetails, value);
            }
        }

        #endregion Public Properties

        #region Commands

        private RelayCommand _editreportWorkDoneCommand;
        public RelayCommand EditReportWorkDoneCommand
        {
            get
            {
                // The command is created on first access, so every binding shares one instance,
                // and CanNavigateEditReportWorkDone serves as its can-execute check.
                return _editreportWorkDoneCommand ?? (_editreportWorkDoneCommand = new RelayCommand(NavigateEditReportWorkDone, CanNavigateEditReportWorkDone));
            }
        }

        #endregion Commands

        public LastReportWorkDoneDetailSubTabViewModel(INavigationContext context, bool canChangeTabOnDirty,
            string workOrderId, UserMenuItem selectedVessel, string workOrderStatusId,
            WorkOrderDetailsViewModel workOrderDetails)
            : base(context, "DETAILS", canChangeTabOnDirty, true)
        {
            // The status id is captured once here, so the command's enabled state does not change
            // if the work order status changes later.
            _workOrderId = workOrderId;
            _selectedVessel = selectedVessel;
            _workOrderStatusId = workOrderStatusId;

            WorkOrderDetails = workOrderDetails;

            Parameter = workOrderId;
        }

        public LastReportWorkDoneDetailSubTabViewModel()
            : base(DefaultNavigationContext.DesignContext(), "DETAILS", true)
        {
            // The parameterless constructor serves the designer, and outside design mode
            // WorkOrderDetails stays null.
            if (IsInDesignMode)
            {
                WorkOrderDetails = new WorkOrderDetailsViewModel();
            }
        }

        // ReSharper disable once MemberCanBeMadeStatic.Local
        private bool CanNavigateEditReportWorkDone()
        {
            // The stored status id is compared with the string key of JobStatus.Open, so any other
            // status id leaves the edit command disabled.
            return _workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.Open);
        }

        private void NavigateEditReportWorkDone()
        {
            string workOrderHistoryId = null;
            string scheduleTaskId = null;

            // If the details or their WorkOrderDetail are missing, both ids stay null and
            // navigation still goes ahead with null entries.
            if (WorkOrderDetails != null && WorkOrderDetails.WorkOrderDetail != null)
            {
                workOrderHistoryId = WorkOrderDetails.WorkOrderDetail.PwhId;
                scheduleTaskId = WorkOrderDetails.WorkOrderDetail.PstId;
            }

            // ParentId is this tab's own ID. The EditReportWorkDone entry set to true marks the
            // navigation request as an edit rather than a plain view.
            var dic = new Dictionary<string, object>
            {
                {"ParentId", ID},
                {"WorkOrderId", _workOrderId},
                {"WorkOrderHistoryId", workOrderHistoryId},
                {"ScheduleTaskId", scheduleTaskId},
                {"EditReportWorkDone", true},
                {"VesselDetail", _selectedVessel}
            };

            //Navigate to View/Add Report Work Done
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateReportWorkDone(dic);
        }

        public override void Cleanup()
        {
            // Cleanup runs on the details before the property is cleared, so the setter notifies
            // bindings only after the object has been torn down.
            if (WorkOrderDetails != null)
            {
                WorkOrderDetails.Cleanup();
                WorkOrderDetails = null;
            }

            base.Cleanup();
        }
    }
}
