/*
 * Holds the state behind a payroll detail screen for one client set-up record. That state covers
 * request and batch identifiers for imports, exports, syncs and sends, the imported
 * bulk-adjustment sheet, counters, footer balances, menu lists and command slots, and it is
 * exposed through bindable properties. Each property writes through Set so bindings are notified
 * of changes. Two setters also start follow-up work, but only when Set reports a change:
 * PayPeriodListSelectedItem calls SearchData and PayrollYear calls OnPayRollYearSelectionChanged.
 * The multi-type bulk-adjustment request is split on every read into rows with and without an
 * error message, and the context menu is rebuilt by GetContextMenuActions each time it is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts.Common;
using System.Windows;
using CommonServiceLocator;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.View;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Resource.Common.Utilities;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
	public partial class PayrollItemViewModel : DetailViewModel<ClientSetUpResponseViewModel>
    {
        #region Private Member
        private List<Lookup> _filePaths;
        /// <summary>
        /// Two separate identifiers share one declaration; both start as null until assigned.
        /// </summary>
        private string _payFrequencyId,_openpayrollBatchId;
        ClientSetUpResponseViewModel _tempobj;
        /// <summary>
        /// Each kind of request keeps its own identifier field, so storing the identifier for one
        /// kind of request never overwrites the identifier held for another.
        /// </summary>
        private string _exportRequestId;
        private string _importRequestId;
        private string _bulkAdjustmentImportRequestId;
        private string _bulkAdjustmentMultiTypeImportRequestId;
        private string _crewDetailCALNEVIORequestId;
        private string _importAllotmentRequestId;
        private string _importPayPeriodId;
        /// <summary>
        /// Nullable so that null can mean no status has been set yet; a non-nullable enum would
        /// silently default to its zero member instead.
        /// </summary>
        private PayrollStatus? _status; 
        List<Lookup> _payrollProcessRequestIds;
        string _payrollProcessPayPeriodId;
        List<Lookup> _portageSendResponse;
        List<Lookup> _allotmentsSendResponse;
        bool _sendToMaster;
        List<Lookup> _closePayrollResponse;
        List<Lookup> _initialExcelSendResponse;
        string _initialExcelImportResponse;
        List<string> _payslipResultResponse;
        List<PayScaleItemResponse> _staticPayScaleItem;
        private string _excludedCrewForImportMessage;
        private int _crewAllotmentDetailListCount;
        private int _crewAllotmentPaymentCardDetailsListCount;
        /// <summary>
        /// Allotment rows reported as invalid, kept apart from the duplicate rows in
        /// _duplicateAllotmentDetails further down so each group can be handled on its own.
        /// </summary>
        List<AllotmentValidationResponse> _invalidAllotmentDetails;
        ImportCrewAllotmentRequest _importAllotmentFile;
        ImportBulkAdjustmentRequest _importFile;
        ImportBulkAdjustmentMultiTypeRequest _importBulkAdjustmentMultiTypeRequest;
        /// <summary>
        /// Recomputed on every read rather than cached, so it always reflects the current
        /// _importBulkAdjustmentMultiTypeRequest. It returns null, not an empty list, when the
        /// request is null, its CrewAdjustmentDetailList is null, or the list is empty. Otherwise
        /// it keeps rows whose ErrorMessage has visible text. For rows with ErrorMessage "Missing
        /// rank", null and "  ", only the first row lands here, because whitespace-only text counts
        /// as no error.
        /// </summary>
        private List<ImportBulkAdjustmentMultiTypeResponse> _invalidTransactionsInSheet => _importBulkAdjustmentMultiTypeRequest != null && _importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList != null && _importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList.Any() ? _importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList
                                                                                                                                                                                                                               .Where(adjustment => !string.IsNullOrWhiteSpace(adjustment.ErrorMessage)).ToList() : null;

        /// <summary>
        /// Exact complement of _invalidTransactionsInSheet: in the three-row example only the null
        /// and whitespace rows land here, so no row is in both lists and together they cover every
        /// row. Both use the same null conditions, so they are null together and callers must check
        /// for null before counting or iterating.
        /// </summary>
        private List<ImportBulkAdjustmentMultiTypeResponse> _validTransactionsInSheet => _importBulkAdjustmentMultiTypeRequest != null && _importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList != null && _importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList.Any() ? _importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList
                                                                                                                                                                                                                          .Where(adjustment => string.IsNullOrWhiteSpace(adjustment.ErrorMessage)).ToList() : null;
        /// <summary>
        /// Backing fields for this group and for the footer balances below are declared after the
        /// region further down. Every setter goes through Set, so a bound view refreshes only when
        /// the value actually changes.
        /// </summary>
        public int OverDueContractCount
        {
            get => _overDueContractCount;
            set => Set(() => OverDueContractCount, ref _overDueContractCount, value);
        }
        public bool IncludeAllotmentInTransaction
        {
            get => _includeAllotmentInTransaction;
            set => Set(() => IncludeAllotmentInTransaction, ref _includeAllotmentInTransaction, value);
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

        public IncludeExcludeCrewSummaryDetail IncludeExcludeCrewSummary
        {
            get => _includeExcludeCrewSummary;
            set => Set(() => IncludeExcludeCrewSummary, ref _includeExcludeCrewSummary, value);
        }

        /// <summary>
        /// Nullable so the footer can show no value at all rather than a misleading zero before a
        /// balance is known.
        /// </summary>
        public decimal? FinalBalanceFooter
        {
            get => _finalBalanceFooter;
            set => Set(() => FinalBalanceFooter, ref _finalBalanceFooter, value);
        }

        /// <summary>
        /// Unlike the two nullable footers around it, this balance is a plain decimal, so it reads
        /// 0 until assigned rather than empty.
        /// </summary>
        public decimal AccumulativeBalance
        {
            get => _accumulativeBalance;
            set => Set(() => AccumulativeBalance, ref _accumulativeBalance, value);
        }

        public decimal? BalanceFooter
        {
            get => _balanceFooter;
            set => Set(() => BalanceFooter, ref _balanceFooter, value);
        }
        string _bulkAdjustmentExcelclientCurrency;
        string _pushAllotmentRequestId;
        private bool _isInitialRolloverAlreadyImported;
        /// <summary>
        /// Callbacks for the continue and cancel choices of the duplicate-allotment popup. They are
        /// null until assigned, and invoking a null delegate throws NullReferenceException, so any
        /// caller must check first.
        /// </summary>
        private Action _onContinueDuplicateAllotmentPopup;
        private Action _onCancelDuplicateAllotmentPopup;
        /// <summary>
        /// Holds the allotment rows flagged as duplicates, which pairs with the two popup callbacks
        /// above.
        /// </summary>
        List<AllotmentValidationResponse> _duplicateAllotmentDetails;
        #endregion
        private string _selectedPPCId;
        /// <summary>
        /// Kept as a list of identifiers rather than crew objects; duplicates are not prevented by
        /// List&lt;string&gt; itself.
        /// </summary>
        private List<string> _excludeCrewPpcIdList;
        private List<PayrollColumnHeader> _columns;
        private string _syncCrewBatchResponseId;
        private string _resetCrewInPayrollBatchResponseId;
        private string _importExternalAdjustmentBatchId;
        private bool _isOverdueContactRestricted;
        private int _overDueContractCount;
        private bool _includeAllotmentInTransaction;
        private string _statusDescription;
        private KPI _statusColour;
        private string _statusShortCode;
        private IncludeExcludeCrewSummaryDetail _includeExcludeCrewSummary;
        private decimal? _balanceFooter;
        private decimal _accumulativeBalance;
        private decimal? _finalBalanceFooter;
        private string _vesselCurrency;
        private PayrollActionVisibilityViewModel _actionsVisibility;
        /// <summary>
        /// Stores the add actions (LI)
        /// </summary>
        private List<MenuItem> _addActions;
        
        /// <summary>
        /// Stores the actions (LI)
        /// </summary>
        private List<MenuItem> _actions;
        /// <summary>
        /// Stores the right click grid context menu
        /// </summary>
        private List<MenuItem> _contextMenuActions;
        /// <summary>
        /// Stores the PayRoll actions (LI)
        /// </summary>
        private List<MenuItem> _payrollActions;
        
        /// <summary>
        /// Stores the Log actions (LI)
        /// </summary>
        private List<MenuItem> _logActions;
        

        /// <summary>
        /// Stores the print reports menu
        /// </summary>
		private MenuItem _printReportsMenu;

        private SpecialisedObservableCollection<PayrollTrackerDetailWrapperViewModel> _payrollProcessTrackerList;
        private SpecialisedObservableCollection<GrossPayrollAdditionalColumnsWrapper> _additionalColumnsWrapper;
        private CrewOnBoardDetailsViewModel _crewViewModel;
        private CrewTransactionCollectionViewModel _earningDeductionList;
        private SpecialisedObservableCollection<PayrollPeriodHeaderViewModel> _payPeriodList;
        private PayrollPeriodHeaderViewModel _payperiodListSelectedItem;
        private SpecialisedObservableCollection<PayrollAuditLogResponse> _payrollHistoryList;
        private string _accountingCompany;
        private bool _isOverDueCountVisible;
        private string _activeStatus;
        private string _allotmentFileOption;
        private bool _statusUpdate;
        private string _payFrequency;
        private string _clientName;
        private string _seniorityRateEnabled;
        private bool _isSeniorityRateEnabled;
        private bool _isPreProcessEstimatesRequired;
        private DateTime? _payrollYear;
        private string _selectedPeriod;
        /// <summary>
        /// Years are held as plain integers here, while PayrollYear below is a DateTime?, so moving
        /// between the two needs an explicit conversion.
        /// </summary>
        private List<int> _payPeriodeYearsList;
        private DateTime? _payPeriodStartYear;
        private DateTime? _payPeriodEndYear;
        private string _clientId;
        /// <summary>
        /// The navigated year and pay identifier are stored separately from PayrollYear and the
        /// selected period, so setting these fields triggers neither OnPayRollYearSelectionChanged
        /// nor SearchData.
        /// </summary>
        private DateTime? _navigatedPeriodYear;
        private string _navigatedPayId;
        private bool _isCrewOnBoardDetailsViewVisible;
        private bool _isRankCategoryVisible;
        private bool _isStartDateColumnVisible;
        private bool _isEndDateColumnVisible;
        private bool _isDepartmentVisible;
        private bool _isVesselOnboard;
        private string _currentPeriod;
        private bool _isMissingCrewNoteVisible;
        private bool _isPendingSyncOTHoursNoteVisible;
        private MenuItem _exportToExcelsMenu;
        private bool _isActiveInPayroll;
        private bool _isExcluded;
        private int _listItemCount;
        private bool _isImportOTHoursTA;
        private int _pendingSyncOTHoursFromTACrewCount;
        private List<PayrollPeriodRequest> _closeRequest;
        private bool _isOverdueSeparatorVisible;
        private bool _isPendingOTHoursSeparatorVisible;
        /// <summary>
        /// Slots for the screen's commands; each stays null until something assigns it.
        /// </summary>
        private RelayCommand _editSingleCrewInputCommand;
        private RelayCommand _navigateOpenPayrollCommand;
        private RelayCommand _approveTransactionCommand;
        private RelayCommand _addBulkAdjustmentCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _refreshCommand;
        private RelayCommand _syncCrewListCommand;
        private RelayCommand _syncSelectedCrewDataCommand;
        private RelayCommand _syncFromOnboardCommand;
        private RelayCommand _syncTAOtHoursCommand;
        private RelayCommand _syncSelectedCrewOnboardToPayroll;
        private RelayCommand _exportBulkAdjustmentSingleTypeCommand;
        private RelayCommand _importBulkAdjustmentMultiTypeCommand;
        private RelayCommand _exportBulkAdjustmentMultiTypeCommand;
        private RelayCommand _importBulkAdjustmentSingleTypeCommand;
        private RelayCommand _sendToMasterCommand;
        private RelayCommand _sendPortageToMasterCommand;
        private RelayCommand _earningDeductionSummaryCommand;
        private RelayCommand _crewAllotmentSummaryCommand;
        private RelayCommand _reRunCommand;
        private RelayCommand _downloadPortageBillCommand;
        private RelayCommand _PreviewPortageBillCommand;
        private RelayCommand _viewPaySlipCommand;
        private RelayCommand _downloadPayslipsIndividualCommand;
        private RelayCommand _downloadPayslipsInZipCommand;
        private RelayCommand _viewAPSPaySlipCommand;
        private RelayCommand _closeCurrentPeriodCommand;
        private RelayCommand _unlockCurrentPeriodCommand;
        private RelayCommand _importCommand;
        private RelayCommand _importOffsignersCommand;
        private RelayCommand _importAllotmentCommand;
        private RelayCommand _sendAllotmentCommand;
        private RelayCommand _sendInitialBalanceDetailsCommand;
        private RelayCommand _importInitialBalanceDetailsCommand;
        private RelayCommand _addAdjustmentCommand;
        private RelayCommand _crewLogCommand;
        private RelayCommand _vesselLogCommand;
        private RelayCommand _viewTransactionCommand;
        private RelayCommand _viewCrewSummaryCommand;
        /// <summary>
        /// The only command slot here that takes a parameter, an object passed in from the binding,
        /// so its handler must cast and check that argument itself.
        /// </summary>
        private RelayCommand<object> _additionalColumnCheckUncheckedCommand;
        private RelayCommand _generatePayslipByPayIdCommand;
        private RelayCommand _payrollHistoryCommand;
        private RelayCommand _downloadPayslipForPeriodCommand;
        private RelayCommand _downloadAPSPayslipForPeriodCommand;
        private RelayCommand _postToAccountsCommand;
        private RelayCommand _postAllotmentsCommand;
        private RelayCommand _editCrewInputCommand;
        private RelayCommand _crewExcludeIncludeCommand;
        private RelayCommand _editCrewInitialBalaceCommand;
        private RelayCommand _resetPayrollPeriodCommand;
        private RelayCommand _regeneratePayPeriodPayslipCommand;
        private RelayCommand _regenerateCrewPayslipCommand;
        private RelayCommand _viewPeriodPayslipWithoutPasswordCommand;
        private RelayCommand _viewCrewPayslipWithoutPasswordCommand;
        private RelayCommand _rollbackOffsignerCommand;
        private RelayCommand _downloadOffsignerPortageBillCommand;
        private RelayCommand _reRunCrewCommand;
        private RelayCommand _editSingleCrewOpeningBalanceCommand;
        private RelayCommand _editMultipleCrewOpeningBalanceCommand;
        private RelayCommand _navigateToSyncMismatchCrewCommand;
        private RelayCommand _navigateToPendingSyncOnboardCommand;
        private RelayCommand _resetCrewCommand;
        private RelayCommand _addExtraCrewCommand;
        private RelayCommand _removeExtraCrewCommand;
        private RelayCommand _exportSeniorityRateFileCommand;
        private RelayCommand _importSeniorityRateFileCommand;
        private RelayCommand _navigateCALNEVIOSeniorityRatePreviewCommand;
        private RelayCommand _navigateToOverDueContractCommand;
        private RelayCommand _importExternalBulkAdjustmentExcelCommand;
        #region public properties
        public string VesselCurrency
        {
            get => _vesselCurrency;
            set => Set(() => VesselCurrency, ref _vesselCurrency, value);
        }

        /// <summary>
        /// Replacing the whole visibility object raises one notification. Changes made to
        /// properties inside the existing object do not pass through this setter.
        /// </summary>
        public PayrollActionVisibilityViewModel ActionsVisibility
        {
            get => _actionsVisibility;
            set => Set(() => ActionsVisibility, ref _actionsVisibility, value);
        }

        /// <summary>
        /// Only assigning a new list raises a notification. Adding or removing items in the
        /// existing List&lt;MenuItem&gt; goes unnoticed by bindings, so an updated menu must be set
        /// as a new list. The same holds for Actions, PayRollActions and LogActions.
        /// </summary>
        public List<MenuItem> AddActions
        {
            get => _addActions;
            set => Set(() => AddActions, ref _addActions, value);
        }

        public List<MenuItem> Actions
        {
            get => _actions;
            set => Set(() => Actions, ref _actions, value);
        }

        /// <summary>
        /// There is no setter and no Set call: every read calls GetContextMenuActions and
        /// overwrites _contextMenuActions, so the menu reflects state at the moment of reading.
        /// Nothing in this property raises a change notification, so an open view sees a new menu
        /// only when it reads the property again.
        /// </summary>
        public List<MenuItem> ContextMenuActions
        {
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

        /// <summary>
        /// A single menu entry rather than a list; replacing it notifies bindings, but changing its
        /// contents in place does not.
        /// </summary>
        public MenuItem PrintReportsMenu
        {
            get => _printReportsMenu;
            set => Set(() => PrintReportsMenu, ref _printReportsMenu, value);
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

        public CrewOnBoardDetailsViewModel CrewViewModel
        {
            get => _crewViewModel;
            set => Set(() => CrewViewModel, ref _crewViewModel, value);
        }

        public CrewTransactionCollectionViewModel EarningDeductionList
        {
            get => _earningDeductionList;
            set => Set(() => EarningDeductionList, ref _earningDeductionList, value);
        }

        public SpecialisedObservableCollection<PayrollPeriodHeaderViewModel> PayPeriodList
        {
            get => _payPeriodList;
            set => Set(() => PayPeriodList, ref _payPeriodList, value);
        }

        /// <summary>
        /// SearchData runs only when Set reports a change, so assigning the item that is already
        /// selected does not reload. Clearing the selection to null after an item was selected is a
        /// change, so SearchData then runs with no selected period.
        /// </summary>
        public PayrollPeriodHeaderViewModel PayPeriodListSelectedItem
        {
            get => _payperiodListSelectedItem;
            set
            {
                // The field is updated and the change announced before SearchData is called, so
                // SearchData can read the new selection through this property.
                if (Set(() => PayPeriodListSelectedItem, ref _payperiodListSelectedItem, value))
                {
                    SearchData();
                }
            }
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

        public bool IsOverDueCountVisible
        {
            get => _isOverDueCountVisible;
            set => Set(() => IsOverDueCountVisible, ref _isOverDueCountVisible, value);
        }

        public string ActiveStatus
        {
            get => _activeStatus;
            set => Set(() => ActiveStatus, ref _activeStatus, value);
        }

        public string AllotmentFileOption
        {
            get => _allotmentFileOption;
            set => Set(() => AllotmentFileOption, ref _allotmentFileOption, value);
        }

        public bool StatusUpdate
        {
            get => _statusUpdate;
            set => Set(() => StatusUpdate, ref _statusUpdate, value);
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

        public string SeniorityRateEnabled
        {
            get => _seniorityRateEnabled;
            set => Set(() => SeniorityRateEnabled, ref _seniorityRateEnabled, value);
        }

        public bool IsSeniorityRateEnabled
        {
            get => _isSeniorityRateEnabled;
            set => Set(() => IsSeniorityRateEnabled, ref _isSeniorityRateEnabled, value);
        }

        public bool IsPreProcessEstimatesRequired
        {
            get => _isPreProcessEstimatesRequired;
            set => Set(() => IsPreProcessEstimatesRequired, ref _isPreProcessEstimatesRequired, value);
        }

        /// <summary>
        /// The getter just returns the field. Any year logic lives behind
        /// OnPayRollYearSelectionChanged, which is reached only through this setter.
        /// </summary>
        public DateTime? PayrollYear
        {
            get
            {
                return _payrollYear;
            }
            set
            {
                // The handler receives value itself, which may be null when the year is cleared.
                // It runs only when Set reports a change, so reassigning the same date does
                // nothing beyond the comparison.
                if (Set(() => PayrollYear, ref _payrollYear, value))
                {
                    OnPayRollYearSelectionChanged(value);
                }
            }
        }
        /// <summary>
        /// Unlike PayrollYear and PayPeriodListSelectedItem, setting this only stores and notifies;
        /// it starts no search or reload by itself.
        /// </summary>
        public string SelectedPeriod
        {
            get
            {
                return _selectedPeriod;
            }
            set
            {
                Set(() => SelectedPeriod, ref _selectedPeriod, value);
            }
        }
        /// <summary>
        /// Only assigning a new list notifies bindings. Editing the existing List&lt;int&gt; in
        /// place raises nothing, so a refreshed set of years must be assigned as a new list.
        /// </summary>
        public List<int> PayPeriodYearsList
        {
            get { return _payPeriodeYearsList; }
            set
            {
                Set(() => PayPeriodYearsList, ref _payPeriodeYearsList, value);
            }
        }

        /// <summary>
        /// Held as a full nullable DateTime although named for a year; null means no start has been
        /// set. Setting it only stores and notifies, with no follow-up call.
        /// </summary>
        public DateTime? PayPeriodStartYear
        {
            get { return _payPeriodStartYear; }
            set
            {
                Set(() => PayPeriodStartYear, ref _payPeriodStartYear, value);
            }
        }
        #endregion
    }
}
