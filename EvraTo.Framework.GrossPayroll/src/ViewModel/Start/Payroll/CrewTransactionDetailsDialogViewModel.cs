/*
 * Shows the crew transactions still waiting to be synced from onboard for one vessel and pay run,
 * and lets the user push the selected crew's services into the payroll. RefreshAsync reads a
 * parameter dictionary into fields and display properties and maps the payroll status to a colour
 * and short code. It then loads the pending crew through the gross payroll service and marks every
 * loaded row as selected. The sync command is enabled only while at least one row is selected, and
 * selection changes re-evaluate it. Running the command first asks the service whether initial
 * balances are still unsubmitted, may ask the user to confirm, then sends the selected service ids
 * and closes the dialog whatever the outcome.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public class CrewTransactionDetailsDialogViewModel : BaseNavigationViewModel
    {
        #region fields
        /// <summary>
        /// Pay run id taken from the parameters. RefreshAsync fetches only when both this and
        /// _vesselId are non-blank.
        /// </summary>
        private string _payId;
        /// <summary>
        /// Stays null when no "Status" key has been supplied. SetPayrollStatus then leaves the
        /// status description, colour and short code unchanged.
        /// </summary>
        private PayrollStatus? _status;
        private string _vesselId;
        /// <summary>
        /// Passed as given to GetPendingCrewForSync as a filter. It is null unless a "ServiceIds"
        /// key was supplied.
        /// </summary>
        private string _serviceIds;
        private KPI _statusColour;
        private string _statusShortCode;
        private string _statusDescription;
        private string _vesselName;
        private string _payrollPeriod;
        private string _clientCurrency;
        /// <summary>
        /// Rows shown in the dialog. Its SelectedItems drive both the sync command's availability
        /// and the service ids that get sent.
        /// </summary>
        private SpecialisedObservableCollection<PendingSyncOnboardCrewViewModel> _crewTransactionDetailsList;
        private bool _isAllSelected;
        private RelayCommand _syncFromOnboardCommand;
        #endregion

        #region Properties
        public KPI StatusColour
        {
            get => _statusColour;
            set => Set(() => StatusColour, ref _statusColour, value);
        }
        public string StatusShortCode
        {
            get => _statusShortCode;
            set => Set(() => StatusShortCode, ref _statusShortCode, value);
        }
        public string StatusDescription
        {
            get => _statusDescription;
            set => Set(() => StatusDescription, ref _statusDescription, value);
        }
        public string VesselName
        {
            get => _vesselName;
            set => Set(() => VesselName, ref _vesselName, value);
        }
        public string PayrollPeriod
        {
            get => _payrollPeriod;
            set => Set(() => PayrollPeriod, ref _payrollPeriod, value);
        }
        public string ClientCurrency
        {
            get => _clientCurrency;
            set => Set(() => ClientCurrency, ref _clientCurrency, value);
        }
        public SpecialisedObservableCollection<PendingSyncOnboardCrewViewModel> CrewTransactionDetailsList
        {
            get
            {
                return _crewTransactionDetailsList;
            }
            set
            {
                Set(() => CrewTransactionDetailsList, ref _crewTransactionDetailsList, value);
            }
        }
        public bool IsAllSelected
        {
            get
            {
                return _isAllSelected;
            }
            set
            {
                Set(() => IsAllSelected, ref _isAllSelected, value);
            }
        }
        /// <summary>
        /// Created lazily on first access. Cleanup clears the field, so a later access would build
        /// a new command.
        /// </summary>
        public RelayCommand SyncFromOnboardCommand => _syncFromOnboardCommand ?? (_syncFromOnboardCommand = new RelayCommand(SyncDataFromOnboard, CanSyncDataFromOnboard));
        #endregion

        /// <summary>
        /// Uses the same text for both title arguments and passes no icon.
        /// </summary>
        public CrewTransactionDetailsDialogViewModel() : base("Pending Onboard Crew Transactions", "Pending Onboard Crew Transactions", (BaseIconViewModel)null)
        {

        }
        #region public methods
        /// <summary>
        /// Releases the current cancellation token and takes a fresh one, so the fetch below runs
        /// under this refresh's token.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            // Any other parameter type, including null, is ignored. The fields keep the values
            // from the previous refresh, so the fetch repeats for the same vessel and pay run.
            if (parameter != null && (parameter is Dictionary<string, object>))
            {
                var inputParameter = parameter as Dictionary<string, object>;
                ExtractParameters(inputParameter);
                SetPayrollStatus();
            }
            if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_payId))
            {
                await FetchCrewTransactionDetails(token);
            }
        }
        /// <summary>
        /// Creates the list and subscribes to its selection event before base initialisation, so
        /// the command state follows selection from the start.
        /// </summary>
        protected override void Initialise()
        {
            CrewTransactionDetailsList = new SpecialisedObservableCollection<PendingSyncOnboardCrewViewModel>();
            CrewTransactionDetailsList.OnSelectedItemsChanged += CrewTransactionDetailsListSelectedItemChanged;
            base.Initialise();
        }
        public override void RaiseCommandChanges()
        {
            if (_syncFromOnboardCommand != null)
            {
                _syncFromOnboardCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion

        #region private methods
        /// <summary>
        /// Only keys that are present overwrite a value, and missing keys keep whatever was set
        /// before. The casts are direct, so a value of the wrong type throws instead of being
        /// skipped.
        /// </summary>
        private void ExtractParameters(Dictionary<string, object> inputParameter)
        {
            if (inputParameter != null)
            {
                if (inputParameter.ContainsKey("VesselId"))
                {
                    _vesselId = (string)inputParameter["VesselId"];
                }
                if (inputParameter.ContainsKey("VesselName"))
                {
                    VesselName = (string)inputParameter["VesselName"];
                }
                if (inputParameter.ContainsKey("PayId"))
                {
                    _payId = (string)inputParameter["PayId"];
                }
                if (inputParameter.ContainsKey("PayPeriodDescription"))
                {
                    PayrollPeriod = (string)inputParameter["PayPeriodDescription"];
                }
                if (inputParameter.ContainsKey("Currency"))
                {
                    ClientCurrency = (string)inputParameter["Currency"];
                }
                if (inputParameter.ContainsKey("Status"))
                {
                    // Unboxes to the enum. A null stored under "Status" would throw here.
                    _status = (PayrollStatus)inputParameter["Status"];
                }
                if (inputParameter.ContainsKey("ServiceIds"))
                {
                    _serviceIds = (string)inputParameter["ServiceIds"];
                }
            }
        }
        private void CrewTransactionDetailsListSelectedItemChanged()
        {
            RaiseCommandChanges();
        }
        /// <summary>
        /// Takes the description from the enum helper, then picks a colour and a two-letter code.
        /// For example, ApprovedByMaster and PushedToOnBoard both give PENDING_CLOSE and "PP". A
        /// status not listed in the switch gets a new description but keeps the earlier colour and
        /// code.
        /// </summary>
        private void SetPayrollStatus()
        {
            if (_status != null && _status.HasValue)
            {
                StatusDescription = EnumsHelper.GetDescription<PayrollStatus>(_status.Value);
                switch (_status)
                {
                    case PayrollStatus.Opened:
                        StatusColour = KPI.OPEN;
                        StatusShortCode = "OP";
                        break;
                    case PayrollStatus.SentToMaster:
                        StatusColour = KPI.SEND;
                        StatusShortCode = "SM";
                        break;
                    case PayrollStatus.PushedToOnBoard:
                    case PayrollStatus.ApprovedByMaster:
                        StatusColour = KPI.PENDING_CLOSE;
                        StatusShortCode = "PP";
                        break;
                    case PayrollStatus.Posted:
                        StatusColour = KPI.POSTED;
                        StatusShortCode = "PS";
                        break;
                    case PayrollStatus.Closed:
                        StatusColour = KPI.CLOSE;
                        StatusShortCode = "PC";
                        break;
                    case PayrollStatus.Published:
                        StatusColour = KPI.APPROVE;
                        StatusShortCode = "PG";
                        break;
                    case PayrollStatus.Paid:
                        StatusColour = KPI.PAID;
                        StatusShortCode = "PA";
                        break;
                }
            }
        }
        #region Fetch Methods
        /// <summary>
        /// Clears the old rows before the call so earlier data does not remain on screen. If the
        /// call is cancelled, result stays null and the list stays empty.
        /// </summary>
        private async Task FetchCrewTransactionDetails(CancellationToken token)
        {
            if (CrewTransactionDetailsList != null && CrewTransactionDetailsList.Any())
            {
                CrewTransactionDetailsList.Reset();
            }
            List<PendingSyncOnboardCrew> result = null;
            // Busy is raised before the call and lowered in finally, so cancellation or an
            // exception still clears it.
            AddIsBusy();
            try
            {
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPendingCrewForSync(
                            _vesselId,
                            _payId,
                            _serviceIds,
                            token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any() && CrewTransactionDetailsList != null)
            {
                CrewTransactionDetailsList.AddRange(result.Select(x => new PendingSyncOnboardCrewViewModel(x, NavigationContext)));
                // Selects every loaded row, which makes the sync command available as soon as data
                // arrives.
                CrewTransactionDetailsList.MarkSelectedItems(CrewTransactionDetailsList);
            }
        }
        #endregion
        #region Command Action
        /// <summary>
        /// Starts the check-and-sync flow without awaiting it, so the command handler returns right
        /// away.
        /// </summary>
        private void SyncDataFromOnboard()
        {
            Task task = CheckInitialBalanceSubmissionAndSyncTaskFromOnboard(_payId);
        }
        /// <summary>
        /// Sends the selected service ids, flagging whether initial balances should be marked as
        /// imported. A cancelled call leaves syncSuccess false, so it is reported as a failure.
        /// </summary>
        private async Task SyncFromOnboard(string payId, bool markInitialBalancesImported)
        {
            var serviceIdsToSync = GetServiceIdsToSync();
            bool syncSuccess = false;
            AddIsBusy();
            var token = GetCurrentCancellationToken();
            try
            {
                syncSuccess = await VMService.DataService.GrossPayrollServiceCoreAPI.SyncTransactionsToPayroll(new SyncTransactionsToPayrollRequest()
                {
                    PayId = payId,
                    ServiceIds = serviceIdsToSync,
                    MarkInitialBalancesImported = markInitialBalancesImported
                }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (syncSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Onboard transactions synced successfully.");
                // Broadcasts true on this token so that any registered payroll crew list can
                // reload after a successful sync.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<bool>(true, "RefreshPayrollCrewListToken");
                // The dialog closes after both success and failure. The alert is the only way the
                // user learns the result.
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Onboard transactions sync failed.");
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Wraps the ids in leading and trailing commas. For example, selected ServiceIds "A" and
        /// "B" give ",A,B,". With no selection, or only blank ids, the result is null.
        /// </summary>
        private string GetServiceIdsToSync()
        {
            string serviceIdsToSync = null;
            if (CrewTransactionDetailsList != null && CrewTransactionDetailsList.SelectedItems != null && CrewTransactionDetailsList.SelectedItems.Any())
            {
                serviceIdsToSync = String.Join(",", CrewTransactionDetailsList.SelectedItems.Select(x => x.ServiceId));
            }
            return !string.IsNullOrWhiteSpace(serviceIdsToSync) ? "," + serviceIdsToSync + "," : null;
        }
        /// <summary>
        /// Asks the service whether the master has not yet submitted initial balances for this pay
        /// run. If so, it shows a Yes/No confirmation: Yes syncs with markInitialBalancesImported
        /// true, and No lowers the busy state. Otherwise it syncs directly with false.
        /// </summary>
        private async Task CheckInitialBalanceSubmissionAndSyncTaskFromOnboard(string payId)
        {
            AddIsBusy();
            try
            {
                // Uses the token current at the moment of the call rather than taking a new one.
                var initialFileNotImported = await VMService.DataService.GrossPayrollServiceCoreAPI.CheckInitialBalancesNotSubmittedByMaster(payId, GetCurrentCancellationToken());
                if (initialFileNotImported)
                {
                    DialogParameters dialogParameters = new DialogParameters
                    {
                        OkButtonContent = "Yes",
                        CancelButtonContent = "No",
                        Content = "The initial balances excel yet not uploaded for the current period. Are you sure there is no initial balances to import against action 'Initial Balance File Import'?",
                        Closed = async response =>
                        {
                            if (response.HasValue && response.Value)
                            {
                                // Runs inside the dialog's Closed callback, so this sync happens
                                // only after the user answers.
                                await SyncFromOnboard(payId, true);
                            }
                            else
                            {
                                RemoveIsBusy();
                                return;
                            }
                        }
                    };
                    VMService.DialogService.Confirm(dialogParameters);
                }
                else
                {
                    await SyncFromOnboard(payId, false);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Lowers the busy state raised at the start, even when cancellation or the
                // confirmation path ends the try block.
                RemoveIsBusy();
            }
        }
        #endregion
        #region Command Validation
        /// <summary>
        /// Same selection test that GetServiceIdsToSync uses, so the command is never enabled when
        /// there would be no ids to send.
        /// </summary>
        private bool CanSyncDataFromOnboard()
        {
            return CrewTransactionDetailsList != null && CrewTransactionDetailsList.SelectedItems != null && CrewTransactionDetailsList.SelectedItems.Any();
        }
        #endregion

        #endregion

        #region Clean up module
        /// <summary>
        /// Drops the command and cleans up and releases the row collection before the base cleanup
        /// runs. The RaiseCommandChanges null check covers a command that no longer exists.
        /// </summary>
        public override void Cleanup()
        {
            _syncFromOnboardCommand = null;
            if (CrewTransactionDetailsList != null)
            {
                CrewTransactionDetailsList.Cleanup();
                CrewTransactionDetailsList = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
