/*
 * Drives a port services dialog. RefreshAsync reads a parameter dictionary into fields, loads the
 * port header and an optional port call header, then builds the tabs once and refreshes them with
 * the port id. When there is a vessel id, the alerts tab owns the acknowledgement state: it
 * reports changes through ExternalChanges and produces the save request. The dialog then saves
 * that request through the maintainer service, or sends it by message to a parent view, before
 * closing. Every tab calls back into OnTabSelected when selected, which can push selection back to
 * the alerts tab, and SelectedChanged events recompute whether the acknowledge buttons show.
 */
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Maintainer.PortOrLocationMaintainer;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModel.Port
{
    public partial class PortServicesDialogViewModel : BaseNavigationViewModel
    {
        #region Private Fields
        /// <summary>
        /// Set from the loaded port call header before the tabs exist, so the alerts tab
        /// constructor gets the right value on the first refresh; later refreshes push it through
        /// the tab's IsInViewMode property instead.
        /// </summary>
        private bool _isAcknowledgeAlertTabInViewMode;
        /// <summary>
        /// Starts false and becomes true only when an acknowledgeable alerts tab is built; without
        /// one it stays false, so the acknowledge buttons never show.
        /// </summary>
        private bool _isAlertsTabSelected;
        private string _vesselId;
        private string _portId;
        private string _parentId;
        private PortServicesAcknowledgeAlertTabViewModel _acknowledgeAlertTab;
        private PortServicesCompaniesTabViewModel _companiesTab;
        private PortServicesAgentsTabViewModel _agentsTab;
        private PortServicesTabViewModel _serviceTab;
        private AlertAcknowledgementYardDetailsTabViewModel _shipYardTab;
        private bool _hasAlertTab;
        private bool _hasServiceTab;
        private bool _hasAgentTab;
        private bool _hasCompaniesTab;
        private object _parameter;
        private bool _isPortPlanningVesselView;
        private bool _isFromAddEditPortCall;
        private bool _isFromPortPlanningHeader;
        /// <summary>
        /// Unlike the boolean flags, this and the three date/event fields below are only
        /// overwritten when their key is present with the right type, so a refresh without them
        /// keeps the previous values.
        /// </summary>
        private List<string> _posIds;
        private DateTime? _startDate;
        private DateTime? _endDate;
        private bool _isSPEvent;
        private bool _isInViewMode;
        private bool _isAcknowledgeButtonsVisible;
        private bool _hasUnAcknowledgeAlert;
        private bool _hasAcknowledge;
        private TabCollectionViewModel _items;
        private PortHeaderDetailsViewModel _headerDetails;
        private PortCallHeaderDetailsViewModel _portCallHeaderDetails;
        private bool _IsPortCallHeaderVisible;
        #endregion Private Fields


        #region Public Properties

        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            // Feeds UpdateIsAcknowledgeButtonsVisible through the backing field; setting it does
            // not recompute the buttons by itself.
            set { Set(() => IsInViewMode, ref _isInViewMode, value); }
        }
        public bool IsAcknowledgeButtonsVisible
        {
            get { return _isAcknowledgeButtonsVisible; }
            set { Set(() => IsAcknowledgeButtonsVisible, ref _isAcknowledgeButtonsVisible, value); }
        }
        public bool HasUnAcknowledgeAlert
        {
            get { return _hasUnAcknowledgeAlert; }
            // Copied from the alerts tab by ExternalChanges; together with HasAcknowledge it
            // decides whether OnTabSelected blocks leaving the alerts tab.
            set { Set(() => HasUnAcknowledgeAlert, ref _hasUnAcknowledgeAlert, value); }
        }
        public bool HasAcknowledge
        {
            get { return _hasAcknowledge; }
            // Both command CanExecute checks read this flag, so ExternalChanges raises command
            // changes right after updating it.
            set { Set(() => HasAcknowledge, ref _hasAcknowledge, value); }
        }
        public TabCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }
        public PortHeaderDetailsViewModel HeaderDetails
        {
            get { return _headerDetails; }
            set { Set(() => HeaderDetails, ref _headerDetails, value); }
        }
        public PortCallHeaderDetailsViewModel PortCallHeaderDetails
        {
            get { return _portCallHeaderDetails; }
            set { Set(() => PortCallHeaderDetails, ref _portCallHeaderDetails, value); }
        }
        public bool IsPortCallHeaderVisible
        {
            get { return _IsPortCallHeaderVisible; }
            set { Set(() => IsPortCallHeaderVisible, ref _IsPortCallHeaderVisible, value); }
        }
        #endregion Public Properties


        #region Commands

        private RelayCommand _acknowledgeCommand;
        public RelayCommand AcknowledgeCommand
        {
            // Created lazily on first binding; until then RaiseCommandChanges has nothing to
            // notify.
            get { return _acknowledgeCommand ?? (_acknowledgeCommand = new RelayCommand(Acknowledge, CanAcknowledge)); }
        }
        private RelayCommand _acknowledgeAndContinueCommand;
        public RelayCommand AcknowledgeAndContinueCommand
        {
            get { return _acknowledgeAndContinueCommand ?? (_acknowledgeAndContinueCommand = new RelayCommand(AcknowledgeAndContinue, CanAcknowledgeAndContinue)); }
        }
        #endregion Commands

        #region Commands Implementation
        #region RefreshAsync
        /// <summary>
        /// Headers load in parallel under one token; tabs are built only after both finish because
        /// the port call header load decides the alert controls' visibility.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // Extraction comes first because both header loads and the tab setup read the fields
            // it fills.
            ExtractParameters(parameter);
            // Replacing the token cancels header loads from any earlier refresh still in flight.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            await Task.WhenAll(GetPortHeaderDetails(token), GetPortCallHeaderDetails(token));
            InitialiseTabs();
            RefreshTabs();
        }
        #endregion RefreshAsync
        /// <summary>
        /// Only commands already created are notified, so this never forces a command to be built
        /// just to raise its event.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_acknowledgeCommand != null)
            {
                AcknowledgeCommand.RaiseCanExecuteChanged();
            }
            if (_acknowledgeAndContinueCommand != null)
            {
                AcknowledgeAndContinueCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #region Validation
        /// <summary>
        /// Both validations always run, so the alert tab and the base each report their own errors.
        /// </summary>
        public override bool Validate()
        {
            bool result = true;
            if (_acknowledgeAlertTab != null)
            {
                // For example, if the alerts tab reports false, the result is false even when the
                // base validation passes.
                result = _acknowledgeAlertTab.Validate();
            }
            return base.Validate() && result;
        }
        #endregion Validation
        #endregion Commands Implementation

        #region Acknowledge

        private bool CanAcknowledgeAndContinue()
        {
            return _hasAcknowledge;
        }
        private bool CanAcknowledge()
        {
            return _hasAcknowledge;
        }
        /// <summary>
        /// Fire and forget; AcknowledgeAsync handles cancellation itself, so no caller awaits it.
        /// </summary>
        private void Acknowledge()
        {
            // An invalid form stops here, so nothing is sent or saved.
            if (Validate())
            {
                Task acknowledgeTask = AcknowledgeAsync();
            }
        }
        /// <summary>
        /// Saves the acknowledgement and closes the dialog. When opened from add/edit port call,
        /// the request goes by message to the parent keyed by _parentId and nothing is saved here.
        /// </summary>
        private async Task AcknowledgeAsync()
        {
            UpdateResponse<List<PortAlertAcknowledgementLogRequest>> response = null;
            List<PortAlertAcknowledgementLogRequest> request = GetRequest();

            if (_isFromAddEditPortCall)
            {
                // Uses the MVVM Light messenger with _parentId as the token, so only a recipient
                // registered for this list type under the same token receives the request.
                Messenger.Default.Send(request, _parentId);
                // The dialog closes straight after sending; it does not wait for the parent to
                // save.
                CloseAfterSave();
            }
            else
            {
                try
                {
                    AddIsBusy();
                    ReleaseCurrentCancelationToken();
                    CancellationToken token = CreateCurrentCancelationToken();

                    // With no alerts tab the request is null, no save happens, and the dialog
                    // stays open.
                    if (request != null)
                    {
                        // Uses the token created just above, so a second Acknowledge cancels this
                        // save and its response is left null.
                        response = await VMService.DataService.MaintainerService.SavePortAlertAcknowledgementLog(request, token);
                    }
                }
                catch (OperationCanceledException)
                {
                    // dont do anything since the opeartion was canceld
                }
                finally
                {
                    RemoveIsBusy();
                }
                // Attachments upload only after a successful save, since they need the saved log
                // entries returned in response.Result.
                if (response != null && response.OperationSuccess)
                {
                    // A failed or cancelled save skips this whole block, so no success message
                    // appears and the dialog stays open.
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Alerts acknowledged successfully.");
                    await UploadAttachments(response.Result);
                    // Sent only after the attachments upload finishes, so listeners registered on
                    // this token refresh against complete data.
                    Messenger.Default.Send(true, Constant.RefeshPortAlertHeaderDetails);
                    CloseAfterSave();
                }
            }
        }
        private async Task UploadAttachments(List<PortAlertAcknowledgementLogRequest> response)
        {
            if (_acknowledgeAlertTab != null)
            {
                // Receives the saved log entries from the response so the alerts tab can attach
                // files to them.
                await _acknowledgeAlertTab.UploadAttachments(response);
            }
        }
        private async Task AcknowledgeAndContinueAsync()
        {
        }
        private List<PortAlertAcknowledgementLogRequest> GetRequest()
        {
            if (_acknowledgeAlertTab != null)
            {
                // Returns null when there is no acknowledgeable alerts tab; AcknowledgeAsync
                // treats that as nothing to save.
                return _acknowledgeAlertTab.GetRequest();
            }
            return null;
        }

        #endregion Acknowledge

        #region Private Methods

        /// <summary>
        /// PortId and ParentId are required keys; a missing one throws KeyNotFoundException. Other
        /// flags default to false when absent. Typed keys are taken only when the stored value has
        /// the expected type.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            // Stored whatever its type; a parameter that is not a dictionary changes no other
            // field, so values from the previous refresh remain.
            _parameter = parameter;
            if (parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> parameters = parameter as Dictionary<string, object>;
                if (parameters != null)
                {
                    // Convert.ToString turns a null value into an empty string, which the header
                    // load then treats as a blank port id.
                    _portId = Convert.ToString(parameters["PortId"]);
                    _parentId = Convert.ToString(parameters["ParentId"]);
                    _vesselId = parameters.ContainsKey("VesselId") ? Convert.ToString(parameters["VesselId"]) : null;
                    // Convert.ToBoolean accepts a bool or a string such as "true"; any other value
                    // type can throw here and stop the refresh.
                    _hasAlertTab = parameters.ContainsKey("HasAlertTab") ? Convert.ToBoolean(parameters["HasAlertTab"]) : false;
                    _hasServiceTab = parameters.ContainsKey("HasServiceTab") ? Convert.ToBoolean(parameters["HasServiceTab"]) : false;
                    _hasAgentTab = parameters.ContainsKey("HasAgentTab") ? Convert.ToBoolean(parameters["HasAgentTab"]) : false;
                    _hasCompaniesTab = parameters.ContainsKey("HasCompaniesTab") ? Convert.ToBoolean(parameters["HasCompaniesTab"]) : false;
                    // Set through the property so view bindings are notified, unlike the private
                    // flags around it.
                    IsInViewMode = parameters.ContainsKey("IsInViewMode") ? Convert.ToBoolean(parameters["IsInViewMode"]) : false;
                    _isFromPortPlanningHeader = parameters.ContainsKey("IsFromPortPlanningHeader") ? Convert.ToBoolean(parameters["IsFromPortPlanningHeader"]) : false;
                    _isPortPlanningVesselView = parameters.ContainsKey("IsVesselView") ? Convert.ToBoolean(parameters["IsVesselView"]) : false;
                    _isFromAddEditPortCall = parameters.ContainsKey("IsFromAddEditPortCall") ? Convert.ToBoolean(parameters["IsFromAddEditPortCall"]) : false;
                    // A value of any other list type is ignored, leaving the previous position ids
                    // in place.
                    if (parameters.ContainsKey("PosIdList") && parameters["PosIdList"] is List<string>)
                    {
                        _posIds = parameters["PosIdList"] as List<string>;
                    }
                    // Only StartDate is read for the start; a different key name or a non-DateTime
                    // value leaves _startDate unchanged.
                    if (parameters.ContainsKey("StartDate") && parameters["StartDate"] is DateTime)
                    {
                        _startDate = (DateTime)parameters["StartDate"];
                    }
                    if (parameters.ContainsKey("IsSPEvent") && parameters["IsSPEvent"] is bool)
                    {
                        _isSPEvent = (bool)parameters["IsSPEvent"];
                    }
                    // Any DateTime value passes this check, because a boxed DateTime? is a plain
                    // DateTime or null.
                    if (parameters.ContainsKey("ToDate") && parameters["ToDate"] is DateTime?)
                    {
                        _endDate = (DateTime?)parameters["ToDate"];
                    }
                }
            }
        }
        /// <summary>
        /// Skipped for SP events or when there is no vessel id or position id; the header then
        /// stays hidden and is set to null.
        /// </summary>
        private async Task GetPortCallHeaderDetails(CancellationToken token)
        {
            // Busy is added before the request check, so even a skipped load adds and removes busy
            // once.
            AddIsBusy();
            Contracts.Custom.PortPlanning.PortCallHeaderRequest request = GetPortCallHeaderRequest();
            Contracts.Custom.PortPlanning.PortCallHeaderDetails result = null;
            try
            {
                // A request exists only with both a vessel id and at least one position id; an SP
                // event skips the call even then.
                if (request != null && !_isSPEvent)
                {
                    result = await VMService.DataService.PortPlanningService.GetPortCallHeaderDetails(request, token);
                }
            }
            catch (OperationCanceledException)
            {
                // dont do anything since the opeartion was canceld
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                // IsPortCallHeaderVisible is never reset to false here, so it stays true after a
                // later empty load.
                IsPortCallHeaderVisible = true;
                PortCallHeaderDetails = new PortCallHeaderDetailsViewModel(result, NavigationContext, false);
            }
            else
            {
                PortCallHeaderDetails = null;
            }
            // Runs whether or not the load succeeded, so a missing header clears the read-only
            // state of the alerts tab.
            SetAcknowledgeAlertControlVisibility(result);
        }

        /// <summary>
        /// Only the first position id is sent, e.g. for ["P1","P2"] the request uses "P1".
        /// </summary>
        private Contracts.Custom.PortPlanning.PortCallHeaderRequest GetPortCallHeaderRequest()
        {
            // For example, a blank vessel id or an empty PosIdList returns null and the port call
            // header load is skipped.
            if (!string.IsNullOrWhiteSpace(_vesselId) && _posIds != null && _posIds.Any())
            {
                return new Contracts.Custom.PortPlanning.PortCallHeaderRequest()
                {
                    VesselId = _vesselId,
                    PosId = _posIds.FirstOrDefault()
                };
            }
            return null;
        }
        /// <summary>
        /// Always assigns a header view model, empty when the port id is blank or the load fails,
        /// so bindings never see null.
        /// </summary>
        private async Task GetPortHeaderDetails(CancellationToken token)
        {
            // Shares the refresh token with the port call header load, so one cancellation stops
            // both.
            AddIsBusy();
            Contracts.Custom.Maintainer.PortHeaderDetails result = null;
            try
            {
                // A blank port id skips the call and falls through to the empty header view model.
                if (!string.IsNullOrWhiteSpace(_portId))
                {
                    result = await VMService.DataService.MaintainerService.GetPortHeaderDetailsByPortId(_portId, token);
                }
            }
            catch (OperationCanceledException)
            {
                // dont do anything since the opeartion was canceld
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                HeaderDetails = new PortHeaderDetailsViewModel(result, NavigationContext);
            }
            else
            {
                HeaderDetails = new PortHeaderDetailsViewModel(NavigationContext);
            }
        }
        /// <summary>
        /// Runs once; later refreshes reuse the existing tabs. The alerts tab comes first so
        /// selecting the first item opens it.
        /// </summary>
        private void InitialiseTabs()
        {
            if (_items == null)
            {
                // Assigned through the property so the view binds to the new collection; the null
                // check above keeps this to the first refresh only.
                Items = new TabCollectionViewModel(NavigationContext);
                // Without a vessel id the alerts tab is read-only, with no acknowledgement
                // support; _acknowledgeAlertTab stays null, and tab switching is never blocked.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // _posIds, dates and flags are handed over once here, so later refreshes with
                    // different values do not reach this tab.
                    _acknowledgeAlertTab = new PortServicesAcknowledgeAlertTabViewModel(NavigationContext, _vesselId, _isAcknowledgeAlertTabInViewMode, _posIds, _startDate, _isFromAddEditPortCall, _endDate)
                    {
                        ExternalChanges = ExternalChanges,
                        OnTabSelected = OnTabSelected,
                        IsFromPortPlanningHeader = _isFromPortPlanningHeader,
                        IsPortPlanningVesselView = _isPortPlanningVesselView,
                        ISSPEvent = _isSPEvent,
                    };
                    // Set before the first tab is selected, so the first recompute of button
                    // visibility already sees the alerts tab as selected.
                    _isAlertsTabSelected = true;
                    _acknowledgeAlertTab.SelectedChanged += TabSelectionChanged;
                    _items.Add(_acknowledgeAlertTab);
                }
                else
                {
                    // This read-only tab gets neither the selection callback nor a SelectedChanged
                    // handler, so selecting it never gates or updates the dialog.
                    _items.Add(new PortServiceAlertsTabViewModel(NavigationContext));
                }
                _serviceTab = new PortServicesTabViewModel(NavigationContext)
                {
                    OnTabSelected = OnTabSelected
                };
                _serviceTab.SelectedChanged += TabSelectionChanged;
                _items.Add(_serviceTab);

                _agentsTab = new PortServicesAgentsTabViewModel(NavigationContext)
                {
                    OnTabSelected = OnTabSelected
                };
                _agentsTab.SelectedChanged += TabSelectionChanged;
                _items.Add(_agentsTab);

                _companiesTab = new PortServicesCompaniesTabViewModel(NavigationContext)
                {
                    OnTabSelected = OnTabSelected
                };
                _companiesTab.SelectedChanged += TabSelectionChanged;
                _items.Add(_companiesTab);


                _shipYardTab = new AlertAcknowledgementYardDetailsTabViewModel()
                {
                    OnTabSelected = OnTabSelected
                };
                _shipYardTab.SelectedChanged += TabSelectionChanged;
                _items.Add(_shipYardTab);

                // Because the alerts tab, of either kind, was added first, this selects it.
                if (_items != null && _items.Any())
                {
                    _items.FirstOrDefault().IsSelected = true;
                }
            }
        }


        #region Tabs
        /// <summary>
        /// The ship yard tab is not part of this check, so while it is selected the alerts tab
        /// still counts as selected if its own flag is set.
        /// </summary>
        private void TabSelectionChanged(object sender, EventArgs e)
        {
            // All four tabs exist only when an acknowledgeable alerts tab was built; otherwise the
            // flag is left as it was.
            if (_acknowledgeAlertTab != null && _serviceTab != null && _companiesTab != null && _agentsTab != null)
            {
                // True only when the alerts tab is selected and none of the services, agents or
                // companies tabs are.
                _isAlertsTabSelected = _acknowledgeAlertTab.IsSelected && !_serviceTab.IsSelected && !_companiesTab.IsSelected && !_agentsTab.IsSelected;
            }
            UpdateIsAcknowledgeButtonsVisible();
        }
        /// <summary>
        /// Blocks leaving the alerts tab while alerts are unacknowledged and acknowledging is
        /// possible.
        /// </summary>
        private void OnTabSelected(TabItemViewModel selectedTab)
        {
            // For example, with unacknowledged alerts but HasAcknowledge false, as on a read-only
            // port call, the user may switch tabs freely.
            if (_hasUnAcknowledgeAlert && _hasAcknowledge)
            {
                ShowAcknowledgeAlertMessage();
                // The newly selected tab is cleared first; the agents and companies tabs re-check
                // IsSelected after this callback and then skip base selection handling.
                UnSelectTabs();
                // When the alerts tab itself was the one selected, nothing was cleared above and
                // this does nothing because it is already selected.
                SelectAlertsTab();
            }
        }

        private void ShowAcknowledgeAlertMessage()
        {
            VMService.DialogService.AlertOnUI(MessageType.Warning, "Kindly acknowledge the alert(s).");
        }
        /// <summary>
        /// At most one tab is cleared, matching single selection.
        /// </summary>
        private void UnSelectTabs()
        {
            // Checks services, then agents, then companies, and clears only the first selected tab
            // it finds.
            if (_serviceTab != null && _serviceTab.IsSelected)
            {
                _serviceTab.IsSelected = false;
            }
            else if (_agentsTab != null && _agentsTab.IsSelected)
            {
                _agentsTab.IsSelected = false;
            }
            else if (_companiesTab != null && _companiesTab.IsSelected)
            {
                _companiesTab.IsSelected = false;
            }
        }
        private void SelectAlertsTab()
        {
            if (_acknowledgeAlertTab != null && !_acknowledgeAlertTab.IsSelected)
            {
                _acknowledgeAlertTab.IsSelected = true;
            }
        }
        #endregion Tabs

        /// <summary>
        /// The alerts tab calls this when its state changes, so the flags, button visibility and
        /// command state stay in step with it.
        /// </summary>
        private void ExternalChanges()
        {
            if (_acknowledgeAlertTab != null)
            {
                // Copies the tab's current state into notifying properties so the view and command
                // checks see it.
                HasUnAcknowledgeAlert = _acknowledgeAlertTab.HasUnAcknowledgeAlert;
                HasAcknowledge = _acknowledgeAlertTab.HasAcknowledge;
            }
            else
            {
                HasUnAcknowledgeAlert = false;
                HasAcknowledge = false;
            }
            UpdateIsAcknowledgeButtonsVisible();
            // Needed because both CanExecute methods read HasAcknowledge, which may have just
            // changed.
            RaiseCommandChanges();
        }
        /// <summary>
        /// A port call that is no longer editable shows its alerts read-only, without the
        /// acknowledge buttons.
        /// </summary>
        private void SetAcknowledgeAlertControlVisibility(Contracts.Custom.PortPlanning.PortCallHeaderDetails portCallHeader)
        {
            // For example, a header with IsEditable false gives true; a null header, from a
            // skipped or failed load, gives false.
            _isAcknowledgeAlertTabInViewMode = portCallHeader != null && !portCallHeader.IsEditable;
            if (_acknowledgeAlertTab != null)
            {
                // On the first refresh the tab does not exist yet, and the field value is passed
                // to its constructor instead.
                _acknowledgeAlertTab.IsInViewMode = _isAcknowledgeAlertTabInViewMode;
            }
            UpdateIsAcknowledgeButtonsVisible();
        }
        private void UpdateIsAcknowledgeButtonsVisible()
        {
            // For example, the alerts tab selected, the dialog not in view mode and an editable
            // port call give true; any one failing hides the buttons.
            IsAcknowledgeButtonsVisible = _isAlertsTabSelected && !_isInViewMode && !_isAcknowledgeAlertTabInViewMode;
        }
        private void RefreshTabs()
        {
            if (_items != null)
            {
                // Gives the port id to the tab collection; the agents and companies tabs load by
                // their Parameter and skip the call when it is blank.
                _items.Refresh(_portId);
            }
        }
        #endregion PrivateMethods

        #region Overriden Methods
        /// <summary>
        /// Handlers are detached before cleanup so a late selection change cannot call back into a
        /// disposed dialog.
        /// </summary>
        public override void Cleanup()
        {
            if (_items != null)
            {
                // The tab collection is cleaned and dropped first; the tab fields below are then
                // detached and cleaned one by one.
                _items.Cleanup();
                _items = null;
            }
            // Nulled so that a later RaiseCommandChanges skips this command.
            _acknowledgeCommand = null;
            if (_acknowledgeAlertTab != null)
            {
                // The handler is removed before the tab's own cleanup, so a selection change
                // raised during cleanup no longer reaches this dialog.
                _acknowledgeAlertTab.SelectedChanged -= TabSelectionChanged;
                _acknowledgeAlertTab.Cleanup();
                _acknowledgeAlertTab = null;
            }
            if (_serviceTab != null)
            {
                _serviceTab.SelectedChanged -= TabSelectionChanged;
                _serviceTab.Cleanup();
                _serviceTab = null;
            }
            if (_agentsTab != null)
            {
                _agentsTab.SelectedChanged -= TabSelectionChanged;
                _agentsTab.Cleanup();
                _agentsTab = null;
            }
            if (_companiesTab != null)
            {
                _companiesTab.SelectedChanged -= TabSelectionChanged;
                _companiesTab.Cleanup();
                _companiesTab = null;
            }
            if (_shipYardTab != null)
            {
                _shipYardTab.SelectedChanged -= TabSelectionChanged;
                _shipYardTab.Cleanup();
                _shipYardTab = null;
            }
            // Runs last, after every tab has been detached from this dialog.
            base.Cleanup();
        }
        #endregion Overriden Methods

        public string VesselId
        {
            get { return _vesselId; }
            // Raises a change even when the value is the same; it does not rebuild the alerts tab,
            // which kept the vessel id it was built with.
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public bool IsPortPlanningVesselView
        {
            get { return _isPortPlanningVesselView; }
            // Changing this after the tabs are built does not reach the alerts tab, which copied
            // the value when InitialiseTabs created it.
            set
            {
                _isPortPlanningVesselView = value;
                RaisePropertyChanged(() => IsPortPlanningVesselView);
            }
        }

        public bool IsFromPortPlanningHeader
        {
            get { return _isFromPortPlanningHeader; }
            // As with IsPortPlanningVesselView, the alerts tab only gets this value when it is
            // first created.
            set
            {
                _isFromPortPlanningHeader = value;
                RaisePropertyChanged(() => IsFromPortPlanningHeader);
            }
        }

        private void AcknowledgeAndContinue()
        {
            var task = AcknowledgeAndContinueAsync();
        }
    }
}
