/*
 * Backs a dialog that lists what blocks a payroll run: missing or multiple crew contracts, overdue
 * contracts and service validation errors, each shown in its own tab. Refresh copies an
 * InvalidContractsNavParameter into fields, rebuilds the tabs based on payroll status and flags,
 * picks which tab starts selected, and works out whether payroll may be processed. Sync either
 * syncs several pay periods and reloads the tabs at once, or starts a queued batch and reloads
 * only when a matching queue response arrives from the notification service. Process payroll hands
 * the pay and crew ids to a delegate supplied by the caller and then closes the dialog. The queue
 * subscription made in the constructor is only released in Cleanup.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Payroll;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public class InvalidCrewContractDetailsDialogViewModel : BaseNavigationViewModel
    {
        #region Variables
        /// <summary>
        /// When true, the close button reads "Continue", and the contract tabs are built whatever
        /// the payroll status is.
        /// </summary>
        private bool _isForOffsignerCrews;
        private bool _canProcessPayroll;
        /// <summary>
        /// The sync command's can-execute result is the negation of this flag.
        /// </summary>
        private bool _isSyncDisabled;
        /// <summary>
        /// The three tab view models are created only for some flag combinations in InitialiseTabs,
        /// so any of them may be null; SetTabSelection ignores null tabs.
        /// </summary>
        private InvalidCrewContractOverdueDialogViewModel _overdueContractsTab;
        private InvalidCrewContractMissingDialogViewModel _missingAndMultipleContractsTab;
        private InvalidCrewServicesDialogViewModel _invalidCrewServicesTab;
        /// <summary>
        /// Caller callback, run by Close before the base close.
        /// </summary>
        private Action _onClosed;
        /// <summary>
        /// Pay period ids. When null or empty, sync and processing do nothing; single-period
        /// requests use only the first id.
        /// </summary>
        private List<string> _payIds;
        private bool _isForClosePayroll;
        /// <summary>
        /// Chooses the sync path and the invalid-contract endpoint, and must be true for payroll
        /// processing to be allowed.
        /// </summary>
        private bool _isForDirectEmployment;
        /// <summary>
        /// Request id returned by the batch sync; queue responses are matched against it to trigger
        /// a tab reload.
        /// </summary>
        private string _syncCrewBatchResponse;

        /// <summary>
        /// Caller-supplied processing routine, awaited by ProcessPayroll before the dialog closes.
        /// </summary>
        private Func<PayrollProcessRequest_MV, Task> _processPayroll;

        private int _overDueContractCount;
        private int _invalidCrewContractsCount;
        private int _serviceValidationCount;
        /// <summary>
        /// Sent as the crew list of the process request.
        /// </summary>
        private List<string> _ppcIds;
        /// <summary>
        /// Overdue contracts only block processing, and the overdue tab only exists, while this is
        /// true.
        /// </summary>
        private bool _isOverdueVisible;
        private string _closeButtonLabel;
        #endregion

        #region Derived Properties

        /// <summary>
        /// Set in Refresh to "Continue" for offsigner crews and to "Close" otherwise.
        /// </summary>
        public string CloseButtonLabel
        {
            get
            {
                return _closeButtonLabel;
            }
            set
            {
                Set(() => CloseButtonLabel, ref _closeButtonLabel, value);
            }
        }

        #endregion

        #region Properties
        private string _clientName;
        public string ClientName
        {
            get
            {
                return _clientName;
            }
            set
            {
                Set(() => ClientName, ref _clientName, value);
            }
        }

        private DateTime _payPeriodStartDate;
        public DateTime PayPeriodStartDate
        {
            get
            {
                return _payPeriodStartDate;
            }
            set
            {
                Set(() => PayPeriodStartDate, ref _payPeriodStartDate, value);
            }
        }

        private DateTime _payPeriodEndDate;
        public DateTime PayPeriodEndDate
        {
            get
            {
                return _payPeriodEndDate;
            }
            set
            {
                Set(() => PayPeriodEndDate, ref _payPeriodEndDate, value);
            }
        }

        private string _statusDescription;
        public string StatusDescription
        {
            get
            {
                return _statusDescription;
            }
            set
            {
                Set(() => StatusDescription, ref _statusDescription, value);
            }
        }

        private KPI _statusColour;
        public KPI StatusColour
        {
            get
            {
                return _statusColour;
            }
            set
            {
                Set(() => StatusColour, ref _statusColour, value);
            }
        }

        private string _statusShortCode;
        public string StatusShortCode
        {
            get
            {
                return _statusShortCode;
            }
            set
            {
                Set(() => StatusShortCode, ref _statusShortCode, value);
            }
        }


        /// <summary>
        /// Rebuilt by InitialiseTabs, which cleans up and drops the previous collection first.
        /// </summary>
        private TabCollectionViewModel _items;
        public TabCollectionViewModel Items
        {
            get
            {
                return _items;
            }
            set
            {
                Set(() => Items, ref _items, value);
            }
        }

        /// <summary>
        /// Hidden when the payroll status leaves only the service validation tab.
        /// </summary>
        private bool _isSyncButtonVisible;
        public bool IsSyncButtonVisible
        {
            get
            {
                return _isSyncButtonVisible;
            }
            set
            {
                Set(() => IsSyncButtonVisible, ref _isSyncButtonVisible, value);
            }
        }

        /// <summary>
        /// False only when the status description equals the description of PayrollStatus.Closed.
        /// </summary>
        private bool _isProcessPayrollVisible;
        public bool IsProcessPayrollVisible
        {
            get
            {
                return _isProcessPayrollVisible;
            }
            set
            {
                Set(() => IsProcessPayrollVisible, ref _isProcessPayrollVisible, value);
            }
        }

        private RelayCommand _syncCommand;

        /// <summary>
        /// Created lazily; RaiseCommandChanges re-queries CanSyncCrewDetails so that changes to the
        /// sync-disabled flag reach the UI.
        /// </summary>
        public RelayCommand SyncCommand => _syncCommand ?? (
                    _syncCommand = new RelayCommand(SyncCrewDetails, CanSyncCrewDetails)
                );

        private RelayCommand _processPayrollCommand;
        /// <summary>
        /// This command has no can-execute predicate, so it is always enabled; ProcessPayroll
        /// checks the conditions itself and explains what blocks it.
        /// </summary>
        public RelayCommand ProcessPayrollCommand => _processPayrollCommand ?? (
                    _processPayrollCommand = new RelayCommand(ProcessPayroll)
                );

        #endregion

        #region Constructors
        public InvalidCrewContractDetailsDialogViewModel() : base("Invalid Contracts & Services", "Invalid Contracts & Services", null)
        {
            // The notification service is resolved from the service locator each time, and this
            // handler stays attached until Cleanup removes it.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += RefreshAfterQueuingProcessCompleted;
        }
        #endregion

        /// <summary>
        /// Parameters of any other type are ignored, which leaves the dialog unchanged.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null && parameter is InvalidContractsNavParameter)
            {
                var invalidContractsNavParameter = parameter as InvalidContractsNavParameter;
                // Null collections are replaced so that Count and Any below work. The
                // missing-contract count comes from this list, while the overdue and service
                // counts come from the parameter itself.
                var invalidCrewContracts = invalidContractsNavParameter.InvalidCrewContracts ?? new List<InvalidCrewContractResponse>();
                var invalidCrewServices = invalidContractsNavParameter.InvalidCrewServices ?? new ServiceValidationErrorCollectionViewModel(NavigationContext);
                _isOverdueVisible = invalidContractsNavParameter.IsOverdueTabVisible;
                var isOverdueTabSelected = invalidContractsNavParameter.IsOverdueTabSelected;
                var isServiceTabSelected = invalidContractsNavParameter.IsServiceTabSelected;
                _overDueContractCount = invalidContractsNavParameter.OverDueContractCount;
                _invalidCrewContractsCount = invalidCrewContracts.Count;
                _serviceValidationCount = invalidContractsNavParameter.ServiceValidationCount;
                _isForDirectEmployment = invalidContractsNavParameter.IsForDirectEmployment;
                _isForOffsignerCrews = invalidContractsNavParameter.IsCalledForOffsigner;
                _onClosed = invalidContractsNavParameter.OnClosed;
                _payIds = invalidContractsNavParameter.PayIds;
                _processPayroll = invalidContractsNavParameter.ProcessPayroll;
                _isSyncDisabled = invalidContractsNavParameter.IsSyncDisabled;
                _isForClosePayroll = invalidContractsNavParameter.IsForClosePayroll;
                ClientName = invalidContractsNavParameter.ClientName;
                PayPeriodStartDate = invalidContractsNavParameter.PayrollPeriodStartDate;
                PayPeriodEndDate = invalidContractsNavParameter.PayrollPeriodEndDate;
                StatusColour = invalidContractsNavParameter.PayrollStatusColorCode;
                StatusShortCode = invalidContractsNavParameter.PayrollStatusShortCode;
                StatusDescription = invalidContractsNavParameter.PayrollStatusDescription;
                _ppcIds = invalidContractsNavParameter.PpcIds;                
                // Offsigner flows continue onward instead of just closing.
                CloseButtonLabel = _isForOffsignerCrews ? "Continue" : "Close";
                // Must run after StatusDescription is set, because InitialiseTabs uses it to
                // decide which tabs exist, and before the selection below, which needs the new tab
                // instances.
                InitialiseTabs(_invalidCrewContractsCount, _overDueContractCount, _serviceValidationCount);
                // Selection priority: a requested overdue tab if it has items, then a requested
                // service tab if it has items, then missing contracts if any exist, then visible
                // overdue items, then service items, and otherwise missing contracts. For example,
                // a requested overdue tab with a count of 0 falls through to the later checks.
                if (isOverdueTabSelected && _overDueContractCount > 0)
                {
                    SetTabSelection(_missingAndMultipleContractsTab, false);
                    SetTabSelection(_overdueContractsTab, true);
                    SetTabSelection(_invalidCrewServicesTab, false);
                }
                else if (isServiceTabSelected && _serviceValidationCount > 0)
                {
                    SetTabSelection(_missingAndMultipleContractsTab, false);
                    SetTabSelection(_overdueContractsTab, false);
                    SetTabSelection(_invalidCrewServicesTab, true);
                }
                else if (invalidCrewContracts != null && invalidCrewContracts.Any())
                {
                    SetTabSelection(_missingAndMultipleContractsTab, true);
                    SetTabSelection(_overdueContractsTab, false);
                    SetTabSelection(_invalidCrewServicesTab, false);
                }
                else if (_overDueContractCount > 0 && _isOverdueVisible)
                {
                    SetTabSelection(_missingAndMultipleContractsTab, false);
                    SetTabSelection(_overdueContractsTab, true);
                    SetTabSelection(_invalidCrewServicesTab, false);
                }
                else if (_serviceValidationCount > 0)
                {
                    SetTabSelection(_missingAndMultipleContractsTab, false);
                    SetTabSelection(_overdueContractsTab, false);
                    SetTabSelection(_invalidCrewServicesTab, true);
                }
                else
                {
                    SetTabSelection(_missingAndMultipleContractsTab, true);
                    SetTabSelection(_overdueContractsTab, false);
                    SetTabSelection(_invalidCrewServicesTab, false);
                }

                // Processing is allowed only for direct employment with no invalid contracts and
                // no visible overdue ones. For example, 0 invalid contracts and 3 overdue
                // contracts with the overdue tab hidden gives true; without direct employment it
                // is always false.
                _canProcessPayroll = (invalidCrewContracts == null || !invalidCrewContracts.Any())
                    && ((_overDueContractCount == 0) || !_isOverdueVisible) && _isForDirectEmployment;

                // The whole parameter is passed on so that each tab can load its own data from it.
                Items?.Refresh(parameter);
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Both commands are re-queried before the base class raises its own command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            _processPayrollCommand?.RaiseCanExecuteChanged();
            _syncCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        private void SetTabSelection(TabItemViewModel tabItem, bool isSelected)
        {
            if (tabItem != null) tabItem.IsSelected = isSelected;
        }

        public override void Close()
        {
            // The callback runs first so the caller reacts before the base close happens.
            _onClosed?.Invoke();
            base.Close();
        }

        /// <summary>
        /// Runs as async void from the command, and does nothing without pay ids. A cancelled call
        /// is swallowed, and the busy counter is always decremented in finally.
        /// </summary>
        private async void SyncCrewDetails()
        {
            if (_payIds != null && _payIds.Any())
            {
                var token = GetCurrentCancellationToken();

                // Non-direct-employment path: syncs every pay period and waits for the per-period
                // results.
                if (!_isForDirectEmployment)
                {
                    List<SyncCrewDataResponse> response = null;
                    AddIsBusy();

                    try
                    {
                        var inputPayids = _payIds;
                        response = await VMService.DataService.GrossPayrollServiceCoreAPI.SyncCrewDataToPayrollForMultiplePayPeriods(inputPayids, token);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // Cancellation leaves the response null, so it is reported as a failure. One
                    // entry with SyncSuccess true is enough for success; a null flag counts as
                    // false.
                    if (response != null && response.Any(x => x.SyncSuccess.GetValueOrDefault()))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Crew data synced successfully.");
                        // Not awaited, because RefreshTabs is async void, so the parent message
                        // below is sent before the reload finishes.
                        RefreshTabs();
                        // Sends true to recipients registered with the parent navigation context's
                        // ID as the token.
                        GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(true, NavigationContext.ParentNavigationContext.ID);
                    }
                    else VMService.DialogService.AlertOnUI(MessageType.Failure, "Crew data sync failed.");

                }
                else
                {
                    // Direct-employment path: queues a batch sync for the first pay period only,
                    // and the result arrives later through the queue notification.
                    SyncCrewDataRequest syncCrewReq = new SyncCrewDataRequest()
                    {
                        PayId = _payIds.FirstOrDefault(),
                        ProcessEstimatedEarnings = true,
                        IsDirectEmploymentClient = true
                    };

                    AddIsBusy();

                    try
                    {
                        // The returned id is stored so that RefreshAfterQueuingProcessCompleted
                        // can recognise this job's completion.
                        _syncCrewBatchResponse = await VMService.DataService.GrossPayrollServiceCoreAPI.SyncPayrollCrewDataBatch(syncCrewReq, token);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // A null or blank id is treated as a failed initiation.
                    if (!string.IsNullOrWhiteSpace(_syncCrewBatchResponse))
                    {
                        // Broadcasts the request id to recipients registered under the
                        // "SetSyncRequestIdToken" token.
                        GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(_syncCrewBatchResponse, "SetSyncRequestIdToken");
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Crew data sync initiated.");
                    }
                    else VMService.DialogService.AlertOnUI(MessageType.Failure, "Crew data sync initiation failed.");

                }

            }
        }

        private bool CanSyncCrewDetails()
        {
            return !_isSyncDisabled;
        }

        /// <summary>
        /// Proceeds only when processing is allowed, a delegate exists and pay ids are present;
        /// otherwise it shows the blocking reasons.
        /// </summary>
        private async void ProcessPayroll()
        {
            if (_canProcessPayroll && _processPayroll != null && _payIds != null && _payIds.Any())
            {

                await _processPayroll.Invoke(new PayrollProcessRequest_MV
                {
                    PayperiodList = _payIds,
                    CrewList = _ppcIds
                });

                // Closes only after the delegate's task completes.
                CloseAfterSave();
            }
            else
            {
                // The pre-increment numbers only the reasons that apply. For example, 0 invalid
                // contracts and 2 visible overdue ones give a single line, "1. Overdue Contracts".
                int count = 0;
                string message = "Please resolve the following issues to process the payroll -" +
                    (_invalidCrewContractsCount > 0 ? $"\n{++count}. Missing and Multiple Contracts" : "") +
                    (_overDueContractCount > 0 && _isOverdueVisible ? $"\n{++count}. Overdue Contracts" : "");
                VMService.DialogService.Alert(message);
            }
        }

        /// <summary>
        /// Reloads the tab data after a sync without rebuilding the tabs, then recomputes the
        /// counts and the processing rule used by Refresh.
        /// </summary>
        private async void RefreshTabs()
        {
            List<InvalidCrewContractResponse> invalidCrewContracts;

            if (_isForDirectEmployment)
                invalidCrewContracts = await GetInvalidCrewContractDetails_MV();
            else
                invalidCrewContracts = await GetInvalidCrewContractDetails();

            // Only builds a view model carrying the request; no service call happens here.
            var invalidCrewServices = GetServiceValidationErrors();
            var serviceValidationCount = await GetServiceValidationCount(GetCurrentCancellationToken());
            List<OverdueContractResponse> overdueContracts = null;
            // Overdue data is fetched only while the tab is visible; a null result keeps the
            // previous overdue count.
            if (_isOverdueVisible)
            {
                overdueContracts = await GetOverdueContracts();
            }
            // Only these members are set; the tabs receive defaults for everything else.
            var navParameter = new InvalidContractsNavParameter
            {
                InvalidCrewContracts = invalidCrewContracts,
                OverdueCrewContractsList = overdueContracts,
                InvalidCrewServices = invalidCrewServices,
                ServiceValidationCount = serviceValidationCount,
                PayIds = _payIds,
                IsCalledForOffsigner = _isForOffsignerCrews,
                IsForClosePayroll = _isForClosePayroll
            };

            Items?.Refresh(navParameter);
            // A null result, as returned after an error, keeps the previous count instead of
            // zeroing it.
            _invalidCrewContractsCount = invalidCrewContracts != null ? invalidCrewContracts.Count : _invalidCrewContractsCount;
            _overDueContractCount = overdueContracts != null ? overdueContracts.Count : _overDueContractCount;
            // Same rule as in Refresh, but applied to the stored counts.
            _canProcessPayroll = _invalidCrewContractsCount == 0 && (_overDueContractCount == 0 || !_isOverdueVisible) && _isForDirectEmployment;
            RaiseCommandChanges();
        }

        /// <summary>
        /// Returns null without pay ids. Because the list starts empty, a cancelled call returns an
        /// empty list, which makes the caller's overdue count 0.
        /// </summary>
        private async Task<List<OverdueContractResponse>> GetOverdueContracts()
        {

            if (_payIds != null && _payIds.Any())
            {
                var response = new List<OverdueContractResponse>();
                AddIsBusy();
                var payIdsRequestObject = new OverdueContractRequest { PayIds = _payIds };
                try
                {
                    response = await VMService.DataService.GrossPayrollServiceCoreAPI.GetOverdueContractDetails(payIdsRequestObject, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                return response;
            }
            return null;
        }

        /// <summary>
        /// Asks for the error count of the first pay period, and returns 0 when the call is
        /// cancelled or gives no result.
        /// </summary>
        private async Task<int> GetServiceValidationCount(CancellationToken token)
        {
            ServiceValidationCountResponse result = null;

            AddIsBusy();
            try
            {
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetServiceValidationErrorCount(
                    new ServiceValidationRequest()
                    {
                        PayId = _payIds.FirstOrDefault(),
                        IsForClosePayroll = _isForClosePayroll
                    }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            return result != null ? result.CrewValidationCount : 0;
        }

        /// <summary>
        /// Any exception, cancellation included, is shown as an alert and yields null, which
        /// callers treat as leaving the count unchanged.
        /// </summary>
        private async Task<List<InvalidCrewContractResponse>> GetInvalidCrewContractDetails()
        {
            List<InvalidCrewContractResponse> invalidCrewContracts = null;
            AddIsBusy();

            try
            {
                invalidCrewContracts = await VMService.DataService.GrossPayrollServiceCoreAPI.GetInvalidCrewContractDetails(
                 new List<CrewContractParameter>() { new CrewContractParameter { PayIds = _payIds } }, GetCurrentCancellationToken());
            }
            catch (Exception ex)
            {
                VMService.DialogService.Alert($"An error occurred {ex.Message}");
            }
            finally
            {
                RemoveIsBusy();
            }

            return invalidCrewContracts;
        }

        /// <summary>
        /// Uses the first pay period and the close-payroll flag as the request; the tab presumably
        /// loads the errors itself when refreshed.
        /// </summary>
        private ServiceValidationErrorCollectionViewModel GetServiceValidationErrors()
        {
            var vm = new ServiceValidationErrorCollectionViewModel(NavigationContext)
            {
                ValidationRequest = new ServiceValidationRequest()
                {
                    PayId = _payIds.FirstOrDefault(),
                    IsForClosePayroll = _isForClosePayroll
                }
            };
            return vm;
        }

        /// <summary>
        /// Same as GetInvalidCrewContractDetails but calls the _MV endpoint, which RefreshTabs uses
        /// for direct employment.
        /// </summary>
        private async Task<List<InvalidCrewContractResponse>> GetInvalidCrewContractDetails_MV()
        {
            List<InvalidCrewContractResponse> invalidCrewContracts = null;
            AddIsBusy();

            try
            {
                invalidCrewContracts = await VMService.DataService.GrossPayrollServiceCoreAPI.GetInvalidCrewContractDetails_MV(
                 new List<CrewContractParameter>() { new CrewContractParameter { PayIds = _payIds } }, GetCurrentCancellationToken());
            }
            catch (Exception ex)
            {
                VMService.DialogService.Alert($"An error occurred {ex.Message}");
            }
            finally
            {
                RemoveIsBusy();
            }

            return invalidCrewContracts;
        }
        /// <summary>
        /// Tab layout: for Open or InProgress status, or for offsigners, missing contracts always
        /// appear, overdue appears when visible and service validations appear for direct
        /// employment. Any other status shows only service validations and hides sync. The header
        /// counts are baked in at creation.
        /// </summary>
        private void InitialiseTabs(int invalidCrewContractCount, int overdueContractCount, int invalidCrewServiceCount)
        {
            if (Items != null)
            {
                // The old collection is cleaned up before being replaced so that its tabs release
                // their resources.
                Items.Cleanup();
                Items = null;
            }

            IsSyncButtonVisible = true;
            // Closed payrolls cannot be processed, so the button is hidden for them.
            IsProcessPayrollVisible = !EnumsHelper.GetDescription(PayrollStatus.Closed).Equals(this.StatusDescription);

            if (EnumsHelper.GetDescription(PayrollStatus.Open).Equals(this.StatusDescription)
                || EnumsHelper.GetDescription(PayrollStatus.InProgress).Equals(this.StatusDescription)
                || _isForOffsignerCrews)
            {
                _missingAndMultipleContractsTab = new InvalidCrewContractMissingDialogViewModel(NavigationContext, $"Missing and Multiple Contracts ({invalidCrewContractCount})")
                {
                    IsSelected = true
                };

                if (_isOverdueVisible)
                {
                    if (_isForDirectEmployment)
                    {
                        _overdueContractsTab = new InvalidCrewContractOverdueDialogViewModel(NavigationContext, $"Overdue Contracts ({overdueContractCount})");
                        _invalidCrewServicesTab = new InvalidCrewServicesDialogViewModel(NavigationContext, $"Service Validations ({invalidCrewServiceCount})");
                        Items = new TabCollectionViewModel(NavigationContext, _missingAndMultipleContractsTab, _overdueContractsTab, _invalidCrewServicesTab);

                    }
                    else
                    {
                        _overdueContractsTab = new InvalidCrewContractOverdueDialogViewModel(NavigationContext, $"Overdue Contracts ({overdueContractCount})");
                        Items = new TabCollectionViewModel(NavigationContext, _missingAndMultipleContractsTab, _overdueContractsTab);
                    }

                }
                else
                {
                    if (_isForDirectEmployment)
                    {
                        _invalidCrewServicesTab = new InvalidCrewServicesDialogViewModel(NavigationContext, $"Service Validations ({invalidCrewServiceCount})");
                        Items = new TabCollectionViewModel(NavigationContext, _missingAndMultipleContractsTab, _invalidCrewServicesTab);
                    }
                    else
                    {
                        Items = new TabCollectionViewModel(NavigationContext, _missingAndMultipleContractsTab);
                    }
                }
            }
            else
            {
                IsSyncButtonVisible = false;
                _invalidCrewServicesTab = new InvalidCrewServicesDialogViewModel(NavigationContext, $"Service Validations ({invalidCrewServiceCount})");
                Items = new TabCollectionViewModel(NavigationContext, _invalidCrewServicesTab);
            }
            // Runs only after Items is assigned, whichever branch produced it.
            Initialise();
        }

        /// <summary>
        /// Any queued job raises this event; only a successful response whose id equals the stored
        /// batch id reloads the tabs.
        /// </summary>
        private void RefreshAfterQueuingProcessCompleted(object sender, CustomQueueResponse response)
        {
            if (response != null && string.Equals(response.ResponseId, _syncCrewBatchResponse) && response.IsSuccess)
            {
                RefreshTabs();
            }
        }

        public override void Cleanup()
        {
            // Must match the subscription in the constructor, or the service keeps this view model
            // reachable and keeps calling it.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= RefreshAfterQueuingProcessCompleted;
            _onClosed = null;
            _processPayroll = null;
            // Clearing the cached commands means the lazy properties would create new ones if
            // accessed again.
            _processPayrollCommand = null;
            _syncCommand = null;

            base.Cleanup();
        }
    }
}
