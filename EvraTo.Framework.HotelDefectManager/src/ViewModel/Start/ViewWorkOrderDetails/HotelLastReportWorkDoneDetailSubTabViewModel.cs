/*
 * Details sub-tab for the last report-work-done of one work order. The constructor captures the
 * work-order id, its status and the vessel. Refresh loads the report details through a
 * HotelWorkOrderDetailsViewModel. The edit command is enabled only for a Completed status and
 * navigates to the report-work-done screen, passing the loaded history id when there is one.
 */
using GalaSoft.MvvmLight.Command;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails
{
    public class HotelLastReportWorkDoneDetailSubTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Both this id and the status below are copied once at construction and are not refreshed
        /// later.
        /// </summary>
        private string _workOrderId;
        private UserMenuItem _selectedVessel;
        private string _workOrderStatusId;

        private HDMReportWorkOrderViewModel _workOrderDetails;

        private HotelWorkOrderDetailsViewModel _reportWorkDoneDetails;
        public HotelWorkOrderDetailsViewModel ReportWorkDoneDetails
        {
            get => _reportWorkDoneDetails;
            set => Set(() => ReportWorkDoneDetails, ref _reportWorkDoneDetails, value);
        }

        private RelayCommand _editreportWorkDoneCommand;
        public RelayCommand EditReportWorkDoneCommand
        {
            get
            {
                // The command is created on first access and reused after that.
                return _editreportWorkDoneCommand ??
                    (_editreportWorkDoneCommand = new RelayCommand(NavigateEditReportWorkDone, CanNavigateEditReportWorkDone));
            }
        }


        public HotelLastReportWorkDoneDetailSubTabViewModel(INavigationContext context, bool canChangeTabOnDirty, UserMenuItem selectedVessel, HDMReportWorkOrderViewModel workOrderDetails) : base(context, "DETAILS", canChangeTabOnDirty, true)
        {
            _selectedVessel = selectedVessel;
            _workOrderDetails = workOrderDetails;

            // With null details, the id and status stay null, so Parameter is null and the edit
            // command stays disabled.
            if(_workOrderDetails != null)
            {
                _workOrderId = _workOrderDetails.HdwId;
                _workOrderStatusId = _workOrderDetails.StatusId;
            }

            Parameter = _workOrderId;
        }
        public HotelLastReportWorkDoneDetailSubTabViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "DETAILS", true)
        {
            if (IsInDesignMode)
            {
                ReportWorkDoneDetails = new HotelWorkOrderDetailsViewModel();
            }
        }


        public override void Refresh(object parameter)
        {
             // Fire-and-forget: Refresh returns before the details load.
             _ = GetReportWorkDoneDetails();
        }

        private async Task GetReportWorkDoneDetails()
        {
            // A null vessel passes a null identifier. The new view model goes into the backing
            // field, so ReportWorkDoneDetails raises no change notice from this line.
            _reportWorkDoneDetails = new HotelWorkOrderDetailsViewModel(NavigationContext, _workOrderId, null, _selectedVessel?.Identifier, false,false);
            await _reportWorkDoneDetails.RefreshLastReportWorkDoneDetails();
        }

        private bool CanNavigateEditReportWorkDone()
        {
            // Compares the status captured at construction with the string key of Completed; a
            // status change after construction does not affect this check.
            return _workOrderStatusId  == EnumsHelper.GetKeyValue<HotelDefectWorkOrderStatus>(HotelDefectWorkOrderStatus.Completed);
        }

        private void NavigateEditReportWorkDone()
        {
            string hrwId = null;
            // Before the details load, or when they hold no work order, hrwId stays null and
            // navigation goes ahead without a history id.
            if (_reportWorkDoneDetails != null && _reportWorkDoneDetails.WorkOrderDetail != null)
                hrwId = _reportWorkDoneDetails.WorkOrderDetail.HrwId;

            VMService.ModuleNavigationService.HotelDefectManager.NavigateReportWorkDone(ID, _workOrderId, _selectedVessel, hrwId, true);
        }

        /// <summary>
        /// _workOrderDetails is the same instance the parent tab passes in, and the parent also
        /// cleans it up in its own Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if(ReportWorkDoneDetails != null)
            {
                ReportWorkDoneDetails.Cleanup();
                ReportWorkDoneDetails = null;
            }

            if(_workOrderDetails != null)
            {
                _workOrderDetails.Cleanup();
                _workOrderDetails = null;
            }

            base.Cleanup();
        }

    }
}
