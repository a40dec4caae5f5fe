/*
 * Shows, for one vessel, the report-work-done entries that were rejected and lets the user
 * acknowledge them or open one in detail. Selecting the tab or refreshing it reloads the list from
 * the vessel PMS service. Each row is wired back to RaiseCommandChanges, so a selection change
 * re-evaluates the Acknowledge and View commands that the context menu exposes. Acknowledging goes
 * through a confirmation dialog, then an async service call with the selected history ids, then a
 * success or error alert. On success a bool message is sent under the parent id token so that the
 * parent can refresh.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Command;
    using System.Collections.Generic;
    using System.Linq;    
    using Common.Module;
    using Framework.Common.Module.Patterns.Tabs;
    using Framework.Common.Module.ViewModelBase;
    using Framework.Common.Services;
    using Framework.Common.ViewModel;    
    using DataServices.Shared.Contracts;
    using DataServices.Shared.Contracts.Common;    
    using Framework.Common.ViewModel.Menu;
    using Framework.Common.Model.Icons;
    using Contracts.Custom.PlannedMaintenance;
    using GalaSoft.MvvmLight.Messaging;
    using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

    public class AcknowledgeRejectedRWDTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Vessel whose rejected entries are shown; its Identifier drives both the load and the
        /// acknowledge request, and both skip the service call when the vessel is null or the
        /// identifier is blank.
        /// </summary>
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Messenger token used to notify the parent after a successful acknowledge.
        /// </summary>
        private string _parentID;
        private SpecialisedObservableCollection<RejectedReportWorkDoneDetailViewModel> _rejectedRWDList;
        private List<MenuItem> _contextMenu;
        private RelayCommand _viewRWDDetailsCommand;
        private RelayCommand _acknowledgeCommand;

        public SpecialisedObservableCollection<RejectedReportWorkDoneDetailViewModel> RejectedRWDList
        {
            get { return _rejectedRWDList; }
            set
            {
                Set(() => RejectedRWDList, ref _rejectedRWDList, value);
            }
        }

        public List<MenuItem> ContextMenu
        {
            // Builds a new list on every read and stores it in the field; the commands inside are
            // the cached instances from the properties below.
            get { return _contextMenu = InitialiseContextMenu(); }
        }

        public RelayCommand ViewRWDDetailsCommand
        {
            get
            {
                // Created lazily and cached; RaiseCommandChanges relies on the field staying null
                // until something first reads the property.
                return _viewRWDDetailsCommand
                       ?? (_viewRWDDetailsCommand = new RelayCommand(ViewRWDDetails, CanViewRWDDetails));
            }
        }

        public RelayCommand AcknowledgeCommand
        {
            get
            {
                return _acknowledgeCommand
                       ?? (_acknowledgeCommand = new RelayCommand(Acknowledge, CanAcknowledge));
            }
        }

        /// <summary>
        /// Designer constructor; it sets no vessel or parent id, so a load from here finds no
        /// vessel and ends with an empty list.
        /// </summary>
        public AcknowledgeRejectedRWDTabViewModel() : base()
        {
            if (IsInDesignMode)
            {
                // Design Data
            }
        }

        public AcknowledgeRejectedRWDTabViewModel(INavigationContext context, UserMenuItem selectedVessel, string parentID)
            : base(context, "Acknowledge Rejected RWD", allowClose: false)
        {
            _selectedVessel = selectedVessel;
            _parentID = parentID;
        }

        public override void Refresh(Object parameter)
        {
            // The load is started and not awaited; RejectedRWDList is replaced when it finishes.
            var t = GetRejectedReportWorkDoneListAsync();
        }

        protected override void OnSelected()
        {
            // Reloads every time the tab is selected, before the base selection handling runs.
            var t = GetRejectedReportWorkDoneListAsync();
            base.OnSelected();
        }

        private List<MenuItem> InitialiseContextMenu()
        {
            List<MenuItem> contextMenu = new List<MenuItem>
            {
                new MenuItem
                {
                    Label = "Acknowledge",
                    Command = AcknowledgeCommand,
                    Icon = new ResourceIcon("CompleteWorkOrderGeometry")
                },
                new MenuItem
                {
                    Label = "View RWD Details",
                    Command = ViewRWDDetailsCommand,
                    Icon = new ResourceIcon("ViewWorkOrderGeometry")
                }
            };

            return contextMenu;
        }

        private async Task GetRejectedReportWorkDoneListAsync()
        {
            // Swaps in a fresh cancellation token for this load and passes it to the service call;
            // a cancelled call is swallowed, leaves result null and so ends with an empty list.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = GetCurrentCancellationToken();

            // The busy mark is removed in finally, so the indicator clears whether the call
            // returns, is skipped or is cancelled.
            AddIsBusy();
            List<RejectedReportWorkDoneDetail> result = null;

            try
            {
                if (_selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.Identifier))
                {
                    result = await VMService
                        .DataService.VesselPMSService.GetRejectedReportWorkDoneListToAcknowledege(
                            _selectedVessel.Identifier, cancelToken);

                }
            }
            catch (OperationCanceledException)
            {
                //Do nothing            
            }
            finally
            {
                RemoveIsBusy();
            }

            // Null and empty results both give an empty collection rather than null, so bindings
            // and the Can* checks always see a list.
            if (result != null && result.Any())
            {
                // Each row gets RaiseCommandChanges as its OnIsSelected callback; this is what
                // re-enables or disables the menu commands as rows are ticked.
                RejectedRWDList =
                    new SpecialisedObservableCollection<RejectedReportWorkDoneDetailViewModel>(
                        NavigationContext, result.Select(x => new RejectedReportWorkDoneDetailViewModel(x, NavigationContext)
                        { OnIsSelected = RaiseCommandChanges }));
            }
            else
            {
                RejectedRWDList = new SpecialisedObservableCollection<RejectedReportWorkDoneDetailViewModel>(NavigationContext);
            }
        }

        private void RaiseCommandChanges()
        {
            // Checks the backing fields rather than the properties, because reading a property
            // would create a command that nothing has bound yet.
            if (_acknowledgeCommand != null)
            {
                AcknowledgeCommand.RaiseCanExecuteChanged();
            }

            if (_viewRWDDetailsCommand != null)
            {
                ViewRWDDetailsCommand.RaiseCanExecuteChanged();
            }
        }

        private Boolean CanViewRWDDetails()
        {
            // Enabled only when exactly one row is selected, since the detail view opens a single
            // entry; with two of three rows ticked it is disabled.
            return RejectedRWDList != null && RejectedRWDList.Count(x => x.IsSelected) == 1;
        }

        private void ViewRWDDetails()
        {
            if (RejectedRWDList != null && RejectedRWDList.FirstOrDefault(x => x.IsSelected) != null)
            {
                var selectedWorkOrder = RejectedRWDList.FirstOrDefault(x => x.IsSelected);

                if (selectedWorkOrder != null)
                {
                    // Passes the vessel and the selected row's work order, history, schedule task,
                    // component and job ids; the trailing flags and null are fixed for this entry
                    // point.
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkHistoryDetail(
                    NavigationContext, _selectedVessel, selectedWorkOrder.WorkOrderId
                        , selectedWorkOrder.WOHistoryId, selectedWorkOrder.ScheduleTaskId
                        , selectedWorkOrder.ComponentId, selectedWorkOrder.JobId
                        , false, null, false, false
                    );
                }
            }
        }

        private Boolean CanAcknowledge()
        {
            // Needs both the module security permission for the given key and at least one
            // selected row; with two of three rows ticked and the permission held, both can be
            // acknowledged at once.
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance",
                       "1DE6FB28-F971-4650-BB66-1200601C7371").Permission &&
                       RejectedRWDList != null && RejectedRWDList.Any(x => x.IsSelected);
        }

        private void Acknowledge()
        {
            // Nothing is sent until the user answers; ConfirmAcknowledge receives the answer.
            VMService.DialogService.Confirm("Are you sure you want to acknowledge selected Report Work Order(s)",
               ConfirmAcknowledge);
        }

        private void ConfirmAcknowledge(bool? confirm)
        {
            // Only an explicit true proceeds; false or null does nothing.
            if (confirm.HasValue && confirm.Value)
            {
                var t = AcknowledgeRejectedRWDAsync();
            }
        }

        private async Task AcknowledgeRejectedRWDAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            UpdateResponse<AcknowledgeRejectReportWorkDoneRequest> response = null;

            try
            {
                // Checked again at send time; if the vessel or selection is missing, response
                // stays null and the error alert below is shown.
                if(_selectedVessel != null && !String.IsNullOrWhiteSpace(_selectedVessel.Identifier) 
                    && RejectedRWDList != null && RejectedRWDList.Any(x => x.IsSelected))
                {
                    var request = new AcknowledgeRejectReportWorkDoneRequest();
                    request.VesselId = _selectedVessel.Identifier;
                    // Sends the history ids of every selected row, in list order.
                    request.WorkOrderHistoryIds = RejectedRWDList.Where(x => x.IsSelected).Select(x => x.WOHistoryId).ToList();

                    response = await VMService.DataService.VesselPMSService.AcknowledgeRejectReportWorkDone(request, token);
                }
            }
            catch (OperationCanceledException)
            {
                //Do Nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null response, whether from a cancelled call or a failed guard, is reported as a
            // failure; any non-null response counts as success.
            if (response != null)
            {
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Success, "Rejected report work done acknowledged successfully.");
                // MvvmLight delivers this bool only to recipients registered with the same token,
                // here the parent id given at construction.
                Messenger.Default.Send(true, _parentID); // parent to refresh
            }
            else
            {
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error, "Failed to acknowledge rejected report work done.");
            }
        }

        public override void Cleanup()
        {
            // Drops the cached commands and cleans up and releases the row collection before the
            // base cleanup.
            _acknowledgeCommand = null;
            _viewRWDDetailsCommand = null;

            if (_rejectedRWDList != null)
            {
                _rejectedRWDList.Cleanup();
                _rejectedRWDList = null;
            }
            
            base.Cleanup();
        }
    }
}
