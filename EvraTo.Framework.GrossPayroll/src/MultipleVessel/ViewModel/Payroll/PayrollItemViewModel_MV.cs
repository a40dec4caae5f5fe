/*
 * Holds the bindable state of a multi-vessel payroll detail screen. It keeps request ids, import
 * payloads, footer totals, menu lists, visibility flags and command fields, and exposes most of
 * them as properties whose setters store the value through Set and raise a change notification
 * when it differs. Most properties are plain backing-field pairs, but two setters act on a change.
 * Choosing a pay period clears the three crew counts and grouping, then calls SearchData. Choosing
 * a payroll year starts OnPayRollYearSelectionChanged without waiting for it. ContextMenuActions
 * has no setter and rebuilds its list through GetContextMenuActions on every read.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Unity;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Resources;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;
using EvraTo.Framework.Resource.PassporModule;
using EvraTo.Framework.Resource.Payroll;
using EvraTo.Framework.Resource.Payroll.Start;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public partial class PayrollItemViewModel_MV : DetailViewModel<ClientSetUpResponseViewModel>
    {
        /// <summary>
        /// Lists and id strings start as empty values rather than null, so anything reading them
        /// before the first assignment sees an empty list or an empty string instead of a null
        /// reference.
        /// </summary>
        private List<Lookup> _filePaths = new();
        private string _payFrequencyId = string.Empty;
        private string _openpayrollBatchId = string.Empty;
        private ClientSetUpResponseViewModel _tempobj;
        private string _exportRequestId = string.Empty;
        private string _importRequestId = string.Empty;
        private string _importAllotmentRequestId = string.Empty;
        private string _importPayPeriodId = string.Empty;
        /// <summary>
        /// Nullable status field: null means no status has been stored yet, which is distinct from
        /// every PayrollStatus value.
        /// </summary>
        private PayrollStatus? _status;
        private List<Lookup> _payrollProcessRequestIds = new();
        private string _payrollProcessPayPeriodId = string.Empty;
        private List<Lookup> _portageSendResponse = new();
        private List<Lookup> _allotmentsSendResponse = new();
        private bool _sendToMaster;
        private List<Lookup> _closePayrollResponse = new();
        private List<Lookup> _initialExcelSendResponse = new();
        private string _initialExcelImportResponse = string.Empty;
        private List<string> _payslipResultResponse = new();
        /// <summary>
        /// Unlike the lists around it, this pay scale list has no initializer, so it stays null
        /// until something assigns it.
        /// </summary>
        private List<Contracts.Custom.GrossPayroll.PayScaleItemResponse> _staticPayScaleItem;
        private string _excludedCrewForImportMessage = string.Empty;
        private string _syncCrewBatchResponse = string.Empty;
        private string _resetCrewInPayrollBatchResponseId = string.Empty;
        private List<Contracts.Custom.GrossPayroll.AllotmentValidationResponse> _invalidAllotmentDetails = new();
        /// <summary>
        /// The three import request objects are created when the view model is built, so each field
        /// holds a request object from construction onward, and assigning a new one replaces it.
        /// </summary>
        private Contracts.Custom.GrossPayroll.ImportCrewAllotmentRequest _importAllotmentFile = new();
        private Contracts.Custom.GrossPayroll.ImportBulkAdjustmentRequest _importFile = new();
        private Contracts.Custom.GrossPayroll.ImportBulkAdjustmentMultiTypeRequest _importBulkAdjustmentMultiTypeRequest = new();
        private string _bulkAdjustmentExcelclientCurrency = string.Empty;
        private string _pushAllotmentRequestId = string.Empty;
        private bool _isInitialRolloverAlreadyImported;
        private bool _isOnboardTxnApplicablrForPayroll;
        private bool _isPortageApplicableForPayroll;
        private bool _isPostToAccountApplicableForPayroll;
        /// <summary>
        /// The two callbacks for the duplicate allotment popup have no initializer and are null
        /// until assigned.
        /// </summary>
        private Action _onContinueDuplicateAllotmentPopup;
        private Action _onCancelDuplicateAllotmentPopup;
        private List<Contracts.Custom.GrossPayroll.AllotmentValidationResponse> _duplicateAllotmentDetails = new();
        private string _selectedPPCId=string.Empty;
        private string _selectedExtraCrewId = string.Empty;
        private List<string> _excludeCrewPpcIdList = new();
        /// <summary>
        /// Menu details have no initializer and stay null until assigned, unlike the empty lists
        /// above.
        /// </summary>
        private List<MenuDetail> _menus;
        /// <summary>
        /// The payroll process request object has no initializer and is null until assigned.
        /// </summary>
        private Contracts.Custom.GrossPayroll.PayrollProcessRequest_MV _payrollProcessRequest;
        private string _reportRequestId = string.Empty;
        private string _payrollSummaryReportRequestId = string.Empty;
        private string _bulkAdjustmentImportRequestId = string.Empty;
        private string _bulkAdjustmentMultiTypeImportRequestId = string.Empty;
        private List<Contracts.Custom.GrossPayroll.PayrollColumnHeader> _columns = new();
        private bool _isOpenPayrollStatus;
        private bool _hasCrewListAccess;
        private bool _includeAllotmentInTransaction;
        private string _statusDescription;
        private KPI _statusColour;
        private string _statusShortCode;
        private IncludeExcludeCrewSummaryDetailViewModel _includeExcludeCrewSummary;
        /// <summary>
        /// The three nullable footer totals start as null (the default of decimal?), so a footer
        /// can hold no value rather than zero, while the accumulative balance below is a plain
        /// decimal that starts at 0.
        /// </summary>
        private decimal? _finalBalanceFooter = default;
        private decimal? _finalBalanceExtraCrewFooter = default;
        private decimal _accumulativeBalance = 0;
        private decimal? _balanceFooter = default;
        private string _vesselCurrency;

        private PayrollActionVisibilityViewModel_MV _actionsVisibility;

        /// <summary>
        /// Every property built this way follows one pattern: the getter returns the backing field,
        /// and the setter passes a lambda naming the property to Set, which stores the value and
        /// raises PropertyChanged under that name only when the value changes.
        /// </summary>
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

        /// <summary>
        /// The status colour is held as a KPI value next to the status description and short code,
        /// and each of the three notifies on its own.
        /// </summary>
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

        /// <summary>
        /// Replacing the IncludeExcludeCrewSummary instance raises a change for this property, but
        /// edits made inside the existing instance do not pass through this setter.
        /// </summary>
        public IncludeExcludeCrewSummaryDetailViewModel IncludeExcludeCrewSummary
        {
            get => _includeExcludeCrewSummary;
            set => Set(() => IncludeExcludeCrewSummary, ref _includeExcludeCrewSummary, value);
        }

        /// <summary>
        /// Setting FinalBalanceFooter to null counts as a change when it held a number, so a
        /// binding sees the footer cleared.
        /// </summary>
        public decimal? FinalBalanceFooter
        {
            get => _finalBalanceFooter;
            set => Set(() => FinalBalanceFooter, ref _finalBalanceFooter, value);
        }

        public decimal? FinalBalanceExtraCrewFooter
        {
            get => _finalBalanceExtraCrewFooter;
            set => Set(() => FinalBalanceExtraCrewFooter, ref _finalBalanceExtraCrewFooter, value);
        }

        /// <summary>
        /// AccumulativeBalance cannot be null: it starts at 0, and a value of 0 cannot be told
        /// apart from no value being set.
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

        public string VesselCurrency
        {
            get => _vesselCurrency;
            set => Set(() => VesselCurrency, ref _vesselCurrency, value);
        }
        /// <summary>
        /// Replacing ActionsVisibility with another instance notifies, but Set compares references,
        /// so changes to flags inside the same instance are not reported through this property.
        /// </summary>
        public PayrollActionVisibilityViewModel_MV ActionsVisibility
        {
            get => _actionsVisibility;
            set => Set(() => ActionsVisibility, ref _actionsVisibility, value);
        }
        private List<MenuItem> _addActions;
        /// <summary>
        /// AddActions is a plain List, so adding or removing items in the existing list raises
        /// nothing, and only assigning a different list notifies bound views.
        /// </summary>
        public List<MenuItem> AddActions
        {
            get => _addActions;
            set => Set(() => AddActions, ref _addActions, value);
        }
        private List<MenuItem> _actions;

        /// <summary>
        /// Actions behaves like AddActions: a new list notifies, while changing items in place does
        /// not.
        /// </summary>
        public List<MenuItem> Actions
        {
            get => _actions;
            set => Set(() => Actions, ref _actions, value);
        }

        private List<MenuItem> _contextMenuActions;
        /// <summary>
        /// The getter has a side effect. Each read calls GetContextMenuActions and overwrites
        /// _contextMenuActions with the result, so two reads build two lists. Because no
        /// PropertyChanged is raised here, a view sees a newer list only when it reads the property
        /// again.
        /// </summary>
        public List<MenuItem> ContextMenuActions
        {
            get => _contextMenuActions = GetContextMenuActions();
        }

        private List<MenuItem> _payrollActions;
        /// <summary>
        /// PayRollActions notifies only when a different list is assigned, not when items change
        /// inside the current one.
        /// </summary>
        public List<MenuItem> PayRollActions
        {
            get => _payrollActions;
            set => Set(() => PayRollActions, ref _payrollActions, value);
        }

        private List<MenuItem> _logActions;
        public List<MenuItem> LogActions
        {
            get => _logActions;
            set => Set(() => LogActions, ref _logActions, value);
        }

        private MenuItem _printReportsMenu;

        /// <summary>
        /// PrintReportsMenu is a single MenuItem rather than a list, and assigning a different item
        /// notifies.
        /// </summary>
        public MenuItem PrintReportsMenu
        {
            get => _printReportsMenu;
            set => Set(() => PrintReportsMenu, ref _printReportsMenu, value);
        }

        private SpecialisedObservableCollection<PayrollTrackerDetailWrapperViewModel> _payrollProcessTrackerList;
        /// <summary>
        /// Assigning a new tracker collection raises a change for the property itself, and the
        /// collection instance handles any changes to its contents.
        /// </summary>
        public SpecialisedObservableCollection<PayrollTrackerDetailWrapperViewModel> PayrollProcessTrackerList
        {
            get => _payrollProcessTrackerList;
            set => Set(() => PayrollProcessTrackerList, ref _payrollProcessTrackerList, value);
        }

        private SpecialisedObservableCollection<GrossPayrollAdditionalColumnsWrapper> _additionalColumnsWrapper;

        /// <summary>
        /// The additional columns collection for the crew grid is held separately from the extra
        /// crew columns field declared further down.
        /// </summary>
        public SpecialisedObservableCollection<GrossPayrollAdditionalColumnsWrapper> AdditionalColumnsWrapper
        {
            get => _additionalColumnsWrapper;
            set => Set(() => AdditionalColumnsWrapper, ref _additionalColumnsWrapper, value);
        }


        private CrewOnBoardDetailsViewModel_MV _crewViewModel;

        public CrewOnBoardDetailsViewModel_MV CrewViewModel
        {
            get => _crewViewModel;
            set => Set(() => CrewViewModel, ref _crewViewModel, value);
        }

        private CrewTransactionCollectionViewModel_MV _earningDeductionList;

        public CrewTransactionCollectionViewModel_MV EarningDeductionList
        {
            get => _earningDeductionList;
            set => Set(() => EarningDeductionList, ref _earningDeductionList, value);
        }


        private SpecialisedObservableCollection<PayrollPeriodHeaderViewModel> _payPeriodList;

        public SpecialisedObservableCollection<PayrollPeriodHeaderViewModel> PayPeriodList
        {
            get => _payPeriodList;
            set => Set(() => PayPeriodList, ref _payPeriodList, value);
        }
        private PayrollPeriodHeaderViewModel _payperiodListSelectedItem;

        /// <summary>
        /// The setter reacts only when Set reports that the selected period changed.
        /// </summary>
        public PayrollPeriodHeaderViewModel PayPeriodListSelectedItem
        {
            get => _payperiodListSelectedItem;
            set
            {
                // Set returns true only for a different period. For example, selecting the period
                // that is already selected returns false, and the counts, grouping and search are
                // left untouched. For a new period, the three crew counts are set to 0 and
                // grouping is turned off before SearchData runs, so the search starts from zeroed
                // counts rather than the previous period's.
                if (Set(() => PayPeriodListSelectedItem, ref _payperiodListSelectedItem, value))
                {
                    AllCrewCount = 0;
                    AwaitingValidationCrewCount = 0;
                    ValidatedCrewCount = 0;
                    IsGrouping = false;
                    SearchData();
                }
            }
        }

        /// <summary>
        /// The history list holds payroll audit log responses, and assigning a new collection
        /// notifies.
        /// </summary>
        private SpecialisedObservableCollection<Contracts.Custom.GrossPayroll.PayrollAuditLogResponse> _payrollHistoryList;

        public SpecialisedObservableCollection<Contracts.Custom.GrossPayroll.PayrollAuditLogResponse> PayrollHistoryList
        {
            get => _payrollHistoryList;
            set => Set(() => PayrollHistoryList, ref _payrollHistoryList, value);
        }

        private string _accountingCompany;
        public string AccountingCompany
        {
            get => _accountingCompany;
            set => Set(() => AccountingCompany, ref _accountingCompany, value);
        }

        private string _activeStatus;

        public string ActiveStatus
        {
            get => _activeStatus;
            set => Set(() => ActiveStatus, ref _activeStatus, value);
        }

        private string _allotmentFileOption;

        /// <summary>
        /// AllotmentFileOption is stored as a string and has no validation in this setter.
        /// </summary>
        public string AllotmentFileOption
        {
            get => _allotmentFileOption;
            set => Set(() => AllotmentFileOption, ref _allotmentFileOption, value);
        }

        private bool _statusUpdate;

        /// <summary>
        /// Status update to avoid menu item refresh in status change event 
        /// </summary>
        public bool StatusUpdate
        {
            get => _statusUpdate;
            set => Set(() => StatusUpdate, ref _statusUpdate, value);
        }

        private string _payFrequency;

        public string PayFrequency
        {
            get => _payFrequency;
            set => Set(() => PayFrequency, ref _payFrequency, value);
        }

        private string _clientName;

        public string ClientName
        {
            get => _clientName;
            set => Set(() => ClientName, ref _clientName, value);
        }

        /// <summary>
        /// Starts false explicitly, which is the same as the bool default.
        /// </summary>
        private bool _isPreProcessEstimatesRequired = false;

        public bool IsPreProcessEstimatesRequired
        {
            get => _isPreProcessEstimatesRequired;
            set => Set(() => IsPreProcessEstimatesRequired, ref _isPreProcessEstimatesRequired, value);
        }

        /// <summary>
        /// Also starts explicitly false; this property notifies like the others.
        /// </summary>
        private bool _isTimesheetApplicable = false;

        public bool IsTimesheetApplicable
        {
            get => _isTimesheetApplicable;
            set => Set(() => IsTimesheetApplicable, ref _isTimesheetApplicable, value);
        }

        private DateTime? _payrollYear;

        /// <summary>
        /// The year is nullable, and null is passed on to the selection handler like any other
        /// changed value.
        /// </summary>
        public DateTime? PayrollYear
        {
            get => _payrollYear;
            set
            {
                // Only when Set reports a change is OnPayRollYearSelectionChanged called with the
                // new value. Its returned task is discarded with the discard symbol, so the setter
                // returns before that work finishes and does not wait for any result.
                if (Set(() => PayrollYear, ref _payrollYear, value))
                {
                    _ = OnPayRollYearSelectionChanged(value);
                }
            }
        }

        private string _selectedPeriod;

        public string SelectedPeriod
        {
            get => _selectedPeriod;
            set => Set(() => SelectedPeriod, ref _selectedPeriod, value);
        }

        private List<int> _payPeriodeYearsList;

        /// <summary>
        /// PayPeriodYearsList holds years as ints, while the start and end year properties below
        /// hold nullable DateTime values.
        /// </summary>
        public List<int> PayPeriodYearsList
        {
            get => _payPeriodeYearsList;
            set => Set(() => PayPeriodYearsList, ref _payPeriodeYearsList, value);
        }

        private DateTime? _payPeriodStartYear;

        /// <summary>
        /// PayPeriodStartYear and PayPeriodEndYear are plain notifying properties, and this setter
        /// does not check that the start falls before the end.
        /// </summary>
        public DateTime? PayPeriodStartYear
        {
            get => _payPeriodStartYear;
            set => Set(() => PayPeriodStartYear, ref _payPeriodStartYear, value);
        }

        private DateTime? _payPeriodEndYear;
        public DateTime? PayPeriodEndYear
        {
            get => _payPeriodEndYear;
            set => Set(() => PayPeriodEndYear, ref _payPeriodEndYear, value);
        }
        private string _clientId;
        private DateTime? _navigatedPeriodYear;
        private string _navigatedPayId;
        /// <summary>
        /// This visibility flag starts as true, unlike the other bool flags in this class that
        /// default to false, so the crew on board details view is visible until code sets it to
        /// false.
        /// </summary>
        private bool _isCrewOnBoardDetailsViewVisible = true;

        public bool IsCrewOnBoardDetailsViewVisible
        {
            get => _isCrewOnBoardDetailsViewVisible;
            set => Set(() => IsCrewOnBoardDetailsViewVisible, ref _isCrewOnBoardDetailsViewVisible, value);
        }

        private bool _isRankCategoryVisible;
        public bool IsRankCategoryVisible
        {
            get => _isRankCategoryVisible;
            set => Set(() => IsRankCategoryVisible, ref _isRankCategoryVisible, value);
        }

        private bool _isStartDateColumnVisible;

        public bool IsStartDateColumnVisible
        {
            get => _isStartDateColumnVisible;
            set => Set(() => IsStartDateColumnVisible, ref _isStartDateColumnVisible, value);
        }
        /// <summary>
        /// The end date column and department flags have no properties of their own here and start
        /// as false.
        /// </summary>
        private bool _isEndDateColumnVisible;

        private bool _isDepartmentVisible;

        private bool _isVesselOnboard;

        private string _currentPeriod;
        private MenuItem _exportToExcelsMenu;
        /// <summary>
        /// The accumulator list has no initializer and is null until assigned.
        /// </summary>
        private SpecialisedObservableCollection<CrewAccumulatorDetailViewModel> _accumulatorList;

        /// <summary>
        /// These three filter flags line up with the three count fields below, and the pay period
        /// setter resets those counts through their properties.
        /// </summary>
        private bool _all;
        private bool _awaitingValidation;
        private bool _validated;

        /// <summary>
        /// The crew counts start at 0, which is also the value the pay period setter restores when
        /// the period changes.
        /// </summary>
        private int _allCrewCount;

        private int _awaitingValidationCrewCount;

        private int _validatedCrewCount;

        private bool _isGrouping;

        private bool _isMultiVesselClient;

        private bool _isActiveInPayroll;

        private bool _isExcluded;

        private bool _isExtra;

        private bool _isExtraCrewGridVisible;

        /// <summary>
        /// The extra crew summary request is null until assigned.
        /// </summary>
        private Contracts.Custom.GrossPayroll.ExtraCrewSummaryRequest _fetchExtraCrewSummaryRequest;

        /// <summary>
        /// The extra crew collections and columns have no initializer, so each is null until
        /// assigned.
        /// </summary>
        private SpecialisedObservableCollection<ExtraCrewTransactionSummaryResponseViewModelWrapper> _extraCrewTransactionSummaryResponseList;

        private SpecialisedObservableCollection<DeductionGenericColumn> _dynamicColumnListForExtraCrew;

        /// <summary>
        /// Starts false, so the extra crew columns are treated as not loaded until this flag is
        /// set.
        /// </summary>
        private bool _isColumnForExtraDataLoaded;

        private SpecialisedObservableCollection<GrossPayrollAdditionalColumnsWrapper> _extraCrewAdditionalColumnsWrapper;

        /// <summary>
        /// The extra crew context menu list is a plain field with no property here, and it is null
        /// until assigned.
        /// </summary>
        private List<MenuItem> _contextMenuForExtraCrewActions;

        private bool _isExtraCrewRankCategoryVisible;

        private bool _isExtraCrewDepartmentVisible;

        /// <summary>
        /// Command backing fields have no initializer, so each stays null until something creates
        /// and stores its RelayCommand.
        /// </summary>
        private RelayCommand _editSingleCrewInputCommand;
        private RelayCommand _navigateOpenPayrollCommand;
        private RelayCommand _approveTransactionCommand;
        private RelayCommand _addBulkAdjustmentCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _refreshCommand;
        private RelayCommand _syncCrewDataCommand;
        private RelayCommand _syncSelectedCrewDataCommand;
        private RelayCommand _pushAllotmentCommand;
        private RelayCommand _syncFromOnboardCommand;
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
        private RelayCommand _crewAllowanceCommand;
        private RelayCommand _vesselLogCommand;
        private RelayCommand _viewTransactionCommand;
        private RelayCommand _viewCrewSummaryCommand;
        /// <summary>
        /// This command takes a parameter typed as object, unlike the parameterless commands around
        /// it.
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
        private RelayCommand _resetCrewCommand;
        private RelayCommand _exportSummaryCommand;
        /// <summary>
        /// This command takes a string parameter.
        /// </summary>
        private RelayCommand<string> _accumulativeInfoMultiVesselCommand;
        /// <summary>
        /// A bool flag kept among the command fields; it starts false.
        /// </summary>
        private bool _isFetchAfterAddCrew;
        private RelayCommand _addExtraCrewCommand;
        private RelayCommand _removeExtraCrewCommand;
        /// <summary>
        /// The single-type and multi-type bulk adjustment commands are separate fields for export
        /// and for import, giving four commands in all.
        /// </summary>
        private RelayCommand _exportBulkAdjustmentSingleTypeCommand;
        private RelayCommand _exportBulkAdjustmentMultiTypeCommand;
        private RelayCommand _importBulkAdjustmentSingleTypeCommand;
        private RelayCommand _importBulkAdjustmentMultiTypeCommand;
    }
}
