/*
 * Drives a screen that queues an Excel general ledger report for one of three scopes: a single
 * vessel (through its accounting company), a set of vessels ticked in a company list, or a fleet.
 * Refresh builds the scope list, starts in Fleet scope, seeds the dates and lookups and registers
 * the validation rules. After that, every change of SelectedType goes through OnTypeChanged, which
 * wipes the state of the previous scope. Vessel, company-row and fleet selections set either
 * _chhId or AccoutingCompanyDetails, and BindLookControls and GetChartAccountList read these as
 * the chart header for the account lookups and the account search. The date setters call
 * FromOrToDateChanging to locate the financial period, which the Vessel-scope validators then
 * read. NRSExport runs the checks for the scope, and PrintExport fills the report parameters,
 * queues the request and posts a messenger notice with the request id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Ledger.ViewModel.Data;

namespace EvraTo.Framework.Ledger.ViewModel.Start.Reports
{
    /// <summary>
    /// View model for the general ledger report screen; the report scope is one vessel, a set of
    /// company vessels or a fleet, chosen by SelectedType, and most state is reset whenever that
    /// type changes.
    /// </summary>
    public class NRSGeneralLedgerReportViewModel : BaseNavigationViewModel
    {

        /// <summary>
        /// Set by GetChartAccountList when a search finds no chart header or gets no result back,
        /// and reset on every edit of AccountCodeSearchText; the AccountCodeSearchText validation
        /// rule reads it to decide whether to show the invalid-code error.
        /// </summary>
        private bool _noSuggestionFoundFlag = false;

        /// <summary>
        /// True only while a change comes from SelectAllCommand; SelectCompany clears it, and
        /// OnIsSelectAllCompaniesChanged does nothing unless it is set, so ticking a single row
        /// never runs the select-all pass.
        /// </summary>
        private bool _isSelectAllChecked;

        #region Fields

        /// <summary>
        /// Becomes true on the first export attempt and false again on a scope change; while it is
        /// set, the account lookup callbacks run Validate after each change.
        /// </summary>
        private bool _isExport;
        private object _parameter;
        /// <summary>
        /// Chart header id for Company and Fleet scopes, taken from the first selected vessel or
        /// the first vessel in the fleet's chart list; while it is null or blank, the account range
        /// lookups stay disabled in those scopes.
        /// </summary>
        private string _chhId;

        #endregion


        #region Properties

        #region Company List Properties


        private bool _isSelectAllCompanies;
        /// <summary>
        /// Bound to the select-all box; OnIsSelectAllCompaniesChanged copies its value onto every
        /// row, and SelectCompany sets it back to true only when every row ends up selected.
        /// </summary>
        public bool IsSelectAllCompanies
        {
            get { return _isSelectAllCompanies; }
            set
            {
                Set(() => IsSelectAllCompanies, ref _isSelectAllCompanies, value);

            }
        }

        private int _selectedCompanyCount;

        /// <summary>
        /// Number of ticked rows in CompanyList, recomputed after each select, select-all or reset;
        /// ValidationForOffice compares charts and year starts only when it is above zero.
        /// </summary>
        public int SelectedCompanyCount
        {
            get { return _selectedCompanyCount; }
            set
            {
                Set(() => SelectedCompanyCount, ref _selectedCompanyCount, value);
            }
        }

        private string _toAccountId;
        /// <summary>
        /// The 'Account is missing.' rule is registered under this property, but the rule checks
        /// the from and to lookups rather than this value.
        /// </summary>
        public string ToAccountId
        {
            get { return _toAccountId; }
            set
            {
                Set(() => ToAccountId, ref _toAccountId, value);
            }
        }

        private SpecialisedObservableCollection<VesselChartInfoViewModel> _companyList;
        /// <summary>
        /// Rows loaded by GetCompanyList for Company scope; each row's IsSelected flag is the
        /// selection itself, and the list's SelectedItemCount is kept equal to
        /// SelectedCompanyCount.
        /// </summary>
        public SpecialisedObservableCollection<VesselChartInfoViewModel> CompanyList
        {
            get { return _companyList; }
            set
            {
                Set(() => CompanyList, ref _companyList, value);
            }
        }

        /// <summary>
        /// Id returned by InitiateReportRequest; SendRequestMessenger forwards it so the queued
        /// file can be followed up, and a null or blank value means no request was started.
        /// </summary>
        private string _reportRequestId { get; set; }

        #endregion

        #region Account Code Properties

        /// <summary>
        /// Upper bound on SelectedAccountCodeList; once 100 accounts are selected, any further
        /// search text produces an error alert instead of a search.
        /// </summary>
        private const int accountSelectionLimit = 100;


        /// <summary>
        /// Name of the chosen vessel, sent in the report's VesselName parameter; it is empty or
        /// null in the other scopes and after the vessel is cleared.
        /// </summary>
        private string _entityOrVesselName;

        private ObservableCollection<ChartAccountDetailResponseViewModel> _accountCodeList;
        /// <summary>
        /// Suggestions for the current search text; each search replaces the list, and
        /// CleanupAccountCode or a search with no result sets it to null.
        /// </summary>
        public ObservableCollection<ChartAccountDetailResponseViewModel> AccountCodeList
        {
            get { return _accountCodeList; }
            set
            {
                Set(() => AccountCodeList, ref _accountCodeList, value);
            }
        }

        #region Financial Year

        private SpecialisedObservableCollection<AccountingFinancialYearDetail> _financialYearList;
        /// <summary>
        /// Financial years of the loaded accounting company, one per start date, filled by
        /// SetFinancialYear; while it is empty, the date validators fall back to the wide window
        /// and apply the one-year clamp.
        /// </summary>
        public SpecialisedObservableCollection<AccountingFinancialYearDetail> FinancialYearList
        {
            get { return _financialYearList; }
            set
            {
                Set(() => FinancialYearList, ref _financialYearList, value);
            }
        }
        #endregion

        private SpecialisedObservableCollection<ChartAccountDetailResponseViewModel> _selectedAccountCodeList;
        /// <summary>
        /// Accounts picked from the suggestions; its size gates further searches, its ids are left
        /// out of new suggestions, and PrintExport sends its ids as one comma-separated value.
        /// </summary>
        public SpecialisedObservableCollection<ChartAccountDetailResponseViewModel> SelectedAccountCodeList
        {
            get { return _selectedAccountCodeList; }
            set
            {
                Set(() => SelectedAccountCodeList, ref _selectedAccountCodeList, value);
            }
        }

        private ChartDetailAccountLookupControlViewModel _fromAccountLookup;
        /// <summary>
        /// Lower end of the account range, built by BindLookControls with FromAccountCodeChanged as
        /// its callback; it is null while no chart header is known for the scope.
        /// </summary>
        public ChartDetailAccountLookupControlViewModel FromAccountLookup
        {
            get { return _fromAccountLookup; }
            set
            {
                Set(() => FromAccountLookup, ref _fromAccountLookup, value);
            }
        }

        private ChartDetailAccountLookupControlViewModel _toAccountLookup;
        /// <summary>
        /// Upper end of the account range, built alongside FromAccountLookup with
        /// ToAccountCodeChanged as its callback and the same chart header filter.
        /// </summary>
        public ChartDetailAccountLookupControlViewModel ToAccountLookup
        {
            get { return _toAccountLookup; }
            set
            {
                Set(() => ToAccountLookup, ref _toAccountLookup, value);
            }
        }

        private string _accountCodeSearchText;
        public string AccountCodeSearchText
        {
            get
            {
                return _accountCodeSearchText;
            }

            // Every edit clears the previous suggestions and resets the no-match flag before a new
            // search runs.
            set
            {
                CleanupAccountCode();
                _noSuggestionFoundFlag = false;

                // The text is stored before the search starts because GetChartAccountList reads
                // AccountCodeSearchText, trimmed, as its search parameter.
                _accountCodeSearchText = value;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    // The search runs only while fewer than accountSelectionLimit accounts are
                    // selected.
                    if (CanGetChartAccountList())
                    {
                        // The task is not awaited, so the setter returns at once and the results
                        // arrive later through AccountCodeList.
                        Task.WhenAll(GetChartAccountList());
                    }
                    else
                    {
                        // The alert is the only feedback here: the text stays in the box, but no
                        // search runs and the suggestions stay cleared.
                        VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("Only {0} accounts are selectable.", accountSelectionLimit));
                    }
                }
            }
        }

        private AccCompanyDetail _accoutingCompanyDetails;
        /// <summary>
        /// Details of the vessel's accounting company, loaded by VesselChanged; they supply the
        /// chart header, currency, company id, financial year bounds and year list, and while they
        /// are null the Vessel-scope date checks pass without testing anything.
        /// </summary>
        public AccCompanyDetail AccoutingCompanyDetails
        {
            get { return _accoutingCompanyDetails; }
            set
            {
                Set(() => AccoutingCompanyDetails, ref _accoutingCompanyDetails, value);

            }
        }

        /// <summary>
        /// Starts empty; Refresh later sets it to 1 January of the current year.
        /// </summary>
        private DateTime? _fromDate = default(DateTime?);
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                // Set runs first so the new value is already stored when FromOrToDateChanging and
                // the validators read the backing field.
                Set(() => FromDate, ref _fromDate, value);
                if (value.HasValue)
                {
                    if (value.HasValue)
                    {
                        // Recomputes the financial period around the new date; the call returns at
                        // once unless no financial year is chosen and the company has both year
                        // bounds.
                        FromOrToDateChanging(value.Value);
                    }
                }
                // Re-evaluates ExportNRSCommand after every date edit, including clearing the
                // date.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Starts at the current date and time; PrintExport drops the time part when it builds the
        /// report parameter.
        /// </summary>
        private DateTime? _toDate = DateTime.Now;
        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {

                Set(() => ToDate, ref _toDate, value);

                if (value.HasValue)
                {
                    if (value.HasValue)
                    {
                        FromOrToDateChanging(value.Value);
                    }
                }
                RaiseCommandChanges();

            }
        }

        /// <summary>
        /// Earliest date the pickers accept; it comes from the chosen financial year, from the
        /// company's year start month and day in 1998, from the first selected vessel's year start,
        /// or from 1990-01-01 as a fallback.
        /// </summary>
        private DateTime _selectableStartDate;
        public DateTime SelectableStartDate
        {
            get
            {
                return _selectableStartDate;
            }
            set
            {
                Set(() => SelectableStartDate, ref _selectableStartDate, value);
            }
        }

        /// <summary>
        /// Latest date the pickers accept; it is usually 18 months from today, or the end of the
        /// chosen financial year.
        /// </summary>
        private DateTime _selectableEndDate;
        public DateTime SelectableEndDate
        {
            get
            {
                return _selectableEndDate;
            }
            set
            {
                Set(() => SelectableEndDate, ref _selectableEndDate, value);
            }
        }

        /// <summary>
        /// True while no financial year is chosen; only then does FromOrToDateChanging walk the
        /// periods, and only then do the validators also check _financialPeriodStart and
        /// _financialPeriodEnd.
        /// </summary>
        private bool _clearFinancialPeriod = false;
        /// <summary>
        /// Start of the financial period around the last date entered; while a financial year is
        /// chosen, it equals SelectableStartDate.
        /// </summary>
        private DateTime _financialPeriodStart;

        /// <summary>
        /// End of that period; the ToDate validator rejects later dates while _clearFinancialPeriod
        /// is set.
        /// </summary>
        private DateTime _financialPeriodEnd;

        DateTime? _financialCurrentYearStart = default(DateTime?);

        private AccountingFinancialYearEntity _selectedFinancialYear;
        /// <summary>
        /// Choosing a financial year limits the selectable dates to that year. Clearing the choice
        /// opens the window from 1998 to 18 months ahead and sets _clearFinancialPeriod, so later
        /// date changes work out the financial period themselves.
        /// </summary>
        public AccountingFinancialYearEntity SelectedFinancialYear
        {
            get { return _selectedFinancialYear; }
            set
            {
                Set(() => SelectedFinancialYear, ref _selectedFinancialYear, value);
                if (value != null)
                {
                    // The backing fields are set directly so the FromDate and ToDate setters, and
                    // their period walk, do not run; the change notifications are raised together
                    // at the end.
                    _fromDate = value.AfyStartDate;
                    _toDate = value.AfyEndDate;
                    // SelectableStartDate and SelectableEndDate go through their setters, so the
                    // pickers' bounds refresh at once even though the dates themselves do not.
                    SelectableStartDate = value.AfyStartDate;
                    SelectableEndDate = value.AfyEndDate;
                    // The chosen year's start replaces the company's configured start as the
                    // report's financial year start.
                    _financialCurrentYearStart = value.AfyStartDate;
                    _clearFinancialPeriod = false;
                    _financialPeriodStart = SelectableStartDate;
                    _financialPeriodEnd = SelectableEndDate;
                }
                else
                {
                    // With no company loaded, only the shared notifications below run, and the
                    // dates keep their previous values.
                    if (AccoutingCompanyDetails != null)
                    {
                        _fromDate = AccoutingCompanyDetails.CoyFinYearStart;
                        _toDate = AccoutingCompanyDetails.CoyFinYearEnd;
                        // For example, a company year that starts on 1 April gives a window from 1
                        // April 1998; with no configured start, the window begins on 1 January
                        // 1998.
                        SelectableStartDate = new DateTime(1998, AccoutingCompanyDetails?.CoyFinYearStart?.Month ?? 1, AccoutingCompanyDetails?.CoyFinYearStart?.Day ?? 1);
                        SelectableEndDate = DateTime.Now.Date.AddMonths(18);
                        _clearFinancialPeriod = true;
                        _financialPeriodStart = SelectableStartDate;
                        _financialPeriodEnd = SelectableEndDate;
                        _fromDate = AccoutingCompanyDetails.CoyFinYearStart;
                        _toDate = AccoutingCompanyDetails.CoyFinYearEnd;
                        RaisePropertyChanged(() => SelectedFinancialYear);
                        RaisePropertyChanged(() => SelectableStartDate);
                        RaisePropertyChanged(() => SelectableEndDate);
                    }
                }

                // Raised in both branches because the backing fields were written without a
                // notification.
                RaisePropertyChanged(() => FromDate);
                RaisePropertyChanged(() => ToDate);
                RaiseCommandChanges();
            }
        }

        #endregion

        private bool _isFromLookupEnabled;
        /// <summary>
        /// Gates the account range lookups in the view; it is turned on once a chart header is
        /// known for the current scope and turned off by each reset.
        /// </summary>
        public bool IsFromLookupEnabled
        {
            get { return _isFromLookupEnabled; }
            set
            {
                Set(() => IsFromLookupEnabled, ref _isFromLookupEnabled, value);

            }
        }

        private VesselLookupControlViewModel _vesselLookupControl;
        /// <summary>
        /// Vessel picker for Vessel scope, created by InitialiseLookups with
        /// VesselLookupControlSelectedItemChanged as its callback.
        /// </summary>
        public VesselLookupControlViewModel VesselLookupControl
        {
            get { return _vesselLookupControl; }
            set
            {
                Set(() => VesselLookupControl, ref _vesselLookupControl, value);

            }
        }

        private string _accountingCompanyId;
        /// <summary>
        /// Accounting company of the chosen vessel; Vessel scope requires it, and the account
        /// search and lookups use the company's chart header only when it is not blank.
        /// </summary>
        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set
            {
                Set(() => AccountingCompanyId, ref _accountingCompanyId, value);
            }
        }

        public AccountingCompanyLookupControlViewModel _accountingCompanyLookup;
        public AccountingCompanyLookupControlViewModel AccountingCompanyLookup
        {
            get { return _accountingCompanyLookup; }
            set
            {
                Set(() => AccountingCompanyLookup, ref _accountingCompanyLookup, value);

            }
        }


        private List<KeyValuePair<NRSLedgerReportEnum, string>> _typeList;
        /// <summary>
        /// Scope choices built from NRSLedgerReportEnum by Refresh for the type picker.
        /// </summary>
        public List<KeyValuePair<NRSLedgerReportEnum, string>> TypeList
        {
            get { return _typeList; }
            set { Set(() => TypeList, ref _typeList, value); }
        }

        private NRSLedgerReportEnum _selectedType;
        public NRSLedgerReportEnum SelectedType
        {
            get { return _selectedType; }
            set
            {
                // Set returns true only when the value really changes, so picking the current
                // scope again keeps every selection.
                if (Set(() => SelectedType, ref _selectedType, value))
                {
                    OnTypeChanged(_selectedType);
                }
            }
        }

        public FleetVesselsListControlViewModel _fleetControl;

        /// <summary>
        /// Fleet picker and its vessel chart list for Fleet scope; FleetLookupSelectedItemChanged
        /// takes the chart header from it, and NRSExport asks it to validate before printing.
        /// </summary>
        public FleetVesselsListControlViewModel FleetControl
        {
            get { return _fleetControl; }
            set
            {
                Set(() => FleetControl, ref _fleetControl, value);

            }
        }

        #endregion

        #region Commands
        private RelayCommand _exportNRSCommand;

        private RelayCommand<VesselChartInfoViewModel> _selectCompanyCommand;

        private RelayCommand _selectAllCommand;

        public RelayCommand ExportNRSCommand
        {
            get
            {
                // Created on first access without a can-execute predicate, so the command stays
                // enabled and RaiseCommandChanges only refreshes its binding.
                return _exportNRSCommand ?? (_exportNRSCommand = new RelayCommand(NRSExport));
            }
        }

        public RelayCommand<VesselChartInfoViewModel> SelectCompanyCommand
        {
            get
            {
                // The bound row is passed as the parameter; a null row still clears _chhId,
                // FromDate and the lookups in SelectCompany.
                return _selectCompanyCommand ?? (_selectCompanyCommand = new RelayCommand<VesselChartInfoViewModel>(SelectCompany));
            }
        }

        public RelayCommand SelectAllCommand
        {
            get
            {
                return _selectAllCommand ?? (_selectAllCommand = new RelayCommand(SelectAll));
            }
        }
        #endregion



        #region Constructor
        /// <summary>
        /// Only the title strings go to the base class; the real setup happens in Refresh, so
        /// outside design mode the constructor leaves every collection null.
        /// </summary>
        public NRSGeneralLedgerReportViewModel() : base("NRS General Ledger Report", "NRS General Ledger Report", null)
        {

            // In design mode, sample data fills in a vessel, a date range and a list of selected
            // accounts so the designer has content to show; none of this runs at run time.
            if (IsInDesignMode)
            {
                TypeList = EnumsHelper.GetEnumDataSource<NRSLedgerReportEnum>().ToList();
                SelectedType = NRSLedgerReportEnum.Vessel;
                VesselLookupControl = new VesselLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null, false);
                VesselLookupControl.SelectedItem = new BaseScrollItem<VesselLookupWrapper> { Entity = new VesselLookupWrapper(new ManagementVesselDetail { VesselId = "Glas001", VesselName = "Lady Astrid", AccountingCompanyId = "1001" }) };
                // The backing fields are written directly so the date setters and their period
                // walk do not run here.
                _fromDate = DateTime.Parse("2016/02/25");
                _toDate = DateTime.Now;
                SelectedAccountCodeList = new SpecialisedObservableCollection<ChartAccountDetailResponseViewModel>();
                SelectedAccountCodeList.Add(new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse { AccountId = "1200435", ChartDescription = "Supplier" }, NavigationContext));
                SelectedAccountCodeList.Add(new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse { AccountId = "1207895", ChartDescription = "Agency" }, NavigationContext));
                SelectedAccountCodeList.Add(new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse { AccountId = "1200435", ChartDescription = "Supplier" }, NavigationContext));
                SelectedAccountCodeList.Add(new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse { AccountId = "1207895", ChartDescription = "Agency" }, NavigationContext));
                SelectedAccountCodeList.Add(new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse { AccountId = "1200435", ChartDescription = "Supplier" }, NavigationContext));
                SelectedAccountCodeList.Add(new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse { AccountId = "1200435", ChartDescription = "Supplier" }, NavigationContext));
                SelectedAccountCodeList.Add(new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse { AccountId = "1207895", ChartDescription = "Agency" }, NavigationContext));
                SelectedAccountCodeList.Add(new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse { AccountId = "1207895", ChartDescription = "Agency" }, NavigationContext));
            }

        }
        #endregion

        #region Commands

        /// <summary>
        /// The new state comes from IsSelectAllCompanies, already changed by the view's binding,
        /// and not from this command; the flag only lets OnIsSelectAllCompaniesChanged go ahead.
        /// </summary>
        private void SelectAll()
        {
            _isSelectAllChecked = true;
            this.OnIsSelectAllCompaniesChanged();
        }

        /// <summary>
        /// Select Company commad handler
        /// </summary>
        /// <param name="selectedCompany"></param>
        private void SelectCompany(VesselChartInfoViewModel selectedCompany)
        {
            // Each selection change starts with no chart header, so the lookups are rebuilt or
            // dropped to match whatever is now selected.
            _chhId = null;
            // FromDate is cleared first so that a selection with no financial year start leaves
            // the date empty rather than stale.
            FromDate = null;
            _isSelectAllChecked = false;
            // A null row or an empty list skips the recount, leaving SelectedCompanyCount,
            // IsSelectAllCompanies and SelectableStartDate at their old values.
            if (selectedCompany != null && CompanyList != null && CompanyList.Any())
            {

                // For example, with 3 of 5 rows ticked the count is 3 and IsSelectAllCompanies
                // becomes false; with 5 of 5 it becomes true.
                this.SelectedCompanyCount = CompanyList.Where(x => x.IsSelected).Count();
                this.CompanyList.SelectedItemCount = this.SelectedCompanyCount;
                if (!CompanyList.Any(x => x.IsSelected == false))
                {
                    this.IsSelectAllCompanies = true;
                }
                else
                {
                    this.IsSelectAllCompanies = false;
                }
                // The first selected chart id drives the account lookups; ValidationForOffice
                // stops export when the selected vessels differ in chart.
                _chhId = CompanyList?.Where(x => x.IsSelected && x.ChartId != null).Select(x => x.ChartId)?.FirstOrDefault();
                // FromDate takes the first selected vessel's financial year start; through its
                // setter this also runs the period walk and refreshes the export command.
                this.FromDate = CompanyList?.Where(x => x.IsSelected && x.CoyFinancialYearStart != null).Select(x => x.CoyFinancialYearStart).FirstOrDefault();
                // minDate is that same first value, not the smallest one; it only shows whether
                // any selected vessel has a year start.
                var minDate = CompanyList?.Where(x => x.IsSelected && x.CoyFinancialYearStart != null).Select(x => x.CoyFinancialYearStart).FirstOrDefault();
                // The fallback start date is 1990-01-01 when no selected vessel has a financial
                // year start.
                SelectableStartDate = minDate != null ? CompanyList?.Where(x => x.IsSelected && x.CoyFinancialYearStart != null).Select(x => x.CoyFinancialYearStart)?.FirstOrDefault() ?? DateTime.Parse("1990-01-01") : DateTime.Parse("1990-01-01");


            }
            // The from and to account lookups are available only when a chart header is known;
            // without one they are removed.
            if (!string.IsNullOrWhiteSpace(_chhId))
            {
                IsFromLookupEnabled = true;
                // Creates the lookups on first use and then points both filters at the new chart
                // header.
                this.BindLookControls();
            }
            else
            {
                IsFromLookupEnabled = false;
                FromAccountLookup = null;
                ToAccountLookup = null;
            }

        }

        /// <summary>
        /// handle select all traversing
        /// </summary>
        private void OnIsSelectAllCompaniesChanged()
        {
            // Cleared first, so deselecting all rows leaves no chart header behind.
            this._chhId = null;
            if (this._isSelectAllChecked)
            {
                if (CompanyList != null && CompanyList.Any())
                {
                    // ToList makes a copy, so every row can be updated while the loop runs over
                    // the copy.
                    CompanyList.ToList().ForEach(x => x.IsSelected = IsSelectAllCompanies);
                    CompanyList.SelectedItemCount = CompanyList.Where(x => x.IsSelected).Count();
                    this.SelectedCompanyCount = CompanyList.Where(x => x.IsSelected).Count();
                    this.RaisePropertyChanged(() => this.SelectedCompanyCount);
                    // The lookups are enabled when everything is selected and disabled when
                    // everything is cleared.
                    IsFromLookupEnabled = IsSelectAllCompanies ? true : false;
                    this._chhId = CompanyList?.Where(x => x.IsSelected && x.ChartId != null).Select(x => x.ChartId)?.FirstOrDefault();
                    // When all vessels are deselected, FromDate falls back to 1 January of the
                    // current year.
                    this.FromDate = IsSelectAllCompanies ? CompanyList?.Where(x => x.IsSelected && x.CoyFinancialYearStart != null).Select(x => x.CoyFinancialYearStart).FirstOrDefault() : new DateTime(DateTime.Now.Year, 1, 1);
                    // With no selected year start, for example after deselecting all rows, the
                    // window starts on 1990-01-01.
                    this.SelectableStartDate = CompanyList?.Where(x => x.IsSelected && x.CoyFinancialYearStart != null).Select(x => x.CoyFinancialYearStart).FirstOrDefault() != null ? (CompanyList?.Where(x => x.IsSelected && x.CoyFinancialYearStart != null).Select(x => x.CoyFinancialYearStart).FirstOrDefault()).Value : DateTime.Parse("1990-01-01");
                }
            }
        }

        /// <summary>
        /// get the companylist data
        /// </summary>
        private async void GetCompanyList()
        {

            // The previous token is released and a fresh one is created, the same pattern every
            // server call in this class follows.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            List<VesselChartInfo> vesselList = null;

            try
            {
                AddIsBusy();
                // The argument is a fixed string, so each load sends the same request.
                vesselList = await this.VMService.DataService.AccountsServiceCoreAPI.GetVesselDetailsForNRSReport("VGRP00069143", token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // RemoveIsBusy runs after success, cancellation or any other exception, balancing
                // AddIsBusy.
                RemoveIsBusy();
            }

            // Cancellation or an empty result leaves an empty list rather than null, so later code
            // can enumerate CompanyList, and OnTypeChanged treats it as loaded and does not fetch
            // again.
            if (vesselList != null && vesselList.Any())
            {
                CompanyList = new SpecialisedObservableCollection<VesselChartInfoViewModel>(vesselList.Select(x => new VesselChartInfoViewModel(x, NavigationContext)).ToList());
            }
            else
            {
                CompanyList = new SpecialisedObservableCollection<VesselChartInfoViewModel>();
            }

        }

        /// <summary>
        /// Adding validation rules
        /// </summary>
        private void AddValidationRules()
        {
            AddPropertyValidation(() => AccountCodeSearchText, () => {
                // The error shows only when text is present, the last search found no suggestions,
                // and the scope is Company or Vessel; the double negation encodes that
                // combination.
                return !(string.IsNullOrEmpty(AccountCodeSearchText) || !_noSuggestionFoundFlag || (SelectedType != NRSLedgerReportEnum.Company && SelectedType != NRSLedgerReportEnum.Vessel)) ? "Entered account code is invalid." : string.Empty;
            });

            // Company and Fleet scopes only need both dates present and in order; Vessel scope
            // uses the financial-period checks in ValidateFromDate, which can also move ToDate.
            AddPropertyValidation(() => FromDate, () =>
            {
                if (SelectedType == NRSLedgerReportEnum.Company || SelectedType == NRSLedgerReportEnum.Fleet)
                {
                    var msg = string.Empty;

                    if (!FromDate.HasValue)
                    {
                        msg = "From date is missing.";
                    }
                    else if (FromDate.HasValue && ToDate.HasValue && ToDate.Value.Date < FromDate.Value.Date)
                    {
                        msg = "From Date should be less than or equal to To Date.";
                    }


                    return msg;
                }
                else
                {
                    return ValidateFromDate();
                }
            });


            AddPropertyValidation(() => ToDate, () =>
            {
                if (SelectedType == NRSLedgerReportEnum.Company || SelectedType == NRSLedgerReportEnum.Fleet)
                {
                    var msg = string.Empty;

                    if (!ToDate.HasValue)
                    {
                        msg = "To date is missing.";
                    }
                    else if (FromDate.HasValue && ToDate.HasValue && ToDate.Value.Date < FromDate.Value.Date)
                    {
                        msg = "To Date should be greater than or equal to From Date.";
                    }

                    return msg;
                }
                else
                {
                    // Vessel scope goes through ValidateToDate, which can move FromDate forward.
                    return ValidateToDate();
                }
            });
            // Only Vessel scope requires an accounting company; the other scopes pass this rule
            // with no company.
            AddPropertyValidation(() => AccountingCompanyId, () =>
            {

                return string.IsNullOrEmpty(AccountingCompanyId) && SelectedType == NRSLedgerReportEnum.Vessel ? "Accounting company is missing." : null;

            });

            AddPropertyValidation(() => CompanyList, () =>
            {

                // Operator precedence makes this read as "list is null, or nothing is selected",
                // and both hold only for the Company scope.
                return (CompanyList == null || !CompanyList.Any(x => x.IsSelected) && CompanyList != null) && SelectedType == NRSLedgerReportEnum.Company ? "Select vessel/s from NRS Company." : string.Empty;

            });

            // A to account is required only once a from account is chosen; with no from account
            // the range is open and the rule passes.
            AddPropertyValidation(() => ToAccountId, () =>
            {
                var val = string.Empty;
                if (FromAccountLookup != null && FromAccountLookup.SelectedItem != null)
                {

                    if (ToAccountLookup == null || ToAccountLookup.SelectedItem == null || string.IsNullOrWhiteSpace(ToAccountLookup.SelectedItem.AccountId))
                    {
                        val = "Account is missing.";
                    }

                }
                return val;
            });
        }

        /// <summary>
        /// Returns false and shows an alert when the selected vessels cannot share one report; with
        /// nothing selected it returns true and leaves the empty selection to the CompanyList rule.
        /// </summary>
        private bool ValidationForOffice()
        {
            var rV = true;


            if (CompanyList != null && CompanyList.Any() && SelectedCompanyCount > 0)
            {
                // A company report needs one chart of accounts and one financial year start across
                // every selected vessel, because the report takes a single chart header and a
                // single financial year start.
                var chartList = CompanyList.Where(x => x.ChartId != null && x.IsSelected).Select(x => x.ChartId).Distinct().ToList();
                // Vessels with no chart id or no year start are left out of these sets, so they
                // never cause a mismatch.
                var chartNumList = CompanyList.Where(x => x.CoyFinancialYearStart.HasValue && x.IsSelected).Select(x => x.CoyFinancialYearStart).Distinct().ToList();

                if (chartList != null && chartNumList != null)
                {
                    // The chart check comes first, so when both differ only the chart alert shows;
                    // for example, two selected vessels with charts A and B give two distinct ids
                    // and stop the export.
                    if (chartList.Count > 1)
                    {
                        VMService.DialogService.Alert("Selected vessels have different Chart ID’s therefore report cannot be exported. Please modify selected vessels membership to ensure they share the same chart of accounts.");
                        rV = false;
                    }
                    else if (chartNumList.Count > 1)
                    {
                        VMService.DialogService.Alert("Selected vessels have different Financial year start date, therefore report cannot be exported.Please modify selected vessels membership to ensure they share the same financial year start.");
                        rV = false;
                    }
                }

            }

            return rV;
        }

        /// <summary>
        /// validation 
        /// </summary>
        /// <returns>
        /// returns error message if validation fails
        /// otherwise returns:
        /// - empty string if successful
        /// </returns>
        private string ValidateFromDate()
        {
            #region Validation From Date
            // With no accounting company loaded yet, the check passes without testing anything.
            if (AccoutingCompanyDetails != null)
            {
                // _fromDate is read directly because this runs as the FromDate rule, after the
                // setter has stored the value.
                if (_fromDate != null && AccoutingCompanyDetails != null)
                {
                    // This branch applies when ToDate is past the end of the company's configured
                    // financial year; in that case only the lower bound, the configured year
                    // start, is enforced.
                    if ((AccoutingCompanyDetails != null && _toDate != null && _toDate > AccoutingCompanyDetails.CoyFinYearStart && _toDate > AccoutingCompanyDetails.CoyFinYearEnd))
                    {
                        // Comparing with a null CoyFinYearStart is false in C#, so a company with
                        // no configured start never fails this test.
                        if (_fromDate.Value.Date < AccoutingCompanyDetails.CoyFinYearStart)
                        {
                            return "Selected range is not in financial period.";
                        }
                        else if (_toDate.HasValue && _fromDate.Value.Date > _toDate.Value.Date)
                        {
                            return "From Date should be less than or equal to To Date.";
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                    else
                    {
                        // Otherwise the range must stay within the selectable window, and within
                        // the detected financial period when no explicit financial year is
                        // selected.
                        if (_fromDate.Value.Date < SelectableStartDate.Date || (_fromDate.Value.Date < _financialPeriodStart && _clearFinancialPeriod))
                        {
                            return "Selected range is not in financial period.";
                        }
                        else if (_toDate != null && _fromDate.Value.Date > _toDate.Value.Date)
                        {
                            return "From Date should be less than or equal to To Date.";
                        }
                        else
                        {
                            // When there are no financial years, the range is clamped to at most
                            // one year: a ToDate more than a year after FromDate is pulled back to
                            // FromDate plus one year. For example, from 2020-01-01 the ToDate is
                            // capped at 2021-01-01. The backing field is written directly so the
                            // ToDate setter does not run again.
                            if (FinancialYearList == null || (FinancialYearList != null && !FinancialYearList.Any()))
                            {
                                // The window starts in 1998 on the company's financial year start
                                // month and day, or on 1 January when none is set, and ends 18
                                // months from today.
                                SelectableStartDate = new DateTime(1998, AccoutingCompanyDetails?.CoyFinYearStart?.Month ?? 1, AccoutingCompanyDetails?.CoyFinYearStart?.Day ?? 1);
                                SelectableEndDate = DateTime.Now.Date.AddMonths(18);
                                // For example, with a window starting 1 April 1998, a FromDate of
                                // 1 March 1998 gives 'Date Out of Range.'.
                                if (_fromDate.Value >= SelectableStartDate)
                                {


                                    if (_toDate != null && _fromDate.Value.AddYears(1) < _toDate.Value)
                                    {
                                        _toDate = _fromDate.Value.AddYears(1);
                                        RaisePropertyChanged(() => ToDate);


                                    }
                                    return string.Empty;
                                }
                                else
                                {
                                    return "Date Out of Range.";
                                }


                            }
                            else
                            {
                                // When the company has financial years, no one-year clamp is
                                // applied here.
                                return string.Empty;
                            }

                        }
                    }
                }
                else
                {
                    return "From date is missing.";
                }

            }
            else return string.Empty;

            #endregion
        }

        /// <summary>
        /// Mirrors ValidateFromDate for the upper bound; returns an empty string on success and an
        /// empty string whenever no accounting company is loaded.
        /// </summary>
        private string ValidateToDate()
        {
            #region Validation To Date
            // With no accounting company loaded yet, the check passes without testing anything, as
            // in ValidateFromDate.
            if (AccoutingCompanyDetails != null)
            {
                if (_toDate != null)
                {
                    // The same branch as in ValidateFromDate: past the configured year end, only
                    // the configured start and the order of the two dates are checked.
                    if (_toDate != null && _toDate > AccoutingCompanyDetails.CoyFinYearStart && _toDate > AccoutingCompanyDetails.CoyFinYearEnd)
                    {
                        if (_fromDate.HasValue && _fromDate.Value.Date < AccoutingCompanyDetails.CoyFinYearStart)
                        {
                            return "Selected range is not in financial period.";
                        }
                        else if (_fromDate.HasValue && _toDate.Value.Date < _fromDate.Value.Date)
                        {
                            return "To Date should be greater than or equal to From Date.";
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                    else
                    {
                        // Here the upper bounds apply: the selectable end and, while no year is
                        // chosen, the end of the detected period.
                        if (_toDate.Value.Date > SelectableEndDate.Date || (_toDate.Value.Date > _financialPeriodEnd && _clearFinancialPeriod))
                        {
                            return "Selected range is not in financial period.";
                        }
                        else if (_fromDate.HasValue && _toDate.Value.Date < _fromDate.Value.Date)
                        {
                            return "To Date should be greater than or equal to From Date.";
                        }
                        else
                        {
                            if (FinancialYearList == null || (FinancialYearList != null && !FinancialYearList.Any()))
                            {
                                SelectableStartDate = new DateTime(1998, AccoutingCompanyDetails?.CoyFinYearStart?.Month ?? 1, AccoutingCompanyDetails?.CoyFinYearStart?.Day ?? 1);
                                SelectableEndDate = DateTime.Now.Date.AddMonths(18);

                                // A ToDate before the window start gives 'Date Out of Range.';
                                // otherwise, for example, a ToDate of 2021-03-15 moves a FromDate
                                // of 2019-01-01 to 2020-03-15.
                                if (_toDate.Value >= SelectableStartDate)
                                {

                                    // Mirrors the one-year clamp on FromDate: FromDate is pushed
                                    // forward to ToDate minus one year.
                                    if (_fromDate.HasValue && _toDate.Value.AddYears(-1) > _fromDate.Value)
                                    {
                                        _fromDate = _toDate.Value.AddYears(-1);
                                        RaisePropertyChanged(() => FromDate);

                                    }
                                    return string.Empty;
                                }
                                else
                                {
                                    return "Date Out of Range.";
                                }


                            }
                            else
                            {
                                return string.Empty;
                            }
                        }
                    }
                }
                else
                {
                    return "To date is missing.";
                }

            }
            else return string.Empty;

            #endregion
        }

        /// <summary>
        /// Finds the financial period a date falls in by stepping the company's configured year
        /// backward or forward, and stores its bounds in _financialPeriodStart and
        /// _financialPeriodEnd for the validators.
        /// </summary>
        private void FromOrToDateChanging(DateTime selectedDate)
        {
            #region Validation while changing

            // Only four-digit years are processed, which ignores partial years typed while the
            // date picker is still being edited.
            if (selectedDate.Year.ToString().Length == 4 && _clearFinancialPeriod && AccoutingCompanyDetails?.CoyFinYearStart != null && AccoutingCompanyDetails.CoyFinYearEnd != null)
            {
                // The walk always starts from the company's configured year, not from the last
                // period it found.
                _financialCurrentYearStart = AccoutingCompanyDetails.CoyFinYearStart.Value;
                // diff holds the end of the window being tested, not a difference.
                var diff = AccoutingCompanyDetails.CoyFinYearEnd.Value;
                // Start minus end is negative, so Math.Abs below makes the month count positive.
                var diffDays = _financialCurrentYearStart.Value - diff;
                // 30.436806 is the average month length in days, so a 365-day financial year gives
                // ceil(365 / 30.436806) = 12 months; the walk below steps whole financial years by
                // that many months.
                int noOfMonths = (int)Math.Ceiling(Math.Abs(diffDays.TotalDays / 30.436806));///Added the approximate no of days between two date with month 

                // The condition uses ||, so the loop runs until the selected date falls inside a
                // window and the break fires; each step moves the window one year toward the
                // selected date.
                while (_financialCurrentYearStart.Value.Year >= 1998 || diff.Year <= DateTime.Now.AddYears(1).Year)
                {
                    // A date past the window end still matches while it is before start plus
                    // noOfMonths, which covers a configured end that falls short of a full step.
                    if (selectedDate >= _financialCurrentYearStart && (selectedDate <= diff || selectedDate < _financialCurrentYearStart.Value.AddMonths(noOfMonths)))
                    {
                        _financialPeriodStart = _financialCurrentYearStart.Value;
                        // For example, with a year from 1 April 2023 to 31 March 2024 and 12
                        // months per step, a date of 10 June 2022 moves the window back one step
                        // and stops with a period starting on 1 April 2022.
                        _financialPeriodEnd = selectedDate > diff ? _financialCurrentYearStart.Value.AddMonths(noOfMonths).AddDays(-1) : diff;
                        break;
                    }
                    else if (selectedDate < _financialCurrentYearStart)
                    {
                        _financialCurrentYearStart = _financialCurrentYearStart.Value.AddMonths(-noOfMonths);
                        // The end is moved by AccountBalanceTabViewModel.ShiftPeriodEnd by the
                        // same number of months as the start.
                        diff = AccountBalance.AccountBalanceTabViewModel.ShiftPeriodEnd(diff, -noOfMonths);
                    }
                    else if (selectedDate > diff)
                    {
                        _financialCurrentYearStart = _financialCurrentYearStart.Value.AddMonths(noOfMonths);
                        diff = AccountBalance.AccountBalanceTabViewModel.ShiftPeriodEnd(diff, noOfMonths);
                    }
                }



                // When ToDate lies past the company's configured financial year, the report's
                // financial year start goes back to the configured start rather than the window
                // found above.
                if (ToDate > AccoutingCompanyDetails.CoyFinYearStart.Value && ToDate > AccoutingCompanyDetails.CoyFinYearEnd.Value)
                {
                    _financialCurrentYearStart = AccoutingCompanyDetails.CoyFinYearStart;

                }
            }

            #endregion

        }


        /// <summary>
        /// Refreshes the export command before the base class refreshes its own commands; the date
        /// setters, lookup callbacks and resets call it after each change.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            ExportNRSCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// checking whether the no of selected accounts are in acceptable limit
        /// </summary>
        /// <returns></returns>
        private bool CanGetChartAccountList()
        {
            // A null list counts as zero selected accounts, so the search is allowed; for example,
            // 99 selected allows one more search and 100 blocks it.
            return (SelectedAccountCodeList == null || (SelectedAccountCodeList != null && SelectedAccountCodeList.Count < accountSelectionLimit));
        }

        /// <summary>
        /// public method to get chart account list
        /// </summary>
        /// <returns></returns>
        public async Task GetChartAccountList()
        {
            // A cancelled search ends quietly in the catch below, leaving the flag as the
            // search-text setter reset it.
            try
            {
                // At most 1000 matching accounts come back in one page, sorted by account id.
                PagedRequest pageRequest = new PagedRequest()
                {
                    PageSize = 1000
                };
                var sortRequest = new PagingSortsFieldCore()
                {
                    ColumnName = "AccId",
                    EntityName = "AccId",
                    SortDirection = SortDirection.Ascending
                };
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // Company and Fleet scopes search the chart taken from the selected vessels or
                // fleet; Vessel scope uses the accounting company's chart. With no chart the call
                // is skipped and the search is treated as "no suggestions".
                var request = new ChartAccountDetailRequest()
                {
                    ChartHeaderId = SelectedType == NRSLedgerReportEnum.Company || SelectedType == NRSLedgerReportEnum.Fleet ? _chhId : (!string.IsNullOrWhiteSpace(AccountingCompanyId) && _accoutingCompanyDetails != null && !string.IsNullOrWhiteSpace(_accoutingCompanyDetails.ChhId)) ? _accoutingCompanyDetails.ChhId : string.Empty,
                    ChdPosting = (EnumsHelper.GetKeyValue(AccountType.PostingAccount)),
                    IsPayingAccount = false,
                    FetchOnlyActiveAccounts = false,
                    SearchParameter = this.AccountCodeSearchText.Trim(),
                    SortDetail = sortRequest
                };
                if (request != null && !string.IsNullOrWhiteSpace(request.ChartHeaderId))
                {
                    var data = await VMService.DataService.AccountsServiceCoreAPI.GetChartAccountDetailListPaged(new EvraTo.Framework.Common.Model.Common.CorePagedRequest<ChartAccountDetailRequest>(pageRequest, request), token);
                    // A null Result means no page came back; an empty page instead gives an empty
                    // suggestion list with the flag cleared, so no error is shown.
                    if (data.Result != null)
                    {
                        // Accounts that are already selected are left out of the suggestions, so
                        // the same account is not added twice.
                        AccountCodeList = new ObservableCollection<ChartAccountDetailResponseViewModel>(data.Result.Where(x => !SelectedAccountCodeList.Where(y => y.AccountId == x.AccountId).Any()).Select(x => new ChartAccountDetailResponseViewModel(x, NavigationContext)).ToList());
                        _noSuggestionFoundFlag = false;
                    }
                    else
                    {
                        AccountCodeList = null;
                        _noSuggestionFoundFlag = true;
                    }
                }
                else
                {
                    AccountCodeList = null;
                    _noSuggestionFoundFlag = true;
                }
                // Raising the change again re-runs the search-text validation, which depends on
                // _noSuggestionFoundFlag.
                RaisePropertyChanged(() => this.AccountCodeSearchText);
            }
            catch (OperationCanceledException)
            {
            }
        }

        private void BindLookControls()
        {
            // Vessel scope needs a loaded accounting company with a chart header; Company and
            // Fleet scopes use _chhId. The lookups are created once and only their filters are
            // replaced.
            if (((!string.IsNullOrWhiteSpace(AccountingCompanyId) && _accoutingCompanyDetails != null && _accoutingCompanyDetails.ChhId != null && SelectedType == NRSLedgerReportEnum.Vessel) || (SelectedType == NRSLedgerReportEnum.Company)) || (SelectedType == NRSLedgerReportEnum.Fleet))
            {
                if (FromAccountLookup == null)
                {
                    // The DEBIT and CREDIT tags and the callbacks are the only differences in how
                    // the two lookups are built.
                    FromAccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, FromAccountCodeChanged, "DEBIT");
                }

                // Both lookups search posting accounts only, inactive ones included, within the
                // same chart header.
                FromAccountLookup.Filter = new ChartAccountDetailRequest()
                {
                    ChartHeaderId = SelectedType == NRSLedgerReportEnum.Company || SelectedType == NRSLedgerReportEnum.Fleet ? _chhId : _accoutingCompanyDetails.ChhId,
                    ChdPosting = (EnumsHelper.GetKeyValue(AccountType.PostingAccount)),
                    IsPayingAccount = false,
                    FetchOnlyActiveAccounts = false
                };
                if (ToAccountLookup == null)
                {
                    ToAccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, ToAccountCodeChanged, "CREDIT");
                }

                ToAccountLookup.Filter = new ChartAccountDetailRequest()
                {
                    ChartHeaderId = SelectedType == NRSLedgerReportEnum.Company || SelectedType == NRSLedgerReportEnum.Fleet ? _chhId : _accoutingCompanyDetails.ChhId,
                    ChdPosting = (EnumsHelper.GetKeyValue(AccountType.PostingAccount)),
                    IsPayingAccount = false,
                    FetchOnlyActiveAccounts = false
                };

            }

        }

        /// <summary>
        /// Called by FromAccountLookup after its selection changes; it keeps the from code at or
        /// below the to code and revalidates once an export has been tried.
        /// </summary>
        private void FromAccountCodeChanged(ChartAccountDetailResponseViewModel item)
        {
            if (FromAccountLookup != null && FromAccountLookup.SelectedItem != null)
            {
                if (ToAccountLookup != null && ToAccountLookup.SelectedItem != null)
                {
                    var SelectedAccountCode = FromAccountLookup.SelectedItem.AccountId;
                    var ToAccountCode = ToAccountLookup.SelectedItem.AccountId;
                    // String.Compare returns 1 when the from code sorts after the to code, so
                    // codes are compared as text, not as numbers: "9" sorts after "10".
                    if (string.Compare(SelectedAccountCode, ToAccountCode) == 1)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "To Account Code should be greater than From Account Code.");
                        FromAccountLookup.SelectedItem = null;
                    }
                }
            }
            // Clearing the from account also clears the to account, because a to account only
            // bounds a range that has a start.
            if (ToAccountLookup != null && FromAccountLookup.SelectedItem == null)
            {
                ToAccountLookup.SelectedItem = null;
            }
            // Validation runs here only after an export has been tried, so errors do not show
            // before the user first exports.
            if (_isExport == true)
            {
                Validate();
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Runs the same order check as FromAccountCodeChanged, but here the to selection is
        /// cleared and the from account stays.
        /// </summary>
        private void ToAccountCodeChanged(ChartAccountDetailResponseViewModel item)
        {
            if (FromAccountLookup != null && FromAccountLookup.SelectedItem != null)
            {
                if (ToAccountLookup != null && ToAccountLookup.SelectedItem != null)
                {
                    var SelectedAccountCode = FromAccountLookup.SelectedItem.AccountId;
                    var ToAccountCode = ToAccountLookup.SelectedItem.AccountId;
                    // Equal codes compare as 0 and are allowed, so a range of one account passes.
                    if (string.Compare(SelectedAccountCode, ToAccountCode) == 1)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "To Account Code should be greater than From Account Code.");
                        ToAccountLookup.SelectedItem = null;
                    }
                }
            }
            if (_isExport == true)
            {
                Validate();
            }

            RaiseCommandChanges();
        }
        /// <summary>
        /// Export button handler; when a check fails it returns without a message of its own,
        /// leaving the alerts and validation errors to explain why.
        /// </summary>
        private void NRSExport()
        {
            // Marks that an export was tried, so later account lookup changes revalidate straight
            // away.
            _isExport = true;
            // Each scope runs its own checks before the common validation; for a fleet that needs
            // changes, the fleet control handles the next step and no export starts here.
            if (SelectedType == NRSLedgerReportEnum.Company && ValidationForOffice() && Validate())
            {
                this.PrintExport();
            }
            else if (SelectedType == NRSLedgerReportEnum.Fleet && FleetControl.Validate() && Validate())
            {
                
               
                if (FleetControl.IsFleetChangeRequired)
                {
                    FleetControl.CheckForFleetValidationOnPrint();
                }
                else
                {
                    this.PrintExport();
                }
                
            }
            else if (SelectedType == NRSLedgerReportEnum.Vessel && Validate())
            {
                this.PrintExport();
            }

        }

        /// <summary>
        /// Print
        /// </summary>
        private async void PrintExport()
        {
            string AccountCodeListCSV = null;
            // Selected accounts are sent as one comma-separated list; the list is null when none
            // are chosen.
            if (SelectedAccountCodeList != null && SelectedAccountCodeList.Any())
            { AccountCodeListCSV = String.Join(",", SelectedAccountCodeList.Select(x => x.AccountId.ToString())); }
            string fromAccountCode = null, toAccountCode = null;
            if (FromAccountLookup != null && FromAccountLookup.SelectedItem != null)
            {
                fromAccountCode = FromAccountLookup.SelectedItem.AccountId;

            }

            if (ToAccountLookup != null && ToAccountLookup.SelectedItem != null)
            {
                toAccountCode = ToAccountLookup.SelectedItem.AccountId;
            }

            ReportLight reportRequest = null;
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // The report is found by the file name taken from ReportMaster; a cancelled lookup
                // leaves reportRequest null and ends in the 'No details found.' alert.
                reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.AirTotal_NRSGeneralLedgerReport), token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            String data = string.Empty;
            // In Company scope, the selected rows' company ids are joined into one comma list and
            // sent as the accounting company parameter; the other scopes leave it empty.
            if (SelectedType == NRSLedgerReportEnum.Company)
                data = string.Join(",", CompanyList.Where(y => y.IsSelected).Select(x => x.CoyId).ToList());
            if (reportRequest != null)
            {

                if (SelectedType == NRSLedgerReportEnum.Fleet)
                {
                    // Only Fleet scope renames the output, putting 'Fleet ' before the report
                    // name.
                    reportRequest.FriendlyFileName = "Fleet " + reportRequest.Name;

                }
                // This code always requests Excel, whatever the report's own format.
                reportRequest.ReportFormat = ReportExportTypes.Excel;
                foreach (var p in reportRequest.ReportParameters)
                {

                    // Parameters are matched in this order and a name takes the first match, so
                    // "@FromDate" is checked before other names that contain it.
                    if (p.ParameterName.Equals("@accountingCompanyId"))
                    {
                        // Company scope sends the joined ids, Vessel scope the loaded company's
                        // id, and Fleet scope an empty string.
                        p.ValueToSet = new List<object> { SelectedType == NRSLedgerReportEnum.Company ? data : SelectedType == NRSLedgerReportEnum.Vessel ? _accoutingCompanyDetails.CoyId : string.Empty };
                    }
                    else if (p.ParameterName.Contains("@FromDate"))
                    {
                        // The time part is dropped so the report filters on whole days.
                        p.ValueToSet = new List<object> { new DateTime(FromDate.Value.Date.Year, FromDate.Value.Date.Month, FromDate.Value.Date.Day) };
                    }
                    else if (p.ParameterName.Contains("@ToDate"))
                    {
                        p.ValueToSet = new List<object> { new DateTime(ToDate.Value.Date.Year, ToDate.Value.Date.Month, ToDate.Value.Date.Day) };

                    }
                    else if (p.ParameterName.Contains("@FinancialYearStartDate"))
                    {
                        // This is the start worked out by the period walk or by the company
                        // settings; it can be null when neither has set it.
                        p.ValueToSet = new List<object> { _financialCurrentYearStart };
                    }
                    else if (p.ParameterName.Contains("@AccountIdList"))
                    {
                        p.ValueToSet = new List<object> { AccountCodeListCSV };
                    }
                    else if (p.ParameterName.Contains("@AccountIdFrom"))
                    {
                        p.ValueToSet = new List<object> { fromAccountCode };
                    }
                    else if (p.ParameterName.Contains("@AccountIdTo"))
                    {
                        p.ValueToSet = new List<object> { toAccountCode };

                    }
                    else if (p.ParameterName.Contains("VesselName"))
                    {
                        // Matched with Contains, so any parameter whose name contains VesselName
                        // gets this value.
                        p.ValueToSet = new List<object> { !string.IsNullOrWhiteSpace(_entityOrVesselName) ? _entityOrVesselName : "" };
                    }
                    else if (p.ParameterName.Contains("BaseCurrency"))
                    {
                        p.ValueToSet = new List<object> { _accoutingCompanyDetails != null && !string.IsNullOrWhiteSpace(_accoutingCompanyDetails.CoyCurr) ? _accoutingCompanyDetails.CoyCurr : "" };
                    }
                    else if (p.ParameterName.Contains("IsVessel"))
                    {
                        // IsVessel is tested before @IsOffice, so only names that do not contain
                        // IsVessel reach the office flag.
                        p.ValueToSet = new List<object> { SelectedType == NRSLedgerReportEnum.Vessel };
                    }
                    else if (p.ParameterName.Contains("@IsOffice"))
                    {

                        p.ValueToSet = new List<object> { SelectedType == NRSLedgerReportEnum.Company };
                    }
                    else if (p.ParameterName.Contains("@FleetId"))
                    {

                        // The fleet id is sent only in Fleet scope and only when the fleet picker
                        // holds a non-blank id; otherwise the value is null.
                        p.ValueToSet = new List<object> { FleetControl != null && FleetControl.FleetLookup != null && !string.IsNullOrWhiteSpace(FleetControl.FleetId) && SelectedType == NRSLedgerReportEnum.Fleet ? FleetControl.FleetId : null };
                    }
                }

                try
                {
                    AddIsBusy();
                    // The queue call reuses the token created for the report lookup.
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // An empty request id means the queue call was cancelled or refused.
                if (!string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Success, "Report print request has been queued for processing.");
                    // The messenger notice goes out only once a request id exists, because the
                    // queue request carries that id.
                    this.SendRequestMessenger();
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "The request could not be completed. Please try again.");
                }
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "No details found.");
            }
        }
        /// <summary>
        /// send report messanger
        /// </summary>
        private void SendRequestMessenger()
        {
            // The request asks for the file to be opened after download and for a download message
            // with the success text.
            var customQueueRequest = new CustomQueueRequest();
            customQueueRequest.RequestId = _reportRequestId;
            customQueueRequest.OpenDownloadedFile = true;
            customQueueRequest.SuccessMessage = "Data exported successfully.";
            customQueueRequest.ShowFileDownloadedMessage = true;
            // The message is tagged with this screen's navigation id, so the queue handler can
            // open the file when the export finishes.
            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(customQueueRequest, ChangeTypes.Created, this.NavigationContext.ID));
        }

        /// <summary>
        /// Rebuilds FinancialYearList from AccoutingCompanyDetails; with no company or no years it
        /// leaves the list empty, which turns on the fallback window in the date validators.
        /// </summary>
        private void SetFinancialYear()
        {
            if (FinancialYearList != null && FinancialYearList.Any())
            {
                // The existing instance is emptied rather than replaced, so the view's binding
                // stays attached.
                FinancialYearList.Clear();
                FinancialYearList.Cleanup();
            }
            // FinancialYearList must already exist here, because AddRange is called on it; Refresh
            // and OnTypeChanged create it.
            if (!string.IsNullOrWhiteSpace(AccountingCompanyId) && AccoutingCompanyDetails != null && AccoutingCompanyDetails.AccountingFinancialYears != null && AccoutingCompanyDetails.AccountingFinancialYears.Any())
            {
                // Financial years are grouped by start date, so only the first entry for each
                // start is shown.
                FinancialYearList.AddRange(AccoutingCompanyDetails.AccountingFinancialYears.GroupBy(x => x.AfyStartDate).Select(group => group.FirstOrDefault()).ToList());
            }
        }

        private void InitialiseLookups()
        {
            // The vessel picker does not accept a null choice, hides its lookup button and hides
            // consolidated vessels.
            this.VesselLookupControl = new VesselLookupControlViewModel(NavigationContext, VesselLookupControlSelectedItemChanged, false, allowNull: false, showVesselLookupButton: false, hideConsolidated: true);
            // IgnoreClientChartValidation is set because the chart check for the fleet is done
            // through _chhId and the fleet's chart list.
            this.FleetControl = new FleetVesselsListControlViewModel(NavigationContext, this.FleetLookupSelectedItemChanged, new SearchFleetRequest
            {
                SearchRequestType = SearchFleetRequestType.Vessels
            }, false, true, false)
            { IgnoreClientChartValidation = true };
        }

        private void FleetLookupSelectedItemChanged(string fleetId)
        {

            // Each fleet change starts with no chart header and the lookups disabled; a blank
            // fleet id or a missing chart list leaves them that way.
            _chhId = null;
            IsFromLookupEnabled = false;


            if (FleetControl != null && FleetControl.VesselChartList != null)
            {
                if (!string.IsNullOrWhiteSpace(fleetId))
                {
                    // The chart header comes from the first vessel in the fleet's chart list.
                    _chhId = FleetControl.VesselChartList.Select(x => x.ChartId).FirstOrDefault();
                    this.BindLookControls();
                    IsFromLookupEnabled = true;
                }

            }
        }

        /// <summary>
        /// Callback from the vessel picker: a chosen vessel loads its accounting company, while
        /// clearing the vessel resets the dates, lookups, company rows and account selections.
        /// </summary>
        private void VesselLookupControlSelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedVessel)
        {

            if (selectedVessel != null && selectedVessel.Entity != null)

            {
                _entityOrVesselName = selectedVessel.Entity.VesselName;
                // AccountingCompanyId is set before VesselChanged runs, so the validation rule and
                // the chart checks see the new company.
                AccountingCompanyId = selectedVessel.Entity.AccountingCompanyId;

                // The task is not awaited; the dates and lookups update when the accounting
                // company details arrive.
                VesselChanged(AccountingCompanyId);

            }
            else
            {
                _entityOrVesselName = null;
                AccountingCompanyId = null;
                // This runs while AccountingCompanyId is null, so it only empties
                // FinancialYearList.
                this.SetFinancialYear();
                IsFromLookupEnabled = false;
                // ToDate is set to null before FromDate so that the FromDate check does not
                // compare against the old ToDate.
                ToDate = null;
                FromDate = new DateTime(DateTime.Now.Year, 1, 1);
                // SelectableEndDate becomes today, so with no vessel chosen no future date can be
                // picked.
                SelectableEndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                ToDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                if (FromAccountLookup != null)
                {
                    FromAccountLookup.SelectedItem = null;
                }
                if (ToAccountLookup != null)
                {
                    ToAccountLookup.SelectedItem = null;
                }
                // The selections are cleared first and the lookups dropped afterwards, so no
                // selection survives into a rebuilt lookup.
                FromAccountLookup = null;
                ToAccountLookup = null;
                if (CompanyList != null && CompanyList.Any())
                {
                    CompanyList.ToList().ForEach(x => x.IsSelected = false);
                    CompanyList.SelectedItemCount = CompanyList.Where(x => x.IsSelected).Count();
                    SelectedCompanyCount = CompanyList.Where(x => x.IsSelected).Count();
                    this.RaisePropertyChanged(() => SelectedCompanyCount);
                }
                if (SelectedAccountCodeList == null)
                {
                    SelectedAccountCodeList = new SpecialisedObservableCollection<ChartAccountDetailResponseViewModel>();
                }
                else
                {
                    SelectedAccountCodeList.Cleanup();
                }
                if (!string.IsNullOrWhiteSpace(AccountCodeSearchText))
                {
                    AccountCodeSearchText = null;
                    this.RaisePropertyChanged(() => AccountCodeSearchText);
                }
                // Raises a change under the callback's own name rather than a property name.
                this.RaisePropertyChanged("VesselLookupControlSelectedItemChanged");
            }
        }

        /// <summary>
        /// Loads the vessel's accounting company and sets the dates to its configured financial
        /// year; a blank id resets the screen much as clearing the vessel does, but with the end
        /// window 18 months ahead.
        /// </summary>
        private async Task VesselChanged(string accId)
        {
            if (!string.IsNullOrWhiteSpace(accId))
            {

                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                try
                {
                    AddIsBusy();
                    // On cancellation, AccoutingCompanyDetails keeps its previous value, and the
                    // check below then uses that value.
                    AccoutingCompanyDetails = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(accId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (AccoutingCompanyDetails != null)
                {

                    SetFinancialYear();

                    // Without a configured start, the previous _financialCurrentYearStart stays in
                    // place and FromDate is set from it below, which is null right after a scope
                    // change.
                    if (AccoutingCompanyDetails.CoyFinYearStart.HasValue)
                    {
                        _financialCurrentYearStart = AccoutingCompanyDetails.CoyFinYearStart.Value;
                    }

                    // The lookups are enabled only when the company has an id.
                    IsFromLookupEnabled = AccoutingCompanyDetails.CoyId != null;
                    // Clearing the financial year opens the wide selectable window, which the
                    // FromDate and ToDate setters then work within.
                    SelectedFinancialYear = null;
                    // For example, a company year from 1 July 2023 to 30 June 2024 gives FromDate
                    // 1 July 2023 and ToDate 30 June 2024, and each date passes through the period
                    // walk.
                    FromDate = _financialCurrentYearStart;
                    if (AccoutingCompanyDetails.CoyFinYearEnd.HasValue)
                    {
                        ToDate = AccoutingCompanyDetails.CoyFinYearEnd.Value;
                    }
                    else
                    {
                        ToDate = new DateTime(DateTime.Now.Year, System.DateTime.Now.Month, DateTime.Now.Day);
                    }
                    // Runs after the dates are set, so the lookups take their chart header from
                    // the loaded company.
                    this.BindLookControls();
                    RaiseCommandChanges();
                    RaisePropertyChanged(() => SelectedFinancialYear);
                }


            }
            else
            {
                SetFinancialYear();
                FromDate = new DateTime(DateTime.Now.Year, 1, 1);
                SelectableEndDate = DateTime.Now.Date.AddMonths(18);
                ToDate = new DateTime(DateTime.Now.Year, System.DateTime.Now.Month, DateTime.Now.Day);
                // The backing field is cleared without a notification; IsFromLookupEnabled is
                // raised explicitly below.
                _accoutingCompanyDetails = null;
                IsFromLookupEnabled = false;
                RaisePropertyChanged(() => IsFromLookupEnabled);
                if (FromAccountLookup != null)
                {
                    FromAccountLookup.SelectedItem = null;
                }
                if (ToAccountLookup != null)
                {
                    ToAccountLookup.SelectedItem = null;
                }
                FromAccountLookup = null;
                ToAccountLookup = null;
                if (CompanyList != null && CompanyList.Any())
                {
                    CompanyList.ToList().ForEach(x => x.IsSelected = false);
                    CompanyList.SelectedItemCount = CompanyList.Where(x => x.IsSelected).Count();
                    SelectedCompanyCount = CompanyList.Where(x => x.IsSelected).Count();
                    this.RaisePropertyChanged(() => SelectedCompanyCount);
                }
                if (SelectedAccountCodeList == null)
                {
                    SelectedAccountCodeList = new SpecialisedObservableCollection<ChartAccountDetailResponseViewModel>();
                }
                else
                {
                    SelectedAccountCodeList.Cleanup();
                }
                if (!string.IsNullOrWhiteSpace(AccountCodeSearchText))
                {
                    AccountCodeSearchText = null;
                    this.RaisePropertyChanged(() => AccountCodeSearchText);
                }

            }
        }


        /// <summary>
        /// Clears every scope-specific selection so nothing from the previous scope is carried into
        /// the report.
        /// </summary>
        public void OnTypeChanged(NRSLedgerReportEnum SelectedType)
        {


            // _isExport is reset, so validation errors stay hidden in the new scope until the next
            // export attempt.
            _isExport = false;
            _chhId = null;
            _entityOrVesselName = string.Empty;
            AccountingCompanyId = null;
            // Clearing the company also turns off the Vessel-scope date checks, which pass while
            // no company is loaded.
            AccoutingCompanyDetails = null;
            _financialCurrentYearStart = null;
            IsSelectAllCompanies = false;
            IsFromLookupEnabled = false;

            if (FromAccountLookup != null)
            {
                FromAccountLookup.SelectedItem = null;
            }
            if (ToAccountLookup != null)
            {
                ToAccountLookup.SelectedItem = null;
            }

            if (FleetControl != null && FleetControl.FleetLookup != null)
            {
                FleetControl.FleetLookup.SelectedItem = null;
            }

            if (VesselLookupControl != null)
            {
                VesselLookupControl.SelectedItem = null;
            }


            if (CompanyList != null && CompanyList.Any())
            {
                CompanyList.ToList().ForEach(x => x.IsSelected = false);
                CompanyList.SelectedItemCount = CompanyList.Where(x => x.IsSelected).Count();
                SelectedCompanyCount = CompanyList.Where(x => x.IsSelected).Count();
                this.RaisePropertyChanged(() => SelectedCompanyCount);
            }
            if (SelectedAccountCodeList == null)
            {
                SelectedAccountCodeList = new SpecialisedObservableCollection<ChartAccountDetailResponseViewModel>();
            }
            else
            {
                SelectedAccountCodeList.Cleanup();
            }

            if (!string.IsNullOrWhiteSpace(AccountCodeSearchText))
            {
                AccountCodeSearchText = null;
                this.RaisePropertyChanged(() => AccountCodeSearchText);
            }

            if (FinancialYearList == null)
            {
                // Created here on first use because SetFinancialYear adds to the list without a
                // null check.
                FinancialYearList = new SpecialisedObservableCollection<AccountingFinancialYearDetail>();
            }
            else
            {
                FinancialYearList.Cleanup();
            }

            // Company and Fleet scopes allow dates up to 18 months ahead; the company list loads
            // only once.
            if (SelectedType == NRSLedgerReportEnum.Company || SelectedType == NRSLedgerReportEnum.Fleet)
            {
                // Vessel scope keeps the previous selectable window until a vessel is chosen.
                SelectableEndDate = DateTime.Now.Date.AddMonths(18);
                ToDate = new DateTime(DateTime.Now.Year, System.DateTime.Now.Month, DateTime.Now.Day);

                if (SelectedType == NRSLedgerReportEnum.Fleet)
                {
                    // Fleet scope opens from 1990-01-01; Company scope waits for a row selection
                    // to set its start.
                    this.SelectableStartDate = DateTime.Parse("1990-01-01");
                }
                else if (SelectedType == NRSLedgerReportEnum.Company && CompanyList == null)
                {

                    // Not awaited; CompanyList is set when the load finishes.
                    this.GetCompanyList();
                }


            }
            RaiseCommandChanges();

        }

        #endregion

        #region Action Implementations

        /// <summary>
        /// Method called when the Refresh action is invoked.
        /// </summary>
        /// <param name="parameter">
        /// The parameter specified when the RefreshAction Invoke method was called.
        /// </param>
        protected override void Refresh(object parameter)
        {
            this._parameter = parameter;
            TypeList = EnumsHelper.GetEnumDataSource<NRSLedgerReportEnum>().ToList();
            // The screen opens in Fleet scope; setting it runs OnTypeChanged before the lookups
            // exist, so the lookup resets there do nothing.
            SelectedType = NRSLedgerReportEnum.Fleet;
            FinancialYearList = new SpecialisedObservableCollection<AccountingFinancialYearDetail>();
            // Goes through the setter; with no company details loaded yet, the period walk returns
            // at once.
            FromDate = new DateTime(DateTime.Now.Year, 1, 1);
            SelectableEndDate = DateTime.Now.Date.AddMonths(18);
            // ToDate is set through its backing field so the period walk does not run before any
            // company details are loaded.
            _toDate = _fromDate > DateTime.Now ? _fromDate : DateTime.Now;
            InitialiseLookups();
            // Replaces the list that OnTypeChanged created, leaving an empty selection.
            SelectedAccountCodeList = new SpecialisedObservableCollection<ChartAccountDetailResponseViewModel>();
            AddValidationRules();
        }

        #endregion
        #region Destruction


        /// <summary>
        /// Releases the lookups and child controls and drops the command references before the base
        /// cleanup.
        /// </summary>
        public override void Cleanup()
        {
            CleanupAccountCode();
            CleanupSelectedAccountCode();
            // Each lookup has its items cleaned, is cleaned up itself, is cleared, and is then
            // dropped.
            if (_fromAccountLookup != null)
            {
                _fromAccountLookup.CleanupItems();
                _fromAccountLookup.Cleanup();
                _fromAccountLookup.Clear();
                _fromAccountLookup = null;
            }
            if (_toAccountLookup != null)
            {
                _toAccountLookup.CleanupItems();
                _toAccountLookup.Cleanup();
                _toAccountLookup.Clear();
                _toAccountLookup = null;
            }
            if (this._vesselLookupControl != null)
            {
                this._vesselLookupControl.Cleanup();
                this._vesselLookupControl = null;
            }
            if (this._accountingCompanyLookup != null)
            {
                this._accountingCompanyLookup.Cleanup();
                this._accountingCompanyLookup = null;
            }
            // The company list is cleaned and emptied, but the field keeps the now empty list.
            if (this._companyList != null)
            {
                this._companyList.Cleanup();
                this._companyList.Clear();
            }
            if (this._typeList != null)
            {
                this._typeList = null;
            }
            if (this._fleetControl != null)
            {
                this._fleetControl.Cleanup();
                this._fleetControl = null;
            }

            this._accoutingCompanyDetails = null;
            this._selectedFinancialYear = null;

            // With the command fields dropped, a later access to the command properties creates
            // new commands.
            this._exportNRSCommand = null;

            this._selectAllCommand = null;

            this._selectCompanyCommand = null;
            // Base cleanup runs last, after every child control has been released.
            base.Cleanup();
        }

        /// <summary>
        /// Cleanup Account Code.
        /// </summary>
        private void CleanupAccountCode()
        {
            // The collection is cleared before it is dropped, so a view still bound to the old
            // instance sees it empty.
            if (AccountCodeList != null)
            {
                AccountCodeList.Clear();
                AccountCodeList = null;
            }
        }
        /// <summary>
        /// Cleanup Selected Account Code.
        /// </summary>
        private void CleanupSelectedAccountCode()
        {
            if (this._selectedAccountCodeList != null)
            {
                // Works on the backing field, so no change notification for
                // SelectedAccountCodeList is raised.
                this._selectedAccountCodeList.Clear();
                this._selectedAccountCodeList = null;
            }
        }
        #endregion
    }
}
