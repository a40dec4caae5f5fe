/*
 * Backs a dialog that lists, for one vessel and pay period, crew who differ between payroll and
 * the crew records, and syncs the rows the user picks. RefreshAsync reads a parameter dictionary,
 * checks the user's menu access, then loads the client header and the mismatch rows at the same
 * time. Rows are split by their IncludeCrew flag into two selectable collections that Initialise
 * creates. Row and list selection events keep the select-all box and the Save command in step.
 * Save sends the chosen row entities to the sync service, reports the result, broadcasts a refresh
 * message and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.SharedAPI;
namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public class MismatchCrewDetailsDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Pay period id from the "PayId" parameter; it is sent with both the mismatch query and
        /// the sync call.
        /// </summary>
        private string _payPeriodId;
        private string _vesselName;
        /// <summary>
        /// Set only by CheckCrewListAccess; it stays false if the menu request is cancelled, and
        /// the crew list command then shows a warning.
        /// </summary>
        private bool _hasCrewListAccess;
        /// <summary>
        /// Holds the rows whose IncludeCrew is false; Save takes them through the collection's
        /// SelectedItems.
        /// </summary>
        private SpecialisedObservableCollection<MismatchedCrewDetailsViewModel> _extraPayrollCrewList;
        /// <summary>
        /// Holds the rows whose IncludeCrew is true; only these rows drive the select-all box and
        /// the leaver rules.
        /// </summary>
        private SpecialisedObservableCollection<MismatchedCrewDetailsViewModel> _missingCrewList;
        private string _activeStatus;
        private string _payFrequency;
        private string _clientName;
        private string _accountingCompany;
        private string _vesselCurrency;
        /// <summary>
        /// GetHeaderDetails maps a null service value to false, so this stays null only when no
        /// header was loaded.
        /// </summary>
        private bool? _isVesselOnboard;
        private DateTime _payPeriodStartDate;
        private DateTime _payPeriodEndDate;
        /// <summary>
        /// Written directly by UpdateIsAllSelectedInternally and by the leaver reset, so the
        /// property setter does not run again and re-select rows.
        /// </summary>
        private bool _isAllSelected;
        private string _vesselId;

        #endregion

        #region Properties  
        public SpecialisedObservableCollection<MismatchedCrewDetailsViewModel> ExtraPayrollCrewList
        {
            get => _extraPayrollCrewList;
            set => Set(() => ExtraPayrollCrewList, ref _extraPayrollCrewList, value);
        }

        public SpecialisedObservableCollection<MismatchedCrewDetailsViewModel> MissingCrewList
        {
            get => _missingCrewList;
            set => Set(() => MissingCrewList, ref _missingCrewList, value);
        }
        public string ActiveStatus
        {
            get => _activeStatus;
            set => Set(() => ActiveStatus, ref _activeStatus, value);
        }

        public string PayFrequency
        {
            get => _payFrequency;
            set => Set(() => PayFrequency, ref _payFrequency, value);
        }

        public string ClientName
        {
            get => _clientName;
            set => Set(() => ClientName, ref _clientName, value);
        }

        public string AccountingCompany
        {
            get => _accountingCompany;
            set => Set(() => AccountingCompany, ref _accountingCompany, value);
        }

        public string VesselCurrency
        {
            get => _vesselCurrency;
            set => Set(() => VesselCurrency, ref _vesselCurrency, value);
        }

        public bool? IsVesselOnboard
        {
            get => _isVesselOnboard;
            set => Set(() => IsVesselOnboard, ref _isVesselOnboard, value);
        }
        public DateTime PayPeriodStartDate
        {
            get => _payPeriodStartDate;
            set => Set(() => PayPeriodStartDate, ref _payPeriodStartDate, value);
        }

        public DateTime PayPeriodEndDate
        {
            get => _payPeriodEndDate;
            set => Set(() => PayPeriodEndDate, ref _payPeriodEndDate, value);
        }

        /// <summary>
        /// Checking selects every non-leaver row; unchecking clears them only when the stored value
        /// actually changes.
        /// </summary>
        public bool IsAllSelected
        {
            get => _isAllSelected;
            set
            {
                if (value)
                {
                    Set(() => IsAllSelected, ref _isAllSelected, value);
                    OnIsAllSelectedChanged();
                    // If any leaver is flagged, the check box is forced back off after the
                    // non-leavers were selected, because "all" can never include leavers. The
                    // field is reset and the change is raised so the check box follows it.
                    if (MissingCrewList != null && MissingCrewList.Any(item => item.IsLeaverSelected))
                    {
                        value = false;
                        _isAllSelected = false;
                        RaisePropertyChanged(() => IsAllSelected);
                    }

                }
                else
                {
                    // Set returns true only on a real change, so setting false twice does not
                    // clear row selections a second time.
                    if (Set(() => IsAllSelected, ref _isAllSelected, value))
                    {
                        OnIsAllSelectedChanged();
                    }
                }
            }
        }
       

        public string VesselId
        {
            get => _vesselId;
            set => Set(() => VesselId, ref _vesselId, value);
        }
        #endregion

        #region Command

        /// <summary>
        /// Created lazily; its can-execute is re-evaluated through RaiseCommandChanges whenever a
        /// selection changes.
        /// </summary>
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get => _saveCommand ??
                   (_saveCommand = new RelayCommand(Save, CanSave));
        }

        private RelayCommand _openCrewListCommandForPayrollSingleVessel;
        public RelayCommand OpenCrewListCommandForPayrollSingleVessel
        {
            get => _openCrewListCommandForPayrollSingleVessel
                ?? (_openCrewListCommandForPayrollSingleVessel = new RelayCommand(OpenCrewListForPayrollSingleVessel));
        }

        #endregion

        #region Public Methods
        public MismatchCrewDetailsDialogViewModel() : base("Sync Mismatch Crew", "Sync Mismatch Crew", null) { }

        /// <summary>
        /// Does nothing for a blank client id, and leaves the header fields unchanged when the
        /// request is cancelled or returns null. For example, company id "AC1" with name "Main"
        /// shows "AC1 - Main", and an empty id shows "NA".
        /// </summary>
        private async Task GetHeaderDetails(string clientId)
        {
            if (!string.IsNullOrWhiteSpace(clientId))
            {
                ClientSetUpResponse clientEntity = null;
                try
                {
                    var request = new PayrollClientHeaderRequest() { ClientId = clientId };
                    clientEntity = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollClientHeaderDetail(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }

                if (clientEntity == null)
                    return;

                PayFrequency = clientEntity.FrequencyDescription;
                ClientName = clientEntity.ClientName;
                AccountingCompany =
                  !string.IsNullOrEmpty(clientEntity.AccountingCompanyId) ? $"{clientEntity.AccountingCompanyId} - {clientEntity.AccountingCompanyName}" : "NA";
                VesselCurrency = clientEntity.VesselCurrencyId;
                IsVesselOnboard = clientEntity.IsVesselOnboard ?? false;
            }
        }

        /// <summary>
        /// Appends rows to the existing lists without clearing them, so each call adds to what is
        /// already shown.
        /// </summary>
        private async Task GetMismatchCrewData(string vesselId)
        {
            List<MismatchedCrewDetails> response = null;
            var request = new PayrollCrewCountRequest()
            {
                PayId = _payPeriodId,
                VesselId = new List<string>() { vesselId },
                PeriodStartDate = PayPeriodStartDate,
                PeriodEndDate = PayPeriodEndDate,
            };
            var token = GetCurrentCancellationToken();
            try
            {
                response = await VMService.DataService.GrossPayrollServiceCoreAPI.GetMismatchedCrewDetails(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs in finally, so the busy count is released after a cancelled request as well
                // as after a normal one.
                RemoveIsBusy();
            }
            if (response != null && response.Any())
            {
                // IncludeCrew false sends a row to ExtraPayrollCrewList and IncludeCrew true sends
                // it to MissingCrewList; each row gets the period start date.
                if (response.Any(x => x.IncludeCrew == false))
                    ExtraPayrollCrewList.AddRange(response.Where(x => x.IncludeCrew == false).Select(x => new MismatchedCrewDetailsViewModel(x, NavigationContext) { PayStartDate = PayPeriodStartDate }));

                if (response.Any(x => x.IncludeCrew == true))
                {
                    MissingCrewList.AddRange(response.Where(x => x.IncludeCrew == true).Select(x => new MismatchedCrewDetailsViewModel(x, NavigationContext) { PayStartDate = PayPeriodStartDate }));
                    // Only missing-crew rows get this handler, so ticking an extra-payroll row
                    // changes Save only through that list's selection event.
                    MissingCrewList.ToList().ForEach(x => x.IsSelectedChanged += OnItemIsSelectedChanged);
                }
            }
        }

        /// <summary>
        /// Ticking a row also marks every other row with the same CrewId; for example, if two rows
        /// carry CrewId C7, ticking one selects both. Unticking changes no twin rows. In both cases
        /// the select-all box is recomputed afterwards.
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

        /// <summary>
        /// Applies the select-all value to non-leaver rows only, so leaver rows keep their own
        /// state, then re-evaluates Save.
        /// </summary>
        private void OnIsAllSelectedChanged()
        {
            MissingCrewList.Where(item => !item.IsLeaverSelected).ToList().ForEach(item => item.UpdateIsSelectedInternally(IsAllSelected));
            RaiseCommandChanges();
        }

        /// <summary>
        /// The result is true only when at least one non-leaver exists and all non-leavers are
        /// selected. Three non-leavers with two ticked gives false, and an empty list or one of
        /// only leavers gives false.
        /// </summary>
        private void UpdateIsAllSelectedInternally()
        {
            _isAllSelected = MissingCrewList.Any(item => !item.IsLeaverSelected) ? MissingCrewList.Where(x => x.IsLeaverSelected == false).All(item => !item.IsLeaverSelected && item.IsSelected) : false;
            RaisePropertyChanged(() => IsAllSelected);
        }

        /// <summary>
        /// Collects the entities of ticked missing rows and of selected extra-payroll rows, and
        /// makes no service call when both are empty. On success it shows an information alert,
        /// sends true on "RefreshPayrollCrewListToken" so listeners reload, and closes. On failure
        /// it shows the returned error text and also closes.
        /// </summary>
        private async void Save()
        {
            List<MismatchedCrewDetails> mismatchCrewListForSave = new List<MismatchedCrewDetails>();
            if (CheckMissingCrewListForSelectedItems())
            {
                // Missing rows are chosen by their IsSelected flag, while extra-payroll rows below
                // are chosen by the collection's SelectedItems.
                if (MissingCrewList.Any(x => x.IsSelected))
                {
                    mismatchCrewListForSave.AddRange(MissingCrewList
                        .Where(x => x.IsSelected).Select(y => y.Entity).ToList());
                }
            }

            if (CheckExtraPayrollCrewListForSelectItems())
            {
                mismatchCrewListForSave.AddRange(ExtraPayrollCrewList.SelectedItems.Select(y => y.Entity).ToList());
            }
            if (mismatchCrewListForSave != null && mismatchCrewListForSave.Any())
            {
                string errorMessage = null;
                AddIsBusy();
                try
                {
                    // The service returns error text; a null or whitespace result is treated as
                    // success by the check below.
                    errorMessage = await VMService.DataService.GrossPayrollServiceCoreAPI.SyncMismatchCrewToPayroll(_payPeriodId, mismatchCrewListForSave, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
                if (string.IsNullOrWhiteSpace(errorMessage))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Missing crew(s) synced successfully. Please send the transaction file again to the vessel for newly added crew.");
                    Messenger.Default.Send(true, "RefreshPayrollCrewListToken");
                    CloseAfterSave();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, $"'{errorMessage}' error occurred while syncing missing crew.");
                    CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// Enables Save when either list has a selection, using the same checks Save applies.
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
            // Either grid selection or a ticked row counts, because the collection's SelectedItems
            // and each row's IsSelected are tracked separately.
            return MissingCrewList != null && ((MissingCrewList.SelectedItems != null && MissingCrewList.SelectedItems.Any()) || MissingCrewList.Any(x => x.IsSelected == true));
        }

        /// <summary>
        /// Acts only when both the vessel id and the vessel name came in with the parameters;
        /// otherwise it does nothing.
        /// </summary>
        private void OpenCrewListForPayrollSingleVessel()
        {
            if (!string.IsNullOrEmpty(_vesselId) && !string.IsNullOrEmpty(_vesselName))
            {
                if (_hasCrewListAccess)
                {
                    VMService.ModuleNavigationService.Crew.CrewListStartView(_vesselId, _vesselName, false);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "You do not have access to crew list.");
                }
            }

        }
        /// <summary>
        /// Grants access only when the user's menu has an entry named exactly "Crew List". The
        /// check is skipped when MissingCrewList is null, that is before Initialise has run. The
        /// busy indicator is shown on the missing-crew list rather than on the dialog, and the list
        /// starts empty so a cancelled request leaves access off.
        /// </summary>
        private async Task CheckCrewListAccess(CancellationToken token)
        {
            if (MissingCrewList != null)
            {
                List<MenuDetail> menus = new List<MenuDetail>();
                MissingCrewList.AddIsBusy();
                try
                {
                    menus = await VMService.DataService.SSSharedAPI.GetUserMenu(token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    MissingCrewList.RemoveIsBusy();
                }
                if (menus.Any(x => x.MenuName == "Crew List"))
                {
                    _hasCrewListAccess = true;
                }
            }
        }

        /// <summary>
        /// Builds each collection only once and attaches its selection handler before the base
        /// initialisation; later calls keep the existing collections and handlers.
        /// </summary>
        protected override void Initialise()
        {
            if (MissingCrewList == null)
            {
                MissingCrewList = new SpecialisedObservableCollection<MismatchedCrewDetailsViewModel>();
                MissingCrewList.OnSelectedItemsChanged += OnMissingCrewListSelectionChanged;
            }

            if (ExtraPayrollCrewList == null)
            {
                ExtraPayrollCrewList = new SpecialisedObservableCollection<MismatchedCrewDetailsViewModel>();
                ExtraPayrollCrewList.OnSelectedItemsChanged += RaiseCommandChanges;
            }

            base.Initialise();
        }
        /// <summary>
        /// Clicking a missing-crew row ticks it unless it is leaver-selected; a row with
        /// IsLeaverSelected true is set to not selected instead.
        /// </summary>
        private void OnMissingCrewListSelectionChanged()
        {
            if (MissingCrewList != null && MissingCrewList.SelectedItem != null)
            {
                MissingCrewList.SelectedItem.UpdateIsSelectedInternally(!MissingCrewList.SelectedItem.IsLeaverSelected);
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Expects a Dictionary with the keys ClientId, PayRollPeriodStartDate,
        /// PayRollPeriodEndDate, Status, PayId, VesselId and VesselName. A missing key makes the
        /// indexer throw, and the date and bool casts throw on other types. Any other parameter
        /// type is ignored.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> inputParameter = parameter as Dictionary<string, object>;
                if (inputParameter != null && inputParameter != null)
                {
                    var clientId = inputParameter["ClientId"] as string;
                    // The dates must be set before GetMismatchCrewData runs, because its request
                    // reads both properties.
                    PayPeriodStartDate = (DateTime)inputParameter["PayRollPeriodStartDate"];
                    PayPeriodEndDate = (DateTime)inputParameter["PayRollPeriodEndDate"];
                    var isActive = (bool)inputParameter["Status"];
                    // Status is kept as the text "True" or "False", not as a bool.
                    ActiveStatus = isActive ? "True" : "False";
                    _payPeriodId = inputParameter["PayId"] as string;
                    VesselId = inputParameter["VesselId"] as string;
                    _vesselName = inputParameter["VesselName"] as string;

                    AddIsBusy();
                    // The access check finishes first; the header load and the mismatch load then
                    // run concurrently and write to separate properties.
                    await CheckCrewListAccess(GetCurrentCancellationToken());
                    await Task.WhenAll(GetHeaderDetails(clientId),
                        GetMismatchCrewData(VesselId));
                    RemoveIsBusy();
                }
            }
        }
        /// <summary>
        /// Re-evaluates Save's can-execute before the base class refreshes its own commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Drops both commands so they are rebuilt on next access, and cleans up and nulls both
        /// collections so a later Initialise would build new ones.
        /// </summary>
        public override void Cleanup()
        {
            _saveCommand = null;
            _openCrewListCommandForPayrollSingleVessel = null;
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
            base.Cleanup();
        }
        #endregion

    }
}
