/*
 * Drives a consolidated account-balance tab: it holds a From/To date range, an optional financial
 * year and an optional company from a parent/child list. It checks the range against the company's
 * financial year and passes it to an AccountBalanceCollectionViewModel to run the search. When an
 * account row is picked, it hands the range on to a caller-supplied callback. Refresh resets the
 * company list, financial year and dates, sets To Date to today and searches. The date and
 * financial-year setters feed private period fields that validation and Search then read. Export
 * writes the bound grid to an xlsx stream, saves it through the document service and opens the
 * saved file.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.Helper.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using System.IO;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Document;
using System.Diagnostics;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase.Accounting;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Start.AccountBalanceConsolidated
{
    public class AccountBalanceConsolidatedTabViewModel : TabItemViewModel<LedgerConsolidatedViewModel>
    {
        #region Login Company
        /// <summary>
        /// Company details of the current Parameter, or null when Parameter, its Entity or the
        /// details are missing; most methods below read the company's financial-year start, end, id
        /// and currency from here.
        /// </summary>
        private AccCompanyDetail _acccompanyEntity
        {
            get
            {
                return Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null
              ? Parameter.Entity.AccoutingCompanyDetails
              : null;
            }
        }
        #endregion


        #region Private Variables 

        /// <summary>
        /// True when no financial year is selected; it switches on the extra period bound checks in
        /// validation and the period search in FromOrToDateChanging.
        /// </summary>
        private bool _clearFinancialPeriod = false;
        /// <summary>
        /// Lower and upper bounds the From/To range must stay within while _clearFinancialPeriod is
        /// set; set from the chosen year or found by FromOrToDateChanging.
        /// </summary>
        private DateTime _financialPeriodStart;
        private DateTime _financialPeriodEnd;
        private List<AccountingFinancialYearDetail> _financialYearList = null;
        private AccountingFinancialYearDetail _selectedFinancialYear = null;
        private AccountBalanceCollectionViewModel _accountBalancecollection = null;
        /// <summary>
        /// Start of the financial year passed to the collection's Search, separate from FromDate;
        /// set from the selected year, the company year or the period found for a typed date.
        /// </summary>
        private DateTime? _financialCurrentYearStart = null;
        private DateTime? _fromDate;
        private DateTime _selectableStartDate;
        private DateTime? _toDate;
        private DateTime _selectableEndDate;
        private string _functionalBalanceCurrency;
        private SpecialisedObservableCollection<AccCompanyHierarchyResponse> _parentChildCoyList;
        private AccCompanyHierarchyResponse _selectedAccountingCompanyId;
        #endregion

        #region Proeprties 
        public List<AccountingFinancialYearDetail> FinancialYearList
        {
            get { return _financialYearList; }
            set { this.Set(() => FinancialYearList, ref _financialYearList, value); }
        }

        public AccountingFinancialYearDetail SelectedFinancialYear
        {
            get { return _selectedFinancialYear; }
            set
            {
                this.Set(() => SelectedFinancialYear, ref _selectedFinancialYear, value);
                // Runs after the backing field is stored, so the handler and any bindings see the
                // new year.
                OnSelectedFinancialYearChanged(value);
            }
        }
        public AccountBalanceCollectionViewModel AccountBalanceCollection
        {
            get { return _accountBalancecollection; }
            set { this.Set(() => AccountBalanceCollection, ref _accountBalancecollection, value); }
        }
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                this.Set(() => FromDate, ref _fromDate, value);
                // A cleared date skips the period search but still re-raises both dates and the
                // Search command state.
                if (value != null)
                {
                    FromOrToDateChanging((DateTime)value);
                }
                // Re-raises FromDate and ToDate, not only this one, because each date's validation
                // rule reads the other date too.
                RaiseCommandChanges();
            }
        }
        public DateTime SelectableStartDate
        {
            get { return _selectableStartDate; }
            set { this.Set(() => SelectableStartDate, ref _selectableStartDate, value); }
        }
        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                this.Set(() => ToDate, ref _toDate, value);
                if (value != null)
                {
                    FromOrToDateChanging((DateTime)value);
                }
                RaiseCommandChanges();
            }
        }

        public DateTime SelectableEndDate
        {
            get { return _selectableEndDate; }
            set { this.Set(() => SelectableEndDate, ref _selectableEndDate, value); }

        }
        public string FunctionalBalanceCurrency
        {
            get { return _functionalBalanceCurrency; }
            set { this.Set(() => FunctionalBalanceCurrency, ref _functionalBalanceCurrency, value); }
        }
        public SpecialisedObservableCollection<AccCompanyHierarchyResponse> ParentChildCoyList
        {
            get { return _parentChildCoyList; }
            set { this.Set(() => ParentChildCoyList, ref _parentChildCoyList, value); }
        }
        public AccCompanyHierarchyResponse SelectedAccountingCompanyId
        {
            get { return _selectedAccountingCompanyId; }
            set
            {
                this.Set(() => SelectedAccountingCompanyId, ref _selectedAccountingCompanyId, value);
            }
        }
        #endregion

        #region Commands

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                // Created on first use; CanSearch makes the command enabled only while both date
                // rules pass.
                return _searchCommand ?? (_searchCommand = new RelayCommand(() => Search(), () => CanSearch()));
            }
        }

        private RelayCommand<AccountBalanceConsDetailResponseViewModel> _accountSelectedCommand;
        public RelayCommand<AccountBalanceConsDetailResponseViewModel> AccountSelectedCommand
        {
            get
            {
                return _accountSelectedCommand
                    ?? (_accountSelectedCommand = new RelayCommand<AccountBalanceConsDetailResponseViewModel>(AccountSelectionChangeAction));
            }
        }


        private RelayCommand _clearSearchCommand;
        public RelayCommand ClearSearchCommand
        {
            get
            {
                return _clearSearchCommand ?? (_clearSearchCommand = new RelayCommand(() => ClearSearch()));
            }
        }


        /// <summary>
        /// Callback that receives the picked row after AccountSelectionChangeAction has filled in
        /// the dates, financial year and company id.
        /// </summary>
        public Action<AccountBalanceConsDetailResponseViewModel> SelectedAccountBalanceChanged;
        #endregion

        #region constructor
        public AccountBalanceConsolidatedTabViewModel(INavigationContext navigationContext) : base(navigationContext, "ACCOUNT BALANCES", true)
        {
            // Registers the two date rules so Validate, and through it CanSearch, can check the
            // range.
            this.AddValidationRules();
        }
        #endregion

        #region Validation

        private void AddValidationRules()
        {
            AddPropertyValidation(() => FromDate, () =>
            {
                return ValidateFromDate();
            });
            AddPropertyValidation(() => ToDate, () =>
            {
                return ValidateToDate();
            });
        }
        private string ValidateFromDate()
        {
            // With no company loaded, neither date rule returns an error.
            if (_acccompanyEntity != null)
            {
                if (_fromDate != null)
                {
                    // This branch is taken when To Date lies after both the company's year start
                    // and year end. In that case From Date only has to be no earlier than the
                    // company's year start and no later than To Date.
                    if (_toDate > _acccompanyEntity.CoyFinYearStart.Value && _toDate > _acccompanyEntity.CoyFinYearEnd.Value)
                    {
                        if (_fromDate.Value.Date < _acccompanyEntity.CoyFinYearStart.Value)
                        {
                            return "Selected range is not in financial period.";
                        }
                        else if (_toDate != null && _fromDate.Value.Date > _toDate.Value.Date)
                        {
                            return "From Date should be less than or equal to To Date.";
                        }
                        else return "";
                    }
                    else if (_fromDate.Value.Date < SelectableStartDate.Date || (_fromDate.Value.Date < _financialPeriodStart && _clearFinancialPeriod))
                    {
                        return "Selected range is not in financial period.";
                    }
                    else if (_toDate != null && _fromDate.Value.Date > _toDate.Value.Date)
                    {
                        return "From Date should be less than or equal to To Date.";
                    }
                    else
                    {
                        // With no financial years on the company, this resets the selectable
                        // window to 1998 (on the company's year-start month and day) through 18
                        // months from today. It then caps the range at one year.
                        if ((FinancialYearList == null || (FinancialYearList != null && !FinancialYearList.Any())))
                        {
                            SelectableStartDate = new DateTime(1998, _acccompanyEntity.CoyFinYearStart == null ? 1 : _acccompanyEntity.CoyFinYearStart.Value.Month, _acccompanyEntity.CoyFinYearStart == null ? 1 : _acccompanyEntity.CoyFinYearStart.Value.Day);
                            SelectableEndDate = DateTime.Now.AddMonths(18);
                            if (_fromDate.Value >= SelectableStartDate)
                            {
                                // For example, From 1 Jan 2023 with To 1 Mar 2024 pulls To back to
                                // 1 Jan 2024. The field is written directly so the ToDate setter
                                // and its period search do not run.
                                if (_toDate != null && _fromDate.Value.AddYears(1) < _toDate.Value)
                                {
                                    _toDate = _fromDate.Value.AddYears(1);
                                    RaisePropertyChanged(() => ToDate);
                                }
                                // An empty string means the rule passed.
                                return "";
                            }
                            else
                            {
                                return "Date Out of Range.";
                            }
                        }
                        else return "";
                    }
                }
                else
                {
                    return "From date is missing.";
                }
            }
            else return "";
        }
        private string ValidateToDate()
        {
            if (_acccompanyEntity != null)
            {
                if (_toDate != null)
                {
                    // Same test as in ValidateFromDate: a To Date after the company's year end
                    // only needs From Date within the company year start and not after To Date.
                    if (_toDate > _acccompanyEntity.CoyFinYearStart.Value && _toDate > _acccompanyEntity.CoyFinYearEnd.Value)
                    {
                        if (_fromDate != null && _fromDate.Value.Date < _acccompanyEntity.CoyFinYearStart.Value)
                        {
                            return "Selected range is not in financial period.";
                        }
                        else if (_fromDate != null && _toDate.Value.Date < _fromDate.Value.Date)
                        {
                            return "To Date should be greater than or equal to From Date.";
                        }
                        else return "";
                    }
                    else if (_toDate.Value.Date > SelectableEndDate.Date || (_toDate.Value.Date > _financialPeriodEnd && _clearFinancialPeriod))
                    {
                        return "Selected range is not in financial period.";
                    }
                    else if (_fromDate != null && _toDate.Value.Date < _fromDate.Value.Date)
                    {
                        return "To Date should be greater than or equal to From Date.";
                    }
                    else
                    {
                        // Mirrors the From Date rule: with no financial years, the window is reset
                        // and From Date is pulled to one year before To Date when the range is
                        // longer.
                        if ((FinancialYearList == null || (FinancialYearList != null && !FinancialYearList.Any())))
                        {
                            SelectableStartDate = new DateTime(1998, _acccompanyEntity.CoyFinYearStart == null ? 1 : _acccompanyEntity.CoyFinYearStart.Value.Month, _acccompanyEntity.CoyFinYearStart == null ? 1 : _acccompanyEntity.CoyFinYearStart.Value.Day);
                            SelectableEndDate = DateTime.Now.AddMonths(18);
                            if (_toDate.Value >= SelectableStartDate)
                            {
                                if (_fromDate != null && _toDate.Value.AddYears(-1) > _fromDate.Value)
                                {
                                    // For example, To 30 Jun 2024 with From 1 Jan 2023 moves From
                                    // to 30 Jun 2023; the backing field is set so the FromDate
                                    // setter is skipped.
                                    _fromDate = _toDate.Value.AddYears(-1);
                                    RaisePropertyChanged(() => FromDate);
                                }
                                return "";
                            }
                            else
                            {
                                return "Date Out of Range.";
                            }
                        }
                        else return "";
                    }

                }
                else
                {
                    return "To date is missing.";
                }
            }
            else return "";
        }

        #endregion

        #region Financial period Changes

        /// <summary>
        /// Loads the date range and period bounds for the chosen year, or for the company's own
        /// year when the selection is cleared.
        /// </summary>
        private void OnSelectedFinancialYearChanged(AccountingFinancialYearDetail value)
        {
            if (value != null)
            {
                // Backing fields are written rather than the properties, so FromOrToDateChanging
                // does not run; the notifications at the end refresh the bindings instead.
                _fromDate = value.AfyStartDate;
                _toDate = value.AfyEndDate;
                SelectableStartDate = value.AfyStartDate;
                SelectableEndDate = value.AfyEndDate;
                _financialCurrentYearStart = value.AfyStartDate;
                // A chosen year fixes the period to that year's start and end, so the period
                // search is switched off.
                _clearFinancialPeriod = false;
                _financialPeriodStart = SelectableStartDate;
                _financialPeriodEnd = SelectableEndDate;
            }
            else if (Parameter != null)
            {
                // No year chosen: the selectable window becomes 1998 on the company's year-start
                // month and day through 18 months from today, and the range defaults to the
                // company year.
                SelectableStartDate = new DateTime(1998, _acccompanyEntity == null || !_acccompanyEntity.CoyFinYearStart.HasValue ? 1 : _acccompanyEntity.CoyFinYearStart.Value.Month, _acccompanyEntity == null || !_acccompanyEntity.CoyFinYearStart.HasValue ? 1 : _acccompanyEntity.CoyFinYearStart.Value.Day);
                SelectableEndDate = DateTime.Now.AddMonths(18);
                _clearFinancialPeriod = true;
                _financialPeriodStart = SelectableStartDate;
                _financialPeriodEnd = SelectableEndDate;
                _fromDate = _acccompanyEntity.CoyFinYearStart;
                _toDate = _acccompanyEntity.CoyFinYearEnd;
            }
            RaisePropertyChanged(() => FromDate);
            RaisePropertyChanged(() => ToDate);
            // Also re-raises both dates, so validation reruns against the new bounds.
            RaiseCommandChanges();
        }
        private void FromOrToDateChanging(DateTime selectedDate)
        {
            // Runs only for four-digit years (1000 to 9999) and only when no financial year is
            // selected.
            if (selectedDate.Year.ToString().Length == 4 && _clearFinancialPeriod)
            {
                _financialCurrentYearStart = _acccompanyEntity.CoyFinYearStart.Value;
                DateTime end = _acccompanyEntity.CoyFinYearEnd.Value;
                var yearspan = _financialCurrentYearStart.Value.Subtract(end);
                // Turns the company year into a whole number of months by dividing its day span by
                // 30.436806 and rounding up. For 1 Jan 2023 to 31 Dec 2023 the span is 364 days,
                // giving 11.96, so the step is 12 months.
                var years = (int)Math.Ceiling(Math.Abs(yearspan.TotalDays / 30.436806));
                // Shifts the base financial year back or forward one step at a time until the
                // selected date falls inside it or before the next step starts, then records that
                // period as the one the From/To range must stay within.
                while (_financialCurrentYearStart.Value.Year >= 1998 || end.Year <= (DateTime.Now.AddYears(1).Year))
                {
                    // The date belongs to the current step when it is on or after its start and
                    // either not past its end or less than one step length after its start.
                    if (selectedDate >= _financialCurrentYearStart && (selectedDate <= end || selectedDate < _financialCurrentYearStart.Value.AddMonths(years)))
                    {
                        _financialPeriodStart = _financialCurrentYearStart.Value;
                        // If the date lies past the shifted end but inside the step, the period
                        // ends the day before the next step starts; otherwise it ends at the
                        // shifted end.
                        _financialPeriodEnd = selectedDate > end ? _financialCurrentYearStart.Value.AddMonths(years).AddDays(-1) : end;
                        break;
                    }
                    // With a 12-month step and company year starting 1 Jan 2023, a date of 15 Mar
                    // 2021 moves the start to 1 Jan 2022, then 1 Jan 2021. That start is used
                    // because 15 Mar 2021 falls before 1 Jan 2022.
                    if (selectedDate < _financialCurrentYearStart)
                    {
                        _financialCurrentYearStart = _financialCurrentYearStart.Value.AddMonths(-years);
                        // Ends are moved through AccountBalanceTabViewModel.ShiftPeriodEnd rather
                        // than AddMonths, so each end follows that method's rule.
                        end = AccountBalance.AccountBalanceTabViewModel.ShiftPeriodEnd(end, -years);
                    }
                    else if (selectedDate > end)
                    {
                        _financialCurrentYearStart = _financialCurrentYearStart.Value.AddMonths(years);
                        end = AccountBalance.AccountBalanceTabViewModel.ShiftPeriodEnd(end, years);
                    }
                }
                // When To Date lies after both the company's year start and year end, the
                // year-start passed to Search goes back to the company's own year start.
                if ((ToDate > _acccompanyEntity.CoyFinYearStart.Value && ToDate > _acccompanyEntity.CoyFinYearEnd.Value))
                {
                    _financialCurrentYearStart = _acccompanyEntity.CoyFinYearStart.Value;
                }
            }

        }
        #endregion
        public void RaiseCommandChanges()
        {
            // Only touches the command once it exists, so the lazy getter is not triggered here.
            if (_searchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }
            RaisePropertyChanged(() => FromDate);
            RaisePropertyChanged(() => ToDate);
        }
        /// <summary>
        /// Fills the year picker and clears any selection, which sends the tab back to the company
        /// year through OnSelectedFinancialYearChanged.
        /// </summary>
        private void SetFinancialYear()
        {
            // Keeps the first year for each distinct start date, so duplicate starts show once; a
            // company with no years gets an empty list rather than null.
            FinancialYearList = _acccompanyEntity != null && _acccompanyEntity.AccountingFinancialYears != null && _acccompanyEntity.AccountingFinancialYears.Any() ? _acccompanyEntity.AccountingFinancialYears
                   .GroupBy(x => x.AfyStartDate).Select(group => group.FirstOrDefault()).ToList() : new List<AccountingFinancialYearDetail>();
            RaisePropertyChanged(() => FinancialYearList);
            SelectedFinancialYear = null;
            // Written after clearing the selection, so the company year start becomes the
            // year-start used by Search.
            _financialCurrentYearStart = _acccompanyEntity.CoyFinYearStart.Value;
        }
        private void Search()
        {
            if (Validate())
            {
                // Falls back to the company's year start when no period has set the year start
                // yet.
                if (_financialCurrentYearStart == null)
                {
                    _financialCurrentYearStart = this.Parameter != null && this.Parameter.Entity != null && this.Parameter.Entity.AccoutingCompanyDetails != null && this.Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.HasValue ? this.Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value.Date : null;
                }
                // Searches the picked child company when one is selected, else the company itself.
                // The last flag is true only for a selected company with a non-blank id. The year
                // start and To Date are passed with DateTimeKind.Unspecified, while From Date is
                // passed as it stands.
                AccountBalanceCollection.Search(SelectedAccountingCompanyId != null ? SelectedAccountingCompanyId.CoyId : _acccompanyEntity.CoyId, FromDate.Value, DateTime.SpecifyKind(_financialCurrentYearStart.Value, DateTimeKind.Unspecified), DateTime.SpecifyKind(ToDate.Value.Date, DateTimeKind.Unspecified), SelectedAccountingCompanyId != null && !string.IsNullOrWhiteSpace(SelectedAccountingCompanyId.CoyId) ? true : false);
            }
        }
        private bool CanSearch()
        {
            return Validate();
        }

        /// <summary>
        /// Copies the collection's current date range, the chosen year (or null) and the picked
        /// company id into the row before handing it to the callback.
        /// </summary>
        private void AccountSelectionChangeAction(AccountBalanceConsDetailResponseViewModel wrapper)
        {
            if (wrapper != null)
            {
                if (AccountBalanceCollection != null)
                {
                    wrapper.ToDate = AccountBalanceCollection.ToDate.HasValue ? AccountBalanceCollection.ToDate.Value : DateTime.Now.AddYears(-1);
                    wrapper.FromDate = AccountBalanceCollection.FromDate.HasValue ? AccountBalanceCollection.FromDate.Value : DateTime.Now;
                }
                // A year is passed on only when one is selected and the company has a
                // financial-year list.
                if (Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null
                    && Parameter.Entity.AccoutingCompanyDetails.AccountingFinancialYears != null
                    && SelectedFinancialYear != null)
                {
                    wrapper.SelectedFinancialYear = SelectedFinancialYear;
                }
                else
                {
                    wrapper.SelectedFinancialYear = null;
                }
                wrapper.selectedCoyId = SelectedAccountingCompanyId != null ? SelectedAccountingCompanyId.CoyId : null;
                if (SelectedAccountBalanceChanged != null)
                {
                    SelectedAccountBalanceChanged(wrapper);
                }
            }
        }
        private void ClearSearch()
        {
            // Clearing drops the company choice and reruns Refresh with the current Parameter,
            // which resets the dates and searches again.
            if (Parameter != null)
            {
                SelectedAccountingCompanyId = null;
                Refresh(Parameter);
            }
        }
        
        /// <summary>
        /// Rebuilds the company picker from Parameter.ParentChildCoyList and adds the logged-in
        /// company when it is not already listed.
        /// </summary>
        public void SetParentChildCoyList()
        {
            if (ParentChildCoyList != null)
            {
                // The old collection is emptied and released before a new one is bound.
                ParentChildCoyList.Clear();
                ParentChildCoyList = null;
            }
            ParentChildCoyList = new SpecialisedObservableCollection<AccCompanyHierarchyResponse>(Parameter.ParentChildCoyList);

            var parentCoy = new AccCompanyHierarchyResponse
            {
                CoyId = Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null
              ? Parameter.Entity.AccoutingCompanyDetails.CoyId
              : null,
                VesselName = Parameter != null && Parameter.Entity != null && Parameter.Entity.AccCompPreview != null
              ? Parameter.Entity.AccCompPreview.VesselName
              : null

            };

            parentCoy.DisplayText = parentCoy.CoyId + " - " + parentCoy.VesselName;
            // Matching is by CoyId only, so a listed entry with the same id keeps its own display
            // text and no duplicate is added.
            if (ParentChildCoyList != null && !ParentChildCoyList.Any(x => x.CoyId == parentCoy.CoyId))
            {
                ParentChildCoyList.Add(parentCoy);
            }
        }
        public override void Initialise()
        {
            // The collection must exist before Refresh, because Search calls it without a null
            // check.
            AccountBalanceCollection = new AccountBalanceCollectionViewModel(NavigationContext);
            base.Initialise();
        }
        public override void Refresh(LedgerConsolidatedViewModel parameter)
        {
            if (parameter != null)
            {
                FunctionalBalanceCurrency = string.Empty;
                SelectedAccountingCompanyId = null;
                // The label reads FUNCTIONAL and BALANCE on two lines, followed by the company
                // currency in brackets when one is set.
                FunctionalBalanceCurrency = !string.IsNullOrWhiteSpace(this._acccompanyEntity.CoyCurr) ? $"FUNCTIONAL\nBALANCE ({this._acccompanyEntity.CoyCurr})" : "FUNCTIONAL\nBALANCE";
                SetParentChildCoyList();
                RaisePropertyChanged(() => FunctionalBalanceCurrency);
                // Must run before To Date is set: clearing the year sets _clearFinancialPeriod and
                // the company's dates, which the ToDate setter's period search relies on.
                SetFinancialYear();
                RaisePropertyChanged(() => SelectedFinancialYear);

                // Sets To Date to today's date with no time part; the setter finds the period for
                // today and refreshes the Search command before the search runs.
                ToDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                Search();
            }
            base.Refresh(parameter);

        }

        #region Export
        private RelayCommand<VGridView> _exportCommand;
        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                return _exportCommand
                    ?? (_exportCommand = new RelayCommand<VGridView>(gridView => Export(gridView)));
            }
        }

        private async void Export(VGridView gridView)
        {
            // Export only runs while the collection is not loading, so the grid holds the full
            // result; errors thrown during export are shown as an error alert.
            if (AccountBalanceCollection != null && !AccountBalanceCollection.IsBusy)
            {
                try
                {
                    await ExportAsync(gridView);
                }
                catch (Exception ex)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Please wait for all data to be loaded for Export.");
                return;
            }
        }

        private async Task ExportAsync(VGridView dataGrid)
        {
            // The file name holds the company id and the current date and time; slashes and
            // backslashes in the short date become hyphens so the name can be used for a file.
            string fileName = string.Format("AccountBalance_{0}_{1} {2}-{3}-{4}", _acccompanyEntity.CoyId,
                 DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            string header = $"ACCOUNT BALANCE - " + $"{_acccompanyEntity.CoyName}\n From Date  - " +
                $"{_fromDate.Value.Date.ToString("dd MMM yyyy")}" +
                $"    To Date - " + $"{_toDate.Value.Date.ToString("dd MMM yyyy")}";

            // The workbook is built from the grid with the header as its title and written to an
            // in-memory xlsx stream.
            var formatProvider = new XlsxFormatProvider();
            Stream stream = new MemoryStream();
            Workbook workbook = ExportGridHelper.CreateWorkbook(dataGrid, $"{header}", false, false);
            formatProvider.Export(workbook, stream);
            // Rewinds the stream so the document service reads the workbook from its first byte.
            stream.Seek(0, SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // Appends the format provider's first supported extension to the file name.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();
            // Keeps the tab busy only while the file is saved, whether or not the save throws.
            this.AddIsBusy();
            string path;
            try
            {
                // async saving the excel
                path = await this.VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest { HideDownloadedDocumentOnUI = false });
            }
            finally
            {
                this.RemoveIsBusy();
            }
            // A blank path means nothing was saved, so neither the message nor the file open
            // happens.
            if (!string.IsNullOrWhiteSpace(path))
            {
                base.VMService.DialogService.AlertOnUI(MessageType.Information, "Data Exported Successfully.");
                // Opens the exported excel file
                Process.Start(path);
            }
        }

        #endregion


        #region Cleanup
        /// <summary>
        /// Cleaning up properties
        /// </summary>
        public override void Cleanup()
        {
            // Disposes the child collection and empties the lists before the references are
            // dropped.
            if (_accountBalancecollection != null)
            {
                _accountBalancecollection.Cleanup();
                _accountBalancecollection = null;
            }
            if (_financialYearList != null)
            {
                _financialYearList.Clear();
                _financialYearList = null;
            }
            if (_parentChildCoyList != null)
            {
                _parentChildCoyList.Clear();
                _parentChildCoyList = null;
            }
            _selectedAccountingCompanyId = null;
            _selectedFinancialYear = null;
            // Commands are nulled so their lazy getters build new ones if the tab is used again.
            _searchCommand = null;
            _clearSearchCommand = null;
            _exportCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
