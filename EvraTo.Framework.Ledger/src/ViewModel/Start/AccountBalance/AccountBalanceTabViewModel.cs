/*
 * Backs a ledger tab that lists account balances for one company over a From–To date range, sets
 * the allowed date span from the company's financial years, and exports the grid to an xlsx
 * workbook. Refresh reads the company from Parameter, fills the financial-year list and default
 * dates, then calls Search, which builds a fresh AccountBalancePreviewViewModel. Setting
 * SelectedFinancialYear, FromDate or ToDate rewrites the shared period fields
 * (_financialCurrentYearStart, _financialPeriodStart/_financialPeriodEnd, _clearFinancialPeriod),
 * and the From/To validation rules read them. The validation rules can also move the other date
 * and the selectable bounds. Export sets the thread culture from the grid, writes title, header
 * and data rows (plus a total row for entities), downloads the file, then restores the culture.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.IO;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Ledger.Model;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Resource.Controls;
using Telerik.Windows.Controls;
using System.Collections;
using Telerik.Windows.Controls.GridView;
using System.Globalization;
using System.Diagnostics;
using System.Threading;
using System.Windows.Media;
using EvraTo.Contracts.Custom.Document;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Framework.Resource.Helpers;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.Model.DocumentFormatInfo;
using System.Windows;

namespace EvraTo.Framework.Ledger.ViewModel.Start.AccountBalance
{
    /// <summary>
    /// Tab view model whose Parameter is the owning LedgerViewModel; every company value it uses
    /// comes from Parameter.Entity.AccoutingCompanyDetails.
    /// </summary>
    public sealed class AccountBalanceTabViewModel : TabItemViewModel<LedgerViewModel>
    {
        private List<AccountingFinancialYearDetail> _financialYearList;
        private DateTime? _fromDate;
        private DateTime _selectableStartDate;
        private DateTime? _toDate;
        private DateTime _selectableEndDate;
        private AccountBalancePreviewViewModel _accountBalanceList;
        private SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper> _additionalColumnsWrapper;
        private bool _isBudgetChecked;
        private bool _isLocalBalanceVisible;
        private bool _groupReportingBalance;
        private bool _showMasterChartAcc;
        private bool _isSortByChartSeqChecked;
        private string _localCurrency;
        private string _functionalBalanceCurrency;
        private string _localBalanceCurrency;
        private string _coy_Id;
        private string _coyIdShortName;
        /// <summary>
        /// Start of the financial-year window that FromOrToDateChanging shifts while it searches;
        /// Search passes it to the preview list and falls back to the company's year start when it
        /// is null.
        /// </summary>
        private DateTime? _financialCurrentYearStart = null;
        /// <summary>
        /// Grid captured by ExportAccountBalanceList so that SetCulture and the workbook builder
        /// can read its columns and language.
        /// </summary>
        private VGridView _dataGrid = null;
        private AccountingFinancialYearDetail _selectedFinancialYear;
        private string _exportFileName;
        private bool _isEntity;
        /// <summary>
        /// True when no financial year is selected; only then does a date change recompute the
        /// period and make the validators also check against
        /// _financialPeriodStart/_financialPeriodEnd.
        /// </summary>
        private bool _clearFinancialPeriod;
        /// <summary>
        /// The period bounds below come from the selected year, from the fallback span, or from the
        /// window FromOrToDateChanging finds around the typed date.
        /// </summary>
        private DateTime _financialPeriodStart;
        private DateTime _financialPeriodEnd;
        private VesselEntityType _coyType;
        /// <summary>
        /// Thread culture saved by SetCulture; non-null only between SetCulture and RestoreCulture.
        /// </summary>
        private CultureInfo _cultureToRestore;
        /// <summary>
        /// Enum value shown through RequiredAuxFieldDescription; it is a plain field, so assigning
        /// it raises no change notification.
        /// </summary>
        public Auxiliary RequiredAuxField;

        private bool _isVoyage;
        private bool? _isDloy;
       
        private bool _isVisibleVoy;


        #region Properties

        /// <summary>
        /// Gets or sets the FinancialYearList property
        /// </summary>
        public List<AccountingFinancialYearDetail> FinancialYearList
        {
            get
            {
                return _financialYearList;
            }
            set
            {
                // Set raises PropertyChanged only when the reference changes, so replacing the
                // list with an equal-content list still notifies.
                Set(() => FinancialYearList, ref _financialYearList, value);
            }
        }

        /// <summary>
        /// Gets or sets the FromDate property
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                return _fromDate;
            }
            set
            {
                // The field is stored first, so FromOrToDateChanging and the validators already
                // see the new value.
                Set(() => FromDate, ref _fromDate, value);
                // A null date skips the period lookup but still re-evaluates the commands, so
                // Search becomes disabled through the "From date is missing." rule.
                if (value != null && value.HasValue)//get financial year based on from date
                    FromOrToDateChanging(value.Value);

                // The commands are re-evaluated even when the value did not change, because the
                // validators depend on both dates.
                RaiseCommandChanges();
            }
        }


        /// <summary>
        /// Gets or sets the SelectableStartDate property
        /// </summary>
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
        /// Gets or sets the ToDate property
        /// </summary>
        public DateTime? ToDate
        {
            get
            {
                return _toDate;
            }
            set
            {
                // Mirrors FromDate: the period is recomputed from whichever date changed last, so
                // the two dates can be checked against different windows.
                Set(() => ToDate, ref _toDate, value);
                if (value != null && value.HasValue)//get financial year based on to date
                    FromOrToDateChanging(value.Value);

                RaiseCommandChanges();
            }
        }


        /// <summary>
        /// Gets or sets the SelectableEndDate property
        /// </summary>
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

        public AccountBalancePreviewViewModel AccountBalanceList
        {
            get
            {
                return _accountBalanceList;
            }
            set
            {
                Set(() => AccountBalanceList, ref _accountBalanceList, value);
            }
        }

        public SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper> AdditionalColumnsWrapper
        {
            get
            {
                return _additionalColumnsWrapper;
            }
            set
            {
                Set(() => AdditionalColumnsWrapper, ref _additionalColumnsWrapper, value);
            }
        }

        public bool IsBudgetChecked
        {
            get
            {
                return _isBudgetChecked;
            }
            set
            {
                // Reacts only on a real change; Set returns false for the same value, so rebinding
                // the checkbox does not recalculate.
                if (Set(() => IsBudgetChecked, ref _isBudgetChecked, value))
                {
                    if (value == true)
                    {
                        // Budget figures are calculated over every loaded row, and only when at
                        // least one row exists.
                        if (AccountBalanceList != null && AccountBalanceList.Any())
                            AccountBalanceList.CalculateBudget(AccountBalanceList.ToList());
                    }
                    else
                    {
                        // Unchecking only hides or clears the budget totals and leaves the row
                        // data as it is.
                        if (AccountBalanceList != null)
                            AccountBalanceList.SetBudgetTotal(IsBudgetChecked);
                    }
                }
            }
        }

        public bool IsLocalBalanceVisible
        {
            get
            {
                return _isLocalBalanceVisible;
            }
            set
            {
                Set(() => IsLocalBalanceVisible, ref _isLocalBalanceVisible, value);
            }
        }

        public bool GroupReportingBalance
        {
            get
            {
                return _groupReportingBalance;
            }
            set
            {
                Set(() => GroupReportingBalance, ref _groupReportingBalance, value);
            }
        }

        public bool ShowMasterChartAcc
        {
            get
            {
                return _showMasterChartAcc;
            }
            set
            {
                Set(() => ShowMasterChartAcc, ref _showMasterChartAcc, value);
            }
        }

        public bool IsSortByChartSeqChecked
        {
            get
            {
                return _isSortByChartSeqChecked;
            }
            set
            {
                // The sort order is pushed to the current list only; a list built later by Search
                // does not receive this flag here.
                if (Set(() => IsSortByChartSeqChecked, ref _isSortByChartSeqChecked, value))
                {
                    if (AccountBalanceList != null)
                    {
                        AccountBalanceList.IsSortByChartChanged(_isSortByChartSeqChecked);
                    }
                }

            }
        }
        public string LocalCurrency
        {
            get
            {
                return _localCurrency;
            }
            set
            {
                Set(() => LocalCurrency, ref _localCurrency, value);
            }
        }

        public string FunctionalBalanceCurrency
        {
            get
            {
                return _functionalBalanceCurrency;
            }
            set
            {
                Set(() => FunctionalBalanceCurrency, ref _functionalBalanceCurrency, value);
            }
        }

        public string LocalBalanceCurrency
        {
            get
            {
                return _localBalanceCurrency;
            }
            set
            {
                Set(() => LocalBalanceCurrency, ref _localBalanceCurrency, value);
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
                // Writes to _fromDate and _toDate go to the fields rather than the properties, so
                // the FromDate/ToDate setters do not run FromOrToDateChanging; the change events
                // are raised once at the end instead.
                Set(() => SelectedFinancialYear, ref _selectedFinancialYear, value);
                if (value != null)
                {
                    _fromDate = value.AfyStartDate;
                    _toDate = value.AfyEndDate;
                    SelectableStartDate = value.AfyStartDate;
                    SelectableEndDate = value.AfyEndDate;
                    // With a chosen year the period is that year itself and _clearFinancialPeriod
                    // is false, so typed dates are no longer moved between windows.
                    _financialCurrentYearStart = value.AfyStartDate;

                    _clearFinancialPeriod = false;
                    _financialPeriodStart = SelectableStartDate;

                    _financialPeriodEnd = SelectableEndDate;
                }
                else
                {
                    // The null branch runs only with a Parameter; without one the dates and bounds
                    // stay as they were and only the notifications below fire.
                    if (Parameter != null)
                    {
                        // Opens the span from year 1998, on the month and day of the company's
                        // financial-year start (1 January when none is set), up to 18 months after
                        // now; for a start of 1 April the lower bound is 1998-04-01.
                        SelectableStartDate = new DateTime(1998, (Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.HasValue) ? Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value.Month : 1, (Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.HasValue) ? Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value.Day : 1);
                        SelectableEndDate = DateTime.Now.AddMonths(18);

                        // No year is selected, so date edits now search for a matching
                        // financial-year window.
                        _clearFinancialPeriod = true;

                        _financialPeriodStart = SelectableStartDate;
                        _financialPeriodEnd = SelectableEndDate;
                        // These lines read AccoutingCompanyDetails without the null checks used on
                        // the line above, so they expect the company details to be present.
                        _fromDate = Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart; //To aviod error message
                        _toDate = Parameter.Entity.AccoutingCompanyDetails.CoyFinYearEnd;

                        RaisePropertyChanged(() => SelectedFinancialYear);
                        RaisePropertyChanged(() => SelectableStartDate);
                        RaisePropertyChanged(() => SelectableEndDate);
                    }
                }

                // Raised on both branches so the pickers and their validation errors refresh after
                // the field writes above.
                RaisePropertyChanged(() => FromDate);
                RaisePropertyChanged(() => ToDate);
                RaiseCommandChanges();
            }
        }

        public string ExportFileName
        {
            get
            {
                return _exportFileName;
            }
            set
            {
                Set(() => ExportFileName, ref _exportFileName, value);
            }
        }

        public bool IsEntity
        {
            get
            {
                return _isEntity;
            }
            set
            {
                Set(() => IsEntity, ref _isEntity, value);
            }
        }

        public string RequiredAuxFieldDescription
        {
            // Reads the description of the current enum value on each get; with no notification
            // the view sees a new RequiredAuxField only when it re-reads this property.
            get { return EnumsHelper.GetDescription(RequiredAuxField); }

        }


        public bool IsVoyage
        {
            get { return _isVoyage; }
            set { Set(() => IsVoyage, ref _isVoyage, value); }
        }

        public bool? IsDloy
        {
            get { return _isDloy; }
            set { Set(() => IsDloy, ref _isDloy, value); }
        }

        public bool IsVisibleVoy
        {
            get { return _isVisibleVoy; }
            set { Set(() => IsVisibleVoy, ref _isVisibleVoy, value); }
        }

        #endregion

        /// <summary>
        /// The company type decides IsEntity, which changes the optional columns, the export gating
        /// and whether a total row is written.
        /// </summary>
        public AccountBalanceTabViewModel(INavigationContext context, VesselEntityType coyType)
            : base(context, "ACCOUNT BALANCES", true)
        {
            // The rules are registered before any date is set, so the first FromDate/ToDate
            // assignment is already validated.
            AddValidationRules();
            _coyType = coyType;
            IsEntity = coyType == VesselEntityType.Entity ? true : false;
            if (IsEntity)//if from company master
            {
                // Entity companies offer a master-chart (HFMAccount) column in place of Budget;
                // every option starts unselected.
                AdditionalColumnsWrapper = new SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper>(NavigationContext)
                {
                    new PurchaseLedgerListAdditionalColumnsWrapper {
                        IsSelected = false,
                        AdditionalColumn = LedgerListAdditionalColumnsEnum.GroupReportingBalance
                    },
                    new PurchaseLedgerListAdditionalColumnsWrapper
                    {
                        IsSelected = false,
                        AdditionalColumn = LedgerListAdditionalColumnsEnum.LocalBalance
                    },
                     new PurchaseLedgerListAdditionalColumnsWrapper
                    {
                        IsSelected = false,
                        AdditionalColumn = LedgerListAdditionalColumnsEnum.HFMAccount
                    }
                };
            }
            else
            {
                AdditionalColumnsWrapper = new SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper>(NavigationContext)
                {
                    new PurchaseLedgerListAdditionalColumnsWrapper {
                        IsSelected = false,
                        AdditionalColumn = LedgerListAdditionalColumnsEnum.GroupReportingBalance
                    },
                    new PurchaseLedgerListAdditionalColumnsWrapper
                    {
                        IsSelected = false,
                        AdditionalColumn = LedgerListAdditionalColumnsEnum.LocalBalance
                    },
                    new PurchaseLedgerListAdditionalColumnsWrapper
                    {
                        IsSelected = false,
                        AdditionalColumn = LedgerListAdditionalColumnsEnum.Budget
                    }
                };
            }
        }

        /// <summary>
        /// Parameterless constructor for the designer; it uses a design navigation context and
        /// fixed sample dates only when IsInDesignMode.
        /// </summary>
        public AccountBalanceTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), String.Empty, false)
        {
            if (IsInDesignMode)
            {
                SelectableEndDate = DateTime.Parse("2016-12-31");
                SelectableStartDate = DateTime.Parse("2016-01-01");
                // Builds 1 January of the current year by parsing a "yyyy/01/01" string.
                _fromDate = DateTime.Parse(DateTime.Now.Year.ToString() + "/01/01");
                _toDate = DateTime.Now;
            }
        }

        /// <summary>
        /// Both rules return an empty string when valid, and otherwise a message that the view
        /// shows against the date field.
        /// </summary>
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

        /// <summary>
        /// Handler for the column checkboxes: it recounts the selected options, then copies the
        /// clicked option's state into the matching flag.
        /// </summary>
        public void SetSelectedColumnsNumber(object item)
        {
            PurchaseLedgerListAdditionalColumnsWrapper _me = null;
            if (item != null)
            {
                // An argument that is not a column wrapper becomes null, so the method does
                // nothing for it.
                _me = item as PurchaseLedgerListAdditionalColumnsWrapper;
            }
            if (AdditionalColumnsWrapper != null && _me != null)
            {
                // The count is taken over the whole collection, so it stays right when several
                // boxes change one after another.
                AdditionalColumnsWrapper.SelectedItemCount = AdditionalColumnsWrapper.Where(x => x.IsSelected).Count();
                switch (_me.AdditionalColumn as LedgerListAdditionalColumnsEnum?)
                {
                    case LedgerListAdditionalColumnsEnum.Budget:
                        // Going through the property setter triggers the budget calculation or
                        // reset described on IsBudgetChecked.
                        IsBudgetChecked = _me.IsSelected;
                        break;
                    case LedgerListAdditionalColumnsEnum.LocalBalance:
                        IsLocalBalanceVisible = _me.IsSelected;
                        break;
                    case LedgerListAdditionalColumnsEnum.GroupReportingBalance:
                        GroupReportingBalance = _me.IsSelected;
                        break;
                    case LedgerListAdditionalColumnsEnum.HFMAccount:
                        ShowMasterChartAcc = _me.IsSelected;
                        break;
                }
            }
        }

        /// <summary>
        /// Validates FromDate, choosing between two rule sets by where ToDate lies, and may change
        /// ToDate and the selectable bounds as a side effect.
        /// </summary>
        private string ValidateFromDate()
        {
            // Without company details there is nothing to compare against, so the date passes.
            if (Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null)
            {
                if (_fromDate.HasValue)
                {
                    // Taken when ToDate is later than both the company's year start and end; a
                    // null _toDate makes both lifted comparisons false and uses the other branch.
                    // Both CoyFinYearStart and CoyFinYearEnd are read with .Value here.
                    if (_toDate > Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value &&
                        _toDate > Parameter.Entity.AccoutingCompanyDetails.CoyFinYearEnd.Value)
                    {
                        // In this branch only the company year start is the lower limit;
                        // SelectableStartDate and the computed period are not checked.
                        if (_fromDate.Value.Date < Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value)
                        {
                            return "Selected range is not in financial period.";
                        }
                        if (_toDate.HasValue && (_fromDate.Value.Date > _toDate.Value.Date))
                        {
                            return "From Date should be less than or equal to To Date.";
                        }
                    }
                    else
                    {
                        // The period-start check applies only when no financial year is selected
                        // (_clearFinancialPeriod); with a selected year only SelectableStartDate
                        // limits the date.
                        if (_fromDate.Value.Date < SelectableStartDate.Date || (_fromDate.Value.Date < _financialPeriodStart && _clearFinancialPeriod))
                        {
                            return "Selected range is not in financial period.";
                        }
                        if (_toDate.HasValue && (_fromDate.Value.Date > _toDate.Value.Date))
                        {
                            return "From Date should be less than or equal to To Date.";
                        }

                        // With no financial years loaded, the selectable bounds are reset to the
                        // fallback span and the range is capped at one year.
                        if (FinancialYearList == null || (FinancialYearList != null && !FinancialYearList.Any()))
                        {
                            int year = 1998;
                            int month = (Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart != null) ? Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value.Month : 1;
                            int day = (Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart != null) ? Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value.Day : 1;
                            SelectableStartDate = new DateTime(year, month, day);
                            SelectableEndDate = DateTime.Now.AddMonths(18);

                            // Example: From 2023-01-10 with To 2024-05-01 passes the 1998 bound;
                            // From plus one year, 2024-01-10, is before To, so To is moved to
                            // 2024-01-10.
                            if (_fromDate.Value >= SelectableStartDate)
                            {
                                if (_toDate != null && _fromDate.Value.AddYears(1) < _toDate.Value)
                                {                                 
                                    _toDate = _fromDate.Value.AddYears(1);
                                    // _toDate is set directly to avoid re-entering the ToDate
                                    // setter; the event lets the view show the new value.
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
                            // When financial years exist, the checks above are the whole rule.
                            return string.Empty;
                        }
                    }
                }
                else
                {
                    return "From date is missing.";
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Mirror of ValidateFromDate for ToDate: the upper bounds are SelectableEndDate and, with
        /// no year selected, _financialPeriodEnd; it may pull FromDate forward.
        /// </summary>
        private string ValidateToDate()
        {
            if (Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null)
            {
                if (_toDate.HasValue)
                {
                    // Same branch test as in ValidateFromDate, so both rules pick the same branch
                    // for a given ToDate.
                    if (_toDate > Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value &&
                        _toDate > Parameter.Entity.AccoutingCompanyDetails.CoyFinYearEnd.Value)
                    {
                        if (_fromDate.HasValue && _fromDate.Value.Date < Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value)
                        {
                            return "Selected range is not in financial period.";
                        }
                        if (_fromDate.HasValue && (_toDate.Value.Date < _fromDate.Value.Date))
                        {
                            return "To Date should be greater than or equal to From Date.";
                        }
                    }
                    else
                    {
                        // Example with no year selected and a period ending 2024-03-31: a ToDate
                        // of 2024-04-02 fails here even when SelectableEndDate is later.
                        if (_toDate.Value.Date > SelectableEndDate.Date || (_toDate.Value.Date > _financialPeriodEnd && _clearFinancialPeriod))
                        {
                            return "Selected range is not in financial period.";
                        }
                        if (_fromDate.HasValue && (_toDate.Value.Date < _fromDate.Value.Date))
                        {
                            return "To Date should be greater than or equal to From Date.";
                        }

                        if (FinancialYearList == null || (FinancialYearList != null && !FinancialYearList.Any()))
                        {
                            int year = 1998;
                            int month = (Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart != null) ? Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value.Month : 1;
                            int day = (Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart != null) ? Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value.Day : 1;
                            SelectableStartDate = new DateTime(year, month, day);

                            SelectableEndDate = DateTime.Now.AddMonths(18);

                            // The lower check compares ToDate with the reset SelectableStartDate
                            // (year 1998 on the company's start month and day).
                            if (_toDate.Value >= SelectableStartDate)
                            {
                                // Example: To 2024-06-30 with From 2023-01-01; To minus one year,
                                // 2023-06-30, is after From, so From becomes 2023-06-30.
                                if (_fromDate != null && _toDate.Value.AddYears(-1) > _fromDate.Value)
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
                else
                {
                    return "To date is missing.";
                }
            }
            return string.Empty;
        }


        /// <summary>
        /// Full reset: drops the old list, reloads the years, sets defaults from the company, and
        /// searches.
        /// </summary>
        public override void Refresh(LedgerViewModel parameter)
        {
            // The old list is cleaned up first so that its handlers and data are not kept while
            // the new defaults are set.
            CleanupAccountBalanceList();

            SetFinancialYear();
            if (parameter != null && parameter.Entity != null && parameter.Entity.AccoutingCompanyDetails != null)
            {
                IsVoyage = false;

                IsDloy = parameter.Entity.AccoutingCompanyDetails.CoyPostFixtureDataLoy;

                // The voyage option is shown only for non-entity companies whose details flag is
                // true; a null flag hides it.
                IsVisibleVoy = IsDloy == true && !IsEntity ? true : false;

                // Slashes and backslashes in the short date become hyphens so that the value is
                // usable as a file name.
                ExportFileName = string.Format(parameter.Entity.AccoutingCompanyDetails.CoyId + "_Account Balance_" + DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"));

                _coy_Id = string.Empty;
                _coy_Id = parameter.Entity.AccoutingCompanyDetails.CoyId;

                // Entity companies use the code-and-name text in the export title; other companies
                // use the short name.
                _coyIdShortName = parameter.Entity.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity ? parameter.CoyAndCoyNameDisplay : parameter.CoyIdShortName;

                LocalCurrency = Parameter.Entity.AccoutingCompanyDetails.CoyLocalCurr;
                var localCurrencyString = !string.IsNullOrWhiteSpace(LocalCurrency) ? " (" + LocalCurrency + ")" : "";
                // The "\n" splits the column header over two lines; the currency code is added
                // only when one is set.
                LocalBalanceCurrency = "LOCAL\nBALANCE" + localCurrencyString;
                RaisePropertyChanged(() => LocalBalanceCurrency);

                FunctionalBalanceCurrency = string.Empty;
                FunctionalBalanceCurrency = !string.IsNullOrWhiteSpace(Parameter.Entity.AccoutingCompanyDetails.CoyCurr)
                    ? "FUNCTIONAL\nBALANCE (" + Parameter.Entity.AccoutingCompanyDetails.CoyCurr + ")" : "FUNCTIONAL\nBALANCE";
                RaisePropertyChanged(() => FunctionalBalanceCurrency);

                if (Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.HasValue)
                {
                    _financialCurrentYearStart = Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value;
                }

                // Clearing the year first sets _clearFinancialPeriod and the fallback span, so the
                // FromDate and ToDate assignments that follow go through the period search in
                // FromOrToDateChanging.
                SelectedFinancialYear = null;
                FromDate = _financialCurrentYearStart;
                // ToDate is today's date at midnight, built from the current year, month and day.
                ToDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                RaisePropertyChanged(() => SelectedFinancialYear);

                // Read again because the FromDate/ToDate setters may have left
                // _financialCurrentYearStart on a shifted window; Search then starts from the
                // company year start.
                if (Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.HasValue)
                {
                    _financialCurrentYearStart = Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value;
                }

                // No search at design time, so the designer makes no data calls.
                if (!IsInDesignMode)
                {
                    Search();
                }
            }
        }


        #region Command Methods
        /// <summary>
        /// Clearing has no separate state: it re-runs Refresh with the current Parameter, resetting
        /// dates, years and results.
        /// </summary>
        private void ClearSearch()
        {
            if (Parameter != null)
            {
                Refresh(Parameter);
            }
        }

        private RelayCommand<AccountBalanceViewModelWrapper> _accountSelectedCommand;
        public RelayCommand<AccountBalanceViewModelWrapper> AccountSelectedCommand
        {
            get
            {
                // Commands are created lazily on first get and cached; Cleanup drops the cached
                // instances.
                return _accountSelectedCommand ?? (_accountSelectedCommand = new RelayCommand<AccountBalanceViewModelWrapper>(AccountSelectionChangeAction));
            }
        }

        private RelayCommand<object> _additionalColumnCheckUncheckedCommand;
        public RelayCommand<object> AdditionalColumnCheckUncheckedCommand
        {
            get
            {
                return _additionalColumnCheckUncheckedCommand ?? (_additionalColumnCheckUncheckedCommand = new RelayCommand<object>(SetSelectedColumnsNumber));
            }
        }

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                // Search is enabled only while CanSearch passes, which means both date rules
                // return empty and the tab is visible.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        private RelayCommand _clearSearchCommand;
        public RelayCommand ClearSearchCommand
        {
            get
            {
                return _clearSearchCommand ?? (_clearSearchCommand = new RelayCommand(ClearSearch));
            }
        }

        private RelayCommand<VGridView> _clearFilterCommand;
        public RelayCommand<VGridView> ClearFilterCommand
        {
            get
            {
                return _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters, CanClearFilters));
            }
        }

        private RelayCommand<VGridView> _exportCommand;
        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(ExportAccountBalanceList));
            }
        }

        /// <summary>
        /// Only commands that were already created are re-evaluated, so calling this before the
        /// view binds does not create them.
        /// </summary>
        public void RaiseCommandChanges()
        {
            if (_searchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }

            if (_showVoyageCostCenterDetailsCommand != null)
            {
                _showVoyageCostCenterDetailsCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Fills FinancialYearList from the company's years, keeping one entry for each start date
        /// (the first in source order).
        /// </summary>
        private void SetFinancialYear()
        {
            if (Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.AccountingFinancialYears != null && Parameter.Entity.AccoutingCompanyDetails.AccountingFinancialYears.Any())
            {
                FinancialYearList = Parameter.Entity.AccoutingCompanyDetails.AccountingFinancialYears
                    .GroupBy(x => x.AfyStartDate)
                    .Select(group => group.FirstOrDefault())
                    .ToList();
            }
            else
            {
                // With no years, an existing list is replaced by an empty one; a list that is
                // still null stays null, and the validators treat null and empty alike.
                if (FinancialYearList != null)
                {
                    FinancialYearList = new List<AccountingFinancialYearDetail>();
                    RaisePropertyChanged(() => FinancialYearList);
                }
            }
        }

        /// <summary>
        /// Passes the clicked account to the SelectedAccountBalanceChanged handler, stamped with
        /// the dates the current list was built with rather than the dates now in the pickers.
        /// </summary>
        private void AccountSelectionChangeAction(AccountBalanceViewModelWrapper param)
        {
            if (param != null)
            {
                // Reads .Value from the list's dates, so a list must have been built by Search
                // before an account can be selected.
                param.ToDate = AccountBalanceList.ToDate.Value;
                param.FromDate = AccountBalanceList.FromDate.Value;
                if (Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null
                    && Parameter.Entity.AccoutingCompanyDetails.AccountingFinancialYears != null && SelectedFinancialYear != null)
                {
                    // The year is passed on only when one is selected and the company has
                    // financial years; otherwise the receiver gets null.
                    param.SelectedFinancialYear = SelectedFinancialYear;
                }
                else
                {
                    param.SelectedFinancialYear = null;
                }
                SelectedAccountBalanceChanged.Invoke(param);
            }
        }

        /// <summary>
        /// Replaces the result list: the old one is cleaned up, and a new one is built only when
        /// Parameter has company details and both date rules pass.
        /// </summary>
        private void Search()
        {
            CleanupAccountBalanceList();

            // Validate runs the date rules, which may move the dates before they are read below.
            if (Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Validate())
            {
                if (!_financialCurrentYearStart.HasValue)
                {
                    // Falls back to the company year start when no window start has been computed
                    // yet.
                    _financialCurrentYearStart = Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value;
                }
                AccountBalanceList = new AccountBalancePreviewViewModel(Parameter.Entity.AccoutingCompanyDetails.CoyId,
                 _fromDate.Value, _toDate.Value, Parameter.Entity.AccoutingCompanyDetails.CoyCurr, NavigationContext, _coyType, _financialCurrentYearStart.Value, _isBudgetChecked)
                {
                    CoyAndCoyNameDisplay = Parameter.CoyAndCoyNameDisplay
                };
                // The list can ask this tab to re-evaluate its commands, for example when the
                // selection used by the voyage dialog command changes.
                AccountBalanceList.RaiseCommandchanges += RaiseCommandChanges;
                AccountBalanceList.Refresh();
                // When the list finishes loading, Clear Filters is re-evaluated, because
                // CanClearFilters depends on IsBusy and IsAllPagesLoaded.
                AccountBalanceList.OnRefreshComplete += () =>
                  {
                      if (ClearFilterCommand != null) 
                      {
                          ClearFilterCommand.RaiseCanExecuteChanged();
                      }
                  };
            }

            // Raised whether or not a list was built, so the view shows any date the validators
            // changed.
            RaisePropertyChanged(() => FromDate);
            RaisePropertyChanged(() => ToDate);
        }

        private bool CanSearch()
        {

            // Validate comes before IsVisible, so the date rules run, with their side effects,
            // even while the tab is hidden.
            return Validate() && IsVisible;
        }

        private string GetMemberName<T>(Expression<Func<T>> memberExpression)
        {
            // The cast needs the lambda body to be a member access such as () => FromDate; any
            // other body throws InvalidCastException.
            MemberExpression expressionBody = (MemberExpression)memberExpression.Body;
            return expressionBody.Member.Name;
        }

        private string GetCustomFilePath(string fileName, string fileFilters)
        {
            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog.FileName = fileName;
            saveFileDialog.Filter = fileFilters;
            // Cancel yields an empty string; any other dialog result returns the chosen path.
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
            {
                return string.Empty;
            }
            else
                return saveFileDialog.FileName;
        }

        /// <summary>
        /// When no year is selected, finds the financial-year window that contains selectedDate and
        /// stores it as the period used by the validators.
        /// </summary>
        private void FromOrToDateChanging(DateTime selectedDate)
        {
            // The four-digit year test skips dates whose year is still being typed; with a
            // selected year nothing is recomputed.
            if (selectedDate.Year.ToString().Length == 4 && _clearFinancialPeriod)
            {
                _financialCurrentYearStart = Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value;
                DateTime financialYearEnd = Parameter.Entity.AccoutingCompanyDetails.CoyFinYearEnd.Value;
                var timespan = _financialCurrentYearStart.Value.Subtract(financialYearEnd);
                // The window length in months comes from the company year: 2023-04-01 to
                // 2024-03-31 is 365 days apart, 365 / 30.436806 ≈ 11.99, which rounds up to 12.
                int months = (int)Math.Ceiling(Math.Abs(timespan.TotalDays / 30.436806));

                // Each pass shifts start and end by the same number of months, so the window keeps
                // its length. The loop ends through the break once selectedDate falls inside the
                // window or before the next window starts.
                while ((_financialCurrentYearStart.Value.Year >= 1998 || financialYearEnd.Year <= DateTime.Now.AddYears(1).Year))
                {
                    // Besides a date inside the window, this also accepts a date after the window
                    // end but earlier than start plus the window length, such as a date in a gap
                    // left by a short company year.
                    if (selectedDate >= _financialCurrentYearStart && (selectedDate <= financialYearEnd || selectedDate < _financialCurrentYearStart.Value.AddMonths(months)))
                    {
                        _financialPeriodStart = _financialCurrentYearStart.Value;
                        // In that gap case the period end is the day before start plus the window
                        // length, so the period still covers a full cycle.
                        _financialPeriodEnd = selectedDate > financialYearEnd ? _financialCurrentYearStart.Value.AddMonths(months).AddDays(-1) : financialYearEnd;
                        break;
                    }
                    else if (selectedDate < _financialCurrentYearStart)
                    {
                        // Example: window 2023-04-01..2024-03-31 and date 2022-06-15 moves once by
                        // -12 months to 2022-04-01..2023-03-31, which contains the date.
                        _financialCurrentYearStart = _financialCurrentYearStart.Value.AddMonths(-months);
                        financialYearEnd = ShiftPeriodEnd(financialYearEnd, -months);
                    }
                    else if (selectedDate > financialYearEnd)
                    {
                        _financialCurrentYearStart = _financialCurrentYearStart.Value.AddMonths(months);
                        financialYearEnd = ShiftPeriodEnd(financialYearEnd, months);
                    }
                }

                // When ToDate lies beyond the company year end, the window start is set back to
                // the company year start after the search, so Search sends that start rather than
                // the shifted one.
                if (ToDate > Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value &&
                        ToDate > Parameter.Entity.AccoutingCompanyDetails.CoyFinYearEnd.Value)
                        _financialCurrentYearStart = Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value;
            }
        }

        /// <summary>
        /// Moves a period end by months, keeping month ends at the end of the month: 2023-09-30
        /// plus 3 months gives 2023-12-31, and 2023-02-28 plus 12 gives 2024-02-29.
        /// </summary>
        internal static DateTime ShiftPeriodEnd(DateTime periodEnd, int months)
        {
            DateTime shifted = periodEnd.AddMonths(months);
            // Only an end that falls on the last day of its month is adjusted; other days keep
            // AddMonths' result.
            if (periodEnd.Day == DateTime.DaysInMonth(periodEnd.Year, periodEnd.Month))
                shifted = shifted.AddDays(DateTime.DaysInMonth(shifted.Year, shifted.Month) - shifted.Day);
            return shifted;
        }

        /// <summary>
        /// Determines whether this instance [Show Voyage CostCenter Details].
        /// </summary>        
        private bool CanShowVoyageCostCenterDetails()
        {
            // Enabled only for exactly one selected row, and only when that row is flagged
            // IsVoyage.
            return AccountBalanceList != null && AccountBalanceList.SelectedItems != null &&
                AccountBalanceList.SelectedItems.Count == 1 &&
                AccountBalanceList.SelectedItems.FirstOrDefault().IsVoyage;
        }

        /// <summary>
        /// Opens the voyage cost-centre dialog for the first selected account with the company and
        /// the tab's current dates.
        /// </summary>
        private void ShowVoyageCostCenterDetails()
        {
            Dictionary<string, object> openArgs = new Dictionary<string, object>();
            // With no selection the arguments stay empty, but the dialog is still opened.
            if (AccountBalanceList != null && AccountBalanceList.SelectedItems.Any())
            {
                openArgs.Add("accountId", AccountBalanceList.SelectedItems.FirstOrDefault().AccountID);
                openArgs.Add("coyId", _coy_Id);
                openArgs.Add("fromDate", _fromDate.Value);
                openArgs.Add("toDate", _toDate.Value);
            }
            VMService.ModuleNavigationService.Ledger.VoyageCostCenterDialogView(NavigationContext, openArgs);
        }

        private bool CanClearFilters(VGridView _datagrid)
        {
            // Filters can be cleared only once the list has finished loading every page and is not
            // busy.
            return (_datagrid != null && AccountBalanceList != null && !AccountBalanceList.IsBusy && AccountBalanceList.IsAllPagesLoaded);
        }

        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                // Notifications are suspended while each column's filters are cleared, and resumed
                // afterwards so the grid applies the change once.
                dataGrid.FilterDescriptors.SuspendNotifications();
                foreach (GridViewColumn column in dataGrid.Columns)
                {
                    column.ClearFilters();
                }
                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        /// <summary>
        /// Command handler: non-entity companies export at once; entity companies first need a
        /// fully loaded, idle list or an empty one.
        /// </summary>
        private async void ExportAccountBalanceList(VGridView grid)
        {
            // Operator precedence reads this as !_isEntity || (_isEntity && ...), so a non-entity
            // export does not check the list at all.
            if (!_isEntity || _isEntity && AccountBalanceList != null && !AccountBalanceList.IsBusy && (AccountBalanceList.IsAllPagesLoaded || !AccountBalanceList.Any()))
            {
                _dataGrid = grid;
                try
                {
                    await ExportAccountBalanceListAsync();
                }
                catch (Exception ex)
                {
                    // The method is async void, so the exception is caught here and shown as an
                    // error alert rather than escaping to the caller.
                    VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
                }
            }
            else if (_isEntity)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Please wait for all data to be loaded for Export.");
                return;
            }
        }
        /// <summary>
        /// Builds the workbook in memory, hands the stream to the document download service, and
        /// opens the saved file when a path comes back.
        /// </summary>
        private async Task ExportAccountBalanceListAsync()
        {
            // The culture is switched before any cell values are formatted, so the dates written
            // as text use the grid's culture.
            SetCulture();
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            // Example: company C1 exporting at 14:05:09 gives "AccountBalance_C1_<date with
            // hyphens> 14-5-9"; the parts are not zero-padded.
            var fileName = string.Format("AccountBalance_{0}_{1} {2}-{3}-{4}", _coy_Id, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            Stream stream = new MemoryStream();
            var workbook = CreateWorkbook(_dataGrid);
            formatProvider.Export(workbook, stream);
            // The stream is rewound after the export so that the download service reads it from
            // the beginning.
            stream.Seek(0, SeekOrigin.Begin);
            // The identifier is the file name plus the provider's first supported extension.
            var exportStream = new ShipSureDocumentDownloadResponse { ByteStream = stream, Identifier = fileName + System.Convert.ToString(formatProvider.SupportedExtensions.First()) };
            AddIsBusy();
            string path;
            try
            {
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(exportStream, new ProgressIndicator(), new CustomQueueRequest { HideDownloadedDocumentOnUI = false });
            }
            finally
            {
                // Busy state and culture are restored in finally, so a failed download does not
                // leave the tab busy.
                RemoveIsBusy();
                RestoreCulture();
            }
            // An empty path means nothing was saved, so no success message is shown and no file is
            // opened.
            if (!string.IsNullOrEmpty(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported successfully.");
                Process.Start(path);
            }
        }

        /// <summary>
        /// Switches the current thread to the grid's language only when the grid respects it and
        /// the culture differs, saving the old culture for RestoreCulture.
        /// </summary>
        private void SetCulture()
        {
            if (_dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo gridCulture = null;
                gridCulture = _dataGrid.Language.GetSpecificCulture();

                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, gridCulture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    _cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = gridCulture;
                }
            }
        }

        /// <summary>
        /// Restores the saved culture once; the field is cleared, so a second call does nothing.
        /// </summary>
        private void RestoreCulture()
        {
            if (_cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = this._cultureToRestore;
                _cultureToRestore = null;
            }
        }

        /// <summary>
        /// Builds a one-sheet workbook from the grid's bound columns in display order; unbound
        /// columns are left out.
        /// </summary>
        private Workbook CreateWorkbook(RadGridView grid)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();

            // Undo history is turned off because the workbook is only built and exported, not
            // edited.
            workbook.History.IsEnabled = false;
            var columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);
            SetFormatForColumn(worksheet, columns);
            // With headers shown the data moves down one row; see AddDataRows for the resulting
            // layout.
            var dataOffset = 0;

            if (grid.ShowColumnHeaders)
            {
                AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                dataOffset = 1;
            }

            // Rows come from grid.Items, so the export follows the items the grid exposes rather
            // than AccountBalanceList directly.
            AddDataRows(workbook, worksheet, dataOffset, 0, grid.Items, columns);

            return workbook;
        }
        /// <summary>
        /// Styles each sheet column at the same index as the i-th bound column: Arial, wrapping, 8
        /// points, hidden when the grid column is hidden, and the grid's alignment.
        /// </summary>
        private void SetFormatForColumn(Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            ThemableFontFamily fontFamily = new ThemableFontFamily(new FontFamily("Arial"));
            for (int i = 0; i < columns.Count; i++)
            {
                worksheet.Columns[i].SetFontFamily(fontFamily);
                // The ACCOUNT CODE column gets the "@" text format, so codes are kept as text and
                // not turned into numbers.
                if (columns[i].Header != null && columns[i].Header.ToString() == "ACCOUNT CODE")
                {
                    worksheet.Columns[i].SetFormat(new CellValueFormat("@"));
                }
                worksheet.Columns[i].SetIsWrapped(true);
                // 8 points becomes 8 / 0.75 ≈ 10.67 for the font size.
                worksheet.Columns[i].SetFontSize(PointToPixelConverter(8));
                worksheet.Columns[i].SetHidden(!columns[i].IsVisible);

                System.Windows.TextAlignment textAlignment = columns[i].TextAlignment;
                // Left and right match the grid; center, justify and any other value are centered.
                switch (textAlignment)
                {
                    case TextAlignment.Left:
                        worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                        break;
                    case TextAlignment.Right:
                        worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                        break;
                    default:
                        worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                        break;
                }
            }
        }
        /// <summary>
        /// Writes column headers into sheet row 2, under the two title rows.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            // The passed group count is overwritten with 0, so the headers always start at column
            // 0, matching the data rows.
            numberOfGroupDescriptors = 0;
            int dataColumnStartIndex = numberOfGroupDescriptors;

            // The named style is added and then filled by the helper; every header cell refers to
            // it by name.
            var headerCellStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            headerCellStyle = SpreadsheetHelper.SetGridHeaderRowStyle(headerCellStyle);

            for (int i = 0; i < columns.Count; i++)
            {
                // A TextBlock header exports its Text; other non-null headers export ToString(); a
                // null header gets only the style.
                if (columns[i].Header is System.Windows.Controls.TextBlock)
                {
                    worksheet.Cells[2, dataColumnStartIndex + i].SetValue((columns[i].Header as System.Windows.Controls.TextBlock).Text);
                }
                else if (columns[i].Header != null)
                {
                    worksheet.Cells[2, dataColumnStartIndex + i].SetValue(columns[i].Header.ToString());
                }

                worksheet.Cells[2, dataColumnStartIndex + i].SetStyleName("GridHeaderRowStyle"); ;
            }
        }

        /// <summary>
        /// Writes a "Total" label in column 0 and, in column 6, the sum of the seventh bound column
        /// over all items, rounded to 2 places.
        /// </summary>
        private void AddFooterRow(Workbook workbook, Worksheet worksheet, int footerStartRowIndex,
            int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            int currentRowIndex = footerStartRowIndex;


            decimal totalBalanceFigure = 0;


            worksheet.Cells[currentRowIndex, 0].SetValue("Total");
            for (int i = 0; i < items.Count; i++)
            {
                // Each value is cast to decimal, so every item's value in that column must be a
                // boxed decimal or the cast throws.
                object columnvalue = columns[6].GetValueForItem(items[i]);
                columnvalue = (decimal)columnvalue;
                totalBalanceFigure += Convert.ToDecimal(columnvalue);
            }
            var roundoffTotalBalanceFigure = 0d;


            roundoffTotalBalanceFigure = Math.Round(Convert.ToDouble(totalBalanceFigure.ToString()), 2);
            worksheet.Cells[currentRowIndex, 6].SetFormat(new CellValueFormat("#,##0.00"));
            worksheet.Cells[currentRowIndex, 6].SetValue(roundoffTotalBalanceFigure);


        }


        /// <summary>
        /// Writes the title block, sets the row heights and fills one row for each item; entity
        /// exports also get a total row.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex,
            int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            var style = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            style = SpreadsheetHelper.SetGridDataRowStyle(style);

            // The title is merged across rows 0 and 1 and every column, so the header sits in row
            // 2.
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(1, columns.Count - 1)].Merge();
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetIsBold(true);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFontSize(16);
            // Example title: "ACCOUNT BALANCE  -  <company> \n From Date  -  01 Apr 2023    To
            // Date  -  31 Mar 2024"; a missing date is left blank.
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetValue(String.Format("ACCOUNT BALANCE  -  {0} \n From Date  -  {1}    To Date  -  {2}", _coyIdShortName, _fromDate.HasValue ? _fromDate.Value.Date.ToString("dd MMM yyyy") : "", _toDate.HasValue ? _toDate.Value.Date.ToString("dd MMM yyyy") : ""));

            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            IFill fillType = new PatternFill(PatternType.Solid,
                System.Windows.Media.Colors.White, System.Windows.Media.Colors.Transparent);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFill(fillType);


            int currentRowIndex = 0;
            // Heights are set for items.Count + 3 rows (title, header and data), with row 2 at 30
            // points and the others at 20.
            for (int i = 0; i < items.Count + 3; i++)
            {
                if (i == 2)
                {
                    worksheet.Rows[i].SetHeight(new RowHeight(PointToPixelConverter(30), true));
                }
                else
                {
                    worksheet.Rows[i].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                }
                // The inner loop also tests i < items.Count, so the last three passes set heights
                // only and write no cells.
                for (int j = 0; i < items.Count && j < columns.Count; j++)
                {
                    object cellValue = columns[j].GetValueForItem(items[i]);
                    // Dates become short-date strings in the current culture and are written as
                    // text, not as date values.
                    if (cellValue != null && cellValue is DateTime)
                        cellValue = ((DateTime)cellValue).Date.ToShortDateString();
                    if (cellValue != null && cellValue is decimal)
                        cellValue = decimal.Round((decimal)cellValue, 2);
                    // Data starts at startRowIndex + 2: with a header (offset 1) the first item
                    // lands in row 3, and without one in row 2.
                    var currentRow = startRowIndex + i + 2;
                    var currentColumn = startColumnIndex + j;
                    if (cellValue != null && cellValue is decimal)
                    {
                        var val = 0.0;
                        // Decimals are written as doubles rounded to 2 places with the "#,##0.00"
                        // format, so Excel treats them as numbers.
                        val = Math.Round(Convert.ToDouble(cellValue.ToString()), 2);
                        worksheet.Cells[currentRow, currentColumn].SetFormat(new CellValueFormat("#,##0.00"));
                        worksheet.Cells[currentRow, currentColumn].SetValue(val);
                    }
                    else
                    {
                        worksheet.Cells[currentRow, currentColumn].SetValue(cellValue != null ? cellValue.ToString() : null);
                    }
                    worksheet.Cells[currentRow, currentColumn].SetStyleName("GridDataRowStyle");
                }
                // After the loop this equals items.Count + 3, so with 5 items and a header the
                // data fills rows 3–7 and the total goes in row 8.
                currentRowIndex++;
            }
            if (_isEntity)
            {
                AddFooterRow(workbook, worksheet, currentRowIndex, 0, items, columns);
            }
        }

        /// <summary>
        /// Divides by 0.75, so 20 gives about 26.67 and 30 gives 40.
        /// </summary>
        private static double PointToPixelConverter(double point)
        {
            return (point) / (0.75);
        }
        #endregion


        /// <summary>
        /// Releases commands, handlers, the column collection and the result list before the base
        /// cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _accountSelectedCommand = null;
            SelectedAccountBalanceChanged = null;
            if (SelectedFinancialYear != null)
            {
                // Going through the setter runs its null branch, which resets the fallback dates
                // when Parameter is still set.
                SelectedFinancialYear = null;
            }
            if (_additionalColumnsWrapper != null)
            {
                // The collection is cleaned and then dropped, so any later use of
                // AdditionalColumnsWrapper sees null.
                _additionalColumnsWrapper.Cleanup();
                _additionalColumnsWrapper = null;
            }
            if (FinancialYearList != null)
            {
                FinancialYearList = null;
            }

            _additionalColumnCheckUncheckedCommand = null;
            _accountSelectedCommand = null;
            _searchCommand = null;
            _clearSearchCommand = null;
            SelectedAccountBalanceChanged = null;

            // Lists are released before base.Cleanup, while the tab's state is still in place.
            CleanupAccountBalanceList();
            base.Cleanup();
        }
        /// <summary>
        /// Shared by Refresh, Search and Cleanup so that each result list is cleaned exactly once
        /// before being replaced or dropped.
        /// </summary>
        private void CleanupAccountBalanceList()
        {
            if (AccountBalanceList != null)
            {
                AccountBalanceList.Cleanup();
                AccountBalanceList = null;
            }
        }

        #region DialogViews
        private RelayCommand _showVoyageCostCenterDetailsCommand;
        /// <summary>
        /// Created lazily; RaiseCommandChanges re-evaluates it once it exists, for example when the
        /// list reports a selection change.
        /// </summary>
        public RelayCommand ShowVoyageCostCenterDetailsCommand
        {
            get
            {
                return _showVoyageCostCenterDetailsCommand ?? (_showVoyageCostCenterDetailsCommand = new RelayCommand(ShowVoyageCostCenterDetails, CanShowVoyageCostCenterDetails));
            }
        }

        #endregion
        /// <summary>
        /// Set by the owner to receive account selections; AccountSelectionChangeAction calls it
        /// and Cleanup clears it.
        /// </summary>
        public Action<AccountBalanceViewModelWrapper> SelectedAccountBalanceChanged;
    }
}
