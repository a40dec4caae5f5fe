/*
 * Loads, for one pay period, the crew whose service records and payroll disagree, and lets the
 * user choose rows to sync to payroll. RefreshAsync reads a parameter dictionary, checks the
 * user's menus, then loads client header details and mismatch rows at the same time. Rows with
 * IncludeCrew true go to MissingCrewList and the rest go to ExtraPayrollCrewList. Selection on the
 * missing list follows per-row IsSelected flags, select-all rules that skip leaver rows, and
 * linking of rows by CrewId. Save gathers the selected entities, asks for confirmation about
 * backdated pay, sends them for sync, then starts a crew data batch sync and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.GrossPayroll;


namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    /// <summary>
    /// Dialog view model behind the "Sync Mismatch Services" screen. Initialise must run before
    /// RefreshAsync, because the loaders add rows to both lists without checking them for null.
    /// </summary>
    public class MismatchCrewDetailsDialogViewModel_MV : BaseNavigationViewModel
    {
        /// <summary>
        /// Null means the menus have not been fetched yet. CheckCrewListAccess fetches them only
        /// while this is null, so they are fetched once until Cleanup sets it back to null.
        /// </summary>
        private List<MenuDetail> _menus;
        /// <summary>
        /// Taken from the client header. It only picks the wording of the success message after a
        /// sync.
        /// </summary>
        private bool _isTimesheetApplicable;
        private bool _hasCrewListAccess;
        /// <summary>
        /// Copied into each missing-crew row when the row is created. Rows that already exist do
        /// not see a later change.
        /// </summary>
        public bool HasCrewListAccess { get => _hasCrewListAccess; set => Set(() => HasCrewListAccess, ref _hasCrewListAccess, value); }

        /// <summary>
        /// Comes from the "PayId" parameter. The mismatch fetch, the save call and the batch sync
        /// all use it, and the batch sync is skipped when it is blank.
        /// </summary>
        private string _payPeriodId;
        private SpecialisedObservableCollection<MismatchedCrewDetailsViewModel> _extraPayrollCrewList;

        /// <summary>
        /// Rows whose IncludeCrew is false. Their selection is read only through SelectedItems, and
        /// selection changes re-evaluate SaveCommand.
        /// </summary>
        public SpecialisedObservableCollection<MismatchedCrewDetailsViewModel> ExtraPayrollCrewList
        {
            get { return _extraPayrollCrewList; }
            set { Set(() => ExtraPayrollCrewList, ref _extraPayrollCrewList, value); }
        }

        private SpecialisedObservableCollection<MismatchedCrewDetailsViewModel> _missingCrewList;

        /// <summary>
        /// Rows whose IncludeCrew is true. Their selection is tracked both through the per-row
        /// IsSelected flags and through SelectedItems.
        /// </summary>
        public SpecialisedObservableCollection<MismatchedCrewDetailsViewModel> MissingCrewList
        {
            get { return _missingCrewList; }
            set { Set(() => MissingCrewList, ref _missingCrewList, value); }
        }

        private string _activeStatus;
        private string _payFrequency;
        private string _clientName;
        private string _accountingCompany;
        private string _vesselCurrency;
        private bool? _isVesselOnboard;
        private DateTime _payPeriodStartDate;
        private DateTime _payPeriodEndDate;
        private bool _isAllSelected;
        private bool _isForDirectEmployment;

        /// <summary>
        /// Holds the text "True" or "False", built from the boolean "Status" parameter.
        /// </summary>
        public string ActiveStatus
        {
            get { return _activeStatus; }
            set { Set(() => ActiveStatus, ref _activeStatus, value); }
        }
        public string PayFrequency
        {
            get { return _payFrequency; }
            set { Set(() => PayFrequency, ref _payFrequency, value); }
        }
        public string ClientName
        {
            get { return _clientName; }
            set { Set(() => ClientName, ref _clientName, value); }
        }
        public string AccountingCompany
        {
            get { return _accountingCompany; }
            set { Set(() => AccountingCompany, ref _accountingCompany, value); }
        }
        public string VesselCurrency
        {
            get { return _vesselCurrency; }
            set { Set(() => VesselCurrency, ref _vesselCurrency, value); }
        }
        /// <summary>
        /// Set through GetValueOrDefault, so it is null only until the header has loaded.
        /// </summary>
        public bool? IsVesselOnboard
        {
            get { return _isVesselOnboard; }
            set { Set(() => IsVesselOnboard, ref _isVesselOnboard, value); }
        }

        /// <summary>
        /// Copied into every row's PayStartDate and sent as PeriodStartDate in the
        /// direct-employment mismatch request.
        /// </summary>
        public DateTime PayPeriodStartDate
        {
            get { return _payPeriodStartDate; }
            set { Set(() => PayPeriodStartDate, ref _payPeriodStartDate, value); }
        }

        public DateTime PayPeriodEndDate
        {
            get { return _payPeriodEndDate; }
            set { Set(() => PayPeriodEndDate, ref _payPeriodEndDate, value); }
        }

        /// <summary>
        /// A true value is pushed to every non-leaver row first. If any leaver row is still
        /// selected afterwards, the backing field is reset to false and the change is raised so
        /// the check box follows it.
        /// </summary>
        public bool IsAllSelected
        {
            get { return _isAllSelected; }
            set
            {
                if (value)
                {
                    // The result of Set is ignored here, so assigning true reaches
                    // OnIsAllSelectedChanged even when the field was already true.
                    Set(() => IsAllSelected, ref _isAllSelected, value);
                    OnIsAllSelectedChanged();
                    if (MissingCrewList != null && MissingCrewList.Any(item => item.IsLeaverSelected))
                    {
                        // Example: three rows, one of them a selected leaver. The two non-leavers
                        // are set to selected, but the property then reads false again.
                        value = false;
                        _isAllSelected = false;
                        RaisePropertyChanged(() => IsAllSelected);
                    }
                }
                else if (Set(() => IsAllSelected, ref _isAllSelected, value))
                    OnIsAllSelectedChanged();
            }
        }



        /// <summary>
        /// Picks the _NS or _MV service calls for the mismatch fetch and for the batch sync. It
        /// stays false when the parameter dictionary has no such key.
        /// </summary>
        public bool IsForDirectEmployment { get { return _isForDirectEmployment; } set { Set(() => IsForDirectEmployment, ref _isForDirectEmployment, value); } }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            // Created on first access. Its can-execute state is only re-checked when
            // RaiseCommandChanges runs.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        public MismatchCrewDetailsDialogViewModel_MV() : base("Sync Mismatch Services", "Sync Mismatch Services", null)
        {

        }

        /// <summary>
        /// Checks whether the user's menus contain an entry named exactly "Crew List" and sets
        /// HasCrewListAccess if so. The busy marker is held on MissingCrewList while the menus
        /// load.
        /// </summary>
        private async Task CheckCrewListAccess(CancellationToken token)
        {
            // Does nothing until MissingCrewList exists. _menus is set to an empty list before the
            // call, so a cancelled fetch leaves it empty, access stays false, and later calls skip
            // the fetch.
            if (_menus == null && MissingCrewList != null)
            {
                _menus = new List<MenuDetail>();
                MissingCrewList.AddIsBusy();
                try
                {
                    _menus = await VMService.DataService.SSSharedAPI.GetUserMenu(token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    MissingCrewList.RemoveIsBusy();
                }
                if (_menus.Any(x => x.MenuName == "Crew List"))
                {
                    HasCrewListAccess = true;
                }
            }
        }

        /// <summary>
        /// Fills the header properties from the client record. A blank client id or a cancelled
        /// call leaves them unchanged.
        /// </summary>
        private async Task GetHeaderDetails(string clientId)
        {
            if (!string.IsNullOrWhiteSpace(clientId))
            {
                ClientSetUpResponse clientEntity = null;
                try
                {
                    var request = new PayrollClientHeaderRequest()
                    {
                        ClientId = clientId
                    };
                    clientEntity = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollClientHeaderDetail(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                if (clientEntity != null)
                {
                    PayFrequency = clientEntity.FrequencyDescription;
                    ClientName = clientEntity.ClientName;
                    // Example: id "AC1" with name "Main" gives "AC1 - Main". A null or empty id
                    // gives "NA".
                    AccountingCompany = !string.IsNullOrEmpty(clientEntity.AccountingCompanyId) ? $"{clientEntity.AccountingCompanyId} - {clientEntity.AccountingCompanyName}" : "NA";
                    VesselCurrency = clientEntity.VesselCurrencyId;
                    IsVesselOnboard = clientEntity.IsVesselOnboard.GetValueOrDefault();
                    _isTimesheetApplicable = clientEntity.IsTimesheetApplicable.GetValueOrDefault();
                }
            }
        }

        /// <summary>
        /// Fetches the mismatch rows and splits them between the two lists. The request object is
        /// built either way, but only the direct-employment call uses it.
        /// </summary>
        private async Task GetMismatchCrewData(List<string> vesselIds)
        {
            List<MismatchedCrewDetails> response = null;
            var request = new PayrollCrewCountRequest()
            {
                PayId = _payPeriodId,
                VesselId = vesselIds,
                PeriodStartDate = PayPeriodStartDate,
                PeriodEndDate = PayPeriodEndDate,
            };
            var token = GetCurrentCancellationToken();
            try
            {
                // The direct-employment call sends the vessel ids and period dates. The other call
                // sends only the pay period id.
                if (IsForDirectEmployment)
                    response = await VMService.DataService.GrossPayrollServiceCoreAPI.GetMismatchedCrewDetails_NS(request, token);
                else
                    response = await VMService.DataService.GrossPayrollServiceCoreAPI.GetMismatchedCrewDetails_MV(_payPeriodId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs whether the fetch completes or is cancelled. A cancelled fetch leaves
                // response null and adds no rows.
                RemoveIsBusy();
            }
            if (response != null && response.Any())
            {
                // Example: three rows, one with IncludeCrew false, put one row in
                // ExtraPayrollCrewList and two in MissingCrewList. Extra rows get no selection
                // handler and no HasCrewListAccess value.
                if (response.Any(x => !x.IncludeCrew))
                    ExtraPayrollCrewList.AddRange(response.Where(x => !x.IncludeCrew).Select(x => new MismatchedCrewDetailsViewModel(x, NavigationContext) { PayStartDate = PayPeriodStartDate }));
                if (response.Any(x => x.IncludeCrew))
                    MissingCrewList.AddRange(response.Where(x => x.IncludeCrew).Select(x => CreateMismatchedCrewDetailsViewModelVM(x)));
            }
        }

        /// <summary>
        /// Builds a missing-crew row. It hooks the row's IsSelectedChanged into the select-all
        /// logic and copies the current access flag and pay start date into it.
        /// </summary>
        public MismatchedCrewDetailsViewModel CreateMismatchedCrewDetailsViewModelVM(MismatchedCrewDetails mismatchedCrewDetails)
        {
            var mismatchedCrewDetailsViewModel = new MismatchedCrewDetailsViewModel(mismatchedCrewDetails, NavigationContext);
            mismatchedCrewDetailsViewModel.IsSelectedChanged += OnItemIsSelectedChanged;
            mismatchedCrewDetailsViewModel.HasCrewListAccess = HasCrewListAccess;
            mismatchedCrewDetailsViewModel.PayStartDate = PayPeriodStartDate;
            return mismatchedCrewDetailsViewModel;

        }
        /// <summary>
        /// When a row becomes selected, every row with the same CrewId is marked through
        /// MarkSelectedItems, so one crew member's rows are selected together. Deselecting a row
        /// does not spread to its linked rows. The select-all state is recomputed in both cases.
        /// </summary>
        private void OnItemIsSelectedChanged(object sender, EventArgs e)
        {
            var mismatchedCrew = sender as MismatchedCrewDetailsViewModel;
            if (MissingCrewList != null && mismatchedCrew != null && mismatchedCrew.IsSelected)
            {
                MissingCrewList.MarkSelectedItems(new ObservableCollection<MismatchedCrewDetailsViewModel>(MissingCrewList.Where(x => x.CrewId == mismatchedCrew.CrewId)));
            }
            UpdateIsAllSelectedInternally();
        }

        private void OnIsAllSelectedChanged()
        {
            // Leaver rows keep their own state. The list is copied before ForEach and SaveCommand
            // is re-evaluated afterwards.
            MissingCrewList.Where(item => !item.IsLeaverSelected).ToList().ForEach(item => item.UpdateIsSelectedInternally(IsAllSelected));
            RaiseCommandChanges();
        }

        private void UpdateIsAllSelectedInternally()
        {
            // Example: three non-leaver rows with two selected gives false, and all three selected
            // gives true. A list that is empty or holds only leavers gives false. The field is
            // written directly so that the setter's push to every row does not run.
            _isAllSelected = MissingCrewList.Any(item => !item.IsLeaverSelected) ? MissingCrewList.Where(x => !x.IsLeaverSelected).All(item => item.IsSelected) : false;
            RaisePropertyChanged(() => IsAllSelected);
        }
        /// <summary>
        /// Collects the selected missing rows first, then the selected extra rows. Declining the
        /// backdated-pay prompt returns before any server call, so the missing rows are not sent
        /// either.
        /// </summary>
        private async void Save()
        {
            List<MismatchedCrewDetails> mismatchCrewListForSave = new List<MismatchedCrewDetails>();

            if (CheckMissingCrewListForSelectedItems())
            {
                // Only rows whose IsSelected flag is true are saved, even when the check above
                // passed through SelectedItems alone.
                if (MissingCrewList.Any(x => x.IsSelected))
                {
                    mismatchCrewListForSave.AddRange(MissingCrewList.Where(x => x.IsSelected).Select(y => y.Entity).ToList());
                }
            }

            if (CheckExtraPayrollCrewListForSelectItems())
            {
                // The prompt lists each affected crew name once, one name per line.
                if (ExtraPayrollCrewList.SelectedItems.Any(x => x.IsHavingBackdatePay))
                {
                    var message = $"Following seafarer(s) have associated backdated transactions to be paid in the month. Removing these service-payroll mapping, will remove the backdated pay from the payment process -\n\n" +
                            $"{string.Join("\n", ExtraPayrollCrewList.SelectedItems.Where(x => x.IsHavingBackdatePay).Select(x => x.CrewFullName).Distinct().ToList())}\n\n" +
                            $"Do you wish to continue?";
                    var isConfirmed = await NavigationHelper.GetConfirmationFromUserAsync(new DialogParameters { Content = message, OkButtonContent = "Yes", CancelButtonContent = "No", Header = "Confirm" });
                    if (!isConfirmed)
                        return;
                }
                mismatchCrewListForSave.AddRange(ExtraPayrollCrewList.SelectedItems.Select(y => y.Entity).ToList());
            }

            // When nothing was collected, no call is made and the dialog stays open.
            if (mismatchCrewListForSave != null && mismatchCrewListForSave.Any())
            {
                string errorMessage = null;
                AddIsBusy();
                try
                {
                    errorMessage = await VMService.DataService.GrossPayrollServiceCoreAPI.SyncMismatchCrewToPayroll_MV(_payPeriodId, mismatchCrewListForSave, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // A null or blank result, which is also what remains after a cancelled call, takes
                // the success path.
                if (string.IsNullOrWhiteSpace(errorMessage))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, _isTimesheetApplicable ? $"Missing crew(s) synced successfully." : $"Missing crew(s) synced successfully. Please send the transaction file again to the vessel for newly added crew.");
                    await InvokeSyncCrewDataToPayroll();
                    // The dialog closes in both branches, but the batch sync starts only after a
                    // successful sync.
                    CloseAfterSave();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Failure, $"'{errorMessage}' error occurred while syncing missing crew.");
                    CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// Starts the crew data batch sync for the pay period, with estimated earnings processing
        /// on. It reports the outcome through an alert.
        /// </summary>
        private async Task InvokeSyncCrewDataToPayroll()
        {
            string response = null;
            if (!string.IsNullOrWhiteSpace(_payPeriodId))
            {
                var request = new SyncCrewDataRequest()
                {
                    PayId = _payPeriodId,
                    ProcessEstimatedEarnings = true,
                    IsDirectEmploymentClient = IsForDirectEmployment
                };
                var token = GetCurrentCancellationToken();
                AddIsBusy();
                try
                {
                    if (IsForDirectEmployment)
                        response = await VMService.DataService.GrossPayrollServiceCoreAPI.SyncPayrollCrewDataBatch(request, token);
                    else
                        response = await VMService.DataService.GrossPayrollServiceCoreAPI.SyncCrewDataToPayrollBatch_MV(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                if (!string.IsNullOrWhiteSpace(response))
                {
                    // The returned request id is broadcast under the "SetSyncRequestIdToken" token
                    // to whatever is registered for it.
                    Messenger.Default.Send<string>(response, "SetSyncRequestIdToken");
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Crew data sync initiated.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Failure, "Crew data sync initiation failed.");
                }
            }
        }

        /// <summary>
        /// Save is enabled when either list has a selection.
        /// </summary>
        private bool CanSave()
        {
            return CheckMissingCrewListForSelectedItems() || CheckExtraPayrollCrewListForSelectItems();
        }

        private bool CheckExtraPayrollCrewListForSelectItems()
        {
            return ExtraPayrollCrewList != null && ExtraPayrollCrewList.SelectedItems != null && ExtraPayrollCrewList.SelectedItems.Any();
        }

        private bool CheckMissingCrewListForSelectedItems()
        {
            // Either a SelectedItems entry or a row with IsSelected true counts as a selection in
            // the missing list.
            return (MissingCrewList != null && ((MissingCrewList.SelectedItems != null && MissingCrewList.SelectedItems.Any()) || MissingCrewList.Any(x => x.IsSelected)));
        }

        /// <summary>
        /// Creates each list only once and wires its selection handler before base initialisation
        /// runs.
        /// </summary>
        protected override void Initialise()
        {
            if (MissingCrewList == null)
            {
                MissingCrewList = new SpecialisedObservableCollection<MismatchedCrewDetailsViewModel>();
                MissingCrewList.OnSelectedItemsChanged += MissingCrewList_OnSelectedItemsChanged;
            }
            if (ExtraPayrollCrewList == null)
            {
                ExtraPayrollCrewList = new SpecialisedObservableCollection<MismatchedCrewDetailsViewModel>();
                ExtraPayrollCrewList.OnSelectedItemsChanged += RaiseCommandChanges;
            }
            base.Initialise();
        }

        /// <summary>
        /// The row that was picked as SelectedItem has its IsSelected set to true, unless it is a
        /// leaver, in which case it is set to false.
        /// </summary>
        private void MissingCrewList_OnSelectedItemsChanged()
        {
            if (MissingCrewList != null && MissingCrewList.SelectedItem != null)
            {
                MissingCrewList.SelectedItem.UpdateIsSelectedInternally(!MissingCrewList.SelectedItem.IsLeaverSelected);
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Requires the keys ClientId, PayRollPeriodStartDate, PayRollPeriodEndDate, Status,
        /// VesselId and PayId. The date and status casts throw when a key is missing or holds the
        /// wrong type, while IsForDirectEmployment is optional.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                var inputParameter = parameter as Dictionary<string, object>;
                if (inputParameter != null && inputParameter != null)
                {
                    string clientId = inputParameter["ClientId"] as string;
                    PayPeriodStartDate = (DateTime)inputParameter["PayRollPeriodStartDate"];
                    PayPeriodEndDate = (DateTime)inputParameter["PayRollPeriodEndDate"];
                    bool isActive = (bool)inputParameter["Status"];

                    if (inputParameter.ContainsKey("IsForDirectEmployment"))
                        IsForDirectEmployment = (bool)inputParameter["IsForDirectEmployment"];

                    ActiveStatus = isActive ? "True" : "False";
                    List<string> vesselIds = inputParameter["VesselId"] as List<string>;
                    _payPeriodId = inputParameter["PayId"] as string;
                    AddIsBusy();
                    // Runs first so that the rows built during the mismatch fetch copy the final
                    // HasCrewListAccess value. The header and mismatch loads then run at the same
                    // time.
                    await CheckCrewListAccess(GetCurrentCancellationToken());
                    await Task.WhenAll(GetHeaderDetails(clientId), GetMismatchCrewData(vesselIds));
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Re-evaluates SaveCommand, then the base commands. Both lists' selection handlers end up
        /// here.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Releases the lists and the menus. A later RefreshAsync would fetch the menus again, but
        /// the lists would first need to be recreated by Initialise.
        /// </summary>
        public override void Cleanup()
        {
            _saveCommand = null;
            if (ExtraPayrollCrewList != null)
            {
                ExtraPayrollCrewList.Cleanup();
                ExtraPayrollCrewList = null;
            }
            if (MissingCrewList != null)
            {
                MissingCrewList.Cleanup();
                MissingCrewList = null;
            }
            if (_menus != null)
            {
                _menus.Clear();
                _menus = null;
            }
            base.Cleanup();
        }
    }
}
