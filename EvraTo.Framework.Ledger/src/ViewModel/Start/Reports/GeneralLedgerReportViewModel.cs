/*
 * Queues a general ledger report for one accounting company, as a nominal, auxiliary or export
 * ledger, in PDF, Word or Excel. Choosing a company loads its details, builds the financial-year
 * list and the from/to account lookups, and resets the date range. From then on, the date setters
 * and the two date validators keep the range inside the allowed window, and they sometimes move
 * the other date. Print runs the registered validation rules, picks a report definition by name
 * from the chosen family and format, fills its parameters from the screen's state and queues it. A
 * notification handler, attached in Initialise and detached in Cleanup, opens the generated file
 * when a response carries the stored request id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;

using CommonServiceLocator;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using System.Diagnostics;
using System.IO;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Framework.Ledger.ViewModel.Start.Reports
{
    /// <summary>
    /// Relies on BaseNavigationViewModel for Set, property validation registration, busy markers
    /// and the current cancellation token that each service call replaces before it runs.
    /// </summary>
    public class GeneralLedgerReportViewModel : BaseNavigationViewModel
    {
        #region Private

        /// <summary>
        /// IsNominal, IsAuxLedger and IsExcelLedger pick the report family; when PrintExport fills
        /// parameters it tests them in that order and only the first one that is set is used.
        /// </summary>
        private bool _isNominal;        
        private bool _isExcelLedger;
        private bool _isAuxLedger;

        private Lookup _selectedAuxType;
        private bool _isExclIntermedAccruals;
        private bool _addAuxCodeToLine;
        private bool _summaryReportIsAuxLedger;
        private bool _summaryReportIsNominal;

        /// <summary>
        /// Output format flags; when more than one is set, PrintExport stamps the report format
        /// with PDF first, then Excel, then Word.
        /// </summary>
        private bool _isPDF;
        private bool _isExcel;
        private bool _isWord;
        private List<Lookup> _entityAuxiliaryTypeList;
        private GeneralAuxiliaryRequestViewModel _auxiliaryRequest;

        private List<AccountingFinancialYearDetail> _financialYearList;
        private ChartDetailAccountLookupControlViewModel _fromAccountLookup;
        private ChartDetailAccountLookupControlViewModel _toAccountLookup;

        private AccCompanyDetail _accoutingCompanyDetails;
        /// <summary>
        /// Start of the company-year window being examined. FromOrToDateChanging steps it while it
        /// searches for the window that holds a chosen date, and AccountingCompanyChanged seeds
        /// FromDate from it.
        /// </summary>
        private DateTime? _financialCurrentYearStart = null;

        private DateTime? _fromDate;
        /// <summary>
        /// Starts at the current date and time; AccountingCompanyChanged later replaces it with
        /// today at midnight.
        /// </summary>
        private DateTime? _toDate = DateTime.Now;
        /// <summary>
        /// Outer bounds that a chosen date must stay within. They come from the selected financial
        /// year, or from fallback ranges when no year is selected, and both date validators check
        /// against them.
        /// </summary>
        private DateTime _selectableStartDate;
        private DateTime _selectableEndDate;

        private string _toAccountId;
        /// <summary>
        /// Set to true only when the financial year is cleared while the company still has
        /// financial years. It switches on the window search in FromOrToDateChanging and the extra
        /// per-window checks in both validators.
        /// </summary>
        private bool _clearFinancialPeriod;
        /// <summary>
        /// Bounds of the window that the last chosen date fell in; the validators compare against
        /// them only while _clearFinancialPeriod is true.
        /// </summary>
        private DateTime _financialPeriodStart;
        private DateTime _financialPeriodEnd;

        private AccountingFinancialYearDetail _selectedFinancialYear;
        private bool _isFromLookupEnabled;

        private string _accountingCompanyId;
        /// <summary>
        /// Backing field for AccountingCompanyLookup; Cleanup releases it and sets it to null.
        /// </summary>
        public AccountingCompanyLookupControlViewModel _accountingCompanyLookup;

        /// <summary>
        /// Id returned when the latest report request was queued; ReportCreated compares incoming
        /// responses against it and ignores every response for another id.
        /// </summary>
        private string _reportRequestId
        {
            get;
            set;
        }
        #endregion

        #region Public Commands

        /// <summary>
        /// Created on first access to PrintCommand and set to null in Cleanup.
        /// </summary>
        private RelayCommand _printCommand;

        #endregion

        #region Public Properties

        public bool IsNominal
        {
            get
            {
                return _isNominal;
            }
            set
            {
                // Set returns true only when the value really changes, so ResetCheckBox runs when
                // the family actually switches and not on a repeated assignment of the same value.
                if (Set(() => IsNominal, ref _isNominal, value))
                {
                    ResetCheckBox();
                }
            }
        }

        public bool IsExcelLedger
        {
            get
            {
                return _isExcelLedger;
            }
            set
            {
                if (Set(() => IsExcelLedger, ref _isExcelLedger, value))
                {
                    ResetCheckBox();
                }
            }
        }
        
        public bool IsAuxLedger
        {
            get
            {
                return _isAuxLedger;
            }
            set
            {
                if (Set(() => IsAuxLedger, ref _isAuxLedger, value))
                {
                    ResetCheckBox();
                }
            }
        }

        public Lookup SelectedAuxType
        {
            get
            {
                return _selectedAuxType;
            }
            set
            {
                Set(() => SelectedAuxType, ref _selectedAuxType, value);
            }
        }

        public bool IsExclIntermedAccruals
        {
            get
            {
                return _isExclIntermedAccruals;
            }

            set
            {
                Set(() => IsExclIntermedAccruals, ref _isExclIntermedAccruals, value);
            }
        }

        public bool AddAuxCodeToLine
        {
            get
            {
                return _addAuxCodeToLine;
            }

            set
            {
                Set(() => AddAuxCodeToLine, ref _addAuxCodeToLine, value);
            }
        }

        public bool SummaryReportIsAuxLedger
        {
            get
            {
                return _summaryReportIsAuxLedger;
            }

            set
            {
                Set(() => SummaryReportIsAuxLedger, ref _summaryReportIsAuxLedger, value);
            }
        }

        public bool SummaryReportIsNominal
        {
            get
            {
                return _summaryReportIsNominal;
            }

            set
            {
                Set(() => SummaryReportIsNominal, ref _summaryReportIsNominal, value);
            }
        }

        public bool IsPDF
        {
            get
            {
                return _isPDF;
            }
            set
            {
                Set(() => IsPDF, ref _isPDF, value);
            }
        }

        public bool IsExcel
        {
            get
            {
                return _isExcel;
            }
            set
            {
                Set(() => IsExcel, ref _isExcel, value);
            }

        }

        public bool IsWord
        {
            get
            {
                return _isWord;
            }
            set
            {
                Set(() => IsWord, ref _isWord, value);
            }
        }

        public List<Lookup> EntityAuxiliaryTypeList
        {
            get
            {
                return _entityAuxiliaryTypeList;
            }
            set
            {
                Set(() => EntityAuxiliaryTypeList, ref _entityAuxiliaryTypeList, value);
            }
        }

        public GeneralAuxiliaryRequestViewModel AuxiliaryRequest
        {
            get
            {
                return _auxiliaryRequest;
            }
            set
            {
                Set(() => AuxiliaryRequest, ref _auxiliaryRequest, value);
            }
        }

        public List<AccountingFinancialYearDetail> FinancialYearList
        {
            get
            {
                return _financialYearList;
            }
            set
            {
                Set(() => FinancialYearList, ref _financialYearList, value);
            }
        }

        public ChartDetailAccountLookupControlViewModel FromAccountLookup
        {
            get
            {
                return _fromAccountLookup;
            }

            set
            {
                Set(() => FromAccountLookup, ref _fromAccountLookup, value);
            }
        }

        public ChartDetailAccountLookupControlViewModel ToAccountLookup
        {
            get
            {
                return _toAccountLookup;
            }

            set
            {
                Set(() => ToAccountLookup, ref _toAccountLookup, value);
            }
        }

        public AccCompanyDetail AccoutingCompanyDetails
        {
            get
            {
                return _accoutingCompanyDetails;
            }

            set
            {
                Set(() => AccoutingCompanyDetails, ref _accoutingCompanyDetails, value);
            }
        }

        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                // Unlike the plain setters, every assignment here, even of an unchanged value,
                // goes on to rerun the period search and refresh the print command's enabled
                // state.
                Set(() => FromDate, ref _fromDate, value);

                // A null date skips the period search, so the window found last stays in place for
                // the validators.
                if (value.HasValue && value != null)
                {
                    FromOrToDateChanging((DateTime)value);
                }
                RaiseCommandChanges();
            }
        }

        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                // Mirrors FromDate: whichever date was changed last decides the window that the
                // validators compare against.
                Set(() => ToDate, ref _toDate, value);

                if (value.HasValue && value != null)
                {
                    FromOrToDateChanging((DateTime)value);
                }
                RaiseCommandChanges();
            }
        }

        public DateTime SelectableStartDate
        {
            get { return _selectableStartDate; }
            set
            {
                Set(() => SelectableStartDate, ref _selectableStartDate, value);
            }
        }

        public DateTime SelectableEndDate
        {
            get { return _selectableEndDate; }
            set
            {
                Set(() => SelectableEndDate, ref _selectableEndDate, value);
            }
        }

        public string ToAccountId
        {
            get
            {
                return _toAccountId;
            }
            set
            {
                Set(() => ToAccountId, ref _toAccountId, value);
            }
        }

        public AccountingFinancialYearDetail SelectedFinancialYear
        {
            get
            {
                return _selectedFinancialYear;
            }

            set
            {
                Set(() => SelectedFinancialYear, ref _selectedFinancialYear, value);

                if (value != null)
                {
                    // Writes the backing fields instead of the FromDate and ToDate setters, so the
                    // period search does not run; the change notifications for both dates are
                    // raised together at the end of this setter.
                    _fromDate = value.AfyStartDate;
                    _toDate = value.AfyEndDate;
                    SelectableStartDate = value.AfyStartDate;
                    SelectableEndDate = value.AfyEndDate;
                    _financialCurrentYearStart = value.AfyStartDate;

                    // A chosen financial year gives fixed bounds, so the window search and the
                    // per-window checks stay off.
                    _clearFinancialPeriod = false;

                    _financialPeriodStart = SelectableStartDate;
                    _financialPeriodEnd = SelectableEndDate;
                }
                else
                {
                    // Without loaded company details, nothing is reset here and only the
                    // notifications at the end are raised.
                    if (AccoutingCompanyDetails != null)
                    {
                        // The year was cleared but the company has financial years: the selectable
                        // range is widened to run from the company's start month and day in 1998
                        // to its end month and day next year, and the per-window checks are
                        // switched on.
                        if (FinancialYearList != null && FinancialYearList.Any())
                        {
                            SelectableStartDate = new DateTime(1998, AccoutingCompanyDetails.CoyFinYearStart.Value.Month, AccoutingCompanyDetails.CoyFinYearStart.Value.Day);
                            SelectableEndDate = new DateTime(DateTime.Now.Year + 1, AccoutingCompanyDetails.CoyFinYearEnd.Value.Month, AccoutingCompanyDetails.CoyFinYearEnd.Value.Day);

                            _clearFinancialPeriod = true;

                            _financialPeriodStart = SelectableStartDate;
                            _financialPeriodEnd = SelectableEndDate;
                        }
                        else
                        {
                            // No financial years at all: the range runs from the first vessel
                            // management start date when there is one, otherwise from the 1990
                            // fallback, to 18 months after now, and no per-window checks apply.
                            _selectedFinancialYear = null;

                            SelectableStartDate = (AccoutingCompanyDetails.VesselManagementDetail != null && AccoutingCompanyDetails.VesselManagementDetail.Any() && AccoutingCompanyDetails.VesselManagementDetail.FirstOrDefault().WelnerenManageStart != null) ? AccoutingCompanyDetails.VesselManagementDetail.FirstOrDefault().WelnerenManageStart.Value : DateTime.Parse("1990-01-01");
                            SelectableEndDate = DateTime.Now.AddMonths(18);

                            _financialPeriodStart = SelectableStartDate;
                            _financialPeriodEnd = SelectableEndDate;
                            _clearFinancialPeriod = false;
                        }

                        // On both paths the dates fall back to the company's configured year start
                        // and end.
                        _fromDate = AccoutingCompanyDetails.CoyFinYearStart;
                        _toDate = AccoutingCompanyDetails.CoyFinYearEnd;

                        RaisePropertyChanged(() => SelectedFinancialYear);
                    }
                }

                // Raised for both dates on every path, because the backing fields may have been
                // written directly above.
                RaisePropertyChanged(() => FromDate);
                RaisePropertyChanged(() => ToDate);
                RaiseCommandChanges();
            }
        }

        public bool IsFromLookupEnabled
        {
            get
            {
                return _isFromLookupEnabled;
            }

            set
            {
                Set(() => IsFromLookupEnabled, ref _isFromLookupEnabled, value);
            }
        }

        public string AccountingCompanyId
        {
            get
            {
                return _accountingCompanyId;
            }
            set
            {
                Set(() => AccountingCompanyId, ref _accountingCompanyId, value);
            }
        }

        public AccountingCompanyLookupControlViewModel AccountingCompanyLookup
        {
            get
            {
                return _accountingCompanyLookup;
            }
            set
            {
                Set(() => AccountingCompanyLookup, ref _accountingCompanyLookup, value);
            }
        }

        public RelayCommand PrintCommand
        {
            get
            {
                // CanPrint always returns true, so the command stays enabled and only the
                // validation inside Print decides whether anything is sent.
                return _printCommand ?? (_printCommand = new RelayCommand(Print, CanPrint));
            }
        }

        #endregion

        #region Constructors

        public GeneralLedgerReportViewModel() : base("General Ledger Report", string.Empty)
        {
            // Sample state for the designer only; at run time the constructor leaves everything
            // unset and the setup happens in Initialise.
            if (IsInDesignMode)
            {
                IsPDF = true;
                IsNominal = true;

                // Accounting Company
                AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(NavigationContext, null);
                AccountingCompanyLookup.SelectedItem = new AccountingCompanyPreviewViewModel() { AccountingCompanyId = "VPLN" };

            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Loads the auxiliary types from the accounts service and passes them through
        /// EntityAuxiliaryTypeListHelper. When the call is cancelled, the empty list is what gets
        /// filtered. An auxiliary request view model is created here only when the filtered list
        /// has items and none exists yet.
        /// </summary>
        private async Task GetEntityAuxiliaryTypeList()
        {
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            List<Lookup> entityAuxiliaryTypeList = new List<Lookup>();

            AddIsBusy();
            try
            {
                entityAuxiliaryTypeList = await VMService.DataService.AccountsServiceCoreAPI.GetEntityAuxiliaryType(cancelToken);
            }
            catch (OperationCanceledException)
            {
                //Don't need to do anything
            }

            RemoveIsBusy();

            // The helper receives the list even when it is empty, and its result decides whether
            // an auxiliary request is created below.
            EntityAuxiliaryTypeList = EntityAuxiliaryTypeListHelper.GetEntityAuxiliaryVessel(entityAuxiliaryTypeList);

            if (EntityAuxiliaryTypeList != null && EntityAuxiliaryTypeList.Any())
            {
                if (AuxiliaryRequest == null)
                {
                    AuxiliaryRequest = new GeneralAuxiliaryRequestViewModel(new GeneralAuxiliaryRequest(), NavigationContext, false);
                }
            }
        }

        /// <summary>
        /// Registers one rule per bound property; each rule returns an empty string or null when
        /// the value is valid and a message otherwise. The two date rules delegate to
        /// ValidateFromDate and ValidateToDate, which can also move the other date while they
        /// validate.
        /// </summary>
        private void AddValidationRules()
        {
            AddPropertyValidation(() => SelectedAuxType,
                () =>
                {
                    string validationResult = string.Empty;

                    // The auxiliary type is required only for the auxiliary ledger; the nominal
                    // and export reports need none.
                    if (SelectedAuxType == null && IsAuxLedger)
                    {
                        validationResult = "Auxiliary Type is Missing";
                    }

                    return validationResult;
                }
            );

            AddPropertyValidation(() => FromDate,
                () =>
                {
                    return ValidateFromDate();
                }
            );

            AddPropertyValidation(() => ToDate,
                () =>
                {
                    return ValidateToDate();
                }
            );

            AddPropertyValidation(() => AccountingCompanyId,
                () =>
                {
                    return string.IsNullOrEmpty(AccountingCompanyId) ? "Accounting company is missing." : null;
                }

            );

            // Keyed to ToAccountId but reads the lookups instead. Once a From account is chosen, a
            // To account with a non-blank id is required; with no From account, any To state
            // passes.
            AddPropertyValidation(() => ToAccountId,
                () =>
                {
                    string validationResult = string.Empty;

                    if (FromAccountLookup != null && FromAccountLookup.SelectedItem != null)
                    {
                        if ((ToAccountLookup == null) || (ToAccountLookup.SelectedItem == null) || string.IsNullOrWhiteSpace(ToAccountLookup.SelectedItem.AccountId))
                        {
                            validationResult = "Account is missing.";
                        }
                    }

                    return validationResult;
                }
            );

        }

        /// <summary>
        /// Returns an empty string when the from date is acceptable and reports it as missing when
        /// there are no company details or no from date. When the company has no financial years it
        /// also rebuilds the selectable range and, if the span is longer than a year, pulls ToDate
        /// back to one year after FromDate.
        /// </summary>
        private string ValidateFromDate()
        {
            if (AccoutingCompanyDetails != null)
            {
                if (_fromDate != null)
                {
                    // Lifted comparisons are false when either side is null, so this branch needs
                    // a to date later than both the company's year start and year end. Inside it,
                    // only the from date's lower bound against the company year start is checked,
                    // and none of the later checks run.
                    if (_toDate != null && _toDate > AccoutingCompanyDetails.CoyFinYearStart && _toDate > AccoutingCompanyDetails.CoyFinYearEnd)
                    {
                        if (_fromDate.Value.Date < AccoutingCompanyDetails.CoyFinYearStart.Value)
                        {
                            return "Selected range is not in financial period.";
                        }

                        return "";
                    }
                    else if (_fromDate.Value.Date < SelectableStartDate.Date || (_fromDate.Value.Date < _financialPeriodStart && _clearFinancialPeriod))
                    {
                        // Reached when the from date is before the selectable start, or before the
                        // window start found by FromOrToDateChanging while _clearFinancialPeriod
                        // is set.
                        return "Selected range is not in financial period.";
                    }
                    else if (_toDate.HasValue && _fromDate.Value.Date > _toDate.Value.Date)
                    {
                        return "From Date should be less than or equal to To Date.";
                    }
                    else
                    {
                        // Only when there are no financial years is the range rebuilt here and the
                        // span capped at one year; with financial years, a date that passed the
                        // checks above is accepted as it is.
                        if (FinancialYearList == null || (FinancialYearList != null && !FinancialYearList.Any()))
                        {
                            SelectableStartDate = (AccoutingCompanyDetails.VesselManagementDetail != null && AccoutingCompanyDetails.VesselManagementDetail.Any() && AccoutingCompanyDetails.VesselManagementDetail.FirstOrDefault().WelnerenManageStart != null) ? AccoutingCompanyDetails.VesselManagementDetail.FirstOrDefault().WelnerenManageStart.Value : DateTime.Parse("1990-01-01");
                            SelectableEndDate = DateTime.Now.AddMonths(18);

                            if (_fromDate.Value >= SelectableStartDate)
                            {
                                // The test is strict. Example: from 10 Jan of year Y and to 1 Mar
                                // of Y+1 is more than a year, so to becomes 10 Jan of Y+1; to
                                // exactly 10 Jan of Y+1 is left unchanged.
                                if (_toDate.HasValue && _fromDate.Value.AddYears(1) < _toDate.Value)
                                {
                                    // Written to the field so the ToDate setter's period search
                                    // does not run; the notification below is enough to update the
                                    // view.
                                    _toDate = _fromDate.Value.AddYears(1);

                                    RaisePropertyChanged(() => ToDate);
                                }
                                return ""; //valid date
                            }
                            else
                            {
                                return "Date Out of Range.";
                            }
                        }
                        else
                        {
                            return ""; //valid date
                        }                        
                    }
                }
                else
                {
                    return "From date is missing.";
                }
            }
            else
                return "From date is missing.";
        }

        /// <summary>
        /// Counterpart of ValidateFromDate for the upper end; it returns an empty string when valid
        /// and may move FromDate when the company has no financial years.
        /// </summary>
        private string ValidateToDate()
        {
            if (AccoutingCompanyDetails != null)
            {
                if (_toDate != null)
                {
                    if ((_toDate != null && _toDate > AccoutingCompanyDetails.CoyFinYearStart && _toDate > AccoutingCompanyDetails.CoyFinYearEnd))
                    {
                        // When there is no from date, this branch does not return and the general
                        // bounds checks below still run.
                        if (_fromDate != null && _fromDate.HasValue)
                        {
                            if (_fromDate.Value.Date < AccoutingCompanyDetails.CoyFinYearStart.Value)
                            {
                                return "Selected range is not in financial period.";
                            }

                            return "";
                        }
                    }

                    // Upper bound: the selectable end, or the current window's end while the
                    // per-window checks are on.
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
                            SelectableStartDate = (AccoutingCompanyDetails.VesselManagementDetail != null && AccoutingCompanyDetails.VesselManagementDetail.Any() && AccoutingCompanyDetails.VesselManagementDetail.FirstOrDefault().WelnerenManageStart != null) ? AccoutingCompanyDetails.VesselManagementDetail.FirstOrDefault().WelnerenManageStart.Value : DateTime.Parse("1990-01-01");
                            SelectableEndDate = DateTime.Now.AddMonths(18);

                            if (_toDate.Value >= SelectableStartDate)
                            {
                                // Uses >= where ValidateFromDate uses <, so a span of exactly one
                                // year also rewrites FromDate, to the same value. Example: to 1
                                // Mar of Y+1 with from 1 Jan of Y gives from 1 Mar of Y.
                                // AddYears(-1) turns 29 Feb into 28 Feb.
                                if (_fromDate.HasValue && _toDate.Value.AddYears(-1) >= _fromDate.Value)
                                {
                                    // Written to the field so the FromDate setter's period search
                                    // and command refresh do not run.
                                    _fromDate = _toDate.Value.AddYears(-1);

                                    RaisePropertyChanged(() => FromDate);
                                }
                                return ""; //valid date
                            }
                            else
                            {
                                return "Date Out of Range.";
                            }
                        }
                        else
                        {
                            return ""; //valid date
                        }
                    }
                }
                else
                {
                    return "To date is missing.";
                }
            }
            else
                return "To date is missing.";
        }

        /// <summary>
        /// Finds the window, one company year long, that contains a newly chosen date and stores it
        /// in _financialPeriodStart and _financialPeriodEnd for the validators. It runs only while
        /// _clearFinancialPeriod is set, and each run starts again from the company's configured
        /// year.
        /// </summary>
        private void FromOrToDateChanging(DateTime selectedDate)
        {

            // A four-digit year means years 1000 through 9999, so dates outside that span skip the
            // search.
            if (selectedDate.Year.ToString().Length == 4 && _clearFinancialPeriod)
            {
                _financialCurrentYearStart = AccoutingCompanyDetails.CoyFinYearStart.Value;

                var endDate = AccoutingCompanyDetails.CoyFinYearEnd.Value;

                TimeSpan interval = _financialCurrentYearStart.Value.Subtract(endDate);
                // Window length in whole months, taken from the span of the configured year.
                // Example: a year from 1 Apr of Y to 31 Mar of Y+1 is 365 days; 365 / 30.436806 is
                // about 11.99, which rounds up to 12.
                var number = (int)Math.Ceiling(Math.Abs(interval.TotalDays / 30.436806));

                // Walks the configured company year backwards or forwards in whole steps of
                // "number" months until the selected date falls inside a window or before the next
                // window starts, then records that window as the financial period used by the date
                // validators.
                while (_financialCurrentYearStart.Value.Year >= 1998 || endDate.Year <= (DateTime.Now.AddYears(1)).Year)
                {
                    // A date matches when it is on or after the window start and either no later
                    // than endDate or earlier than the start plus the window length, so dates just
                    // past endDate but before the next start still land in this window.
                    if (selectedDate >= _financialCurrentYearStart && (selectedDate <= endDate || selectedDate < _financialCurrentYearStart.Value.AddMonths(number)))
                    {
                        _financialPeriodStart = _financialCurrentYearStart.Value;
                        // For a date past endDate, the end becomes the day before the next window
                        // start instead of endDate.
                        _financialPeriodEnd = selectedDate > endDate ? _financialCurrentYearStart.Value.AddMonths(number).AddDays(-1) : endDate;
                        break;
                    }
                    else if (selectedDate < _financialCurrentYearStart)
                    {
                        // Example: with a 12-month window and a configured start of 1 Apr of Y+2,
                        // a date of 15 Jun of Y steps back to 1 Apr of Y+1 and then to 1 Apr of Y,
                        // where it matches because it is before 1 Apr of Y+1.
                        _financialCurrentYearStart = _financialCurrentYearStart.Value.AddMonths(-number);
                        endDate = AccountBalance.AccountBalanceTabViewModel.ShiftPeriodEnd(endDate, -number);
                    }
                    else if (selectedDate > endDate)
                    {
                        _financialCurrentYearStart = _financialCurrentYearStart.Value.AddMonths(number);
                        endDate = AccountBalance.AccountBalanceTabViewModel.ShiftPeriodEnd(endDate, number);
                    }
                }

                // When the to date is after both the configured year start and end, the stored
                // start goes back to the configured start rather than staying at the window just
                // found.
                if (_toDate > AccoutingCompanyDetails.CoyFinYearStart.Value && _toDate > AccoutingCompanyDetails.CoyFinYearEnd.Value)
                {
                    _financialCurrentYearStart = AccoutingCompanyDetails.CoyFinYearStart.Value;
                }
            }
        }

        /// <summary>
        /// Refreshes the print command's enabled state before the base class refreshes its own
        /// commands; the date setters and both account callbacks call this after each change.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            PrintCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Rebuilds both account lookups for the loaded company's chart, and does nothing without a
        /// company id, company details and a chart header id. Each call replaces the earlier lookup
        /// instances, so any earlier selections are gone.
        /// </summary>
        private void BindLookControls()
        {
            if (!string.IsNullOrWhiteSpace(AccountingCompanyId) && _accoutingCompanyDetails != null && _accoutingCompanyDetails.ChhId != null)
            {
                FromAccountLookup = new ChartDetailAccountLookupControlViewModel(this.NavigationContext, FromAccountCodeChanged, "DEBIT");
                // The two filters are identical: the same chart header, the Credit posting key, no
                // paying-account restriction and inactive accounts included. Only the callback and
                // the label passed in differ.
                FromAccountLookup.Filter = new ChartAccountDetailRequest()
                {
                    ChartHeaderId = _accoutingCompanyDetails.ChhId,
                    ChdPosting = AccountType.Credit.GetKeyValue(),
                    IsPayingAccount = false,
                    FetchOnlyActiveAccounts = false
                };

                ToAccountLookup = new ChartDetailAccountLookupControlViewModel(this.NavigationContext, ToAccountCodeChanged, "CREDIT");
                ToAccountLookup.Filter = new ChartAccountDetailRequest()
                {                    
                    ChartHeaderId = _accoutingCompanyDetails.ChhId,
                    ChdPosting = AccountType.Credit.GetKeyValue(),
                    IsPayingAccount = false,
                    FetchOnlyActiveAccounts = false
                };
            }
        }

        /// <summary>
        /// Keeps the From account at or before the To account, comparing the account ids as
        /// strings. A From account that sorts after the To account triggers an alert and is
        /// cleared, and an empty From selection also clears To.
        /// </summary>
        private void FromAccountCodeChanged(ChartAccountDetailResponseViewModel item)
        {
            if (FromAccountLookup.SelectedItem != null && ToAccountLookup.SelectedItem != null)
            {
                // Only a comparison result of exactly 1 is treated as From sorting after To; equal
                // ids pass.
                if (string.Compare(FromAccountLookup.SelectedItem.AccountId, ToAccountLookup.SelectedItem.AccountId) == 1)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Validation, "To Account Code should be greater than From Account Code.");
                    FromAccountLookup.SelectedItem = null;
                }
            }

            // Runs after the ordering check, so a From account cleared there also clears the To
            // account.
            if (FromAccountLookup.SelectedItem == null)
            {
                ToAccountLookup.SelectedItem = null;
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Same ordering check from the To side, but here the conflicting To account is cleared and
        /// the From account is kept.
        /// </summary>
        private void ToAccountCodeChanged(ChartAccountDetailResponseViewModel item)
        {
            if (FromAccountLookup.SelectedItem != null && ToAccountLookup.SelectedItem != null)
            {
                if (string.Compare(FromAccountLookup.SelectedItem.AccountId, ToAccountLookup.SelectedItem.AccountId) == 1)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Validation, "To Account Code should be greater than From Account Code.");
                    ToAccountLookup.SelectedItem = null;
                }
            }

            RaiseCommandChanges();
        }

        #region Print

        private bool CanPrint()
        {
            return true;
        }

        /// <summary>
        /// Validate applies the rules registered in AddValidationRules, and the export starts only
        /// when they pass.
        /// </summary>
        private void Print()
        {
            if (Validate())
            {
                // The returned task is held in a local and not awaited, so Print returns while the
                // report lookup and queuing carry on.
                var result = PrintExport();
            }
        }

        /// <summary>
        /// Chooses the nominal report by format and summary flag: PDF and Word share one pair of
        /// names and Excel has its own; with no format set, it returns null. The parameter hides
        /// the property of the same name, so the caller's value is the one used.
        /// </summary>
        private string GetNominalReportName(bool SummaryReportIsNominal)
        {
            if (IsPDF || IsWord)
            {
                if (SummaryReportIsNominal)
                {
                    return ReportMaster.GeneralLedger_Nominal_Summary.GetKeyValue();
                }
                else
                {
                    return ReportMaster.GeneralLedger_Nominal_Detail.GetKeyValue();
                }
            }
            else if (IsExcel)
            {
                if (SummaryReportIsNominal)
                {
                    return ReportMaster.General_ledger_Nominal_Excel_Summary.GetKeyValue();
                }
                else
                {
                    return ReportMaster.General_ledger_Nominal_Excel_Detail.GetKeyValue();
                }
            }

            return null;
        }

        /// <summary>
        /// Maps the auxiliary type to a report name, first for PDF or Word, then for Excel. ALL is
        /// recognised by parsing the identifier as an integer; the other types are matched by
        /// string equality with the enum's key value. A null type throws, which the SelectedAuxType
        /// rule prevents while IsAuxLedger is set.
        /// </summary>
        private string GetAuxReportName(Lookup selectedAuxType)
        {
            if (IsPDF || IsWord)
            {
                // int.Parse throws when the identifier is not numeric, and this runs before any
                // string comparison is tried.
                if (int.Parse(selectedAuxType.Identifier) == ((int)AuxCodeType.ALL))
                {
                    return ReportMaster.GeneralLedgerAuxSummary.GetKeyValue();
                }
                else if (selectedAuxType.Identifier == AuxCodeType.COUNTERPARTY.GetKeyValue())
                {
                    return ReportMaster.GeneralLedgerAuxCounterpartyDetail.GetKeyValue();
                }
                else if (selectedAuxType.Identifier == AuxCodeType.SUPPLIER.GetKeyValue())
                {
                    return ReportMaster.GeneralLedgerAuxVendorDetail.GetKeyValue();
                }
                else if (selectedAuxType.Identifier == AuxCodeType.VESSEL.GetKeyValue())
                {
                    return ReportMaster.GeneralLedgerAuxVesselDetail.GetKeyValue();
                }
                else if (selectedAuxType.Identifier == AuxCodeType.FUNCTION.GetKeyValue())
                {
                    return ReportMaster.GeneralLedgerAuxFunctionDetail.GetKeyValue();
                }
                else if (selectedAuxType.Identifier == AuxCodeType.Department.GetKeyValue())
                {
                    return ReportMaster.GeneralLedgerAuxDepartmentDetail.GetKeyValue();
                }
                else if (selectedAuxType.Identifier == AuxCodeType.COST_CENTER.GetKeyValue())
                {
                    return ReportMaster.GeneralLedgerAuxCostCenterDetail.GetKeyValue();
                }
                else if (selectedAuxType.Identifier == AuxCodeType.CUSTOMER_TRADER.GetKeyValue())
                {
                    return ReportMaster.GeneralLedgerAuxCustomerTraderDetail.GetKeyValue();
                }
                else if (selectedAuxType.Identifier == AuxCodeType.CHARTERER.GetKeyValue())
                {
                    return ReportMaster.GeneralLedgerAuxCharterer_Detail.GetKeyValue();
                }
                else if (selectedAuxType.Identifier == AuxCodeType.CONSIGNEE.GetKeyValue())
                {
                    return ReportMaster.GeneralLedgerAuxConsigneeDetail.GetKeyValue();
                }
                else if (selectedAuxType.Identifier == AuxCodeType.OWNER.GetKeyValue())
                {
                    return ReportMaster.GeneralLedgerAuxOwnerDetail.GetKeyValue();
                }
            }

            // Not an else: a PDF or Word type with no match falls through to here. With no format
            // flag set, or no match at all, the result is null.
            if (IsExcel)
            {             
                if (int.Parse(selectedAuxType.Identifier) == ((int)AuxCodeType.ALL))
                {
                    return ReportMaster.General_ledger_Aux_Excel_Summary.GetKeyValue();
                }
                else if (selectedAuxType.Identifier == AuxCodeType.COUNTERPARTY.GetKeyValue())
                {
                    return ReportMaster.General_ledger_Aux_Excel_CounterpartyDetail.GetKeyValue();
                }
                else if (selectedAuxType.Identifier == AuxCodeType.SUPPLIER.GetKeyValue())
                {
                    return ReportMaster.General_ledger_Aux_Excel_SupplierDetail.GetKeyValue();
                }
                else if (selectedAuxType.Identifier == AuxCodeType.VESSEL.GetKeyValue())
                {
                    return ReportMaster.General_ledger_Aux_Excel_VesselDetail.GetKeyValue();
                }
                else if (selectedAuxType.Identifier == AuxCodeType.FUNCTION.GetKeyValue())
                {
                    return ReportMaster.General_ledger_Aux_Excel_FunctionDetail.GetKeyValue();
                }
                else if (selectedAuxType.Identifier == AuxCodeType.Department.GetKeyValue())
                {
                    return ReportMaster.General_ledger_Aux_Excel_DepartmentDetail.GetKeyValue();
                }
                else if (selectedAuxType.Identifier == AuxCodeType.COST_CENTER.GetKeyValue())
                {
                    return ReportMaster.General_ledger_Aux_Excel_CostCenterDetail.GetKeyValue();
                }
                else if (selectedAuxType.Identifier == AuxCodeType.CUSTOMER_TRADER.GetKeyValue())
                {
                    return ReportMaster.General_ledger_Aux_Excel_CustomerTraderDetail.GetKeyValue();
                }
                else if (selectedAuxType.Identifier == AuxCodeType.CHARTERER.GetKeyValue())
                {
                    return ReportMaster.General_ledger_Aux_Excel_CharterDetail.GetKeyValue();
                }
                else if (selectedAuxType.Identifier == AuxCodeType.CONSIGNEE.GetKeyValue())
                {
                    return ReportMaster.General_ledger_Aux_Excel_ConsigneeDetail.GetKeyValue();
                }
                else if (selectedAuxType.Identifier == AuxCodeType.OWNER.GetKeyValue())
                {
                    return ReportMaster.General_ledger_Aux_Excel_OwnerDetail.GetKeyValue();
                }
            }

            return null;
        }

        /// <summary>
        /// Fetches the nominal report definition by file name and returns null if the call is
        /// cancelled. The busy marker is removed in finally, so it is cleared after success,
        /// cancellation or error.
        /// </summary>
        private async Task<ReportLight> GetReportRequestForNominal(bool SummaryReportIsNominal)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            string reportName = GetNominalReportName(SummaryReportIsNominal);

            AddIsBusy();
            try
            {
                // The returned definition carries the ReportParameters list that PrintExport fills
                // in.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(reportName, token);

                return reportRequest;
            }
            catch (OperationCanceledException)
            {
                //Don't need to do anything
            }
            finally
            {
                RemoveIsBusy();
            }

            return null;
        }

        /// <summary>
        /// Same fetch as the nominal one, using the auxiliary name; a null name from
        /// GetAuxReportName is passed to the service unchanged.
        /// </summary>
        private async Task<ReportLight> GetReportRequestForAuxType(Lookup selectedAuxType)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            string reportName = GetAuxReportName(selectedAuxType);

            AddIsBusy();
            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(reportName, token);

                return reportRequest;
            }
            catch (OperationCanceledException)
            {
                // Don't need to do anything
            }
            finally
            {
                RemoveIsBusy();
            }

            return null;
        }

        /// <summary>
        /// Resolves one report definition, fills its parameters and queues it. The definition comes
        /// from the PDF/Word block, then the Excel block, then the export-ledger block, and each
        /// later match overwrites the earlier one. With no definition, the method ends with a
        /// no-details alert; after queuing, the returned id is kept for ReportCreated.
        /// </summary>
        private async Task PrintExport()
        {
            ReportLight reportRequest = null;

            AddIsBusy();
            try
            {
                if (IsPDF || IsWord)
                {
                    if (IsNominal)
                    {
                        reportRequest = await GetReportRequestForNominal(SummaryReportIsNominal);
                    }

                    else if (IsAuxLedger)
                    {
                        reportRequest = await GetReportRequestForAuxType(SelectedAuxType);
                    }
                }

                if (IsExcel)
                {
                    if (IsNominal)
                    {
                        reportRequest = await GetReportRequestForNominal(SummaryReportIsNominal);
                    }

                    else if (IsAuxLedger)
                    {
                        reportRequest = await GetReportRequestForAuxType(SelectedAuxType);
                    }
                }

                // The export ledger always uses the nominal export definition and turns IsExcel
                // on, so its format is Excel unless IsPDF is also set.
                if (IsExcelLedger)
                {
                    IsExcel = true;

                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.General_Ledger_Nominal_Export.GetKeyValue(), token);
                }
            }
            catch (OperationCanceledException)
            {
                //Don't need to do anything
            }
            finally
            {
                RemoveIsBusy();
            }
            if (reportRequest != null)
            {
                // PDF wins over Excel, and Word is used only when neither of the other two flags
                // is set.
                reportRequest.ReportFormat = IsPDF ? ReportExportTypes.PDF : IsExcel ? ReportExportTypes.Excel : ReportExportTypes.MSWord;

                // Parameters are matched by substring, so every parameter whose name contains a
                // marker receives that value, and parameters that match no marker keep whatever
                // the definition held.
                if (IsNominal)
                {
                    foreach (ReportParameter param in reportRequest.ReportParameters)
                    {
                        if (param.ParameterName.Contains("@Company"))
                        {
                            param.ValueToSet = new List<object> { AccountingCompanyId };
                        }

                        if (param.ParameterName.Contains("@DateFrom"))
                        {
                            // Rebuilt from year, month and day to drop the time part; for example,
                            // 14:30 on some day becomes midnight of that day. FromDate.Value needs
                            // a date, which the date rules require before Print gets here.
                            param.ValueToSet = new List<object> { new DateTime(FromDate.Value.Year, FromDate.Value.Month, FromDate.Value.Day) };
                        }

                        if (param.ParameterName.Contains("@DateTo"))
                        {
                            param.ValueToSet = new List<object> { new DateTime(ToDate.Value.Year, ToDate.Value.Month, ToDate.Value.Day) };
                        }

                        if (param.ParameterName.Contains("@AccountFrom"))
                        {
                            // A missing lookup or selection sends a list that holds a single null.
                            param.ValueToSet = new List<object> { (FromAccountLookup != null && FromAccountLookup.SelectedItem != null) ? FromAccountLookup.SelectedItem.AccountId : null };
                        }

                        if (param.ParameterName.Contains("@AccountTo"))
                        {
                            param.ValueToSet = new List<object> { (ToAccountLookup != null && ToAccountLookup.SelectedItem != null) ? ToAccountLookup.SelectedItem.AccountId : null };
                        }


                        // The nominal summary choice is not sent as a parameter; it has already
                        // chosen the report name.
                        if (param.ParameterName.Contains("@ExcludeIntermediateAccruals"))
                        {
                            param.ValueToSet = new List<object> { IsExclIntermedAccruals };
                        }
                    }
                }
                else if (IsAuxLedger)
                {
                    // Same company, date and account markers as the nominal branch, plus the
                    // append-codes and summary flags.
                    foreach (ReportParameter param in reportRequest.ReportParameters)
                    {
                        if (param.ParameterName.Contains("@Company"))
                        {
                            param.ValueToSet = new List<object> { AccountingCompanyId };
                        }

                        if (param.ParameterName.Contains("@DateFrom"))
                        {
                            param.ValueToSet = new List<object> { new DateTime(FromDate.Value.Year, FromDate.Value.Month, FromDate.Value.Day) };
                        }

                        if (param.ParameterName.Contains("@DateTo"))
                        {
                            param.ValueToSet = new List<object> { new DateTime(ToDate.Value.Year, ToDate.Value.Month, ToDate.Value.Day) };
                        }

                        if (param.ParameterName.Contains("@AccountFrom"))
                        {
                            param.ValueToSet = new List<object> { (FromAccountLookup != null && FromAccountLookup.SelectedItem != null) ? FromAccountLookup.SelectedItem.AccountId : null };
                        }

                        if (param.ParameterName.Contains("@AccountTo"))
                        {
                            param.ValueToSet = new List<object> { (ToAccountLookup != null && ToAccountLookup.SelectedItem != null) ? ToAccountLookup.SelectedItem.AccountId : null };
                        }

                        if (param.ParameterName.Contains("AppendCodes"))
                        {
                            param.ValueToSet = new List<object> { AddAuxCodeToLine };
                        }

                        // This marker has no @ prefix, so any parameter whose name contains the
                        // word gets the auxiliary summary flag.
                        if (param.ParameterName.Contains("Summary")) 
                        {
                            param.ValueToSet = new List<object> { SummaryReportIsAuxLedger };
                        }
                    }
                }
                else if (IsExcelLedger)
                {
                    // The export definition uses its own parameter names and takes no option
                    // flags.
                    foreach (ReportParameter param in reportRequest.ReportParameters)
                    {
                        if (param.ParameterName.Contains("@coy_id"))
                        {
                            param.ValueToSet = new List<object> { AccountingCompanyId };
                        }

                        if (param.ParameterName.Contains("@dFromDate"))
                        {
                            param.ValueToSet = new List<object> { new DateTime(FromDate.Value.Year, FromDate.Value.Month, FromDate.Value.Day) };
                        }

                        if (param.ParameterName.Contains("@dToDate"))
                        {
                            param.ValueToSet = new List<object> { new DateTime(ToDate.Value.Year, ToDate.Value.Month, ToDate.Value.Day) };
                        }

                        if (param.ParameterName.Contains("@sACCFrom"))
                        {
                            param.ValueToSet = new List<object> { (FromAccountLookup != null && FromAccountLookup.SelectedItem != null) ? FromAccountLookup.SelectedItem.AccountId : null };
                        }

                        if (param.ParameterName.Contains("@sACCTo"))
                        {
                            param.ValueToSet = new List<object> { (ToAccountLookup != null && ToAccountLookup.SelectedItem != null) ? ToAccountLookup.SelectedItem.AccountId : null };
                        }
                    }
                }

                // Queuing gets its own busy marker and a fresh cancellation token, separate from
                // the definition lookup above.
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                try
                {
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, cancelToken);
                }
                catch (OperationCanceledException)
                {
                    //Don't need to do anything
                }
                finally
                {
                    RemoveIsBusy();
                }


                // A non-blank id means the request was accepted; the file arrives later through
                // ReportCreated.
                if (!string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Report print request has been queued for processing.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Validation, "The request could not be completed. Please try again.");
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Validation, "No details found.");
            }
        }

        /// <summary>
        /// Handles every queue response raised by the notification service. A response for the
        /// stored request whose file exists is opened with Process.Start and a success alert is
        /// shown; a failed response, or one whose file is missing, shows a failure alert.
        /// </summary>
        private void ReportCreated(object sender, CustomQueueResponse reportGenerationMessage)
        {
            if (reportGenerationMessage != null)
            {
                // Responses for other requests, including requests from other screens, are ignored
                // here.
                if (reportGenerationMessage.ResponseId == _reportRequestId)
                {
                    if (reportGenerationMessage.IsSuccess && File.Exists(reportGenerationMessage.FilePath))
                    {
                        Process.Start(reportGenerationMessage.FilePath);
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Report generated successfully.");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Validation, "Failed to generate report.");
                    }

                }
            }
        }

        #endregion

        /// <summary>
        /// Rebuilds FinancialYearList from the loaded company. Without a company id, company
        /// details or years, a list that was filled before ends up as a new empty list, and a null
        /// or empty list is left as it is.
        /// </summary>
        private void SetFinancialYear()
        {
            if (FinancialYearList != null && FinancialYearList.Any())
            {
                // Empties the old instance before replacing it, so anything still holding a
                // reference to that list also sees it emptied.
                FinancialYearList.Clear();
                FinancialYearList = new List<AccountingFinancialYearDetail>();
            }

            if (!string.IsNullOrWhiteSpace(AccountingCompanyId) && AccoutingCompanyDetails != null && AccoutingCompanyDetails.AccountingFinancialYears != null && AccoutingCompanyDetails.AccountingFinancialYears.Any())
            {
                // Keeps the first entry for each distinct start date. Example: two entries
                // starting 1 Apr of Y and one starting 1 Apr of Y+1 give two items.
                FinancialYearList = AccoutingCompanyDetails.AccountingFinancialYears.GroupBy(x => x.AfyStartDate).Select(group => group.FirstOrDefault()).ToList();
            }
        }

        /// <summary>
        /// Called by the company lookup when its selection changes. A cleared selection sets an
        /// empty id and leaves the loaded details and dates as they were; the reload task is not
        /// awaited.
        /// </summary>
        private void AccountingCompanyLookup_SelectedItemChanged(AccountingCompanyPreviewViewModel accountingCompany)
        {
            AccountingCompanyId = (accountingCompany != null) ? accountingCompany.Entity.AccountingCompanyId : string.Empty;

            if (!string.IsNullOrEmpty(AccountingCompanyId))
            {
                var result = AccountingCompanyChanged(AccountingCompanyId);
            }
        }

        /// <summary>
        /// Loads the company's details and resets the screen around them. The order matters:
        /// SetFinancialYear must fill the list before SelectedFinancialYear is set to null, because
        /// the null branch picks the range and _clearFinancialPeriod from that list. The date
        /// setters then run the period search with that flag, and the lookups need the loaded chart
        /// header id.
        /// </summary>
        private async Task AccountingCompanyChanged(string accId)
        {
            if (!string.IsNullOrWhiteSpace(accId))
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                AddIsBusy();
                try
                {
                    // Assigned to the field, so the property's change notification is not raised.
                    // If the call is cancelled, the assignment never happens and the earlier
                    // details remain.
                    _accoutingCompanyDetails = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(accId, token);
                }
                catch (OperationCanceledException)
                {
                    //Don't need to do anything
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (_accoutingCompanyDetails != null)
                {
                    // Without a configured year start, _financialCurrentYearStart keeps its
                    // earlier value, and FromDate below is seeded from that value.
                    if (AccoutingCompanyDetails.CoyFinYearStart.HasValue)
                    {
                        _financialCurrentYearStart = AccoutingCompanyDetails.CoyFinYearStart.Value;
                    }

                    IsFromLookupEnabled = AccoutingCompanyDetails.CoyId != null;
                    SetFinancialYear();
                    // Goes through the setter so that its null branch sets the selectable range,
                    // the period flag and the backing dates; FromDate and ToDate are then
                    // overwritten just below.
                    SelectedFinancialYear = null;
                    
                    FromDate = _financialCurrentYearStart;
                    // Today at midnight, dropping the time of day that _toDate started with.
                    ToDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                    BindLookControls();
                    RaiseCommandChanges();

                    RaisePropertyChanged(() => SelectedFinancialYear);
                }
            }
        }

        /// <summary>
        /// Clears every per-family option whenever a family flag changes, so options chosen for one
        /// report family do not carry over to another.
        /// </summary>
        private void ResetCheckBox()
        {
            IsExclIntermedAccruals = false;
            SummaryReportIsAuxLedger = false;
            SummaryReportIsNominal = false;
            AddAuxCodeToLine = false;

            // The auxiliary type survives only while neither the nominal nor the export ledger is
            // set.
            if (IsNominal || IsExcelLedger)
            {
                SelectedAuxType = null;
            }
        }

        #endregion

        #region Initialise & Cleanup

        /// <summary>
        /// Method that is triggered upon initialization of this viewmodel.
        /// </summary>
        protected override async void Initialise()
        {
            // Rules are registered first, so validation is in place before any property is set.
            // The auxiliary types are awaited before the defaults and lookups are created, so
            // AccountingCompanyLookup stays null until that call finishes.
            AddValidationRules();
            await GetEntityAuxiliaryTypeList();

            IsExcel = true;
            // Setting IsNominal runs ResetCheckBox, which clears SelectedAuxType and all option
            // flags.
            IsNominal = true;

            AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(NavigationContext, AccountingCompanyLookup_SelectedItemChanged);
            // Replaces any request that GetEntityAuxiliaryTypeList created with one marked active.
            AuxiliaryRequest = new GeneralAuxiliaryRequestViewModel(new GeneralAuxiliaryRequest() { Active = true }, NavigationContext, false);

            FinancialYearList = new List<AccountingFinancialYearDetail>();

            // The event keeps a reference to this view model until Cleanup removes the handler.
            ServiceLocator.Current.GetInstance<INotificationService>()
                                  .OnQueueResponseReceived += ReportCreated;
        }

        /// <summary>
        /// The ledger opens the report with its accounting company's details, the report's title, the
        /// company's name and whether it is a vessel's; the report is set to that company.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // Anything other than an object array whose first item is company details leaves the
            // screen unchanged.
            var parameters = parameter as object[];
            var accountingCompany = parameters != null ? parameters[0] as AccCompanyDetail : null;
            if (accountingCompany != null)
            {
                // Uses CoyId as the accounting company id and reloads without awaiting; the
                // company lookup's own selection is not changed here.
                AccountingCompanyId = accountingCompany.CoyId;
                var result = AccountingCompanyChanged(AccountingCompanyId);
            }
        }

        /// <summary>
        /// Method that is triggered upon clean up of this viewmodel.
        /// </summary>
        public override void Cleanup()
        {
            if (_entityAuxiliaryTypeList != null)
            {
                _entityAuxiliaryTypeList.Clear();
                _entityAuxiliaryTypeList = null;
            }

            if (_auxiliaryRequest != null)
            {
                _auxiliaryRequest.Cleanup();
                _auxiliaryRequest = null;
            }

            // Each lookup is emptied, cleaned up and cleared before its field is set to null.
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

            if (_accountingCompanyLookup != null)
            {
                _accountingCompanyLookup.Cleanup();
                _accountingCompanyLookup = null;
            }

            // Detaching here stops ReportCreated from running for a cleaned-up screen and lets the
            // notification service drop its reference to this view model.
            ServiceLocator.Current.GetInstance<INotificationService>()
                                  .OnQueueResponseReceived -= ReportCreated;

            _accoutingCompanyDetails = null;
            _selectedFinancialYear = null;
            // With the field set to null, the next access to PrintCommand builds a new command.
            _printCommand = null;

            // The base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }
        #endregion

    }
}
