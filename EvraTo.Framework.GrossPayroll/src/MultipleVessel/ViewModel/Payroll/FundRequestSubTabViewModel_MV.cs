/*
 * Loads the crew allotment rows for one pay id and client into a bound grid, masks beneficiary
 * account numbers, tracks which pay centers the user has ticked, and opens the fund request view
 * for the rows in those pay centers. Refresh receives a dictionary holding the crew detail header
 * and the allotment summary request. It builds a source collection whose refresh-complete event
 * runs GetAllotmentData, which copies the rows into the bound list and reapplies the chosen stage
 * filter. Later reloads come from the Refresh command, from messenger messages and from queue
 * responses whose id matches a created request. Cleanup undoes these subscriptions and releases
 * both collections.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public class FundRequestSubTabViewModel_MV : TabItemViewModel
    {
        /// <summary>
        /// Crew detail set by Refresh or built by RefreshFundList; its PayId selects which
        /// allotments are loaded.
        /// </summary>
        private CrewAllotmentDetailsResponse _header;
        /// <summary>
        /// Summary request from Refresh; it supplies the ClientId for loading and is passed on as
        /// "AllotmentHeader" when a fund request is opened. Reloads are skipped while it is null.
        /// </summary>
        private AllotmentSummaryRequest _fetchHeaderRequest;
        /// <summary>
        /// Names of the pay centers currently ticked, without duplicates; GetFilteredList and
        /// RefreshFundRequestList empty it.
        /// </summary>
        private List<string> _selectedPayCenterList;
        /// <summary>
        /// Source collection that fetches the rows; its refresh-complete event drives
        /// GetAllotmentData. AllotmentDetailsList is the copy shown in the grid.
        /// </summary>
        private AllotmentDetailsForPayCenterCollection _allotmentDetails;
        /// <summary>
        /// Response ids received with the create-fund-request message; a queue response only
        /// triggers a reload when its id is in this list.
        /// </summary>
        private List<string> _fundResponse;
        /// <summary>
        /// The command is built on first read and cached until Cleanup sets the field to null.
        /// </summary>
        public RelayCommand RefreshCommand
        {
            get
            {
                return _refreshCommand ??
                       (_refreshCommand = new RelayCommand(RefreshFundRequest));
            }
        }
        /// <summary>
        /// CanRequestFund is re-queried through RaiseCommandChanges whenever selection or data
        /// changes.
        /// </summary>
        public RelayCommand RequestFundCommand
        {
            get
            {
                return _requestFundCommand ??
                       (_requestFundCommand = new RelayCommand(RequestFund, CanRequestFund));
            }
        }
        public RelayCommand<string> SelectionChangeCommand
        {
            get
            {
                return _selectionChangeCommand ??
                       (_selectionChangeCommand = new RelayCommand<string>(SelectionChanged));
            }
        }
        public RelayCommand<string> UnSelectionChangeCommand
        {
            get
            {
                return _unSelectionChangeCommand ??
                       (_unSelectionChangeCommand = new RelayCommand<string>(UnSelectionChanged));
            }
        }
        private RelayCommand _refreshCommand;
        private RelayCommand _requestFundCommand;
        private RelayCommand<string> _selectionChangeCommand;
        private RelayCommand<string> _unSelectionChangeCommand;
        private AllotmentDetailsForPayCenterCollection _allotmentDetailsList = null;
        private string _headerCurrency;

        public AllotmentDetailsForPayCenterCollection AllotmentDetailsList
        {
            get => _allotmentDetailsList;
            set => Set(() => AllotmentDetailsList, ref _allotmentDetailsList, value);
        }
        public string HeaderCurrency
        {
            get => _headerCurrency;
            set => Set(() => HeaderCurrency, ref _headerCurrency, value);
        }
        private bool _allCrewListSelected;
        /// <summary>
        /// The four stage flags act only when a value actually changes to true; setting one to
        /// false changes the flag and nothing else.
        /// </summary>
        public bool AllCrewListSelected
        {
            get { return _allCrewListSelected; }
            set
            {
                if (Set(() => AllCrewListSelected, ref _allCrewListSelected, value))
                {
                    if (value)
                    {
                        GetFilteredList(PaymentViaPurchaseCenterStageFilter.AllCrew);
                    }
                }
            }
        }
        private bool _isPendingStageSelected;
        public bool IsPendingStageSelected
        {
            get { return _isPendingStageSelected; }
            set
            {
                if (Set(() => IsPendingStageSelected, ref _isPendingStageSelected, value))
                {
                    if (value)
                    {
                        GetFilteredList(PaymentViaPurchaseCenterStageFilter.PendingStage);
                    }
                }
            }
        }
        private bool _isRequestedStageSelected;
        public bool IsRequestedStageSelected
        {
            get { return _isRequestedStageSelected; }
            set
            {
                if (Set(() => IsRequestedStageSelected, ref _isRequestedStageSelected, value))
                {
                    if (value)
                    {
                        GetFilteredList(PaymentViaPurchaseCenterStageFilter.RequestedStage);
                    }
                }
            }
        }
        private bool _isRecievedStageSelected;
        public bool IsRecievedStageSelected
        {
            get { return _isRecievedStageSelected; }
            set
            {
                if (Set(() => IsRecievedStageSelected, ref _isRecievedStageSelected, value))
                {
                    if (value)
                    {
                        GetFilteredList(PaymentViaPurchaseCenterStageFilter.RecievedStage);
                    }
                }
            }
        }

        /// <summary>
        /// The tab title comes from the name of the FundRequest member of the AllotmentTab
        /// enumeration, looked up by its key value.
        /// </summary>
        public FundRequestSubTabViewModel_MV(INavigationContext navigationContext)
          : base(navigationContext, typeof(Enumerations.AllotmentTab).GetEnumNameFromKeyValue(Enumerations.AllotmentTab.FundRequest.GetKeyValue().ToString()), true, false)
        {
            _selectedPayCenterList = new List<string>();
            // Created-request messages travel on a fixed token, and pay-id messages on this tab's
            // own navigation id. Cleanup unregisters both with the same token and handler.
            Messenger.Default.Register<List<string>>(this, "RefreshOnCreateFundRequestToken", RefreshOnCreateFundRequest);
            Messenger.Default.Register<string>(this, NavigationContext.ID, RefreshFundList);
            var notificationService = ServiceLocator.Current.GetInstance<INotificationService>();
            // This subscription is removed in Cleanup, so the notification service lets go of
            // this instance once the tab is cleaned up.
            notificationService.OnQueueResponseReceived += RefreshAfterQueuingProcessCompleted;
        }
        /// <summary>
        /// Design-time constructor: it uses a design context and an empty title, and registers no
        /// messages or events, so Cleanup's unregistering finds nothing to remove.
        /// </summary>
        public FundRequestSubTabViewModel_MV()
            : base(Common.Services.Default.NavigationContext.DesignContext(), "", false)
        {
            _selectedPayCenterList = new List<string>();
            if (IsInDesignMode)
            {
            }
        }
        private void RefreshFundRequest()
        {
            RefreshFundRequestList();
        }
        /// <summary>
        /// Handles a pay id sent on this tab's navigation id. The pay id is stored only if no
        /// header exists yet, and a reload only happens once Refresh has supplied the summary
        /// request.
        /// </summary>
        private void RefreshFundList(string payId)
        {
            if (_header == null)
            {
                _header = new CrewAllotmentDetailsResponse();
                _header.PayId = payId;
            }
            if (_fetchHeaderRequest != null)
            {
                RefreshFundRequestList();
            }
        }
        /// <summary>
        /// Empties the bound list and the ticked pay centers, then refills the list from the source
        /// collection for the chosen stage. With AllCrew every loaded row is copied back.
        /// </summary>
        private void GetFilteredList(PaymentViaPurchaseCenterStageFilter stage)
        {
            if (AllotmentDetailsList != null && AllotmentDetailsList.Any())
            {
                AllotmentDetailsList.Clear();
            }
            if (_selectedPayCenterList != null && _selectedPayCenterList.Any())
            {
                _selectedPayCenterList.Clear();
            }
            if (stage == PaymentViaPurchaseCenterStageFilter.PendingStage)
            {
                if (_allotmentDetails != null && _allotmentDetails.Any())
                {
                    
                }
            }
            else if (stage == PaymentViaPurchaseCenterStageFilter.RequestedStage)
            {
                if (_allotmentDetails != null && _allotmentDetails.Any())
                {
                    
                }
            }
            else if (stage == PaymentViaPurchaseCenterStageFilter.RecievedStage)
            {
                if (_allotmentDetails != null && _allotmentDetails.Any())
                {
                    
                }
            }
            else if (stage == PaymentViaPurchaseCenterStageFilter.AllCrew)
            {
                if (_allotmentDetails != null && _allotmentDetails.Any())
                {
                    AllotmentDetailsList.AddRange(_allotmentDetails);
                }
            }
            // Clearing the ticked pay centers changes what RequestFund would send, so the command
            // state is refreshed afterwards.
            RaiseCommandChanges();
        }
        /// <summary>
        /// Reloads only for a successful response whose ResponseId equals one of the ids stored in
        /// RefreshOnCreateFundRequest; other queue responses are ignored.
        /// </summary>
        private void RefreshAfterQueuingProcessCompleted(object sender, CustomQueueResponse response)
        {
            if (response != null && _fundResponse != null && _fundResponse.Any(x => x.Equals(response.ResponseId)) && response.IsSuccess)
            {
                RefreshFundRequestList();
            }
        }
        /// <summary>
        /// Runs when the source collection finishes loading. It masks account numbers, rebuilds the
        /// bound list and reapplies the stage filter. On an empty or missing result the source
        /// collection is released instead, and the busy indicator is cleared in both cases.
        /// </summary>
        private void GetAllotmentData()
        {
            if (_allotmentDetails != null && _allotmentDetails.Any())
            {
                foreach (var item in _allotmentDetails)
                {
                    // Masks every character except the last four, so "12345678" becomes
                    // "****5678". Numbers of four characters or fewer, or blank ones, are left
                    // unchanged. The items are changed in place, so the source collection holds
                    // masked values too.
                    if (!string.IsNullOrWhiteSpace(item.BeneficiaryAccountNumber) && item.BeneficiaryAccountNumber.Length > 4)
                    {
                        var clearValue = item.BeneficiaryAccountNumber.Substring(item.BeneficiaryAccountNumber.Length - 4, 4);
                        item.BeneficiaryAccountNumber = new string('*', item.BeneficiaryAccountNumber.Length - clearValue.Length) + clearValue;
                    }
                }
                // This detaches the selection handler from the old list before it is reattached
                // below, so the handler is not added twice on repeated loads.
                ClearAllotmentDetailsList();
                if (AllotmentDetailsList == null)
                {
                    AllotmentDetailsList = new AllotmentDetailsForPayCenterCollection(NavigationContext);
                }
                AllotmentDetailsList.AddRange(_allotmentDetails);
                AllotmentDetailsList.OnSelectedItemsChanged += RaiseCommandChanges;
                // The flags are checked in this order, so if more than one is set, all crew wins
                // over pending, requested and received.
                if (AllCrewListSelected)
                {
                    GetFilteredList(PaymentViaPurchaseCenterStageFilter.AllCrew);
                }
                else if (IsPendingStageSelected)
                {
                    GetFilteredList(PaymentViaPurchaseCenterStageFilter.PendingStage);
                }
                else if (IsRequestedStageSelected)
                {
                    GetFilteredList(PaymentViaPurchaseCenterStageFilter.RequestedStage);
                }
                else if (IsRecievedStageSelected)
                {
                    GetFilteredList(PaymentViaPurchaseCenterStageFilter.RecievedStage);
                }
            }
            else
            {
                if (_allotmentDetails != null)
                {
                    _allotmentDetails.Cleanup();
                    _allotmentDetails.Clear();
                    _allotmentDetails = null;
                }
            }
            ClearIsBusy();
        }
        /// <summary>
        /// Sends only the grid rows whose pay center is ticked. Nothing is opened until Refresh has
        /// stored the summary request.
        /// </summary>
        private void RequestFund()
        {
            List<CrewPostAllotmentDetailsViewModel> selectedList = new List<CrewPostAllotmentDetailsViewModel>();
            selectedList.AddRange(AllotmentDetailsList.Where(x => _selectedPayCenterList.Contains(x.CrewPayCenter)));

            if (selectedList != null && _fetchHeaderRequest != null)
            {
                // The navigation target reads these two keys: the summary request and the list of
                // selected rows.
                var fundRqstDictionary = new Dictionary<string, object>()
                {
                    {"AllotmentHeader",_fetchHeaderRequest },
                    {"CrewPostAllotmentList", selectedList }
                };
                VMService.ModuleNavigationService.GrossPayroll.NavigateRequestFundPaycenterNavigationView_MV(NavigationContext, fundRqstDictionary);
            }
        }
        /// <summary>
        /// An empty or null id list is ignored, so it neither replaces the stored ids nor reloads.
        /// </summary>
        private void RefreshOnCreateFundRequest(List<string> responseIds)
        {
            if (responseIds != null && responseIds.Any())
            {
                _fundResponse = responseIds;
                RefreshFundRequestList();
            }
        }
        /// <summary>
        /// Releases the current source collection and the ticked pay centers, then starts a fresh
        /// load for the stored pay id and client. The rows arrive later through GetAllotmentData.
        /// </summary>
        private void RefreshFundRequestList()
        {
            if (_allotmentDetails != null)
            {
                ClearAllotmentDetailsList();
                _allotmentDetails.Cleanup();
                _allotmentDetails = null;
                if (_selectedPayCenterList != null && _selectedPayCenterList.Any())
                {
                    _selectedPayCenterList.Clear();
                }
            }
            // Nothing is loaded until Refresh has stored the header and its request, so a create
            // message or a refresh that arrives earlier leaves the grid empty.
            if (_header == null || _fetchHeaderRequest == null)
            {
                RaiseCommandChanges();
                return;
            }
            _allotmentDetails = new AllotmentDetailsForPayCenterCollection(NavigationContext, _header.PayId, _fetchHeaderRequest.ClientId);
            _allotmentDetails.OnRefreshComplete += GetAllotmentData;
            _allotmentDetails.Refresh();
            RaiseCommandChanges();
        }
        /// <summary>
        /// The same pay center is added only once, however often it is ticked.
        /// </summary>
        private void SelectionChanged(string centerName)
        {
            if (!_selectedPayCenterList.Any(x => x == centerName))
            {
                _selectedPayCenterList.Add(centerName);
            }
            RaiseCommandChanges();
        }
        /// <summary>
        /// Removes the pay center if present; unticking a name that was never ticked only refreshes
        /// the command state.
        /// </summary>
        private void UnSelectionChanged(string centerName)
        {
            if (_selectedPayCenterList.Any(x => x == centerName))
            {
                _selectedPayCenterList.Remove(centerName);
            }
            RaiseCommandChanges();
        }
        private bool CanRequestFund()
        {
            return true;
        }
        /// <summary>
        /// Does nothing until RequestFundCommand has been read at least once, because the command
        /// is created lazily.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_requestFundCommand != null)
            {
                _requestFundCommand.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// The handler is detached before clearing, so clearing does not call back into this view
        /// model and the list keeps no reference to it.
        /// </summary>
        private void ClearAllotmentDetailsList()
        {
            if (AllotmentDetailsList != null)
            {
                AllotmentDetailsList.OnSelectedItemsChanged -= RaiseCommandChanges;
                AllotmentDetailsList.Clear();
            }
        }
        /// <summary>
        /// Writes the backing fields directly, so the property setters' filtering and change
        /// notifications do not run here; GetAllotmentData applies the filter once data arrives. A
        /// null tracker selects all crew, and an unknown value changes no flag.
        /// </summary>
        private void SetAllotmentFilter(DashboardAllotmentStatusTracker? allotmentStatusTracker)
        {
            if (allotmentStatusTracker != null)
            {
                switch (allotmentStatusTracker)
                {
                    case DashboardAllotmentStatusTracker.CrewListWithNoOutstandingAllotments:
                        _allCrewListSelected = true;
                        break;
                    case DashboardAllotmentStatusTracker.PendingStage:
                        _isPendingStageSelected = true;
                        break;
                    case DashboardAllotmentStatusTracker.RequestedStage:
                        _isRequestedStageSelected = true;
                        break;
                    case DashboardAllotmentStatusTracker.RecievedStage:
                        _isRecievedStageSelected = true;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                _allCrewListSelected = true;
            }
        }
        /// <summary>
        /// Expects a dictionary with "CrewDetail" and "AllotmentHeader" keys; the indexer throws if
        /// either key is missing. "DashboardAllotmentStatus" is optional. Any other parameter
        /// simply empties the grid.
        /// </summary>
        public override void Refresh(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> detailsDictionary = parameter as Dictionary<string, object>;
                _header = detailsDictionary["CrewDetail"] as CrewAllotmentDetailsResponse;
                _fetchHeaderRequest = detailsDictionary["AllotmentHeader"] as AllotmentSummaryRequest;
                DashboardAllotmentStatusTracker? _filterParam = detailsDictionary.ContainsKey("DashboardAllotmentStatus") ? (DashboardAllotmentStatusTracker?)detailsDictionary["DashboardAllotmentStatus"] : null;
                SetAllotmentFilter(_filterParam);
                if (_header != null)
                {
                    HeaderCurrency = _header.ClientCurr;
                    if (!string.IsNullOrWhiteSpace(_header.PayId))
                    {
                        // The busy count is raised around starting the load, and GetAllotmentData
                        // clears it when the load completes.
                        AddIsBusy();
                        // The old source collection's handlers are removed before it is released,
                        // so a late completion from it cannot overwrite the new rows.
                        if (_allotmentDetails != null)
                        {
                            _allotmentDetails.OnRefreshComplete -= GetAllotmentData;
                            _allotmentDetails.OnSelectedItemsChanged -= RaiseCommandChanges;
                            _allotmentDetails.Cleanup();
                            _allotmentDetails = null;
                        }
                        ClearAllotmentDetailsList();
                        _allotmentDetails = new AllotmentDetailsForPayCenterCollection(NavigationContext, _header.PayId, _fetchHeaderRequest.ClientId);
                        _allotmentDetails.OnRefreshComplete += GetAllotmentData;
                        _allotmentDetails.Refresh();
                        RemoveIsBusy();
                    }
                    else
                    {
                        ClearAllotmentDetailsList();
                    }
                }
            }
            else
            {
                ClearAllotmentDetailsList();
            }
        }
        /// <summary>
        /// Handlers are detached before each collection is cleared and released, so neither
        /// collection keeps a reference back to this view model. base.Cleanup runs last, after
        /// every subscription made here has been removed.
        /// </summary>
        public override void Cleanup()
        {
            _refreshCommand = null;
            _requestFundCommand = null;
            if (AllotmentDetailsList != null)
            {
                AllotmentDetailsList.OnSelectedItemsChanged -= RaiseCommandChanges;
                AllotmentDetailsList.Clear();
                AllotmentDetailsList.Cleanup();
                AllotmentDetailsList = null;
            }
            if (_allotmentDetails != null)
            {
                _allotmentDetails.OnRefreshComplete -= GetAllotmentData;
                _allotmentDetails.OnSelectedItemsChanged -= RaiseCommandChanges;
                _allotmentDetails.Cleanup();
                _allotmentDetails.Clear();
                _allotmentDetails = null;
            }
            _selectionChangeCommand = null;
            _unSelectionChangeCommand = null;
            _fundResponse = null;
            Messenger.Default.Unregister<List<string>>(this, "RefreshOnCreateFundRequestToken", RefreshOnCreateFundRequest);
            Messenger.Default.Unregister<string>(this, NavigationContext.ID, RefreshFundList);
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= RefreshAfterQueuingProcessCompleted;
            base.Cleanup();
        }
    }
}
