/*
 * Loads the standing work orders of one vessel into a list, tracks which order is selected, and
 * lets the user report work done on that order. Refresh reads the vessel from a navigation
 * parameter dictionary and replaces the list and the side details panel. It then starts a load
 * that is not awaited and appends the results when they arrive. Changing the selection re-checks
 * the report command and sends a selection message keyed to the navigation context. Reporting
 * either saves the order first or navigates straight away, and then closes this view.
 */
namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddStandingWO
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Messaging;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Model.VesselHDM;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;

    public class HdmStandingWorkOrderNavigationViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Passed to the load request. It is empty when the dictionary holds a null vessel, and
        /// keeps its previous value when Refresh gets no dictionary.
        /// </summary>
        private string _vesselId;
        private UserMenuItem _selectedVessel;
        private SpecialisedObservableCollection<TriggerStandingWorkOrderViewModel> _workOrders;
        private TriggerStandingWorkOrderViewModel _selectedWorkOrder;
        private HdmStandingWOSideDetailsViewModel _sideDetails;
        private RelayCommand _reportWorkDoneCommand;

        public SpecialisedObservableCollection<TriggerStandingWorkOrderViewModel> WorkOrders
        {
            get
            {
                return _workOrders;
            }
            set
            {
                Set(() => WorkOrders, ref _workOrders, value);
            }
        }

        public TriggerStandingWorkOrderViewModel SelectedWorkOrder
        {
            get
            {
                return _selectedWorkOrder;
            }
            set
            {
                // Set returns true only when the value actually changes, so picking the same order
                // again neither re-checks the command nor resends the message.
                if (Set(() => SelectedWorkOrder, ref _selectedWorkOrder, value))
                {
                    OnSelectedScheduleTaskChanged();
                }
            }
        }

        public HdmStandingWOSideDetailsViewModel SideDetails
        {
            get
            {
                return _sideDetails;
            }
            set
            {
                Set(() => SideDetails, ref _sideDetails, value);
            }
        }

        public RelayCommand ReportWorkDoneCommand
        {
            get
            {
                // Created on first access. The can-execute check runs again only when
                // RaiseCommandChanges is called, which happens on every selection change.
                return _reportWorkDoneCommand ?? (_reportWorkDoneCommand = new RelayCommand(ReportWorkDone, CanReportWorkDone));
            }
        }

        public HdmStandingWorkOrderNavigationViewModel()
            : base("Standing Work Orders", "Standing work orders dialog box.", (BaseIconViewModel)null)
        {
            if (IsInDesignMode)
            {
            }
        }

        protected override void Refresh(object parameter)
        {
            // This must run first so that the side details panel and the load both use the vessel
            // from this navigation.
            ExtractParameters(parameter);
            // A new collection on each refresh drops earlier results. The load adds to whatever
            // WorkOrders holds when it finishes.
            WorkOrders = new SpecialisedObservableCollection<TriggerStandingWorkOrderViewModel>(NavigationContext);
            SideDetails = new HdmStandingWOSideDetailsViewModel(NavigationContext, false) { SelectedVessel = _selectedVessel };
            // Not awaited, so Refresh returns while loading is still in progress. Only
            // cancellation is caught inside the load.
            var loadTask = GetStandingWorkOrderDetails();
        }

        public override void RaiseCommandChanges()
        {
            ReportWorkDoneCommand?.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        private void ExtractParameters(object parameter)
        {
            var navigationParams = parameter as Dictionary<string, object>;

            if (navigationParams != null)
            {
                // The indexer throws if the key is missing, and the cast throws if the value is
                // not a UserMenuItem.
                _selectedVessel = (UserMenuItem)navigationParams["SelectedVessel"];
                _vesselId = _selectedVessel != null ? _selectedVessel.Identifier : string.Empty;
            }
        }

        private void ReportWorkDone()
        {
            if (SelectedWorkOrder == null)
            {
                return;
            }

            // With a status of empty or Completed, the order is saved first and navigation waits
            // for that save. With Open, navigation happens at once.
            if (string.IsNullOrEmpty(SelectedWorkOrder.StatusId) || SelectedWorkOrder.StatusId == EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Completed))
            {
                // Fire-and-forget. Navigation and closing happen inside CreateWorkOrder, and only
                // when the save succeeds.
                var createTask = CreateWorkOrder();
            }
            else
            {
                VMService.ModuleNavigationService.HotelDefectManager.NavigateReportWorkDone(ID,SelectedWorkOrder.PwoId, _selectedVessel, null, fromDashBoard: false);
                CloseAfterSave();
            }
        }

        private async Task CreateWorkOrder()
        {
            this.AddIsBusy();
            // The previous token is released before a new one is created, so this save runs under
            // its own token.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            UpdateResponse<string> result = null;
            try
            {
                var request = new SaveHDMStandingWorkOrderRequest()
                {
                    WorkOrderId = SelectedWorkOrder.PwoId,
                    RefetchAfterSave = true
                };
                result = await VMService.DataService.VesselHDMService.SaveHDMStandingWorkOrder(request, token);

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // The busy count is removed in the finally block, so it is balanced even when the
                // request is cancelled or throws.
                this.RemoveIsBusy();
            }
            // A cancelled or failed save leaves result null or unsuccessful. In that case the
            // dialog stays open and no navigation happens.
            if (result != null && result.OperationSuccess)
            {
                VMService.ModuleNavigationService.HotelDefectManager.NavigateReportWorkDone(this.ID, SelectedWorkOrder.PwoId, _selectedVessel, null, false);
                CloseAfterSave();
            }
        }

        private bool CanReportWorkDone()
        {
            // The command is enabled only when the selected order's status is blank, Completed or
            // Open. Any other status disables it.
            return _selectedWorkOrder != null &&
                (string.IsNullOrWhiteSpace(_selectedWorkOrder.StatusId) ||
                    (!string.IsNullOrWhiteSpace(_selectedWorkOrder.StatusId) &&
                        (_selectedWorkOrder.StatusId == EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Completed) ||
                            _selectedWorkOrder.StatusId == EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Open))));
        }

        private async Task GetStandingWorkOrderDetails()
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            // This uses GetCurrentCancellationToken after the release, while the save calls
            // CreateCurrentCancelationToken.
            var token = GetCurrentCancellationToken();
            List<Contracts.Custom.PlannedMaintenance.TriggerStandingWorkOrder> jobDetails = null;
            try
            {
                jobDetails = await VMService.DataService.VesselHDMService.GetHDMStandingWorkOrder(_vesselId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
            // A null or empty result leaves the freshly created list empty.
            if (jobDetails != null && jobDetails.Any())
            {
                // Each contract item is wrapped in its own TriggerStandingWorkOrderViewModel that
                // shares this view's NavigationContext.
                WorkOrders?.AddRange(jobDetails.Select(workOrder => new TriggerStandingWorkOrderViewModel(workOrder, NavigationContext)));
            }
        }

        private void OnSelectedScheduleTaskChanged()
        {
            // Runs before the null check, so clearing the selection also disables the command.
            RaiseCommandChanges();

            if (SelectedWorkOrder != null)
            {
                // The context ID scopes the message to this navigation. An empty string is sent
                // when there is no context.
                Messenger.Default.Send(new SelectionMessage<TriggerStandingWorkOrderViewModel>(SelectedWorkOrder, NavigationContext != null ? NavigationContext.ID : string.Empty));
            }
        }

        public override void Cleanup()
        {
            // Each child is cleaned up and then nulled, so a second call to Cleanup skips children
            // that are already released.
            if (_workOrders != null)
            {
                _workOrders.Cleanup();
                _workOrders = null;
            }

            if (_selectedWorkOrder != null)
            {
                _selectedWorkOrder.Cleanup();
                _selectedWorkOrder = null;
            }

            if (_sideDetails != null)
            {
                _sideDetails.Cleanup();
                _sideDetails = null;
            }

            // Setting this to null means any later access to ReportWorkDoneCommand builds a new
            // command.
            _reportWorkDoneCommand = null;

            base.Cleanup();
        }
    }
}
