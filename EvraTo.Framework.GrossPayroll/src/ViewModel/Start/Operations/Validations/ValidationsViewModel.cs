/*
 * Drives a payroll validation screen: the user picks a client, a pay month and optional vessel,
 * department, rank category and validation type filters, searches for crew validation results,
 * opens one crew's checks in an expandable detail panel, and approves selected crew. Choosing a
 * client loads that client's vessels and validation types in parallel, and changing the pay month
 * reloads vessels for the last chosen client. Departments and rank categories are loaded on
 * refresh. Validation masters loaded for the client are cached and reused both when tallying
 * search results and when building the detail panel. Select-all state and the approve command
 * follow each row's selection through a row event.
 */
namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Operations.Validations {
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.DataServices.Shared;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Contracts.Purchasing;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Module.Model;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.GrossPayroll.ViewModel.Data;
    using EvraTo.Contracts.Custom.GrossPayroll;

    public class ValidationsViewModel : BaseNavigationViewModel {
        #region Fields

        /// <summary>
        /// Validation masters from the last validation type load for the selected client; it is the
        /// lookup for error and warning tallies during a search and the source of the detail panel
        /// rows.
        /// </summary>
        private List<ValidationMaster> _tempValidationTypes;
        /// <summary>
        /// Snapshot of the validation type ids ticked when the last search ran, so the detail panel
        /// reflects that search rather than any later change to the ticks.
        /// </summary>
        private List<string> _selectedValidationTypeIds;
        private PayrollClientLookupControlViewModel _clientLookup;
        private SpecialisedObservableCollection<SearchableDropDownItem> _departmentsList;
        private SpecialisedObservableCollection<SearchableDropDownItem> _rankCategorysList;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private SpecialisedObservableCollection<SearchableDropDownItem> _vessels;
        private SpecialisedObservableCollection<SearchableDropDownItem> _validationTypes;
        private SpecialisedObservableCollection<PayrollCrewValidationDetailsViewModel> _crewValidations;
        private PayrollCrewValidationDetails _selectedCrewForShowDetails;
        private bool _isAllSelected;
        private SpecialisedObservableCollection<ValidationMasterViewModel> _errorDetails;
        private SpecialisedObservableCollection<LookUpWrapper> _columnsList;
        private bool _isDepartmentVisisble;
        private bool _isExpanded;
        private int _totalCrewCount;
        private int _totalErrorCount;
        private int _totalWarning;
        private RelayCommand _departmentSelectionCommand;
        private RelayCommand _rankCategorySelectionCommand;
        private RelayCommand _vesselSelectionCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        private RelayCommand _validationSelectionCommand;
        private RelayCommand _approveCommand;
        private RelayCommand _hideExpanderCommand;
        /// <summary>
        /// Last non-null client chosen in the lookup; a pay month change uses it to reload vessels.
        /// </summary>
        private BaseScrollItem<ClientSetUpResponseViewModel> _selectedClient;

        #endregion Fields

        #region Properties

        public PayrollClientLookupControlViewModel ClientLookup {
            get => _clientLookup;

            set => Set(() => ClientLookup, ref _clientLookup, value);
        }

        public SpecialisedObservableCollection<SearchableDropDownItem> DepartmentList {
            get => _departmentsList;

            set => Set(() => DepartmentList, ref _departmentsList, value);
        }

        public SpecialisedObservableCollection<SearchableDropDownItem> RankCategoryList {
            get => _rankCategorysList;

            set => Set(() => RankCategoryList, ref _rankCategorysList, value);
        }

        public DateTime? FromDate {
            get => _fromDate;

            // The property validation runs before the new value is stored. When the value changes,
            // OnDateChanged rounds it to the first of the month and derives ToDate, and the search
            // command re-checks whether it can run.
            set {
                this.Validate();
                if (Set(() => FromDate, ref _fromDate, value)) {
                    // OnDateChanged is started without being awaited, so a vessel reload can still
                    // be running when this setter returns.
                    OnDateChanged();
                }
                RaiseCommandChanges();
            }
        }

        public DateTime? ToDate {
            get => _toDate;

            set => Set(() => ToDate, ref _toDate, value);
        }

        public SpecialisedObservableCollection<SearchableDropDownItem> Vessels {
            get => _vessels;

            set => Set(() => Vessels, ref _vessels, value);
        }

        public SpecialisedObservableCollection<SearchableDropDownItem> ValidationTypes {
            get => _validationTypes;

            set => Set(() => ValidationTypes, ref _validationTypes, value);
        }

        public SpecialisedObservableCollection<PayrollCrewValidationDetailsViewModel> CrewValidations {
            get => _crewValidations;

            set => Set(() => CrewValidations, ref _crewValidations, value);
        }

        public PayrollCrewValidationDetails SelectedCrewForShowDetails {
            get => _selectedCrewForShowDetails;

            set => Set(() => SelectedCrewForShowDetails, ref _selectedCrewForShowDetails, value);
        }

        /// <summary>
        /// Setting this from the view pushes the value onto every approvable row through
        /// OnIsAllSelectedChanged; rows that cannot be approved are left as they are.
        /// </summary>
        public bool IsAllSelected {
            get => _isAllSelected;

            set {
                if (Set(() => IsAllSelected, ref _isAllSelected, value)) {
                    OnIsAllSelectedChanged();
                }
            }
        }

        public SpecialisedObservableCollection<ValidationMasterViewModel> ErrorDetails {
            get => _errorDetails;

            set => Set(() => ErrorDetails, ref _errorDetails, value);
        }

        public SpecialisedObservableCollection<LookUpWrapper> ColumnsList {
            get => _columnsList;

            set => Set(() => ColumnsList, ref _columnsList, value);
        }

        /// <summary>
        /// Commands are created lazily on first access, so RaiseCommandChanges and
        /// RaiseCrewValidationsCommandChanges only notify commands the view has already bound.
        /// </summary>
        public bool IsDepartmentVisisble {
            get => _isDepartmentVisisble;

            set => Set(() => IsDepartmentVisisble, ref _isDepartmentVisisble, value);
        }

        public bool IsExpanded {
            get => _isExpanded;

            set => Set(() => IsExpanded, ref _isExpanded, value);
        }

        public int TotalCrewCount {
            get => _totalCrewCount;

            set => Set(() => TotalCrewCount, ref _totalCrewCount, value);
        }

        public int TotalErrorCount {
            get => _totalErrorCount;

            set => Set(() => TotalErrorCount, ref _totalErrorCount, value);
        }

        public int TotalWarning {
            get => _totalWarning;

            set => Set(() => TotalWarning, ref _totalWarning, value);
        }

        #endregion Properties

        #region Relay Commands

        public RelayCommand DepartmentSelectionCommand {
            get {
                if (_departmentSelectionCommand == null) {
                    _departmentSelectionCommand = new RelayCommand(SetNumberOfDepartmentSelected);
                }

                return _departmentSelectionCommand;
            }
        }

        public RelayCommand RankCategorySelectionCommand {
            get {
                if (_rankCategorySelectionCommand == null) {
                    _rankCategorySelectionCommand = new RelayCommand(SetNumberOfRankCategorySelected);
                }

                return _rankCategorySelectionCommand;
            }
        }

        public RelayCommand VesselSelectionCommand {
            get {
                if (_vesselSelectionCommand == null) {
                    _vesselSelectionCommand = new RelayCommand(SetNumberOfVesselSelected);
                }

                return _vesselSelectionCommand;
            }
        }

        /// <summary>
        /// Search can run only while CanSearch holds: a client is chosen and a pay month is set.
        /// </summary>
        public RelayCommand SearchCommand {
            get {
                if (_searchCommand == null) {
                    _searchCommand = new RelayCommand(Search, CanSearch);
                }

                return _searchCommand;
            }
        }

        public RelayCommand ClearCommand {
            get {
                if (_clearCommand == null) {
                    _clearCommand = new RelayCommand(Clear);
                }

                return _clearCommand;
            }
        }

        public RelayCommand ValidationSelectionCommand {
            get {
                if (_validationSelectionCommand == null) {
                    _validationSelectionCommand = new RelayCommand(SetNumberOfValidationSelected);
                }

                return _validationSelectionCommand;
            }
        }

        /// <summary>
        /// Approve is enabled only while at least one approvable row is selected.
        /// </summary>
        public RelayCommand ApproveCommand {
            get {
                if (_approveCommand == null) {
                    _approveCommand = new RelayCommand(Approve, CanApprove);
                }

                return _approveCommand;
            }
        }

        public RelayCommand HideExpanderCommand {
            get {
                if (_hideExpanderCommand == null) {
                    _hideExpanderCommand = new RelayCommand(HideExpander);
                }

                return _hideExpanderCommand;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// In design mode the result and detail collections are created here, because Initialise is
        /// what builds them at run time.
        /// </summary>
        public ValidationsViewModel()
            : base("Validations", "Validations", new ResourceIcon("ApproveRejectRequestsGeometry")) {
            if (IsInDesignMode) {
                CrewValidations = new SpecialisedObservableCollection<PayrollCrewValidationDetailsViewModel>();
                ErrorDetails = new SpecialisedObservableCollection<ValidationMasterViewModel>();
            }
        }

        #endregion Constructor

        #region Initialisation

        protected override void Initialise() {
            // The client lookup reports every selection change through SelectedClientChanged, and
            // it does not pick a lone search result automatically, so the user always makes the
            // choice.
            ClientLookup = new PayrollClientLookupControlViewModel(NavigationContext, SelectedClientChanged, false, false) { CanSelectSingleResultByDefault = false };
            DepartmentList = new SpecialisedObservableCollection<SearchableDropDownItem>(NavigationContext);
            RankCategoryList = new SpecialisedObservableCollection<SearchableDropDownItem>(NavigationContext);
            Vessels = new SpecialisedObservableCollection<SearchableDropDownItem>();
            ValidationTypes = new SpecialisedObservableCollection<SearchableDropDownItem>();
            ErrorDetails = new SpecialisedObservableCollection<ValidationMasterViewModel>();
            // Starts empty so the merge step and ShowErrorDetails can query it before any client
            // has been chosen.
            _tempValidationTypes = new List<ValidationMaster>();
            var dateTimeNow = DateTime.Now;
            // Setting FromDate here runs the setter, which also sets ToDate to the end of this
            // month; no vessels load yet because no client has been chosen.
            FromDate = new DateTime(dateTimeNow.Year, dateTimeNow.Month, 1);
            CreateColumnsList();
            // The rule is registered after the default date is set, so the screen opens without a
            // blank-date message.
            AddPropertyValidation(() => FromDate, () => !FromDate.HasValue ? "Pay period cannot be blank." : string.Empty);
        }

        #endregion Initialisation

        #region Refresh

        /// <summary>
        /// Departments and rank categories are loaded one after the other and appended to their
        /// lists; vessels and validation types depend on the client and load in
        /// SelectedClientChanged.
        /// </summary>
        public async override Task RefreshAsync(object parameter) {
            var token = GetCurrentCancellationToken();
            await GetDepartmentsDetailsAsync(token);
            await GetRankCategorysDetailsAsync(token);
        }

        #endregion Refresh

        #region Commands CanExecute Changes

        public override void RaiseCommandChanges() {
            if (_searchCommand != null) {
                _searchCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        #region Dates

        /// <summary>
        /// Rounds the chosen date to the first of its month and sets ToDate to the last second of
        /// that month; for example, a date on the 15th of a 30-day month gives FromDate on the 1st
        /// at midnight and ToDate on the 30th at 23:59:59. Assigning FromDate re-enters the setter,
        /// and the rounded value leaves it unchanged on the next pass, so the nesting stops.
        /// </summary>
        private async Task OnDateChanged() {
            if (_fromDate != null) {
                FromDate = new DateTime(_fromDate.Value.Year, _fromDate.Value.Month, 1);
                ToDate = new DateTime(_fromDate.Value.Year, _fromDate.Value.Month, DateTime.DaysInMonth(_fromDate.Value.Year, _fromDate.Value.Month), 23, 59, 59);

                // Vessel availability depends on the period, so a period change clears the vessel
                // list and loads it again for the last chosen client.
                if (_selectedClient != null) {
                    Vessels.Reset();
                    await GetVesselAsync(_selectedClient.Entity.ClientIdentifier, GetCurrentCancellationToken());
                    SetNumberOfVesselSelected();
                }
            }
        }

        #endregion

        #region Get and set Vessels

        /// <summary>
        /// Runs on the UI thread as an event-style handler. For a chosen client, vessels and
        /// validation types are fetched in parallel with one cancellation token; a cleared client
        /// empties both lists so no stale filters stay.
        /// </summary>
        private async void SelectedClientChanged(BaseScrollItem<ClientSetUpResponseViewModel> selectedClient) {
            var token = GetCurrentCancellationToken();
            RaiseCommandChanges();
            if (selectedClient != null) {
                _selectedClient = selectedClient;
                Vessels.Reset();
                await Task.WhenAll(
                    GetVesselAsync(selectedClient.Entity.ClientIdentifier, token),
                    GetValidationTypesAsync(selectedClient.Entity.ClientIdentifier, token)
                    );
                // Recounts selections after the reload; new vessel items start unselected.
                SetNumberOfVesselSelected();
            } else {
                Vessels.Reset();
                ValidationTypes.Reset();
                SetNumberOfVesselSelected();
            }
        }

        /// <summary>
        /// Loads nothing unless both dates are set, because the service filter needs the period.
        /// The paged helper collects every page into one list. On cancellation or an empty result
        /// the current vessel list is left untouched, which is why callers reset it first.
        /// </summary>
        private async Task GetVesselAsync(string clientId, CancellationToken token) {
            List<ClientVesselLookupDetail> items = null;
            if (FromDate.HasValue && ToDate.HasValue) {
                AddIsBusy();
                try {
                    var filter = new PayrollClientVesselSearchFilter() { SearchText = "%", ClientId = clientId, CheckTimesheetApplicable = false, FromDate = FromDate.Value, ToDate = ToDate.Value };
                    items = await SharedFunctions.GetTotalItemsByPagedServiceAsync<ClientVesselLookupDetail>(12000, pageRequest => VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollClientVessels(filter, pageRequest, token));
                } catch (OperationCanceledException) {
                } finally {
                    RemoveIsBusy();
                }
            }
            if (items != null && items.Any()) {
                Vessels.Clear();
                // Each vessel item calls SetVesselsSelected when its selection changes, so the
                // selected count stays current.
                Vessels.AddRange(items.Select(x => new SearchableDropDownItem(SetVesselsSelected) { Description = x.VesselName, Identifier = x.VesselIdentifier }).ToList());
            }
        }

        /// <summary>
        /// Zeroing the count first makes the final assignment differ from the prior value whenever
        /// any vessel is selected.
        /// </summary>
        private void SetVesselsSelected() {
            if (Vessels != null) {
                Vessels.SelectedItemCount = 0;
                Vessels.SelectedItemCount = Vessels.Count(x => x.IsSelected);
                RaisePropertyChanged(nameof(SetVesselsSelected));
                RaiseCommandChanges();
            }
        }

        #endregion Get and set Vessels

        #region  GetValidationTypes

        /// <summary>
        /// Replaces both the visible validation type list and the cached masters with the client's
        /// validations. If the call is cancelled or returns nothing, both are emptied, so tallies
        /// and the detail panel never use another client's masters.
        /// </summary>
        private async Task GetValidationTypesAsync(string cliId, CancellationToken token) {
            List<ValidationMaster> items = null;
            AddIsBusy();
            try {
                items = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollValidations(cliId, token);
            } catch (OperationCanceledException) {
            } finally {
                RemoveIsBusy();
            }
            if (items != null && items.Any()) {
                _tempValidationTypes.Clear();
                ValidationTypes.Reset();
                ValidationTypes.AddRange(items.Select(x => new SearchableDropDownItem(SetValidationTypesSelected) { Description = x.DisplayName, Identifier = x.PvlId }).ToList());
                // The cache keeps the service's list itself, so later lookups by PvlId see the
                // same objects the drop-down was built from.
                _tempValidationTypes = items;
            } else {
                _tempValidationTypes.Clear();
                ValidationTypes.Reset();
            }
        }

        /// <summary>
        /// Same recount pattern as SetVesselsSelected, run when a validation type item is ticked or
        /// unticked.
        /// </summary>
        private void SetValidationTypesSelected() {
            if (ValidationTypes != null) {
                ValidationTypes.SelectedItemCount = 0;
                ValidationTypes.SelectedItemCount = ValidationTypes.Count(x => x.IsSelected);
                RaisePropertyChanged(nameof(SetValidationTypesSelected));
                RaiseCommandChanges();
            }
        }

        #endregion  GetValidationTypes

        #region Set number of RankCategorys, Departments, Vesessls selected.

        /// <summary>
        /// These recounts back the selection commands and Clear; unlike the per-item callbacks they
        /// do not notify the search command.
        /// </summary>
        private void SetNumberOfRankCategorySelected() {
            if (RankCategoryList != null) {
                RankCategoryList.SelectedItemCount = RankCategoryList.Where(x => x.IsSelected).Count();
            }
        }

        private void SetNumberOfDepartmentSelected() {
            if (DepartmentList != null) {
                DepartmentList.SelectedItemCount = DepartmentList.Where(x => x.IsSelected).Count();
            }
        }

        private void SetNumberOfVesselSelected() {
            if (Vessels != null) {
                Vessels.SelectedItemCount = Vessels.Where(x => x.IsSelected).Count();
            }
        }

        private void SetNumberOfValidationSelected() {
            if (ValidationTypes != null) {
                ValidationTypes.SelectedItemCount = ValidationTypes.Where(x => x.IsSelected).Count();
            }
        }

        #endregion

        #region GetDepartmentsDetailsAsync

        /// <summary>
        /// Only active vessel departments are requested. Results are appended, not swapped in, so
        /// the list shows what has been loaded so far; a cancelled or empty call adds nothing.
        /// </summary>
        private async Task GetDepartmentsDetailsAsync(CancellationToken token) {
            List<Lookup> departmentListTemp = new List<Lookup>();
            var filter = new DepartmentFilter() { IsActive = true, IsVessel = true };
            AddIsBusy();
            try {
                departmentListTemp = await VMService.DataService.SSSharedAPI.GetDepartmentList(filter, true, token);
            } catch (OperationCanceledException) {
            } finally {
                RemoveIsBusy();
            }
            if (DepartmentList != null && departmentListTemp != null && departmentListTemp.Any()) {
                DepartmentList.AddRange(departmentListTemp.Select(x => new SearchableDropDownItem(SetDepartmentSelected) { Description = x.Description, Identifier = x.Identifier }).ToList());
            }
        }

        /// <summary>
        /// Per-item callback for department ticks: recounts the selection and re-checks the search
        /// command.
        /// </summary>
        private void SetDepartmentSelected() {
            if (DepartmentList != null) {
                DepartmentList.SelectedItemCount = 0;
                DepartmentList.SelectedItemCount = DepartmentList.Count(x => x.IsSelected);
                RaisePropertyChanged(nameof(SetDepartmentSelected));
                RaiseCommandChanges();
            }
        }

        #endregion

        #region GetRankCategorys

        /// <summary>
        /// Loads rank categories in the same way as departments: the busy indicator covers the
        /// call, cancellation is swallowed and only a non-empty result is appended.
        /// </summary>
        private async Task GetRankCategorysDetailsAsync(CancellationToken token) {
            List<Lookup> categoryListTemp = new List<Lookup>();
            AddIsBusy();
            try {
                categoryListTemp = await VMService.DataService.CrewingDataserviceAPI.GetRankCategory(token);
            } catch (OperationCanceledException) {
            } finally {
                RemoveIsBusy();
            }
            if (RankCategoryList != null && categoryListTemp != null && categoryListTemp.Any()) {
                RankCategoryList.AddRange(categoryListTemp.Select(x => new SearchableDropDownItem(SetRankCategorySelected) { Description = x.Description, Identifier = x.Identifier }).ToList());
            }
        }

        /// <summary>
        /// Per-item callback for rank category ticks, same pattern as SetDepartmentSelected.
        /// </summary>
        private void SetRankCategorySelected() {
            if (RankCategoryList != null) {
                RankCategoryList.SelectedItemCount = 0;
                RankCategoryList.SelectedItemCount = RankCategoryList.Count(x => x.IsSelected);
                RaisePropertyChanged(nameof(SetRankCategorySelected));
                RaiseCommandChanges();
            }
        }

        #endregion

        #region Search

        /// <summary>
        /// Closes the detail panel and empties it before querying, so no old crew's checks remain
        /// beside new results. Filters with nothing ticked are sent as empty lists, because the
        /// collections exist after Initialise.
        /// </summary>
        private async void Search() {
            IsExpanded = false;
            if (ErrorDetails != null) {
                ErrorDetails.Reset();
            }
            var token = GetCurrentCancellationToken();
            PayrollCrewValidationRequest searchRequest = new PayrollCrewValidationRequest() {
                CliIds = ClientLookup?.SelectedItem != null ? new List<string> { ClientLookup.SelectedItem.Entity.ClientIdentifier } : null,
                DepartmentIds = DepartmentList?.Where(x => x.IsSelected).Select(x => x.Identifier).ToList(),
                FromDate = FromDate.Value,
                ToDate = ToDate.Value,
                RankCategoryIds = RankCategoryList?.Where(x => x.IsSelected).Select(x => x.Identifier).ToList(),
                ValidationTypeIds = ValidationTypes?.Where(x => x.IsSelected).Select(x => x.Identifier).ToList(),
                VesIds = Vessels?.Where(x => x.IsSelected).Select(x => x.Identifier).ToList()
            };
            // Taken once per search, so ShowErrorDetails uses the types of this search even if the
            // ticks change later.
            _selectedValidationTypeIds = ValidationTypes?.Where(x => x.IsSelected).Select(x => x.Identifier).ToList();
            await GetValidationAsync(searchRequest, token);
        }

        private bool CanSearch() {
            return ClientLookup != null && ClientLookup.SelectedItem != null && FromDate.HasValue;
        }

        /// <summary>
        /// Resets the period to the first of the current month, which also resets ToDate through
        /// the FromDate setter, unticks every filter, clears the client and results, and zeroes the
        /// totals.
        /// </summary>
        private void Clear() {
            var dateTimeNow = DateTime.Now;
            FromDate = new DateTime(dateTimeNow.Year, dateTimeNow.Month, 1);
            if (Vessels != null && Vessels.Any()) {
                Vessels.ToList().ForEach(x => x.IsSelected = false);
                SetNumberOfVesselSelected();
            }
            if (DepartmentList != null && DepartmentList.Any()) {
                DepartmentList.ToList().ForEach(x => x.IsSelected = false);
                SetNumberOfDepartmentSelected();
            }
            if (RankCategoryList != null && RankCategoryList.Any()) {
                RankCategoryList.ToList().ForEach(x => x.IsSelected = false);
                SetNumberOfRankCategorySelected();
            }
            if (ValidationTypes != null && ValidationTypes.Any()) {
                ValidationTypes.ToList().ForEach(x => x.IsSelected = false);
                SetNumberOfValidationSelected();
            }
            if (ClientLookup != null) {
                ClientLookup.SelectedItem = null;
            }
            if (CrewValidations != null && CrewValidations.Any()) {
                CrewValidations.Clear();
            }
            TotalErrorCount = 0;
            TotalWarning = 0;
            TotalCrewCount = 0;
        }

        #endregion Search

        #region GetValidations

        /// <summary>
        /// Fetches result rows, each one a crew and PPCID with a comma-separated PvlIds list and
        /// error and warning counts. It numbers the rows, hooks each row's selection event and
        /// computes totals. A cancelled or empty call clears the shown rows instead.
        /// </summary>
        private async Task GetValidationAsync(PayrollCrewValidationRequest searchRequest, CancellationToken token) {
            List<PayrollCrewValidationDetails> items = null;
            AddIsBusy();
            try {
                items = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollCrewValidationDetails(searchRequest, token);
            } catch (OperationCanceledException) {
            } finally {
                RemoveIsBusy();
            }
            if (items != null && items.Any()) {
                //show
                CrewValidations = new SpecialisedObservableCollection<PayrollCrewValidationDetailsViewModel>(items.Select(x => CreateVM(x)));
                //temp for merge
                var tempCrewValidations = new SpecialisedObservableCollection<PayrollCrewValidationDetailsViewModel>(items.Select(x => CreateVM(x)));
                int count = 0;
                // Serial numbers start at 1 and follow the service's row order.
                CrewValidations.ToList().ForEach(x => x.SerialNumber = ++count);
                // Each row reports selection changes so the select-all box and approve command
                // stay current; Cleanup removes these handlers.
                CrewValidations.ToList().ForEach(x => x.IsSelectedChanged += UpdateIsAllSelectedInternally);
                // A crew can have several rows, so the crew total counts distinct CrwId values.
                TotalCrewCount = CrewValidations.GroupBy(x => x.CrwId).Count();
                var groupedCrewValidations = CrewValidations
                    .GroupBy(p => p.CrwId)
                    .Select(g => new {
                        Crew_ID = g.Key,
                        Validation_ID_List = g.Select(m => m.PPCID),
                    })
                    .ToList();

                // For each crew, the merge copy row with the lowest PPCID is the base. Every PvlId
                // found in that crew's other rows but missing from the base is appended to all of
                // the crew's merge rows. For example, a base with "A,B" and another row with "B,C"
                // gives "A,B,C". If C is an error in the cached masters, the base's ErrorCount
                // rises by one and is copied to the crew's other merge rows.
                foreach (var crew in groupedCrewValidations.Select(x => x.Crew_ID).ToList()) {
                    List<string> lstCrewPPCIds = CrewValidations.Where(x => x.CrwId == crew).Select(x => x.PPCID).ToList();
                    var tmplistCrew = tempCrewValidations.Where(x => x.CrwId == crew).OrderBy(x => x.PPCID).FirstOrDefault();
                    foreach (var crewPPCId in lstCrewPPCIds) {
                        var CrewValPvlIdList = CrewValidations.Where(x => x.CrwId == crew && x.PPCID == crewPPCId).Select(x => x.PvlIds).FirstOrDefault();
                        if (tmplistCrew != null) {
                            // Re-read on each pass, because appending to the crew's merge rows
                            // also updates the base row, so later PPCIDs are compared with the
                            // merged list.
                            var splittedTmplistPvlIds = tmplistCrew.PvlIds.Split(',').ToList();
                            var splittedcrewPvlIds = CrewValPvlIdList.Split(',').ToList();
                            var additionalPVLIds = new List<string>();
                            additionalPVLIds.AddRange(splittedcrewPvlIds.Where(a => !splittedTmplistPvlIds.Any(a1 => a1 == a)).ToList());
                            if (additionalPVLIds != null && additionalPVLIds.Any()) {
                                if (splittedTmplistPvlIds.Any()) {
                                    tempCrewValidations.Where(x => x.CrwId == crew).ToList().ForEach(x => x.PvlIds = string.Join(",", splittedTmplistPvlIds));
                                    tempCrewValidations.Where(x => x.CrwId == crew).ToList().ForEach(x => x.PvlIds = x.PvlIds + "," + string.Join(",", additionalPVLIds));
                                } else {
                                    tempCrewValidations.Where(x => x.CrwId == crew).ToList().ForEach(x => x.PvlIds = string.Empty);
                                    tempCrewValidations.Where(x => x.CrwId == crew).ToList().ForEach(x => x.PvlIds = string.Join(",", splittedTmplistPvlIds));
                                }
                                foreach (var exPvlId in additionalPVLIds) {
                                    ValidationMaster exPvlDetail = _tempValidationTypes.Where(x => x.PvlId == exPvlId).FirstOrDefault();
                                    if (exPvlDetail != null) {
                                        // Type names are compared without regard to case; any type
                                        // other than error or warning adds to neither count.
                                        if (exPvlDetail.ValidationType.ToLower() == "error") {
                                            tmplistCrew.ErrorCount++;
                                        } else if (exPvlDetail.ValidationType.ToLower() == "warning") {
                                            tmplistCrew.WarningCount++;
                                        }
                                    }
                                }
                                tempCrewValidations.Where(x => x.CrwId == crew).ToList().ForEach(x => x.ErrorCount = tmplistCrew.ErrorCount);
                                tempCrewValidations.Where(x => x.CrwId == crew).ToList().ForEach(x => x.WarningCount = tmplistCrew.WarningCount);
                            }
                        }
                    }
                }
                // Rows are grouped by crew and count, so repeated rows of one crew with the same
                // count add once. For example, crew X with two rows of 3 errors and crew Y with
                // one row of 2 gives 5. If X's rows had 3 and 4, both would add, giving 9.
                TotalErrorCount = CrewValidations.GroupBy(x => new { x.CrwId, x.ErrorCount }).Sum(x => x.Key.ErrorCount);
                TotalWarning = CrewValidations.GroupBy(x => new { x.CrwId, x.WarningCount }).Sum(x => x.Key.WarningCount);
            } else if (CrewValidations != null) {
                CrewValidations.Clear();
            }
        }

        /// <summary>
        /// Select-all is true only when at least one approvable row exists and every approvable row
        /// is selected; with no approvable rows it is false. The explicit notification covers the
        /// case where the value did not change.
        /// </summary>
        private void UpdateIsAllSelectedInternally(object sender, EventArgs e) {
            IsAllSelected = CrewValidations.Where(item => item.CanApproved).Any() ? CrewValidations.Where(item => item.CanApproved).All(item => item.IsSelected) : false;
            RaisePropertyChanged(() => IsAllSelected);
            RaiseCrewValidationsCommandChanges();
        }

        /// <summary>
        /// Pushes the select-all value onto approvable rows through each row's own internal setter,
        /// then re-checks the approve command.
        /// </summary>
        private void OnIsAllSelectedChanged() {
            CrewValidations.Where(item => item.CanApproved).ToList().ForEach(item => item.UpdateIsSelectedInternally(IsAllSelected));
            RaiseCrewValidationsCommandChanges();
        }

        private void RaiseCrewValidationsCommandChanges() {
            if (_approveCommand != null) {
                _approveCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Each row gets ShowErrorDetails as its callback, which links the row's details button to
        /// the expandable panel.
        /// </summary>
        private PayrollCrewValidationDetailsViewModel CreateVM(PayrollCrewValidationDetails entity) => new PayrollCrewValidationDetailsViewModel(entity, NavigationContext, false) { ShowErrorDetails = ShowErrorDetails };

        #endregion  GetVValidations

        #region  Approve

        private bool CanApprove() {
            return CrewValidations != null && CrewValidations.Where(x => x.CanApproved).Any(x => x.IsSelected);
        }

        /// <summary>
        /// The guard is checked again because the command can be executed directly without the view
        /// consulting CanApprove.
        /// </summary>
        private void Approve() {
            if (CanApprove()) {
                ApproveAsync();
            }
        }

        /// <summary>
        /// Sends the crew, pay and set identifiers of every selected row. A cancelled call leaves
        /// the response false, so the failure message is shown.
        /// </summary>
        private async void ApproveAsync() {
            var token = GetCurrentCancellationToken();
            AddIsBusy();
            bool response = false;
            try {
                response = await VMService.DataService.GrossPayrollServiceCoreAPI.ApprovedPayrollCrewFromValidationProcess(CrewValidations.Where(x => x.IsSelected).ToList().Select(x => new PayrollCrewDetailForApprove {
                    CrwId = x.CrwId,
                    PayId = x.PayId,
                    SetId = x.SetId
                })
                .ToList(), token);
            } catch (OperationCanceledException) {
            } finally {
                RemoveIsBusy();
            }
            // Approved rows get zeroed counts, a hidden details button and are unselected.
            // Unselecting raises each row's event, which recomputes select-all and the approve
            // command.
            if (response) {
                foreach (var item in CrewValidations.Where(x => x.IsSelected).ToList()) {
                    item.IsApproved = true;
                    item.ErrorCount = 0;
                    item.WarningCount = 0;
                    item.ValidationCheckCount = 0;
                    item.IsShowButtonvisible = false;
                    RaisePropertyChanged(() => item.CanApproved);
                    item.IsSelected = false;
                }
                // Clearing the dirty flag marks the screen as having nothing pending after a
                // successful approval.
                NavigationContext.ClearIsDirty();
                VMService.DialogService.AlertOnUI(MessageType.Information, "Crew(s) approved successfully.");
                RaiseCrewValidationsCommandChanges();
            } else {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to approved crew(s).");
            }
        }

        #endregion  Approve

        /// <summary>
        /// Builds the detail panel for one row. It takes each cached master that has a UDFName,
        /// limited to the types ticked at search time when any were ticked, and copies it into a
        /// new view model so edits here leave the cache unchanged. Masters whose id is in the row's
        /// PvlIds keep their type; the rest are shown as passed.
        /// </summary>
        private void ShowErrorDetails(PayrollCrewValidationDetailsViewModel selectedItem) {
            SelectedCrewForShowDetails = selectedItem.Entity;
            IsExpanded = true;
            var validationIdsList = selectedItem.PvlIds.Split(',').ToList();
            ErrorDetails.Reset();
            SpecialisedObservableCollection<ValidationMasterViewModel> listValidationMaster = new SpecialisedObservableCollection<ValidationMasterViewModel>();
            if (_selectedValidationTypeIds != null && _selectedValidationTypeIds.Any()) {
                listValidationMaster.AddRange(_tempValidationTypes.Where(x => x.UDFName != null && _selectedValidationTypeIds.Any(y => y == x.PvlId)).Select(x => new ValidationMasterViewModel(
                         new ValidationMaster() {
                             DisplayName = x.DisplayName,
                             ErrorCode = x.ErrorCode,
                             ErrorDescription = x.ErrorDescription,
                             InstructionToResolve = x.InstructionToResolve,
                             PvlId = x.PvlId,
                             UDFName = x.UDFName,
                             ValidatedMessage = x.ValidatedMessage,
                             ValidationType = x.ValidationType
                         }, NavigationContext, false)).ToList());
            } else {
                listValidationMaster.AddRange(_tempValidationTypes.Where(x => x.UDFName != null).Select(x => new ValidationMasterViewModel(
                        new ValidationMaster() {
                            DisplayName = x.DisplayName,
                            ErrorCode = x.ErrorCode,
                            ErrorDescription = x.ErrorDescription,
                            InstructionToResolve = x.InstructionToResolve,
                            PvlId = x.PvlId,
                            UDFName = x.UDFName,
                            ValidatedMessage = x.ValidatedMessage,
                            ValidationType = x.ValidationType
                        }, NavigationContext, false)).ToList());
            }
            // AdditionalInfo holds entries separated by "@##@", each a PvlId and text separated by
            // "*##*". For example, "P1*##*x@##@P2*##*y" gives P1 to x and P2 to y. An entry
            // without the inner separator is skipped, and a repeated key makes Dictionary.Add
            // throw.
            if (!string.IsNullOrWhiteSpace(selectedItem.AdditionalInfo)) {
                var AdditionalInfoList = selectedItem.AdditionalInfo.Split(new string[] { "@##@" }, StringSplitOptions.None).ToList();
                if (AdditionalInfoList != null && AdditionalInfoList.Any()) {
                    Dictionary<string, string> keyValuePairsAdditionalInfo = new Dictionary<string, string>();
                    foreach (var item in AdditionalInfoList) {
                        var keyValueArray = item.Split(new string[] { "*##*" }, StringSplitOptions.None);
                        if (keyValueArray != null && keyValueArray.Length > 1) {
                            keyValuePairsAdditionalInfo.Add(keyValueArray[0].ToString(), keyValueArray[1].ToString());
                        }
                    }
                    // The trailing ToList forces the Select to run, which is what performs the
                    // assignments to each matching master.
                    listValidationMaster.Where(x => keyValuePairsAdditionalInfo.ContainsKey(x.PvlId)).ToList().Select(x => x.AdditionalInfo = keyValuePairsAdditionalInfo[x.PvlId]).ToList();
                }
            }

            // Ids missing from the row's PvlIds are shown as passed, with index 3, the validated
            // message and no extra info. Errors get index 1 and warnings 2, compared with exact
            // case here. Any other type keeps the index the view model already holds.
            foreach (var item in listValidationMaster) {
                if (!validationIdsList.Exists(y => y == item.PvlId)) {
                    item.ValidationType = "Validated";
                    item.ValidationTypeIndex = 3;
                    item.ErrorDescription = item.ValidatedMessage;
                    item.AdditionalInfo = null;
                } else {
                    if (item.ValidationType == "Error") {
                        item.ValidationTypeIndex = 1;
                    } else if (item.ValidationType == "Warning") {
                        item.ValidationTypeIndex = 2;
                    }
                }
            }
            // Sorting by index lists errors first, then warnings, then passed checks.
            ErrorDetails.AddRange(listValidationMaster.OrderBy(x => x.ValidationTypeIndex).ToList());
        }

        /// <summary>
        /// The column choice list holds one entry, for the department column.
        /// </summary>
        private void CreateColumnsList() {
            ColumnsList = new SpecialisedObservableCollection<LookUpWrapper>();
            ColumnsList.Add(new LookUpWrapper() {
                LookUp = new Lookup() {
                    Identifier = "Department",
                    Description = "Department"
                }
            });
        }

        /// <summary>
        /// Only closes the detail panel; its contents remain until the next search or detail
        /// request.
        /// </summary>
        private void HideExpander() {
            IsExpanded = false;
        }

        #region Cleanup

        /// <summary>
        /// Releases child view models and collections and empties the cached validation data. Row
        /// selection handlers are removed before the result collection is released, so rows no
        /// longer call back into this view model.
        /// </summary>
        public override void Cleanup() {
            if (ClientLookup != null) {
                ClientLookup.Cleanup();
                ClientLookup = null;
            }

            if (Vessels != null) {
                Vessels.Cleanup();
                Vessels = null;
            }
            if (DepartmentList != null) {
                DepartmentList.Cleanup();
                DepartmentList = null;
            }
            if (RankCategoryList != null) {
                RankCategoryList.Cleanup();
                RankCategoryList = null;
            }
            if (ValidationTypes != null) {
                ValidationTypes.Cleanup();
                ValidationTypes = null;
            }
            if (CrewValidations != null) {
                CrewValidations.ToList().ForEach(x => x.IsSelectedChanged -= UpdateIsAllSelectedInternally);
                CrewValidations.Cleanup();
                CrewValidations = null;
            }
            if (ErrorDetails != null) {
                ErrorDetails.Cleanup();
                ErrorDetails = null;
            }
            if (ColumnsList != null) {
                ColumnsList.Cleanup();
                ColumnsList = null;
            }
            if (_tempValidationTypes != null) {
                _tempValidationTypes = null;
            }
            if (_selectedValidationTypeIds != null) {
                _selectedValidationTypeIds.Clear();
                _selectedValidationTypeIds = null;
            }
            if (SelectedCrewForShowDetails != null) {
                SelectedCrewForShowDetails = null;
            }

            _vesselSelectionCommand = null;
            _validationSelectionCommand = null;
            _departmentSelectionCommand = null;
            _rankCategorySelectionCommand = null;
            _approveCommand = null;
            _hideExpanderCommand = null;
            _clearCommand = null;
        }
        #endregion
    }
}
