/*
 * Loads a vessel's port calls that carry port alerts and shows them in two tabs, one with every
 * alert and one with only the alerts still unacknowledged for the signed-in user's rank.
 * RefreshAsync reads the vessel and parent ids from a parameter dictionary and sets the title. It
 * then loads the pending-count lookup and the vessel header side by side, fetches the port calls,
 * builds the tabs and hands each tab its alerts. The Acknowledge command saves the
 * acknowledgements chosen in the outstanding tab. On success it shows a message, notifies the
 * opener through the messenger under the parent id, and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Maintainer.PortOrLocationMaintainer;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModel.Port.VesselAlertAcknowledgement
{
    public partial class PendingAcknowledgementDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Comes from the optional HasOnlyPendingAlerts parameter and defaults to false; it picks
        /// the dialog title and is sent in the port-call request.
        /// </summary>
        private bool _hasOnlyPendingAlerts;
        /// <summary>
        /// Sent with the success message after a save, so whoever opened the dialog can match the
        /// notification.
        /// </summary>
        private string _parentId;
        private string _vesselId;
        private bool _isInViewMode;
        private PendingAcknowledgementAllAlertsTabViewModel _allAlertsTabViewModel;
        private PendingAcknowledgementOutstandingAlertsTabViewModel _outstandingAlertsTabViewModel;
        /// <summary>
        /// Port calls from the last fetch; not cleared before a new fetch, so a refresh that builds
        /// no request keeps the earlier list.
        /// </summary>
        private List<PortCallwithPortAlert> _activities;
        private bool _isConfirmationCheckboxVisible;
        /// <summary>
        /// Third condition of CanAcknowledge; only the public property sets it, nowhere in this
        /// class.
        /// </summary>
        private bool _hasUnAcknowledgeAlert;

        public bool IsConfirmationCheckboxVisible
        {
            get
            {
                return _isConfirmationCheckboxVisible;
            }
            set
            {
                Set(() => IsConfirmationCheckboxVisible, ref _isConfirmationCheckboxVisible, value);
            }
        }

        public bool HasUnAcknowledgeAlert
        {
            get
            {
                return _hasUnAcknowledgeAlert;
            }
            set
            {
                Set(() => HasUnAcknowledgeAlert, ref _hasUnAcknowledgeAlert, value);
            }
        }

        /// <summary>
        /// Service lookup with an added "All Port Calls" entry at index 0; the same list instance
        /// is given to both tabs.
        /// </summary>
        private List<Lookup> _pendingCountList;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private TabCollectionViewModel _tabItems;
        private RelayCommand _acknowledgeCommand;

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        public TabCollectionViewModel TabItems
        {
            get
            {
                return _tabItems;
            }
            private set
            {
                Set(() => TabItems, ref _tabItems, value);
            }
        }

        public RelayCommand AcknowledgeCommand
        {
            get
            {
                // Created on first access; Cleanup drops it, so the next access builds a new
                // command.
                return _acknowledgeCommand ?? (_acknowledgeCommand = new RelayCommand(Acknowledge, CanAcknowledge));
            }
        }

        /// <summary>
        /// The base title is only a default; SetDialogTitle replaces it on every refresh.
        /// </summary>
        public PendingAcknowledgementDialogViewModel() : base($"Port Alerts Pending Acknowledgement", $"Port Alerts Pending Acknowledgement", null)
        {
            if (IsInDesignMode)
            {
            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            SetDialogTitle();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // The lookup and the vessel header are independent and run concurrently. The port-call
            // fetch runs only after both finish, because it replaces the current cancellation
            // token that the lookup was given.
            var tasks = new List<Task>()
                    {
                        GetVesAttributeLookUp(token), GetVesselHeaderDetail(_vesselId)
                    };

            await Task.WhenAll(tasks);
            await GetPortCallWithPortAlert();
            InitialiseTabs();
     
            // The tabs get the same parameter object the dialog received.
            if (_tabItems != null) _tabItems.Refresh(parameter);

            // Runs after tab refresh so the tab view models exist; a failed or skipped fetch
            // leaves _activities null here, and both tabs then receive null.
            AssignTabProperties();
            
        }

        public override void RaiseCommandChanges()
        {
            // The null check avoids creating the command through the getter just to raise a
            // change.
            if (_acknowledgeCommand != null)
            {
                AcknowledgeCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public override bool Validate()
        {
            return base.Validate();
        }

        private void SetDialogTitle()
        {
            // For example, a missing HasOnlyPendingAlerts key leaves the flag false and gives
            // "Upcoming Port Alerts".
            Title = _hasOnlyPendingAlerts ? "Port Alerts Pending Acknowledgement" : "Upcoming Port Alerts";
        }

        private async Task GetVesAttributeLookUp(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // A cancellation is swallowed and leaves the list as it was; any other exception
                // reaches RefreshAsync through Task.WhenAll.
                _pendingCountList = await VMService.DataService.VesselServiceCoreAPI.GetVesAttributeLookUp(VesselAttributeLookup.AlertPendingAcknowledgements, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (_pendingCountList != null)
            {
                // Carries only a description, so it stands as the "all port calls" choice at the
                // top of the list.
                var allAlert = new Lookup
                {
                    Description = "All Port Calls"
                };
                _pendingCountList.Insert(0, allAlert);
            }
        }

        private async Task GetPortCallWithPortAlert()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Null when there is no vessel id; the service is then not called and _activities is
            // left unchanged.
            var request = GetPendingCountRequest();

            try
            {
                if (request != null)
                {
                    _activities = await VMService.DataService.MaintainerService.GetPortCallWithPortAlert(request, token);
                }

            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private PortCallWithPortAlertRequest GetPendingCountRequest()
        {
            var request = new PortCallWithPortAlertRequest();
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                request.VesselId = _vesselId;
                request.HasOnlyPendingAlerts = _hasOnlyPendingAlerts;
                // Always asks for every port call; the pending-only choice travels separately in
                // HasOnlyPendingAlerts.
                request.IsGetAllPortCall = true;
                return request;
            }
            return null;
        }

        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                var parameterValues = parameter as Dictionary<string, object>;
                if (parameterValues != null)
                {
                    // The indexer throws if VesselId or ParentId is missing. A null value converts
                    // to an empty string, which GetPendingCountRequest treats as no vessel. A
                    // parameter that is not a dictionary leaves all fields from the previous
                    // refresh.
                    _vesselId = Convert.ToString(parameterValues["VesselId"]);
                    _parentId = Convert.ToString(parameterValues["ParentId"]);
                    // Convert.ToBoolean accepts a bool or a "True"/"False" string; a missing key
                    // means false.
                    _hasOnlyPendingAlerts = parameterValues.ContainsKey("HasOnlyPendingAlerts") ? Convert.ToBoolean(parameterValues["HasOnlyPendingAlerts"]) : false;
                    _isInViewMode = parameterValues.ContainsKey("IsViewMode") ? Convert.ToBoolean(parameterValues["IsViewMode"]) : false;
                }
            }
        }

        /// <summary>
        /// Enabled only when the outstanding tab has expanders, at least one of them reports an
        /// acknowledged item, and HasUnAcknowledgeAlert is true; with no ticked expander, or with
        /// the flag false, the button stays disabled.
        /// </summary>
        private bool CanAcknowledge() => _outstandingAlertsTabViewModel?.PortExpanderList != null && _outstandingAlertsTabViewModel.PortExpanderList.Any(expander => expander.HasAnyAcknowledged()) && _hasUnAcknowledgeAlert;

        private void Acknowledge()
        {
            if (Validate())
            {
                // The command does not await the save; it returns while AcknowledgeAsync runs on.
                var task = AcknowledgeAsync();
            }
        }

        private async Task AcknowledgeAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            UpdateResponse<List<PortAlertAcknowledgementLogRequest>> response = null;
            var request = GetRequest();
            try
            {
                // A null or empty request skips the service call, and response then stays null, so
                // nothing further happens.
                if (request != null && request.Any())
                {
                    response = await VMService.DataService.MaintainerService.SavePortAlertAcknowledgementLog(request, token);
                }

            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }


            // Only a successful save shows the message, notifies and closes; otherwise the dialog
            // stays open with its current selections.
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Alerts acknowledged successfully.");
                // The payload is true together with _parentId.
                Messenger.Default.Send(new SelectionMessage<bool>(response.OperationSuccess, _parentId, null));
                CloseAfterSave();
            }
        }

        private List<PortAlertAcknowledgementLogRequest> GetRequest()
        {
            var outRequest = new List<PortAlertAcknowledgementLogRequest>();

            // Reads the outstanding tab without a null check; CanAcknowledge only enables the
            // command once that tab exists. With no expanders it returns null, which
            // AcknowledgeAsync treats as nothing to save.
            if (_outstandingAlertsTabViewModel.PortExpanderList != null && _outstandingAlertsTabViewModel.PortExpanderList.Any())
            {
                outRequest = _outstandingAlertsTabViewModel.PortExpanderList.GetAlertIds();
                return outRequest;
            }

            return null;
        }

        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // Built once and reused on later refreshes; only its VesselId changes before each
            // reload.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Builds the tabs once, the alerts still outstanding for the user's rank first (selected),
        /// then all alerts; both offer the pending-count choices just loaded.
        /// </summary>
        private void InitialiseTabs()
        {
            if (_tabItems == null)
            {
                // Each tab gets this dialog's RaiseCommandChanges, so a change inside a tab can
                // re-evaluate the Acknowledge command.
                _outstandingAlertsTabViewModel = new PendingAcknowledgementOutstandingAlertsTabViewModel(NavigationContext)
                {
                    ExternalCommandChanges = RaiseCommandChanges
                };
                _allAlertsTabViewModel = new PendingAcknowledgementAllAlertsTabViewModel(NavigationContext)
                {
                    ExternalCommandChanges = RaiseCommandChanges
                };
                TabItems = new TabCollectionViewModel(NavigationContext, _outstandingAlertsTabViewModel, _allAlertsTabViewModel);
            }

            // Assigned on every refresh, even when the tabs already exist, so they always get the
            // newly loaded lookup.
            _outstandingAlertsTabViewModel.PendingCountList = _pendingCountList;
            _allAlertsTabViewModel.PendingCountList = _pendingCountList;
        }

        private void AssignTabProperties()
        {
            if (_allAlertsTabViewModel != null)
            {
                _allAlertsTabViewModel.ExtractAlerts(_activities);
                _allAlertsTabViewModel.SetSelectedPendingCount();
            }

            if (_outstandingAlertsTabViewModel != null)
            {
                // Keeps a port call only if one of its mapped ranks matches the user's RankId and
                // is not acknowledged. For example, with user rank 5, ranks {5, unacknowledged}
                // keep the call, while {5, acknowledged} or only {7, unacknowledged} drop it. A
                // null MappedRank drops it too, and a null _activities passes null.
                _outstandingAlertsTabViewModel.ExtractAlerts(_activities?.Where(alert => alert.MappedRank != null && alert.MappedRank.Any(rank => rank.IsAcknowledged == false && rank.RnkId == VMService.ModuleService.VesselUserDetail.RankId)).ToList());
                _outstandingAlertsTabViewModel.SetSelectedPendingCount();
            }
        }

        public override void Cleanup()
        {
            // Setting _tabItems to null makes the next InitialiseTabs build fresh tab view models.
            if (_tabItems != null)
            {
                _tabItems.Cleanup();
                _tabItems = null;
            }
            _acknowledgeCommand = null;
            base.Cleanup();
        }
    }
}
