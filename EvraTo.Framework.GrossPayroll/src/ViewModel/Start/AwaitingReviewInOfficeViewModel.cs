/*
 * Backs a gross-payroll stage screen for one fleet, pay period and payroll status. The constructor
 * subscribes to queue-completion notifications and to two messenger tokens, so those handlers can
 * run even before the first Refresh. Refresh turns the navigation parameter into fleet, start date
 * and status, then rebuilds the side filter, the visibility models and the context menu. Most
 * commands are created lazily and paired with a CanExecute predicate, and RaiseCommandChanges
 * makes bound controls re-query those predicates after the selection or state changes.
 * GetVesselDetails loads a vessel preview under a cancellation token and a busy indicator.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Newtonsoft.Json;
using Spire.Pdf;
using Spire.Xls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using static EvraTo.Framework.Common.Module.Messages;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public partial class AwaitingReviewInOfficeViewModel : BaseNavigationViewModel
    {
        private Action _onContinueDuplicateAllotmentPopup;
        private Action _onCancelDuplicateAllotmentPopup;
        private List<AllotmentValidationResponse> _duplicateAllotmentDetails;
        private PayrollSummaryResponseViewModel _selectedClient;
        private int _crewAllotmentDetailListCount;
        private int _crewAllotmentPaymentCardDetailsListCount;
        private List<AllotmentValidationResponse> _invalidAllotmentDetails;
        public List<string> _payIds;
        private List<string> _validPayIdsForApproveAndProcess;
        #region Properties
        private SpecialisedObservableCollection<CrewProfileDetailResponseViewModel> _crewMissingContractList;
        /// <summary>
        /// Every property setter goes through MvvmLight's Set, which stores the value and raises
        /// PropertyChanged only when the new value differs from the current one.
        /// </summary>
        public SpecialisedObservableCollection<CrewProfileDetailResponseViewModel> CrewMissingContractList
        {
            get { return _crewMissingContractList; }
            set { Set(() => CrewMissingContractList, ref _crewMissingContractList, value); }
        }

        private PayrollSummaryResponseCollectionViewModel _earningDeductionList;
        public PayrollSummaryResponseCollectionViewModel EarningDeductionList
        {
            get { return _earningDeductionList; }
            set { Set(() => EarningDeductionList, ref _earningDeductionList, value); }
        }

        private DateTime? _startDate;
        public DateTime? StartDate
        {
            get { return _startDate; }
            set { Set(() => StartDate, ref _startDate, value); }
        }

        private DateTime? _endDate;
        public DateTime? EndDate
        {
            get { return _endDate; }
            set { Set(() => EndDate, ref _endDate, value); }
        }

        /// <summary>
        /// String key of the current status, recomputed in Refresh from _payrollStatus through
        /// EnumsHelper.GetKeyValue, so the two always describe the same status after a refresh.
        /// </summary>
        private string _payrollStatusId;
        private PayrollStatus _payrollStatus;
        /// <summary>
        /// Refresh assigns the backing field directly rather than this setter, so no
        /// PropertyChanged is raised for PayrollStatus at that point.
        /// </summary>
        public PayrollStatus PayrollStatus
        {
            get { return _payrollStatus; }
            set { Set(() => PayrollStatus, ref _payrollStatus, value); }
        }

        /// <summary>
        /// Read from the "FleetId" input parameter in Refresh and handed both to SideFilterView and
        /// to FilterVisibility.
        /// </summary>
        private string _fleetId;
        private string _stageName;
        public string StageName
        {
            get { return _stageName; }
            set { Set(() => StageName, ref _stageName, value); }
        }

        private BaseIconViewModel _iconName;
        public BaseIconViewModel IconName
        {
            get { return _iconName; }
            set { Set(() => IconName, ref _iconName, value); }
        }

        private PayrollActionVisibilityViewModel _actionVisibility;
        public PayrollActionVisibilityViewModel ActionVisibility
        {
            get { return _actionVisibility; }
            set { Set(() => ActionVisibility, ref _actionVisibility, value); }
        }

        private PayrollGridColumnVisibilityViewModel _columnVisibility;
        public PayrollGridColumnVisibilityViewModel ColumnVisibility
        {
            get { return _columnVisibility; }
            set { Set(() => ColumnVisibility, ref _columnVisibility, value); }
        }
        private SpecialisedObservableCollection<MenuItem> _masterContextMenu;
        public SpecialisedObservableCollection<MenuItem> MasterContextMenu
        {
            get { return _masterContextMenu; }
            set { Set(() => MasterContextMenu, ref _masterContextMenu, value); }
        }

        private VesselPreviewViewModel _vesselDetail;
        public VesselPreviewViewModel VesselDetail
        {
            get { return _vesselDetail; }
            set { Set(() => VesselDetail, ref _vesselDetail, value); }
        }

        private string _exportRequestId;
        private List<Lookup> _payrollProcessRequestIds;
        private GrossPayrollCrewVesselListingSideViewModel _sideFilterView;
        public GrossPayrollCrewVesselListingSideViewModel SideFilterView
        {
            get { return _sideFilterView; }
            set { Set(() => SideFilterView, ref _sideFilterView, value); }
        }
        private PayrollMenuHierarchyItem _selectedMenu;
        private string _selectedItemDisplayText;

        public string SelectedItemDisplayText
        {
            get { return _selectedItemDisplayText; }
            set { Set(() => SelectedItemDisplayText, ref _selectedItemDisplayText, value); }
        }

        private List<Lookup> _portageSendResponse;
        private List<Lookup> _closePayrollResponse;
        private List<Lookup> _allotmentsSendResponse;
        /// <summary>
        /// Parameters of the last Refresh call that received a non-null parameter; each such call
        /// replaces the whole dictionary.
        /// </summary>
        private Dictionary<string, object> inputParameters;
        private string _importAllotmentRequestId;
        private string _importRequestId;
        private bool _sendToMaster;
        private List<string> _payslipResultResponse;
        private List<PayScaleItemResponse> _staticPayScaleItem;
        private string _excludedCrewForImportMessage;
        private bool _stageFilterFlag;
        private ImportCrewAllotmentRequest _importAllotmentFile;
        private List<PayrollPeriodRequest> _closeRequest;

        public bool StageFilterFlag
        {
            get { return _stageFilterFlag; }
            set { Set(() => StageFilterFlag, ref _stageFilterFlag, value); }
        }

        public List<PayrollPeriodRequest> CloseRequest
        {
            get { return _closeRequest; }
            set { Set(() => CloseRequest, ref _closeRequest, value); }
        }
        #endregion

        /// <summary>
        /// The base receives empty strings and null. The notification service from ServiceLocator
        /// keeps a reference to this instance through its event for as long as the subscription
        /// lasts. Messenger handlers receive the string payload sent with each token.
        /// </summary>
        public AwaitingReviewInOfficeViewModel() : base("", "", null)
        {
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += RefreshAfterQueuingProcessCompleted;
            Messenger.Default.Register<string>(this, "SendAllotmentToken", SendValidAllotments);
            Messenger.Default.Register<string>(this, "ImportAllotmentToken", ImportValidAllotments);
        }

        #region Commands
        private RelayCommand<string> _getCrewMissingContractListCommand;
        public RelayCommand<string> GetCrewMissingContractListCommand
        {
            // Built on first read and cached by the ?? assignment, so the command and its delegate
            // are created only once. Without a CanExecute predicate it is always enabled.
            get { return _getCrewMissingContractListCommand ?? (_getCrewMissingContractListCommand = new RelayCommand<string>(GetCrewMissingContractList)); }
        }

        private RelayCommand _syncFromOnboardCommand;
        public RelayCommand SyncFromOnboardCommand
        {
            // Predicate-backed commands like this one only change enabled state when
            // RaiseCommandChanges calls RaiseCanExecuteChanged on them.
            get { return _syncFromOnboardCommand ?? (_syncFromOnboardCommand = new RelayCommand(SyncDataFromOnboard, CanSyncOnBoardData)); }
        }

        private RelayCommand<AwaitingReviewEarningDeductionWrapperViewModel> _openCrewContractDetailscommand;
        public RelayCommand<AwaitingReviewEarningDeductionWrapperViewModel> OpenCrewContractDetailsCommand
        {
            get { return _openCrewContractDetailscommand ?? (_openCrewContractDetailscommand = new RelayCommand<AwaitingReviewEarningDeductionWrapperViewModel>(CrewContractDetails)); }
        }

        private RelayCommand _viewTransactionCommand;
        public RelayCommand ViewCrewTransactionCommand
        {
            // CanOpenSingleVesselCrewDetails also gates CrewContractsCommand,
            // EarnDeductSummaryCommand, CreateMemoCommand, ViewPeriodPayslipWithoutPasswordCommand
            // and EditMultipleCrewOpeningBalanceCommand, so a change to that predicate affects all
            // six.
            get { return _viewTransactionCommand ?? (_viewTransactionCommand = new RelayCommand(CrewEarningDeduction, CanOpenSingleVesselCrewDetails)); }
        }

        private RelayCommand _refreshCommand;
        public RelayCommand RefreshCommand
        {
            get { return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshData)); }
        }

        private RelayCommand _printCommand;
        public RelayCommand PrintCommand
        {
            get { return _printCommand ?? (_printCommand = new RelayCommand(PrintData)); }
        }

        private RelayCommand _crewContractsCommand;
        public RelayCommand CrewContractsCommand
        {
            get { return _crewContractsCommand ?? (_crewContractsCommand = new RelayCommand(ViewCrewContracts, CanOpenSingleVesselCrewDetails)); }
        }

        private RelayCommand _approvedTransactionCommand;
        public RelayCommand ApprovedTransactionCommand
        {
            // CanMultipleVesselSelection is shared by this command and by ReRunCommand,
            // GeneratePaySlipCommand, ClosePeriodCommand, UnlockPeriodCommand and
            // RegeneratePayPeriodPayslipCommand.
            get { return _approvedTransactionCommand ?? (_approvedTransactionCommand = new RelayCommand(ApproveTransactions, CanMultipleVesselSelection)); }
        }

        private RelayCommand _earnDeductSummaryCommand;
        public RelayCommand EarnDeductSummaryCommand
        {
            get { return _earnDeductSummaryCommand ?? (_earnDeductSummaryCommand = new RelayCommand(EarnDeductSummary, CanOpenSingleVesselCrewDetails)); }
        }

        private RelayCommand _onboardTransactionCommand;
        public RelayCommand OnboardTransactionCommand
        {
            get { return _onboardTransactionCommand ?? (_onboardTransactionCommand = new RelayCommand(ImportOnBoardTrx, CanImportOnBoardTrx)); }
        }

        private RelayCommand _importAllotmentCommand;
        public RelayCommand ImportAllotmentCommand
        {
            get { return _importAllotmentCommand ?? (_importAllotmentCommand = new RelayCommand(ImportAllotments, CanImportAllotment)); }
        }

        private RelayCommand _createMemoCommand;
        public RelayCommand CreateMemoCommand
        {
            get { return _createMemoCommand ?? (_createMemoCommand = new RelayCommand(CreteMemo, CanOpenSingleVesselCrewDetails)); }
        }

        private RelayCommand _reRunCommand;
        public RelayCommand ReRunCommand
        {
            get { return _reRunCommand ?? (_reRunCommand = new RelayCommand(ReRunPayroll, CanMultipleVesselSelection)); }
        }

        private RelayCommand _sendFileToMasterCommand;
        public RelayCommand SendFileToMasterCommand
        {
            get { return _sendFileToMasterCommand ?? (_sendFileToMasterCommand = new RelayCommand(SendFileToMaster, CanSendFileToMaster)); }
        }

        private RelayCommand _downloadPortageBillCommand;
        public RelayCommand DownloadPortageBillCommand
        {
            // CanDownloadForMultipleVessels gates this command, ViewPaySlipCommand and
            // DownloadPayslipsIndividualCommand.
            get { return _downloadPortageBillCommand ?? (_downloadPortageBillCommand = new RelayCommand(DownloadPortageBill, CanDownloadForMultipleVessels)); }
        }

        private RelayCommand _PreviewPortageBillCommand;
        public RelayCommand PreviewPortageBillCommand
        {
            get { return _PreviewPortageBillCommand ?? (_PreviewPortageBillCommand = new RelayCommand(PreviewPortageBill, CanPreviewPortageBill)); }
        }

        private RelayCommand _sendPortageToMasterCommand;
        public RelayCommand SendPortageToMasterCommand
        {
            get { return _sendPortageToMasterCommand ?? (_sendPortageToMasterCommand = new RelayCommand(SendPortageToMaster, CanPortageSendToMaster)); }
        }

        private RelayCommand _generatePaySlipCommand;
        public RelayCommand GeneratePaySlipCommand
        {
            get { return _generatePaySlipCommand ?? (_generatePaySlipCommand = new RelayCommand(GeneratePayrollPreview, CanMultipleVesselSelection)); }
        }

        private RelayCommand _viewPaySlipCommand;
        public RelayCommand ViewPaySlipCommand
        {
            get { return _viewPaySlipCommand ?? (_viewPaySlipCommand = new RelayCommand(ViewPaySlip, CanDownloadForMultipleVessels)); }
        }

        private RelayCommand _downloadPayslipsIndividualCommand;
        public RelayCommand DownloadPayslipsIndividualCommand
        {
            get { return _downloadPayslipsIndividualCommand ?? (_downloadPayslipsIndividualCommand = new RelayCommand(DownloadPayslipsIndividual, CanDownloadForMultipleVessels)); }
        }

        private RelayCommand _downloadPayslipsInZipCommand;
        public RelayCommand DownloadPayslipsInZipCommand
        {
            // Unlike the other download commands, zip download has its own predicate.
            get { return _downloadPayslipsInZipCommand ?? (_downloadPayslipsInZipCommand = new RelayCommand(DownloadPayslipsInZip, CanDownloadPayslipsInZip)); }
        }

        private RelayCommand _closePeriodCommand;

        public RelayCommand ClosePeriodCommand
        {
            get { return _closePeriodCommand ?? (_closePeriodCommand = new RelayCommand(CloseCurrentPayPeriod, CanMultipleVesselSelection)); }
        }

        private RelayCommand _unlockPeriodCommand;
        public RelayCommand UnlockPeriodCommand
        {
            get { return _unlockPeriodCommand ?? (_unlockPeriodCommand = new RelayCommand(UnlockCurrentPeriod, CanMultipleVesselSelection)); }
        }

        private RelayCommand<string> _getVesselDetailsCommand;
        public RelayCommand<string> GetVesselDetailsCommand
        {
            // No predicate: an empty or null vessel id is instead filtered inside
            // GetVesselDetails.
            get { return _getVesselDetailsCommand ?? (_getVesselDetailsCommand = new RelayCommand<string>(GetVesselDetails)); }
        }

        private RelayCommand _sendAllotmentCommand;
        public RelayCommand SendAllotmentCommand
        {
            get { return _sendAllotmentCommand ?? (_sendAllotmentCommand = new RelayCommand(SendAllotments, CanSendAllotments)); }
        }


        private RelayCommand _regeneratePayPeriodPayslipCommand;
        public RelayCommand RegeneratePayPeriodPayslipCommand
        {
            get { return _regeneratePayPeriodPayslipCommand ?? (_regeneratePayPeriodPayslipCommand = new RelayCommand(RegeneratePayrollPreview, CanMultipleVesselSelection)); }
        }

        private RelayCommand _viewPeriodPayslipWithoutPasswordCommand;
        public RelayCommand ViewPeriodPayslipWithoutPasswordCommand
        {
            get { return _viewPeriodPayslipWithoutPasswordCommand ?? (_viewPeriodPayslipWithoutPasswordCommand = new RelayCommand(ViewPeriodPayslipWithoutPassword, CanOpenSingleVesselCrewDetails)); }
        }

        private RelayCommand _editMultipleCrewOpeningBalanceCommand;
        public RelayCommand EditMultipleCrewOpeningBalanceCommand
        {
            get { return _editMultipleCrewOpeningBalanceCommand ?? (_editMultipleCrewOpeningBalanceCommand = new RelayCommand(EditMultipleCrewOpeningBalance, CanOpenSingleVesselCrewDetails)); }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Only a non-null parameter reinitialises the screen state; with null, the fleet, dates,
        /// status and filters from the previous refresh are kept and only base.Refresh runs.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // The static payscale load starts before parameter parsing, and this method does not
            // wait for the returned task.
            var getStaticPayscaleTask = GetStaticPayscales();

            if (parameter != null)
            {
                inputParameters = new Dictionary<string, object>();
                // A string parameter is expanded into a dictionary by ContextDataHelper, with
                // PayrollStartDate defaulting to the current moment when the string supplies none.
                if (parameter is string)
                {
                    var defaultValues = new Dictionary<string, object>() { { "PayrollStartDate", DateTime.Now } };
                    var customParameters = ContextDataHelper.GetAllSourceParameters(defaultValues, parameter as string) as Dictionary<string, object>;
                    if (customParameters.ContainsKey("PayrollStatus"))
                    {
                        // In this form PayrollStatus is a 1-based position in the enum's value
                        // list. For example, 1 picks the first value and 3 the third. A 0 or a
                        // number above the value count throws ArgumentOutOfRangeException.
                        customParameters["PayrollStatus"] = EnumsHelper.GetValues<PayrollStatus>().ToList()[Convert.ToInt32(customParameters["PayrollStatus"]) - 1];
                    }
                    inputParameters = customParameters;
                }
                else if (parameter is Dictionary<string, object>)
                {
                    // A dictionary parameter is used as the same instance, and its PayrollStatus
                    // must already be a PayrollStatus value. Any other parameter type leaves
                    // inputParameters empty, so the "FleetId" lookup below throws
                    // KeyNotFoundException.
                    inputParameters = parameter as Dictionary<string, object>;
                }
                // These casts require FleetId as a string, PayrollStartDate as a DateTime and
                // PayrollStatus as the enum. A missing key throws KeyNotFoundException, and a
                // wrongly typed value throws InvalidCastException.
                _fleetId = (string)inputParameters["FleetId"];
                StartDate = (DateTime)inputParameters["PayrollStartDate"];
                _payrollStatus = (PayrollStatus)inputParameters["PayrollStatus"];
                _payrollStatusId = EnumsHelper.GetKeyValue(_payrollStatus);
                // Because StartDate was just set from a non-nullable DateTime, the HasValue branch
                // always applies here. The end date is the last day of the start month at
                // midnight: a start on day 10 of a 30-day month gives day 30, and time of day is
                // dropped.
                EndDate = StartDate.HasValue ? new DateTime(StartDate.Value.Year, StartDate.Value.Month, DateTime.DaysInMonth(StartDate.Value.Year, StartDate.Value.Month)) : StartDate;
                // The side filter is built once with OnMenuSelectionChanged as its callback.
                // FleetId is set before Initialise so initialisation sees the right fleet. Later
                // refreshes only update the fleet and reselect, keeping the existing instance.
                if (SideFilterView == null)
                {
                    SideFilterView = new GrossPayrollCrewVesselListingSideViewModel(NavigationContext, OnMenuSelectionChanged, false);
                    SideFilterView.FleetId = _fleetId;
                    SideFilterView.Initialise();
                    SideFilterView.SetSelectedItem();
                    SideFilterView.IsVesselsOpen = true;
                }
                else
                {
                    SideFilterView.FleetId = _fleetId;
                    SideFilterView.SetSelectedItem();
                }
                // Both visibility models are replaced with new instances on each parameterised
                // refresh, before FilterVisibility is called with the parsed status and fleet.
                ColumnVisibility = new PayrollGridColumnVisibilityViewModel();
                ActionVisibility = new PayrollActionVisibilityViewModel();
                FilterVisibility(_payrollStatus, _fleetId);
                MasterContextMenu = new SpecialisedObservableCollection<MenuItem>(InitialiseContextMenu());
                // Title and Icon copy StageName and IconName as they stand after FilterVisibility
                // and the menu set-up. Later changes to those properties are not copied again
                // until the next refresh.
                Title = StageName;
                Icon = IconName;
            }
            // Runs last in both paths, after any parameter-driven state above is in place.
            base.Refresh(parameter);
        }

        public override void RaiseCommandChanges()
        {
            // Reading a command through its property creates it if needed, so these property-based
            // null checks always pass. Every command built with a predicate is re-queried here.
            if (SyncFromOnboardCommand != null) SyncFromOnboardCommand.RaiseCanExecuteChanged();

            if (ViewCrewTransactionCommand != null) ViewCrewTransactionCommand.RaiseCanExecuteChanged();

            if (ApprovedTransactionCommand != null) ApprovedTransactionCommand.RaiseCanExecuteChanged();

            if (CrewContractsCommand != null) CrewContractsCommand.RaiseCanExecuteChanged();

            if (EarnDeductSummaryCommand != null) EarnDeductSummaryCommand.RaiseCanExecuteChanged();

            if (ClosePeriodCommand != null) ClosePeriodCommand.RaiseCanExecuteChanged();

            if (UnlockPeriodCommand != null) UnlockPeriodCommand.RaiseCanExecuteChanged();

            // These three are read through their fields, so they are skipped until a binding has
            // first created them.
            if (_viewPaySlipCommand != null) _viewPaySlipCommand.RaiseCanExecuteChanged();

            if (_downloadPayslipsIndividualCommand != null) _downloadPayslipsIndividualCommand.RaiseCanExecuteChanged();

            if (_downloadPayslipsInZipCommand != null) _downloadPayslipsInZipCommand.RaiseCanExecuteChanged();

            if (CreateMemoCommand != null) CreateMemoCommand.RaiseCanExecuteChanged();

            if (GeneratePaySlipCommand != null) GeneratePaySlipCommand.RaiseCanExecuteChanged();

            if (DownloadPortageBillCommand != null) DownloadPortageBillCommand.RaiseCanExecuteChanged();

            if (SendPortageToMasterCommand != null) SendPortageToMasterCommand.RaiseCanExecuteChanged();

            if (ReRunCommand != null) ReRunCommand.RaiseCanExecuteChanged();

            if (SendFileToMasterCommand != null) SendFileToMasterCommand.RaiseCanExecuteChanged();

            if (OnboardTransactionCommand != null) OnboardTransactionCommand.RaiseCanExecuteChanged();

            if (ImportAllotmentCommand != null) ImportAllotmentCommand.RaiseCanExecuteChanged();

            if (SendAllotmentCommand != null) SendAllotmentCommand.RaiseCanExecuteChanged();

            if (RegeneratePayPeriodPayslipCommand != null) RegeneratePayPeriodPayslipCommand.RaiseCanExecuteChanged();

            if (ViewPeriodPayslipWithoutPasswordCommand != null) ViewPeriodPayslipWithoutPasswordCommand.RaiseCanExecuteChanged();

            if (EditMultipleCrewOpeningBalanceCommand != null) EditMultipleCrewOpeningBalanceCommand.RaiseCanExecuteChanged();

            if (PreviewPortageBillCommand != null) PreviewPortageBillCommand.RaiseCanExecuteChanged();

            // Base commands are re-queried after this class's own commands.
            base.RaiseCommandChanges();
        }


        #endregion

        /// <summary>
        /// Replaces VesselDetail with a preview for the given vessel id. Because the method is
        /// async void, exceptions other than cancellation surface on the caller's synchronisation
        /// context rather than to the command.
        /// </summary>
        private async void GetVesselDetails(string vesId)
        {
            // A null or empty id leaves VesselDetail unchanged and makes no service call.
            if (!string.IsNullOrEmpty(vesId))
            {
                VesselPreview vesselDetail = null;
                // The previous token is released before a new one is created, and the new token is
                // the one passed to the service call below.
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();

                // The busy count is added before the call and removed in finally, so it drops back
                // even when the call is cancelled or throws.
                AddIsBusy();
                try
                {
                    vesselDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselPreviewById(vesId, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // Only a non-null result replaces the preview, wrapped with the current
                // NavigationContext.
                if (vesselDetail != null)
                {
                    VesselDetail = new VesselPreviewViewModel(vesselDetail, NavigationContext);
                }
            }
        }
    }
}
