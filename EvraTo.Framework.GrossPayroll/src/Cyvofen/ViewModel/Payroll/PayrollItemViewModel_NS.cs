/*
 * Holds the bindable state and the commands of a payroll detail screen built on
 * DetailViewModel<ClientSetUpResponseViewModel>. Most properties are plain change-notifying
 * wrappers over private fields, written through Set. A few properties do more work. Setting
 * PayrollYear starts a year-change handler. Setting IsActiveInPayroll or IsExcluded to true pushes
 * an exclusive pair of flags into the earning/deduction list's filter. ContextMenuActions and
 * IsMissingCrewNoteVisible are worked out again on every read. Each command is created on first
 * access, cached in its field, and wraps a handler method of this class, usually paired with a
 * Can… predicate that decides whether it may run.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Data;
using Lookup = EvraTo.DataServices.Shared.Contracts.Common.Lookup;

namespace EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Payroll
{
    public partial class PayrollItemViewModel_NS : DetailViewModel<ClientSetUpResponseViewModel>
    {
        #region Member Fields

        /// <summary>
        /// These identifiers and server-returned strings are kept as raw strings. No property in
        /// this part of the class exposes them, so they change without raising any notification.
        /// </summary>
        private string _payFrequencyId;
        private string _openpayrollBatchId;
        private string _excludedCrewForImportMessage;
        private string _syncCrewBatchResponse;
        private string _bulkAdjustmentExcelclientCurrency;
        private string _reportRequestId;
        private string _bulkAdjustmentImportRequestId;
        private string _clientId;
        /// <summary>
        /// Both navigation fields start as null, which is already the default for DateTime? and
        /// string. Null here means no period year or pay id has been carried in by navigation.
        /// </summary>
        private DateTime? _navigatedPeriodYear = null;
        private string _navigatedPayId = null;
        /// <summary>
        /// Holds a ClientSetUpResponseViewModel of the same type as the detail's generic argument.
        /// No property here reads or writes it.
        /// </summary>
        private ClientSetUpResponseViewModel _tempobj;
        private bool _isFetchAfterAddCrew;
        private bool _isOverdueContractRestricted;
        private int _overDueContractCount;
        /// <summary>
        /// The explicit false matches the bool default, so the payroll starts out not marked open
        /// until something sets IsOpenPayrollStatus.
        /// </summary>
        private bool _isOpenPayrollStatus = false;
        private bool _hasCrewListAccess;
        private string _statusDescription;
        private KPI _statusColour;
        private string _statusShortCode;
        private IncludeExcludeCrewSummaryDetailViewModel _includeExcludeCrewSummary;
        /// <summary>
        /// The three footer totals are nullable decimals, so a null leaves a footer with no figure
        /// instead of showing 0.
        /// </summary>
        private decimal? _finalBalanceFooter;
        private decimal? _balanceFooter;
        private decimal? _estContractualEarningsFooter;
        private string _vesselCurrency;
        private PayrollActionVisibilityViewModel_NS _actionsVisibility;
        private List<MenuItem> _addActions;
        private MenuItem _actions;
        private List<MenuItem> _contextMenuActions;
        private List<MenuItem> _payrollActions;
        private List<MenuItem> _logActions;
        private string _importPayPeriodId;
        /// <summary>
        /// A nullable PayrollStatus, so "no status yet" can be told apart from any real status
        /// value.
        /// </summary>
        private PayrollStatus? _status;
        private List<Lookup> _payrollProcessRequestIds;
        private string _payrollProcessPayPeriodId;
        private List<Lookup> _closePayrollResponse;
        private SpecialisedObservableCollection<PayrollTrackerDetailWrapperViewModel> _payrollProcessTrackerList;
        private SpecialisedObservableCollection<GrossPayrollAdditionalColumnsWrapper> _additionalColumnsWrapper;
        private CrewTransactionCollectionViewModel_NS _earningDeductionList;
        private SpecialisedObservableCollection<PayrollPeriodHeaderViewModel> _payPeriodList;
        private PayrollPeriodHeaderViewModel _payPeriodListSelectedItem;
        private SpecialisedObservableCollection<PayrollAuditLogResponse> _payrollHistoryList;
        private string _accountingCompany;
        private string _companyName;
        private bool _isOverDueCountVisible;
        private string _payFrequency;
        private string _clientName;
        private bool _isPreProcessEstimatesRequired;
        private DateTime? _payrollYear;
        private string _selectedPeriod;
        private List<int> _payPeriodeYearsList;
        private DateTime? _payPeriodStartYear;
        private DateTime? _payPeriodEndYear;
        private bool _isRankCategoryVisible;
        private bool _isStartDateColumnVisible;
        private bool _isEndDateColumnVisible;
        private bool _isDepartmentVisible;
        private bool _isVesselOnboard;
        private string _currentPeriod;
        private ImportBulkAdjustmentRequest _importFile;
        private List<MenuDetail> _menus;
        private MenuItem _exportToExcelsMenu;
        private bool _isActiveInPayroll;
        private bool _isExcluded;
        private string _selectedPPCId;
        private int _serviceValidationCount;

        #endregion

        #region Public Properties

        /// <summary>
        /// Like the other plain properties, the setter goes through Set with a property expression.
        /// Set stores the value and raises the change notification for the named property, so the
        /// name in the lambda must match the property or bindings will miss the update.
        /// </summary>
        public int OverDueContractCount
        {
            get => _overDueContractCount;
            set => Set(() => OverDueContractCount, ref _overDueContractCount, value);
        }

        public bool IsOpenPayrollStatus
        {
            get => _isOpenPayrollStatus;
            set => Set(() => IsOpenPayrollStatus, ref _isOpenPayrollStatus, value);
        }

        public bool HasCrewListAccess
        {
            get => _hasCrewListAccess;
            set => Set(() => HasCrewListAccess, ref _hasCrewListAccess, value);
        }

        public string StatusDescription
        {
            get => _statusDescription;
            set => Set(() => StatusDescription, ref _statusDescription, value);
        }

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

        public IncludeExcludeCrewSummaryDetailViewModel IncludeExcludeCrewSummary
        {
            get => _includeExcludeCrewSummary;
            set => Set(() => IncludeExcludeCrewSummary, ref _includeExcludeCrewSummary, value);
        }

        public decimal? FinalBalanceFooter
        {
            get => _finalBalanceFooter;
            set => Set(() => FinalBalanceFooter, ref _finalBalanceFooter, value);
        }

        public decimal? BalanceFooter
        {
            get => _balanceFooter;
            set => Set(() => BalanceFooter, ref _balanceFooter, value);
        }


        public decimal? EstContractualEarningsFooter
        {
            get => _estContractualEarningsFooter;
            set => Set(() => EstContractualEarningsFooter, ref _estContractualEarningsFooter, value);
        }

        public string VesselCurrency
        {
            get => _vesselCurrency;
            set => Set(() => VesselCurrency, ref _vesselCurrency, value);
        }

        public PayrollActionVisibilityViewModel_NS ActionsVisibility
        {
            get => _actionsVisibility;
            set => Set(() => ActionsVisibility, ref _actionsVisibility, value);
        }

        public List<MenuItem> AddActions
        {
            get => _addActions;
            set => Set(() => AddActions, ref _addActions, value);
        }

        public MenuItem Actions
        {
            get => _actions;
            set => Set(() => Actions, ref _actions, value);
        }

        /// <summary>
        /// Has no setter and raises no notification of its own. Views see a new list only when they
        /// read the property again.
        /// </summary>
        public List<MenuItem> ContextMenuActions
        {
            // Each read calls GetContextMenuActions, stores the result in _contextMenuActions and
            // returns it. Two reads therefore give two separately built lists, and the field only
            // keeps the latest one.
            get => _contextMenuActions = GetContextMenuActions();
        }

        public List<MenuItem> PayRollActions
        {
            get => _payrollActions;
            set => Set(() => PayRollActions, ref _payrollActions, value);
        }

        public List<MenuItem> LogActions
        {
            get => _logActions;
            set => Set(() => LogActions, ref _logActions, value);
        }

        public SpecialisedObservableCollection<PayrollTrackerDetailWrapperViewModel> PayrollProcessTrackerList
        {
            get => _payrollProcessTrackerList;
            set => Set(() => PayrollProcessTrackerList, ref _payrollProcessTrackerList, value);
        }


        public SpecialisedObservableCollection<GrossPayrollAdditionalColumnsWrapper> AdditionalColumnsWrapper
        {
            get => _additionalColumnsWrapper;
            set => Set(() => AdditionalColumnsWrapper, ref _additionalColumnsWrapper, value);
        }


        public CrewTransactionCollectionViewModel_NS EarningDeductionList
        {
            get { return _earningDeductionList; }
            set { Set(() => EarningDeductionList, ref _earningDeductionList, value); }
        }

        public SpecialisedObservableCollection<PayrollPeriodHeaderViewModel> PayPeriodList
        {
            get { return _payPeriodList; }
            set { Set(() => PayPeriodList, ref _payPeriodList, value); }
        }

        public SpecialisedObservableCollection<PayrollAuditLogResponse> PayrollHistoryList
        {
            get => _payrollHistoryList;
            set => Set(() => PayrollHistoryList, ref _payrollHistoryList, value);
        }

        public string AccountingCompany
        {
            get => _accountingCompany;
            set => Set(() => AccountingCompany, ref _accountingCompany, value);
        }

        public string CompanyName
        {
            get => _companyName;
            set => Set(() => CompanyName, ref _companyName, value);
        }

        public bool IsOverDueCountVisible
        {
            get => _isOverDueCountVisible;
            set => Set(() => IsOverDueCountVisible, ref _isOverDueCountVisible, value);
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

        public bool IsPreProcessEstimatesRequired
        {
            get => _isPreProcessEstimatesRequired;
            set => Set(() => IsPreProcessEstimatesRequired, ref _isPreProcessEstimatesRequired, value);
        }

        /// <summary>
        /// Unlike the plain properties, changing the year also starts the reload logic in
        /// OnPayRollYearSelectionChanged.
        /// </summary>
        public DateTime? PayrollYear
        {
            get { return _payrollYear; }
            set
            {
                // Set returns true only when the stored year actually changed. Assigning the same
                // year again, including null over null, does not start the handler.
                if (Set(() => PayrollYear, ref _payrollYear, value))
                {
                    // The handler's result is discarded and not awaited, so the setter returns
                    // before the handler finishes. Anything it loads lands after the new year is
                    // already visible to bindings.
                    _ = OnPayRollYearSelectionChanged(value);
                }
            }
        }

        /// <summary>
        /// A plain setter. Changing the selected period starts no reload here, unlike PayrollYear.
        /// </summary>
        public string SelectedPeriod
        {
            get => _selectedPeriod;
            set
            {
                Set(() => SelectedPeriod, ref _selectedPeriod, value);
            }
        }

        /// <summary>
        /// The backing field is spelled _payPeriodeYearsList. The property name is the one bindings
        /// use.
        /// </summary>
        public List<int> PayPeriodYearsList
        {
            get => _payPeriodeYearsList;
            set => Set(() => PayPeriodYearsList, ref _payPeriodeYearsList, value);
        }

        public DateTime? PayPeriodStartYear
        {
            get => _payPeriodStartYear;
            set => Set(() => PayPeriodStartYear, ref _payPeriodStartYear, value);
        }

        public DateTime? PayPeriodEndYear
        {
            get => _payPeriodEndYear;
            set => Set(() => PayPeriodEndYear, ref _payPeriodEndYear, value);
        }

        public bool IsRankCategoryVisible
        {
            get => _isRankCategoryVisible;
            set => Set(() => IsRankCategoryVisible, ref _isRankCategoryVisible, value);
        }


        public bool IsStartDateColumnVisible
        {
            get => _isStartDateColumnVisible;
            set => Set(() => IsStartDateColumnVisible, ref _isStartDateColumnVisible, value);
        }

        public bool IsEndDateColumnVisible
        {
            get => _isEndDateColumnVisible;
            set => Set(() => IsEndDateColumnVisible, ref _isEndDateColumnVisible, value);
        }

        public bool IsDepartmentVisible
        {
            get => _isDepartmentVisible;
            set => Set(() => IsDepartmentVisible, ref _isDepartmentVisible, value);
        }

        public bool IsVesselOnboard
        {
            get => _isVesselOnboard;
            set => Set(() => IsVesselOnboard, ref _isVesselOnboard, value);
        }

        public string CurrentPeriod
        {
            get { return _currentPeriod; }
            set { Set(() => CurrentPeriod, ref _currentPeriod, value); }
        }

        public ImportBulkAdjustmentRequest ImportFile
        {
            get => _importFile;
            set => Set(() => ImportFile, ref _importFile, value);
        }

        public List<MenuDetail> Menus
        {
            get => _menus;
            set => Set(() => Menus, ref _menus, value);
        }

        /// <summary>
        /// Writes through Set like the other plain properties, so the tracker visibility flag
        /// notifies bindings on change.
        /// </summary>
        public bool IsTrackerHidden
        {
            get => _isTrackerHidden;
            set => Set(() => IsTrackerHidden, ref _isTrackerHidden, value);
        }

        /// <summary>
        /// Read-only and computed on each read from CanNavigateToSyncMismatchCrew, the same
        /// predicate that enables NavigateToSyncMismatchCrewCommand. The note is therefore shown
        /// exactly when that command may run, but no change notification is raised here when the
        /// predicate's answer changes.
        /// </summary>
        public bool IsMissingCrewNoteVisible
        {
            get => CanNavigateToSyncMismatchCrew();
        }

        public MenuItem ExportToExcelsMenu
        {
            get => _exportToExcelsMenu;
            set => Set(() => ExportToExcelsMenu, ref _exportToExcelsMenu, value);
        }

        /// <summary>
        /// The setter keeps the filter's two flags mutually exclusive when this one is switched on.
        /// </summary>
        public bool IsActiveInPayroll
        {
            get => _isActiveInPayroll;
            set
            {
                // The filter is touched only when all four conditions hold: Set reports a change,
                // the new value is true, EarningDeductionList exists, and it has an
                // IncludeExcludeTypeFilter. Setting false, or setting true before the list is
                // loaded, only updates this property.
                if (Set(() => IsActiveInPayroll, ref _isActiveInPayroll, value) && value && EarningDeductionList != null && EarningDeductionList.IncludeExcludeTypeFilter != null)
                {
                    // The filter gets IsActiveInPayroll = true and IsExcluded = false. This view
                    // model's own IsExcluded is not cleared here, so both of its flags can be true
                    // at once while the filter shows only the active one.
                    EarningDeductionList.IncludeExcludeTypeFilter.IsActiveInPayroll = value;
                    EarningDeductionList.IncludeExcludeTypeFilter.IsExcluded = false;
                }
            }
        }
        /// <summary>
        /// This is the mirror of IsActiveInPayroll. Switching it on marks the filter as excluded
        /// and clears the filter's active flag.
        /// </summary>
        public bool IsExcluded
        {
            get => _isExcluded;
            set
            {
                // Uses the same guard as IsActiveInPayroll: the property must have changed, the
                // new value must be true, and both EarningDeductionList and its
                // IncludeExcludeTypeFilter must be non-null. Otherwise the filter keeps its
                // previous pair.
                if (Set(() => IsExcluded, ref _isExcluded, value) && value && EarningDeductionList != null && EarningDeductionList.IncludeExcludeTypeFilter != null)
                {
                    // The filter's active flag is cleared before its excluded flag is set, giving
                    // the pair (false, true). IsActiveInPayroll on this view model itself is left
                    // as it was.
                    EarningDeductionList.IncludeExcludeTypeFilter.IsActiveInPayroll = false;
                    EarningDeductionList.IncludeExcludeTypeFilter.IsExcluded = value;
                }
            }
        }

        public int ServiceValidationCount
        {
            get => _serviceValidationCount;
            set => Set(() => ServiceValidationCount, ref _serviceValidationCount, value);
        }


        #endregion

        #region Public Commands

        /// <summary>
        /// Every command below follows this lazy pattern. The first read creates the RelayCommand
        /// and later reads return the same cached instance, so a bound control keeps one command
        /// and one CanExecute source for the life of the view model.
        /// </summary>
        private RelayCommand _editSingleCrewInputCommand;
        public RelayCommand EditSingleCrewInputCommand
        {
            get
            {
                // CanEditSingleCrewInputCommand is the predicate the command system asks before
                // EditSingleCrewInput may run. When it returns false, bound controls are disabled.
                return _editSingleCrewInputCommand ?? (_editSingleCrewInputCommand = new RelayCommand(EditSingleCrewInput, CanEditSingleCrewInputCommand));
            }
        }

        private RelayCommand _navigateOpenPayrollCommand;
        public RelayCommand NavigateOpenPayrollCommand
        {
            get
            {
                // Created with no CanExecute predicate, so MvvmLight's RelayCommand always reports
                // it as executable. Any gating has to happen inside
                // NavigateToOpenPayrollDialogView.
                return _navigateOpenPayrollCommand ?? (_navigateOpenPayrollCommand = new RelayCommand(NavigateToOpenPayrollDialogView));
            }
        }

        private RelayCommand _approveTransactionCommand;
        public RelayCommand ApproveTransactionCommand
        {
            get
            {
                // Has no predicate either, so ApproveTransaction is always invocable from the UI.
                return _approveTransactionCommand ?? (_approveTransactionCommand = new RelayCommand(ApproveTransaction));
            }
        }

        private RelayCommand _addBulkAdjustmentCommand;
        public RelayCommand AddBulkAdjustmentCommand
        {
            get
            {
                // Always executable, because it is built without a CanExecute predicate.
                return _addBulkAdjustmentCommand ?? (_addBulkAdjustmentCommand = new RelayCommand(AddBulkAdjustment));
            }
        }

        /// <summary>
        /// A generic command that carries a bool from the binding's command parameter.
        /// </summary>
        private RelayCommand<bool> _searchCommand;
        public RelayCommand<bool> SearchCommand
        {
            get
            {
                // The same bool parameter reaches both SearchData and CanSearch, so the enabled
                // state can differ by that parameter, for example a true search versus a false
                // search.
                return _searchCommand ?? (_searchCommand = new RelayCommand<bool>(SearchData, CanSearch));
            }
        }

        private RelayCommand _refreshCommand;
        public RelayCommand RefreshCommand
        {
            get
            {
                // Refresh runs only while CanRefresh allows it.
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(Refresh, CanRefresh));
            }
        }

        private RelayCommand _syncCrewDataCommand;
        public RelayCommand SyncCrewListCommand
        {
            get
            {
                // The cached field is named _syncCrewDataCommand while the property is
                // SyncCrewListCommand. It pairs SyncCrewListToPayroll with CanSyncCrewList.
                return _syncCrewDataCommand ?? (_syncCrewDataCommand = new RelayCommand(SyncCrewListToPayroll, CanSyncCrewList));
            }
        }

        private RelayCommand _syncSelectedCrewDataCommand;
        public RelayCommand SyncSelectedCrewDataCommand
        {
            get
            {
                // This is the selected-crew version of the sync, gated by CanSyncSelectedCrews
                // rather than CanSyncCrewList.
                return _syncSelectedCrewDataCommand ?? (_syncSelectedCrewDataCommand = new RelayCommand(SyncSelectedCrewDataToPayroll, CanSyncSelectedCrews));
            }
        }

        private RelayCommand _reRunCommand;
        public RelayCommand ReRunCommand
        {
            get
            {
                return _reRunCommand ?? (_reRunCommand = new RelayCommand(ReRun, CanReRun));
            }
        }

        private RelayCommand _closeCurrentPeriodCommand;
        public RelayCommand CloseCurrentPeriodCommand
        {
            get
            {
                // CloseCurrentPeriod can be invoked only while CanCloseCurrentPeriod returns true.
                return _closeCurrentPeriodCommand ?? (_closeCurrentPeriodCommand = new RelayCommand(CloseCurrentPeriod, CanCloseCurrentPeriod));
            }
        }

        private RelayCommand _addAdjustmentCommand;
        public RelayCommand AddAdjustmentCommand
        {
            get
            {
                return _addAdjustmentCommand ?? (_addAdjustmentCommand = new RelayCommand(AddCrewAdjustment, CanAddAdjustment));
            }
        }

        private RelayCommand _crewLogCommand;
        public RelayCommand CrewLogCommand
        {
            get
            {
                // CrewLog and VesselLog each have their own predicate, so one can be enabled while
                // the other is not.
                return _crewLogCommand ?? (_crewLogCommand = new RelayCommand(CrewLog, CanCrewLog));
            }
        }

        private RelayCommand _vesselLogCommand;
        public RelayCommand VesselLogCommand
        {
            get
            {
                return _vesselLogCommand ?? (_vesselLogCommand = new RelayCommand(VesselLog, CanVesselLog));
            }
        }

        private RelayCommand _viewCrewSummaryCommand;
        public RelayCommand ViewCrewSummaryCommand
        {
            get
            {
                return _viewCrewSummaryCommand ?? (_viewCrewSummaryCommand = new RelayCommand(ViewCrewSummary, CanViewCrewSummary));
            }
        }

        private RelayCommand<object> _additionalColumnCheckUncheckedCommand;
        /// <summary>
        /// Takes an untyped object parameter from the binding and hands it unchanged to
        /// SetSelectedColumnsNumber. It has no predicate, so it is always executable.
        /// </summary>
        public RelayCommand<object> AdditionalColumnCheckUncheckedCommand
        {
            get
            {
                return _additionalColumnCheckUncheckedCommand ?? (_additionalColumnCheckUncheckedCommand = new RelayCommand<object>(SetSelectedColumnsNumber));
            }
        }

        private RelayCommand _payrollHistoryCommand;
        public RelayCommand PayrollHistoryCommand
        {
            get
            {
                // GetPayrollHistory is gated by CanPayrollHistory.
                return _payrollHistoryCommand ?? (_payrollHistoryCommand = new RelayCommand(GetPayrollHistory, CanPayrollHistory));
            }
        }

        private RelayCommand _editCrewInputCommand;
        public RelayCommand EditCrewInputCommand
        {
            get
            {
                // Has no predicate, so it is always executable. Compare
                // EditSingleCrewInputCommand, which is gated by CanEditSingleCrewInputCommand.
                return _editCrewInputCommand ?? (_editCrewInputCommand = new RelayCommand(EditCrewStaticInput));
            }
        }

        private RelayCommand _crewExcludeIncludeCommand;
        public RelayCommand CrewExcludeIncludeCommand
        {
            get
            {
                // Both crew include/exclude navigation commands are built without predicates, so
                // they stay enabled regardless of state.
                return _crewExcludeIncludeCommand ?? (_crewExcludeIncludeCommand = new RelayCommand(NavigateCrewExcludeInclude));
            }
        }

        private RelayCommand _crewExcludePermanentlyCommand;
        public RelayCommand CrewExcludePermanentlyCommand
        {
            get
            {
                return _crewExcludePermanentlyCommand ?? (_crewExcludePermanentlyCommand = new RelayCommand(NavigateCrewExcludeNavigationView));
            }
        }

        private RelayCommand _reRunCrewCommand;
        public RelayCommand ReRunCrewCommand
        {
            get
            {
                // The crew-level re-run has its own predicate, CanReRunCrew, separate from
                // CanReRun on the whole-payroll ReRunCommand.
                return _reRunCrewCommand ?? (_reRunCrewCommand = new RelayCommand(ReRunCrew, CanReRunCrew));
            }
        }

        private RelayCommand _navigateToSyncMismatchCrewCommand;
        public RelayCommand NavigateToSyncMismatchCrewCommand
        {
            get
            {
                // Shares CanNavigateToSyncMismatchCrew with IsMissingCrewNoteVisible, so the
                // command's enabled state and the note's visibility come from one rule.
                return _navigateToSyncMismatchCrewCommand ?? (_navigateToSyncMismatchCrewCommand = new RelayCommand(NavigateToSyncMismatchCrew, CanNavigateToSyncMismatchCrew));
            }
        }

        private RelayCommand _exportGuernseyReportCommand;
        public RelayCommand ExportGuernseyReportCommand
        {
            get
            {
                // ExportGuernseyReport is gated by CanExportGuernseyReport.
                return _exportGuernseyReportCommand ?? (_exportGuernseyReportCommand = new RelayCommand(ExportGuernseyReport, CanExportGuernseyReport));
            }
        }

        private RelayCommand _exportBulkAdjustmentSingleTypeCommand;
        public RelayCommand ExportBulkAdjustmentSingleTypeCommand
        {
            get
            {
                // The export pairs ExportBulkAdjustmentSingleTypeFile with
                // CanExportBulkAdjustmentSingleTypeFile.
                return _exportBulkAdjustmentSingleTypeCommand ?? (_exportBulkAdjustmentSingleTypeCommand = new RelayCommand(ExportBulkAdjustmentSingleTypeFile, CanExportBulkAdjustmentSingleTypeFile));
            }
        }

        private RelayCommand _importBulkAdjustmentSingleTypeCommand;

        private RelayCommand _navigateToOverDueContractCommand;

        private RelayCommand<bool> _navigateToServiceValidationCommand;

        #endregion
    }
}
