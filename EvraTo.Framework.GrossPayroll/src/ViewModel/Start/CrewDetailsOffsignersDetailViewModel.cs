/*
 * Drives the payroll drill-down screen for off-signing crew. Refresh turns the navigation
 * parameter into a fleet id, a pay-period start and end and a payroll status, then builds or
 * updates the vessel side filter and resets which actions are visible. Picking a vessel or fleet
 * node in the side filter calls back into OnMenuSelectionChanged, which recomputes action
 * visibility for that node. Queued requests are tracked by ids held in private fields. The
 * constructor subscribes to queue notifications, and when a successful response matches a stored
 * id, the screen reruns Refresh with the stored _inputParameters. Commands are exposed as lazily
 * built RelayCommands whose enablement comes from a few shared predicates.
 */
#pragma warning disable CS0108

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Attributes;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Framework.Resource.Language;
using EvraTo.Framework.Resource.Utility;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using EvraTo.Framework.Resource;
using EvraTo.Contracts;
namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    [View(View.PayrollDrillDown)]
    public partial class CrewDetailsOffsignersDetailViewModel : BaseNavigationViewModel
    {
        #region private variable Declaration

        private Action _onContinueDuplicateAllotmentPopup;
        private Action _onCancelDuplicateAllotmentPopup;
        private List<AllotmentValidationResponse> _duplicateAllotmentDetails;
        private OffSignerCrewDetailResponseViewModel _selectedClient;
        private int _crewAllotmentDetailListCount;
        private int _crewAllotmentPaymentCardDetailsListCount;
        private List<AllotmentValidationResponse> _invalidAllotmentDetails;
        public List<string> _payIds;
        private List<PayScaleItemResponse> _staticPayScaleItem;
        private PayrollProcessRequest _payrollProcessRequest;
        #endregion

        #region Public properties
        /// <summary>
        /// Created once, on the first Refresh that has a parameter, and reused afterwards. Only its
        /// FleetId and selected item are updated on later refreshes.
        /// </summary>
        GrossPayrollCrewVesselListingSideViewModel _sideFilterView;
        public GrossPayrollCrewVesselListingSideViewModel SideFilterView
        {
            get
            {
                return _sideFilterView;
            }
            set
            {
                Set(() => SideFilterView, ref _sideFilterView, value);
            }
        }
        /// <summary>
        /// Several branches of RefreshAfterQueuingProcessCompleted reload only while this list is
        /// non-null.
        /// </summary>
        OffSignerCrewDetailCollectionViewModel _offsignerCrewList;
        public OffSignerCrewDetailCollectionViewModel OffsignerCrewList
        {
            get
            {
                return _offsignerCrewList;
            }
            set
            {
                Set(() => OffsignerCrewList, ref _offsignerCrewList, value);
            }
        }

        VesselPreviewViewModel _vesselDetail;
        public VesselPreviewViewModel VesselDetail
        {
            get
            {
                return _vesselDetail;
            }
            set
            {
                Set(() => VesselDetail, ref _vesselDetail, value);
            }
        }
        PayrollActionVisibilityViewModel _actionVisibility;
        public PayrollActionVisibilityViewModel ActionVisibility
        {
            get
            {
                return _actionVisibility;
            }
            set
            {
                Set(() => ActionVisibility, ref _actionVisibility, value);
            }
        }
        /// <summary>
        /// Derived from _payrollStatus through EnumsHelper.GetKeyValue on every Refresh that has a
        /// parameter.
        /// </summary>
        private string _payrollStatusId;
        /// <summary>
        /// Refresh writes this backing field directly instead of using the property. As a result,
        /// the status change raises no PropertyChanged for PayrollStatus.
        /// </summary>
        private PayrollStatus _payrollStatus;
        public PayrollStatus PayrollStatus
        {
            get
            {
                return _payrollStatus;
            }
            set
            {
                Set(() => PayrollStatus, ref _payrollStatus, value);
            }
        }
        /// <summary>
        /// Set from the PayrollStartDate parameter. Its time of day is kept as given, while EndDate
        /// is always built at midnight.
        /// </summary>
        private DateTime? _startDate;
        public DateTime? StartDate
        {
            get
            {
                return _startDate;
            }
            set
            {
                Set(() => StartDate, ref _startDate, value);
            }
        }
        /// <summary>
        /// Always the last calendar day of StartDate's month, at midnight. A start in a 30-day
        /// month gives day 30 of that same month. It stays null when StartDate is null.
        /// </summary>
        private DateTime? _endDate;
        public DateTime? EndDate
        {
            get
            {
                return _endDate;
            }
            set
            {
                Set(() => EndDate, ref _endDate, value);
            }
        }
        private bool _isFileSentToMasterVisible;
        public bool IsFileSentToMasterVisible
        {
            get
            {
                return _isFileSentToMasterVisible;
            }
            set
            {
                Set(() => IsFileSentToMasterVisible, ref _isFileSentToMasterVisible, value);
            }
        }
        private bool _isOffSignerContributionVisible;
        public bool IsOffSignerContributionVisible
        {
            get
            {
                return _isOffSignerContributionVisible;
            }
            set
            {
                Set(() => IsOffSignerContributionVisible, ref _isOffSignerContributionVisible, value);
            }
        }
        private bool _isContractualEarningVisible;
        public bool IsContractualEarningVisible
        {
            get
            {
                return _isContractualEarningVisible;
            }
            set
            {
                Set(() => IsContractualEarningVisible, ref _isContractualEarningVisible, value);
            }
        }
        private bool _isOnBoardColumnVisible;
        public bool IsOnBoardColumnVisible
        {
            get
            {
                return _isOnBoardColumnVisible;
            }
            set
            {
                Set(() => IsOnBoardColumnVisible, ref _isOnBoardColumnVisible, value);
            }
        }
        private bool _isContributionVisible;
        public bool IsContributionVisible
        {
            get
            {
                return _isContributionVisible;
            }
            set
            {
                Set(() => IsContributionVisible, ref _isContributionVisible, value);
            }
        }
        private string _stageName;
        public string StageName
        {
            get
            {
                return _stageName;
            }
            set
            {
                Set(() => StageName, ref _stageName, value);
            }
        }
        private string _selectedItemDisplayText;
        public string SelectedItemDisplayText
        {
            get
            {
                return _selectedItemDisplayText;
            }
            set
            {
                Set(() => SelectedItemDisplayText, ref _selectedItemDisplayText, value);
            }
        }
        private bool _stageFilterFlag;
        public bool StageFilterFlag
        {
            get { return _stageFilterFlag; }
            set
            {
                Set(() => StageFilterFlag, ref _stageFilterFlag, value);
            }
        }
        BaseIconViewModel _iconName;
        public BaseIconViewModel IconName
        {
            get
            {
                return _iconName;
            }
            set
            {
                Set(() => IconName, ref _iconName, value);
            }
        }
        private PayrollMenuHierarchyItem _selectedMenu;
        /// <summary>
        /// The last parameter dictionary used by Refresh. Message- and queue-triggered reloads pass
        /// it back into Refresh, so they go through the dictionary branch and must still hold the
        /// FleetId, PayrollStartDate and PayrollStatus entries.
        /// </summary>
        private Dictionary<string, object> _inputParameters;
        /// <summary>
        /// The Description of each Lookup in these lists is compared with a queue response's
        /// ResponseId to decide whether that response belongs to this screen.
        /// </summary>
        private List<Lookup> _portageSendResponse;
        private List<Lookup> _closePayrollResponse;
        private string _fleetId;
        private List<Lookup> _payrollProcessRequestIds;
        /// <summary>
        /// Single request ids, matched against ResponseId with plain string equality.
        /// </summary>
        private string _importRequestId;
        private string _exportRequestId;
        private bool _sendToMaster;
        private List<Lookup> _allotmentsSendResponse;
        private string _importAllotmentRequestId;
        private List<string> _payslipResultResponse;
        /// <summary>
        /// Shown once, after a matching import or allotment-import response succeeds, and then
        /// cleared. Both import kinds share this one field.
        /// </summary>
        private string _excludedCrewForImportMessage;
        private ImportCrewAllotmentRequest _importAllotmentFile;
        private List<PayrollPeriodRequest> _closeRequest;
        public List<PayrollPeriodRequest> CloseRequest
        {
            get
            {
                return _closeRequest;
            }
            set
            {
                Set(() => CloseRequest, ref _closeRequest, value);
            }
        }
        #endregion

        private RelayCommand _viewCrewSummaryCommand;
        private RelayCommand _refreshCommand;
        private RelayCommand _printCommand;
        private RelayCommand _syncFromOnboardCommand;
        private RelayCommand _viewTransactionCommand;
        private RelayCommand _crewContractsCommand;
        private RelayCommand _approvedTransactionCommand;
        private RelayCommand _earnDeductSummaryCommand;
        private RelayCommand _onboardTransactionCommand;
        private RelayCommand _importAllotmentCommand;
        private RelayCommand _createMemoCommand;
        private RelayCommand _reRunCommand;
        private RelayCommand _sendFileToMasterCommand;
        private RelayCommand _downloadPortageBillCommand;
        private RelayCommand _sendPortageToMasterCommand;
        private RelayCommand _generatePaySlipCommand;
        private RelayCommand _viewPaySlipCommand;
        private RelayCommand _downloadPayslipsIndividualCommand;
        private RelayCommand _downloadPayslipsInZipCommand;
        private RelayCommand _unlockPeriodCommand;
        private RelayCommand _closePeriodCommand;
        private RelayCommand _sendAllotmentCommand;
        private RelayCommand<string> _getVesselDetailsCommand;
        private RelayCommand _addAdjustmentCommand;
        private RelayCommand _crewAllotmentSummaryCommand;
        private RelayCommand _regenerateCrewPayslipCommand;
        private RelayCommand _viewCrewPayslipWithoutPasswordCommand;
        private RelayCommand _editSingleCrewOpeningBalanceCommand;
        private RelayCommand _editCrewInputCommand;
        private RelayCommand _removeExtraCrewCommand;
        #region Public Command
        /// <summary>
        /// Each command property builds its RelayCommand on the first get and then returns that
        /// same instance. The second delegate is the CanExecute predicate, so commands that share a
        /// predicate are enabled and disabled together.
        /// </summary>
        public RelayCommand ViewCrewSummaryCommand
        {
            get
            {
                return _viewCrewSummaryCommand ?? (_viewCrewSummaryCommand = new RelayCommand(ViewCrewSummary, CanOpenSingleVesselCrewDetails));
            }
        }

        /// <summary>
        /// No CanExecute predicate is given, so a RelayCommand reports it can always execute. The
        /// same holds for PrintCommand and GetVesselDetailsCommand.
        /// </summary>
        public RelayCommand RefreshCommand
        {
            get
            {
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshData));
            }
        }
        public RelayCommand PrintCommand
        {
            get
            {
                return _printCommand ?? (_printCommand = new RelayCommand(PrintData));
            }
        }

        public RelayCommand SyncFromOnboardCommand
        {
            get
            {
                return _syncFromOnboardCommand ?? (_syncFromOnboardCommand = new RelayCommand(SyncDataFromOnboard, CanOpenSingleVesselCrewDetails));
            }
        }

        public RelayCommand ViewCrewTransactionCommand
        {
            get
            {
                return _viewTransactionCommand ?? (_viewTransactionCommand = new RelayCommand(CrewEarningDeduction, CanOpenSingleVesselCrewDetails));
            }
        }

        public RelayCommand CrewContractsCommand
        {
            get
            {
                return _crewContractsCommand ?? (_crewContractsCommand = new RelayCommand(ViewCrewContracts, CanOpenSingleVesselCrewDetails));
            }
        }

        public RelayCommand ApprovedTransactionCommand
        {
            get
            {
                return _approvedTransactionCommand ?? (_approvedTransactionCommand = new RelayCommand(ApproveAndProcessPayrolls, CanMultipleVesselSelection));
            }
        }

        public RelayCommand EarnDeductSummaryCommand
        {
            get
            {
                return _earnDeductSummaryCommand ?? (_earnDeductSummaryCommand = new RelayCommand(EarnDeductSummary, CanOpenSingleVesselCrewDetails));
            }
        }

        public RelayCommand OnboardTransactionCommand
        {
            get
            {
                return _onboardTransactionCommand ?? (_onboardTransactionCommand = new RelayCommand(ImportOnBoardTrx, CanImportOnBoardTrx));
            }
        }

        public RelayCommand ImportAllotmentCommand
        {
            get
            {
                return _importAllotmentCommand ?? (_importAllotmentCommand = new RelayCommand(ImportAllotments, CanImportAllotments));
            }
        }
        public RelayCommand CreateMemoCommand
        {
            get
            {
                return _createMemoCommand ?? (_createMemoCommand = new RelayCommand(CreteMemo, CanOpenSingleVesselCrewDetails));
            }
        }
        public RelayCommand ReRunCommand
        {
            get
            {
                return _reRunCommand ?? (_reRunCommand = new RelayCommand(ReRunPayroll, CanMultipleVesselSelection));
            }
        }
        public RelayCommand SendFileToMasterCommand
        {
            get
            {
                // Shares CanSendAllotments with SendAllotmentCommand, so sending the file to the
                // master is enabled under exactly the same rule as sending allotments.
                return _sendFileToMasterCommand ?? (_sendFileToMasterCommand = new RelayCommand(SendFileToMaster, CanSendAllotments));
            }
        }

        public RelayCommand DownloadPortageBillCommand
        {
            get
            {
                return _downloadPortageBillCommand ?? (_downloadPortageBillCommand = new RelayCommand(DownloadPortageBill, CanDownloadForMultipleCrew));
            }
        }

        public RelayCommand SendPortageToMasterCommand
        {
            get
            {
                return _sendPortageToMasterCommand ?? (_sendPortageToMasterCommand = new RelayCommand(SendPortageToMaster, CanDownloadForMultipleCrew));
            }
        }
        public RelayCommand GeneratePaySlipCommand
        {
            get
            {
                return _generatePaySlipCommand ?? (_generatePaySlipCommand = new RelayCommand(GeneratePayrollPreview, CanMultipleVesselSelection));
            }
        }
        public RelayCommand ViewPaySlipCommand
        {
            get
            {
                return _viewPaySlipCommand ?? (_viewPaySlipCommand = new RelayCommand(ViewPaySlip, CanDownloadForMultipleCrew));
            }
        }

        public RelayCommand DownloadPayslipsIndividualCommand
        {
            get
            {
                return _downloadPayslipsIndividualCommand ?? (_downloadPayslipsIndividualCommand = new RelayCommand(DownloadPayslipsIndividual, CanDownloadForMultipleCrew));
            }
        }

        public RelayCommand DownloadPayslipsInZipCommand
        {
            get
            {
                // This is the only payslip download with its own predicate. The other payslip
                // commands use CanDownloadForMultipleCrew.
                return _downloadPayslipsInZipCommand ?? (_downloadPayslipsInZipCommand = new RelayCommand(DownloadPayslipsInZip, CanDownloadPayslipsInZip));
            }
        }
        public RelayCommand UnlockPeriodCommand
        {
            get
            {
                return _unlockPeriodCommand ?? (_unlockPeriodCommand = new RelayCommand(UnlockCurrentPeriod, CanMultipleVesselSelection));
            }
        }
        public RelayCommand ClosePeriodCommand
        {
            get
            {
                return _closePeriodCommand ?? (_closePeriodCommand = new RelayCommand(CloseCurrentPayPeriod, CanMultipleVesselSelection));
            }
        }
        public RelayCommand SendAllotmentCommand
        {
            get
            {
                return _sendAllotmentCommand ?? (_sendAllotmentCommand = new RelayCommand(SendAllotments, CanSendAllotments));
            }
        }
        /// <summary>
        /// The string comes from the binding's CommandParameter and is handed unchanged to
        /// GetVesselDetails.
        /// </summary>
        public RelayCommand<string> GetVesselDetailsCommand
        {
            get
            {
                return _getVesselDetailsCommand ?? (_getVesselDetailsCommand = new RelayCommand<string>(GetVesselDetails));
            }
        }

        public RelayCommand AddAdjustmentCommand
        {
            get
            {
                return _addAdjustmentCommand ?? (_addAdjustmentCommand = new RelayCommand(AddCrewAdjustment, CanOpenSingleVesselCrewDetails));
            }
        }
        public RelayCommand CrewAllotmentSummaryCommand
        {
            get
            {
                return _crewAllotmentSummaryCommand ?? (_crewAllotmentSummaryCommand = new RelayCommand(CrewAllotmentSummary, CanOpenSingleVesselCrewDetails));
            }
        }

        public RelayCommand RegenerateCrewPayslipCommand
        {
            get
            {
                return _regenerateCrewPayslipCommand ?? (_regenerateCrewPayslipCommand = new RelayCommand(RegeneratePayrollPreview, CanMultipleVesselSelection));
            }
        }

        public RelayCommand ViewCrewPayslipWithoutPasswordCommand
        {
            get
            {
                return _viewCrewPayslipWithoutPasswordCommand ?? (_viewCrewPayslipWithoutPasswordCommand = new RelayCommand(ViewCrewPayslipWithoutPassword, CanOpenSingleVesselCrewDetails));
            }
        }

        public RelayCommand EditSingleCrewOpeningBalanceCommand
        {
            get
            {
                return _editSingleCrewOpeningBalanceCommand ?? (_editSingleCrewOpeningBalanceCommand = new RelayCommand(EditSingleCrewOpeningBalance, CanOpenSingleVesselCrewDetails));
            }
        }

        public RelayCommand EditCrewInputCommand
        {
            get
            {
                return _editCrewInputCommand ?? (_editCrewInputCommand = new RelayCommand(EditCrewInput, CanEditCrewInput));
            }
        }

        public RelayCommand RemoveExtraCrewCommand
        {
            get
            {
                return _removeExtraCrewCommand ?? (_removeExtraCrewCommand = new RelayCommand(RemoveExtraCrew, CanRemoveExtraCrew));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Subscriptions are made here rather than in Refresh, so each instance subscribes once to
        /// queue responses and to the two allotment string tokens, however often it is refreshed.
        /// </summary>
        public CrewDetailsOffsignersDetailViewModel() : base("", "", null)
        {
            // RefreshAfterQueuingProcessCompleted runs for every queue response the notification
            // service raises, and filters by request id itself.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += RefreshAfterQueuingProcessCompleted;
            // String messages sent with these tokens run SendValidAllotments or
            // ImportValidAllotments. Other string messages sent to this recipient without a token
            // do not.
            Messenger.Default.Register<string>(this, "SendAllotmentToken", SendValidAllotments);
            Messenger.Default.Register<string>(this, "ImportAllotmentToken", ImportValidAllotments);
        }

        #endregion

        #region Public Method
        /// <summary>
        /// With a null parameter, only base.Refresh runs and no state here changes. Because the
        /// method is async void, base.Refresh waits until the static pay scales have loaded, and
        /// exceptions thrown after the await are not returned to the caller.
        /// </summary>
        protected async override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // Reset first, so a parameter that is neither a string nor a dictionary leaves an
                // empty dictionary. The FleetId lookup below then throws KeyNotFoundException.
                _inputParameters = new Dictionary<string, object>();
                if (parameter is string)
                {
                    // PayrollStartDate is passed in as the current moment, together with the
                    // string context, when resolving the source parameters.
                    Dictionary<string, object> inputParam = new Dictionary<string, object>() { { "PayrollStartDate", DateTime.Now } };
                    var allDetails = ContextDataHelper.GetAllSourceParameters(inputParam, parameter as string) as Dictionary<string, object>;
                    if (allDetails.ContainsKey("PayrollStatus"))
                    {
                        // A string context carries the status as a 1-based number, which is turned
                        // into an enum by position in EnumsHelper.GetValues. A value of 1 picks
                        // the first PayrollStatus, 2 the second. Zero, or a number past the last
                        // value, throws ArgumentOutOfRangeException.
                        allDetails["PayrollStatus"] = EnumsHelper.GetValues<PayrollStatus>().ToList()[Convert.ToInt32(allDetails["PayrollStatus"]) - 1];
                    }
                    _inputParameters = allDetails;
                }
                else if (parameter is Dictionary<string, object>)
                {
                    // A dictionary parameter is used as is, so its PayrollStatus entry must
                    // already be a PayrollStatus value, unlike the numeric form accepted from a
                    // string context.
                    _inputParameters = parameter as Dictionary<string, object>;
                }
                // These direct casts need all three keys present with exactly these types. A
                // missing key throws KeyNotFoundException, and a wrong type throws
                // InvalidCastException.
                _fleetId = (string)_inputParameters["FleetId"];
                StartDate = (DateTime)_inputParameters["PayrollStartDate"];
                _payrollStatus = (PayrollStatus)_inputParameters["PayrollStatus"];
                _payrollStatusId = EnumsHelper.GetKeyValue(_payrollStatus);
                // DateTime.DaysInMonth supplies the last day, so month lengths and leap years are
                // handled. For a start in a 31-day month, EndDate is day 31 of that month.
                EndDate = StartDate.HasValue ? new DateTime(StartDate.Value.Year, StartDate.Value.Month, DateTime.DaysInMonth(StartDate.Value.Year, StartDate.Value.Month)) : StartDate;
                if (SideFilterView == null)
                {
                    // First build: FleetId must be set before Initialise, and SetSelectedItem runs
                    // after it so there are items to select. Selection changes reach
                    // OnMenuSelectionChanged through the callback passed here.
                    SideFilterView = new GrossPayrollCrewVesselListingSideViewModel(NavigationContext, OnMenuSelectionChanged, false);
                    SideFilterView.FleetId = _fleetId;
                    SideFilterView.Initialise();
                    SideFilterView.SetSelectedItem();
                    SideFilterView.IsVesselsOpen = true;
                }
                else
                {
                    // On later refreshes the existing filter is reused. The fleet id may have
                    // changed, so it is updated and the selection reapplied.
                    SideFilterView.FleetId = _fleetId;
                    SideFilterView.SetSelectedItem();
                }
                // A fresh ActionVisibility on each refresh means no visibility state carries over.
                // FilterVisibility then works on it for the whole fleet, not for a single vessel.
                ActionVisibility = new PayrollActionVisibilityViewModel();
                FilterVisibility(_payrollStatus, _fleetId);
                // Copied after FilterVisibility has run, so any StageName or IconName it assigns
                // are what the screen shows as its title and icon.
                Title = StageName;
                Icon = IconName;
                await GetStaticPayscales();
                // Unregistering all CrewDetailsOffsignersDetailViewModel messages for this
                // recipient first stops repeated refreshes from stacking handlers. The new
                // registration is keyed by NavigationContext.ID, so only messages sent with this
                // navigation's id trigger a reload.
                Messenger.Default.Unregister<CrewDetailsOffsignersDetailViewModel>(this);
                Messenger.Default.Register<CrewDetailsOffsignersDetailViewModel>(this, NavigationContext.ID, RefreshList);
            }
            // Runs in both cases, whether or not a parameter was given.
            base.Refresh(parameter);
        }

        private void RefreshList(CrewDetailsOffsignersDetailViewModel offsignersDetail)
        {
            // The message payload is ignored. The screen reloads from the stored parameters, and
            // does nothing beyond base.Refresh if it has never received any.
            Refresh(_inputParameters);
        }

        /// <summary>
        /// Each block is checked on its own and only successful responses count. One response that
        /// matches more than one stored id reloads the screen once per match. Unlike the later
        /// blocks, the first block reloads even when OffsignerCrewList is null.
        /// </summary>
        private void RefreshAfterQueuingProcessCompleted(object sender, CustomQueueResponse response)
        {
            if (response != null && _payrollProcessRequestIds != null && _payrollProcessRequestIds.Any(x => x.Description == response.ResponseId) && response.IsSuccess)
            {
                Refresh(_inputParameters);

            }
            if (response != null && _closePayrollResponse != null && _closePayrollResponse.Any(x => x.Description == response.ResponseId) && response.IsSuccess && OffsignerCrewList != null)
            {
                Refresh(_inputParameters);
            }
            // For the portage result, the returned file is opened before the reload.
            if (response != null && _portageSendResponse != null && _portageSendResponse.Any(x => x.Description == response.ResponseId) && response.IsSuccess && OffsignerCrewList != null)
            {
                if (!String.IsNullOrWhiteSpace(response.FilePath))
                {
                    Process.Start(response.FilePath);
                }
                Refresh(_inputParameters);
            }
            if (response != null && _importAllotmentRequestId == response.ResponseId && response.IsSuccess && OffsignerCrewList != null)
            {
                // The exclusion message is shown only if one was recorded, and is cleared either
                // way, so it cannot reappear on a later response.
                if (!String.IsNullOrWhiteSpace(_excludedCrewForImportMessage))
                {
                    VMService.DialogService.Alert(_excludedCrewForImportMessage);
                }
                _excludedCrewForImportMessage = null;
                Refresh(_inputParameters);
            }
            if (response != null && _importRequestId == response.ResponseId && response.IsSuccess && OffsignerCrewList != null)
            {
                if (!String.IsNullOrWhiteSpace(_excludedCrewForImportMessage))
                {
                    VMService.DialogService.Alert(_excludedCrewForImportMessage);
                }
                _excludedCrewForImportMessage = null;
                Refresh(_inputParameters);
            }
            if (response != null && _exportRequestId == response.ResponseId && response.IsSuccess && OffsignerCrewList != null)
            {
                Refresh(_inputParameters);
            }
            // Payslip ids are plain strings, compared by value with String.Equals. As with
            // portage, a returned file path is opened before the reload.
            if (response != null && _payslipResultResponse != null && response.IsSuccess && _payslipResultResponse.Any(x => String.Equals(x, response.ResponseId)))
            {
                if (!String.IsNullOrWhiteSpace(response.FilePath))
                {
                    Process.Start(response.FilePath);
                }
                Refresh(_inputParameters);
            }
        }

        private void OnMenuSelectionChanged(PayrollMenuHierarchyItem item)
        {
            // Selections of any other menu type are ignored and keep the previous _selectedMenu
            // and visibility.
            if (item != null && (item.MenuItemType == UserMenuItemType.Vessel || item.MenuItemType == UserMenuItemType.VesselFleet))
            {
                _selectedMenu = item;
                // Stays null for a VesselFleet node, so FilterVisibility gets null there and a
                // vessel identifier only when a single vessel is chosen. _fleetId itself is never
                // changed by a menu selection.
                string identifier = null;
                if (_selectedMenu != null && _selectedMenu.MenuItemType == UserMenuItemType.Vessel)
                    identifier = _selectedMenu.Identifier;
                SelectedItemDisplayText = _selectedMenu.Description;
                FilterVisibility(_payrollStatus, identifier);
            }
        }
        #endregion Public Methods
    }
}
