/*
 * A dashboard tab view model for gross payroll. Refresh stores the selected menu item and month,
 * then GetData loads four count sets at the same time under one cancellation token: payroll
 * stages, off-signer stages, direct-payment allotments and pay-center allotments. Commands bound
 * to the tiles call one filter handler per area. Each handler sets its own stage tracker, clears
 * the other three, sets flags and StageName, and builds a detail collection view model that loads
 * itself through Refresh. After a reload each count method passes its active stage back to its
 * handler so the detail list follows the new counts. The navigation commands build parameters from
 * the menu, month and selection and hand them to the module navigation service, and Cleanup
 * releases everything.
 */
using GalaSoft.MvvmLight.CommandWpf;
using Telerik.Windows.Controls.GridView;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.Common.Module.Patterns;
using System.Data;
using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Overview
{
    /// <summary>
    /// An overview zone. A view bound to the underlying ViewModel will be showing up on the main window, when this zone is selected.
    /// </summary>
    public class GrossPayrollOverviewTabViewModel : TabItemViewModel
    {

        /// <summary>
        /// Holds the last Refresh argument cast to GrossPayrollParameters; it is null when Refresh
        /// received an object of any other type.
        /// </summary>
        private GrossPayrollParameters _parameters;

        #region Properties.

        /// <summary>
        /// Payroll stage whose detail list is shown; null means no payroll stage is selected. Set
        /// raises PropertyChanged only when the value really changes.
        /// </summary>
        public DashboardStatusTracker? SelectedStage { get => _selectedStage; set => Set(() => SelectedStage, ref _selectedStage, value); }

        /// <summary>
        /// Off-signer stage whose crew list is shown; each filter handler clears it when another
        /// area is chosen.
        /// </summary>
        public DashboardStatusTracker? OffsignerStage { get => _offsignerStage; set => Set(() => OffsignerStage, ref _offsignerStage, value); }

        /// <summary>
        /// Direct-payment allotment stage. NavigationToAllotment checks this tracker before
        /// PayCenterAllotmentStage, so it takes precedence when both are set.
        /// </summary>
        public DashboardAllotmentStatusTracker? ShipManOfficeAllotmentStage { get => _shipManOfficeAllotmentStage; set => Set(() => ShipManOfficeAllotmentStage, ref _shipManOfficeAllotmentStage, value); }

        /// <summary>
        /// Pay-center allotment stage. It is set only by FilteringPayCenterAllotmentNavigation,
        /// which maps a status key string to a tracker value.
        /// </summary>
        public DashboardAllotmentStatusTracker? PayCenterAllotmentStage { get => _payCenterAllotmentStage; set => Set(() => PayCenterAllotmentStage, ref _payCenterAllotmentStage, value); }

        public string SelectedItemDisplayText { get => _selectedItemDisplayText; set => Set(() => SelectedItemDisplayText, ref _selectedItemDisplayText, value); }

        /// <summary>
        /// Heading for the detail pane, built by the filter handlers from enum descriptions or from
        /// fixed text.
        /// </summary>
        public string StageName { get => _stageName; set => Set(() => StageName, ref _stageName, value); }

        /// <summary>
        /// Backing value is kept in _offsignerStatus; it is raised through Set like the other
        /// bindable values.
        /// </summary>
        public string OffsignerStatus { get => _offsignerStatus; set => Set(() => OffsignerStatus, ref _offsignerStatus, value); }

        /// <summary>
        /// Period text in the form "start - end", written by SelectedYearChanged with
        /// Constants.ApplicationDateFormat.
        /// </summary>
        public string StatusMonth { get => _statusMonth; set => Set(() => StatusMonth, ref _statusMonth, value); }

        /// <summary>
        /// The payroll and off-signer handlers set this to true first, and only the
        /// OnboardTreansacrionPending and AwaitingReview stages set it back to false.
        /// </summary>
        public bool StageFilterFlag { get => _stageFilterFlag; set => Set(() => StageFilterFlag, ref _stageFilterFlag, value); }

        /// <summary>
        /// Set to true only for the PayrollProcessed stage, in both the payroll and the off-signer
        /// handler.
        /// </summary>
        public bool FileStatusFlag { get => _fileStatusFlag; set => Set(() => FileStatusFlag, ref _fileStatusFlag, value); }

        /// <summary>
        /// Set to true only for the PartialProcessed stage, in both the payroll and the off-signer
        /// handler.
        /// </summary>
        public bool CommentsFlag { get => _commentsFlag; set => Set(() => CommentsFlag, ref _commentsFlag, value); }

        /// <summary>
        /// Set to true only for the OnboardTreansacrionPending and AwaitingReview stages.
        /// </summary>
        public bool ContributionFlag { get => _contributionFlag; set => Set(() => ContributionFlag, ref _contributionFlag, value); }

        /// <summary>
        /// Month the dashboard shows. Changing it through this setter reloads every count and
        /// resets all four stage trackers.
        /// </summary>
        public Nullable<DateTime> SelectedMonth
        {
            get => _selectedMonth;
            set
            {
                // Set returns false when the new value equals the stored one, so assigning the
                // same month again triggers no reload.
                if (Set(() => SelectedMonth, ref _selectedMonth, value))
                {
                    // A null month is stored and raises a change, but nothing is loaded.
                    if (value.HasValue)
                        SelectedYearChanged(value.Value);
                }
            }
        }

        /// <summary>
        /// Gets the OverallVesselCount
        /// </summary>
        public OverallPayrollStatusVesselCountViewModel OverallVesselCount { get => _overallVesslCount; set => Set(() => OverallVesselCount, ref _overallVesslCount, value); }

        /// <summary>
        /// Gets the Total vessel count with Offsigners
        /// </summary>
        public OverallPayrollStatusVesselCountViewModel TotalOffsignerCrewCount { get => _totalOffSignerCrewCount; set => Set(() => TotalOffsignerCrewCount, ref _totalOffSignerCrewCount, value); }

        /// <summary>
        /// Gets the Fleet wise allotment count for Fund Request
        /// </summary>
        public OverallPayrollAllotmentCountViewModel TotalShipManOfficeAllotmentCount { get => _totalShipManOfficeAllotmentCount; set => Set(() => TotalShipManOfficeAllotmentCount, ref _totalShipManOfficeAllotmentCount, value); }

        /// <summary>
        /// Gets the PayrollAllotmentCountDetailsList
        /// </summary>
        public List<OverallPayrollAllotmentCountDetails> PayrollAllotmentCountDetailsListForFundRequest { get => _payrollAllotmentCountDetailsListForFundRequest; set => Set(() => PayrollAllotmentCountDetailsListForFundRequest, ref _payrollAllotmentCountDetailsListForFundRequest, value); }

        /// <summary>
        /// Gets the PayrollAllotmentCountDetailsList For Bank File
        /// </summary>
        public List<OverallPayrollAllotmentCountDetails> PayrollAllotmentCountDetailsListForBankFiles { get => _payrollAllotmentCountDetailsListForBankFiles; set => Set(() => PayrollAllotmentCountDetailsListForBankFiles, ref _payrollAllotmentCountDetailsListForBankFiles, value); }

        /// <summary>
        /// Gets the FailedBankTransactionCount
        /// </summary>
        public int FailedBankTransactionCount { get => _failedBankTransactionCount; set => Set(() => FailedBankTransactionCount, ref _failedBankTransactionCount, value); }

        /// <summary>
        /// Gets the CountOfOffsigner
        /// </summary>
        public DashboardOffsignerDetails CountOfOffsigner { get => _countOfOffsigner; set => Set(() => CountOfOffsigner, ref _countOfOffsigner, value); }

        /// <summary>
        /// Cleared and released in Cleanup along with the other collections.
        /// </summary>
        public SpecialisedObservableCollection<DashboardCrewDetails> OffsignerList { get => _offSignerList; set => Set(() => OffsignerList, ref _offSignerList, value); }

        /// <summary>
        /// Cleared and released in Cleanup; it is never replaced elsewhere in this class.
        /// </summary>
        public SpecialisedObservableCollection<int> OffsignerCollection { get => _offsignerCollection; set => Set(() => OffsignerCollection, ref _offsignerCollection, value); }

        /// <summary>
        /// Gets the ColorBrush
        /// </summary>
        public string ColorBrush { get => _colorBrush; set => Set(() => ColorBrush, ref _colorBrush, value); }

        /// <summary>
        /// Gets the StartDate
        /// </summary>
        public DateTime StartDate { get => _startDate; set => Set(() => StartDate, ref _startDate, value); }

        /// <summary>
        /// Gets the EndDate
        /// </summary>
        public DateTime EndDate { get => _endDate; set => Set(() => EndDate, ref _endDate, value); }

        /// <summary>
        /// Gets the PayrollSummaryList
        /// </summary>
        public PayrollSummaryResponseCollectionViewModel PayrollSummaryList { get => _payrollSummaryList; set => Set(() => PayrollSummaryList, ref _payrollSummaryList, value); }

        /// <summary>
        /// Gets the OffsignerCrewList
        /// </summary>
        public OffSignerCrewDetailCollectionViewModel OffsignerCrewList { get => _offsignerCrewList; set => Set(() => OffsignerCrewList, ref _offsignerCrewList, value); }

        /// <summary>
        /// Gets the AllotmentDetailsList
        /// </summary>
        public DashboardAllotmentDetailsCollectionViewModel AllotmentDetailsList { get => _allotmentDetailsList; set => Set(() => AllotmentDetailsList, ref _allotmentDetailsList, value); }

        /// <summary>
        /// Enables the visbility of OnBoard column
        /// </summary>
        public bool IsOnBoardColumnVisible { get => _isOnBoardColumnVisible; set => Set(() => IsOnBoardColumnVisible, ref _isOnBoardColumnVisible, value); }

        /// <summary>
        /// Enables the visible of OffSigner Contribution field
        /// </summary>
        public bool IsOffSignerContributionVisible { get => _isOffSignerContributionVisible; set => Set(() => IsOffSignerContributionVisible, ref _isOffSignerContributionVisible, value); }

        /// <summary>
        /// Enables the visibility of Semi Monthly Earning Column 
        /// </summary>
        public bool IsContractualEarningVisible { get => _isContractualEarningVisible; set => Set(() => IsContractualEarningVisible, ref _isContractualEarningVisible, value); }

        /// <summary>
        /// Enables the visibility of File Sent To Master column
        /// </summary>
        public bool IsFileSentToMasterVisible { get => _isFileSentToMasterVisible; set => Set(() => IsFileSentToMasterVisible, ref _isFileSentToMasterVisible, value); }

        #endregion

        /// <summary>
        /// Passes the navigation context, the tab key "OVERVIEW" and two flags to TabItemViewModel.
        /// Nothing is loaded here: data arrives only after Refresh supplies parameters with a date.
        /// </summary>
        public GrossPayrollOverviewTabViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
        :base(context, "OVERVIEW", false, true)
        {

        }

        #region View details Navigation Parameters Initialisation

        /// <summary>
        /// Backing field for SelectedStage. The reload methods write it directly to clear it
        /// without a change notification before they call the handler again.
        /// </summary>
        private DashboardStatusTracker? _selectedStage;

        /// <summary>
        /// Backing field for OffsignerStage; GetOffsignerCrewCount clears it directly, in the same
        /// way as _selectedStage.
        /// </summary>
        private DashboardStatusTracker? _offsignerStage;

        /// <summary>
        /// Backing field for ShipManOfficeAllotmentStage; GetShipManOfficeAllotmentCount clears it
        /// directly before it applies the stage again.
        /// </summary>
        private DashboardAllotmentStatusTracker? _shipManOfficeAllotmentStage;

        /// <summary>
        /// Backing field for PayCenterAllotmentStage; it is written only through the property.
        /// </summary>
        private DashboardAllotmentStatusTracker? _payCenterAllotmentStage;

        private string _selectedItemDisplayText;

        private string _stageName;

        private string _offsignerStatus;

        private string _statusMonth;

        private bool _stageFilterFlag;

        private bool _fileStatusFlag;

        private bool _commentsFlag;

        private bool _contributionFlag;

        /// <summary>
        /// Refresh and SelectedYearChanged write this field directly, so those writes skip the
        /// SelectedMonth setter and its reload.
        /// </summary>
        private Nullable<DateTime> _selectedMonth;

        #endregion View details Navigation Parameters Initialisation

        /// <summary>
        /// Counts for the overall payroll tile. The field is replaced each time
        /// GetOverallStatusVesselCount gets a non-null result.
        /// </summary>
        private OverallPayrollStatusVesselCountViewModel _overallVesslCount;

        /// <summary>
        /// Counts for the off-signer tile. The field is replaced each time GetOffsignerCrewCount
        /// gets a non-null result.
        /// </summary>
        private OverallPayrollStatusVesselCountViewModel _totalOffSignerCrewCount;

        /// <summary>
        /// Counts for the direct-payment allotment tile, replaced by
        /// GetShipManOfficeAllotmentCount.
        /// </summary>
        private OverallPayrollAllotmentCountViewModel _totalShipManOfficeAllotmentCount;

        /// <summary>
        /// Stays null until a pay-center load returns at least one entry. It is then rebuilt with a
        /// synthesized "All" entry at index 0.
        /// </summary>
        private List<OverallPayrollAllotmentCountDetails> _payrollAllotmentCountDetailsListForFundRequest = null;

        /// <summary>
        /// Stays null until the first non-empty pay-center load. Index 0 holds an entry that
        /// carries the Processed count.
        /// </summary>
        private List<OverallPayrollAllotmentCountDetails> _payrollAllotmentCountDetailsListForBankFiles = null;

        /// <summary>
        /// Equals the AllotmentCount of the synthesized "All" fund-request entry each time that
        /// list is rebuilt.
        /// </summary>
        private int _failedBankTransactionCount = 0;

        private DashboardOffsignerDetails _countOfOffsigner;

        private SpecialisedObservableCollection<DashboardCrewDetails> _offSignerList;

        private SpecialisedObservableCollection<int> _offsignerCollection;

        private string _colorBrush;

        private DateTime _startDate;

        private DateTime _endDate;

        private PayrollSummaryResponseCollectionViewModel _payrollSummaryList;

        private OffSignerCrewDetailCollectionViewModel _offsignerCrewList;

        private DashboardAllotmentDetailsCollectionViewModel _allotmentDetailsList;

        private bool _isOnBoardColumnVisible;

        private bool _isOffSignerContributionVisible;

        private bool _isContractualEarningVisible;

        private bool _isFileSentToMasterVisible;

        /// <summary>
        /// Menu hierarchy item passed to every count call. A Vessel item turns its Identifier into
        /// the fleetId filter; a Fleet item, any other type, or null gives a null fleetId.
        /// </summary>
        private PayrollMenuHierarchyItem _selectedMenu;

        /// <summary>
        /// PayrollStatus key of the last payroll stage handled by FilteringPayrollStages.
        /// ViewVesselDetails sends it as "Status"; it stays null if no payroll stage was ever
        /// handled.
        /// </summary>
        private string _payrollStatusId;

        /// <summary>
        /// Client header loaded by GetClientHeaderDetail and read by NavigateToPostAllotments.
        /// NavigationToAllotment sets it to null before each lookup.
        /// </summary>
        private ClientSetUpResponseViewModel _clientDetails;

        /// <summary>
        /// Raw status string last passed to the pay-center handler, before the "All" fallback is
        /// applied. GetPayCenterAllotmentCount uses it to apply the stage again after a reload.
        /// </summary>
        private string _selectedFundRequestStatus;

        /// <summary>
        /// The synthesized "All" fund-request entry. Its FundingStatusId joins with commas the ids
        /// of every entry it counts, and the pay-center handler uses it when it is given a blank
        /// status.
        /// </summary>
        private OverallPayrollAllotmentCountDetails _allPayrollAllotmentCountDetails;

        /// <summary>
        /// Relay command for navigating to view details screen of the vessel clicked
        /// </summary>
        private RelayCommand<PayrollSummaryResponseViewModel> _viewVesselDetailsCommand;

        /// <summary>
        /// Gets the ViewVesselDetailsCommand
        /// </summary>
        public RelayCommand<PayrollSummaryResponseViewModel> ViewVesselDetailsCommand => _viewVesselDetailsCommand ?? (_viewVesselDetailsCommand = new RelayCommand<PayrollSummaryResponseViewModel>(ViewVesselDetails));



        /// <summary>
        /// Created on the first get of PayrollProcessStageCommand. Cleanup nulls it, so the next
        /// get builds a new instance.
        /// </summary>
        private RelayCommand<DashboardStatusTracker> _payrollProcessStageCommand;

        /// <summary>
        /// Tile click for a payroll stage. FilteringPayrollStages toggles the selection and loads
        /// the crew list for that stage.
        /// </summary>
        public RelayCommand<DashboardStatusTracker> PayrollProcessStageCommand => _payrollProcessStageCommand ?? (_payrollProcessStageCommand = new RelayCommand<DashboardStatusTracker>(FilteringPayrollStages));

        private RelayCommand<DashboardStatusTracker> _offsignerPaidStatus;

        /// <summary>
        /// Tile click for an off-signer stage. It toggles OffsignerStage and loads the off-signer
        /// crew list.
        /// </summary>
        public RelayCommand<DashboardStatusTracker> OffsignerPaidStatus => _offsignerPaidStatus ?? (_offsignerPaidStatus = new RelayCommand<DashboardStatusTracker>(FilteringOffSignerStatus));

        private RelayCommand<DashboardAllotmentStatusTracker> _shipManOfficeAllotmentCommand;
        /// <summary>
        /// Tile click for a direct-payment stage. It toggles ShipManOfficeAllotmentStage.
        /// </summary>
        public RelayCommand<DashboardAllotmentStatusTracker> ShipManOfficeAllotmentCommand => _shipManOfficeAllotmentCommand ?? (_shipManOfficeAllotmentCommand = new RelayCommand<DashboardAllotmentStatusTracker>(FilteringShipManOfficeAllotmentNavigation));

        private RelayCommand<string> _payCenterAllotmentCommand;
        /// <summary>
        /// Unlike the other tile commands, this one takes a fund-request status key string, not a
        /// tracker value, and it selects without toggling.
        /// </summary>
        public RelayCommand<string> PayCenterAllotmentCommand => _payCenterAllotmentCommand ?? (_payCenterAllotmentCommand = new RelayCommand<string>(FilteringPayCenterAllotmentNavigation));

        private RelayCommand<DashboardStatusTracker> _commonPayrollStageCommand;

        /// <summary>
        /// Opens the screen for a payroll stage through the navigation service. The local filter
        /// state stays as it is.
        /// </summary>
        public RelayCommand<DashboardStatusTracker> CommonPayrollStageCommand => _commonPayrollStageCommand ?? (_commonPayrollStageCommand = new RelayCommand<DashboardStatusTracker>(OpenNavigations));

        private RelayCommand<DashboardStatusTracker> _commonOffsignerStageCommand;

        /// <summary>
        /// Opens the off-signer crew details screen for a stage. The filter state stays as it is.
        /// </summary>
        public RelayCommand<DashboardStatusTracker> CommonOffsignerStageCommand => _commonOffsignerStageCommand ?? (_commonOffsignerStageCommand = new RelayCommand<DashboardStatusTracker>(OpenOffsignerNavigation));

        private RelayCommand _navigateAllotmentCommand;

        /// <summary>
        /// Navigates from the row selected in AllotmentDetailsList. It does nothing when there is
        /// no list or no selected row.
        /// </summary>
        public RelayCommand NavigateAllotmentCommand => _navigateAllotmentCommand ?? (_navigateAllotmentCommand = new RelayCommand(NavigationToAllotment));

        private RelayCommand _refreshOverallStatusCommand;

        /// <summary>
        /// Reloads only the overall payroll counts for the current month and menu.
        /// </summary>
        public RelayCommand RefreshOverAllStatusCommand => _refreshOverallStatusCommand ?? (_refreshOverallStatusCommand = new RelayCommand(RefreshOverallStatus));

        private RelayCommand _refreshOffsignersStatusCommand;

        /// <summary>
        /// Reloads only the off-signer counts.
        /// </summary>
        public RelayCommand RefreshOffsignersStatusCommand => _refreshOffsignersStatusCommand ?? (_refreshOffsignersStatusCommand = new RelayCommand(RefreshOffsignersStatus));

        private RelayCommand _refreshDirectPaymentCommand;

        /// <summary>
        /// Reloads only the direct-payment allotment counts.
        /// </summary>
        public RelayCommand RefreshDirectPaymentCommand => _refreshDirectPaymentCommand ?? (_refreshDirectPaymentCommand = new RelayCommand(RefreshDirectPaymentAllotmentCount));

        private RelayCommand _refreshFundRequestCommand;

        /// <summary>
        /// Reloads only the pay-center allotment lists.
        /// </summary>
        public RelayCommand RefreshFundRequestCommand => _refreshFundRequestCommand ?? (_refreshFundRequestCommand = new RelayCommand(RefreshFundRequestAllotmentCount));

        #region Filtering Shipman Allotment
        
        /// <summary>
        /// Releases the base class's current token and creates a new one for this load. The
        /// returned task is discarded, so the command finishes before the counts arrive.
        /// </summary>
        private void RefreshDirectPaymentAllotmentCount()
        {
            ReleaseCurrentCancelationToken();
            var cancelationToken = CreateCurrentCancelationToken();

            // Without a month, for example before Refresh gave a date, no load starts, but the
            // token has already been replaced.
            if (_selectedMonth.HasValue)
                _ = GetShipManOfficeAllotmentCount(_selectedMonth.Value, _selectedMenu, cancelationToken);
        }

        #endregion

        /// <summary>
        /// Same pattern as RefreshDirectPaymentAllotmentCount, applied to the off-signer counts.
        /// </summary>
        private void RefreshOffsignersStatus()
        {
            ReleaseCurrentCancelationToken();
            var cancelationToken = CreateCurrentCancelationToken();

            if (_selectedMonth.HasValue)
                _ = GetOffsignerCrewCount(_selectedMonth.Value, _selectedMenu, cancelationToken);
        }

        /// <summary>
        /// Same pattern, applied to the overall payroll stage counts. When the load finishes it
        /// applies the active payroll stage again.
        /// </summary>
        private void RefreshOverallStatus()
        {
            ReleaseCurrentCancelationToken();
            var cancelationToken = CreateCurrentCancelationToken();

            if (_selectedMonth.HasValue)
                _ = GetOverallStatusVesselCount(_selectedMonth.Value, _selectedMenu, cancelationToken);
        }

        /// <summary>
        /// Async void, because it runs as a command handler. It loads the client header for the
        /// selected row and then opens the post-allotment view on the tab that matches the active
        /// allotment stage. If neither allotment tracker is set, the header is still loaded but no
        /// navigation happens.
        /// </summary>
        private async void NavigationToAllotment()
        {
            if (AllotmentDetailsList != null && AllotmentDetailsList.SelectedItem != null)
            {
                // Cleared first, so an earlier client cannot be used when the lookup is skipped,
                // cancelled, or returns nothing.
                _clientDetails = null;
                await GetClientHeaderDetail(AllotmentDetailsList.SelectedItem.ClientId);

                if (_clientDetails != null)
                {
                    // The row's vessel name replaces the header's value before the header is
                    // passed on as a navigation parameter.
                    _clientDetails.Entity.VesselName = AllotmentDetailsList.SelectedItem.VesselName;

                    // Direct payment wins whenever its tracker is set; the pay-center tracker is
                    // looked at only in the other case.
                    if (ShipManOfficeAllotmentStage.HasValue)
                        NavigateToPostAllotments(AllotmentTab.DirectPayment, ShipManOfficeAllotmentStage.Value);
                    else if (PayCenterAllotmentStage.HasValue)
                    {
                        // Both bank-file trackers open the BankFile tab, and every other
                        // pay-center tracker opens FundRequest. For example, a
                        // BankFileGenerationPending status maps to BankFileReceived in the
                        // pay-center handler, so it lands here on the BankFile tab.
                        if (PayCenterAllotmentStage.Value == DashboardAllotmentStatusTracker.BankFileGenerationPending ||
                            PayCenterAllotmentStage.Value == DashboardAllotmentStatusTracker.BankFileReceived)
                            NavigateToPostAllotments(AllotmentTab.BankFile, PayCenterAllotmentStage.Value);
                        else
                            NavigateToPostAllotments(AllotmentTab.FundRequest, PayCenterAllotmentStage.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Requires _clientDetails to be non-null; NavigationToAllotment checks this before
        /// calling. The display name is "id - name", or only the name when the company id is empty.
        /// The period start is the first day of SelectedMonth; for example a month value on the
        /// 17th becomes the 1st of that month. With no month it is default(DateTime).
        /// </summary>
        private void NavigateToPostAllotments(AllotmentTab allotmentTab, DashboardAllotmentStatusTracker allotmentStatusTracker)
        {
            string displayName = !string.IsNullOrEmpty(_clientDetails.AccountingCompanyId) ? _clientDetails.AccountingCompanyId + " - " + _clientDetails.AccountingCompanyName : _clientDetails.AccountingCompanyName;
            DateTime startDate = SelectedMonth != null ? new DateTime(SelectedMonth.Value.Year, SelectedMonth.Value.Month, 1) : new DateTime();
            Dictionary<string, object> navigationParameters = new Dictionary<string, object>()
            {
                { "ClientDetail", _clientDetails },{ "AccountCompanyName", displayName },{ "PayRollPeriodStartDate", startDate.Date }, { "PayFrequency", _clientDetails.FrequencyDescription }, { "NavigatedAllotmentTab", allotmentTab }, { "DashboardAllotmentStatus", allotmentStatusTracker }
            };

            VMService.ModuleNavigationService.GrossPayroll.NavigatePostAllotmentView(navigationParameters);
        }
        /// <summary>
        /// A blank or whitespace id returns at once and leaves _clientDetails as the caller set it.
        /// Otherwise the shared current token is replaced, so this lookup and the dashboard loads
        /// that start later all use the new token.
        /// </summary>
        private async Task GetClientHeaderDetail(string clientId)    
        {
            if (!string.IsNullOrWhiteSpace(clientId))
            {
                ReleaseCurrentCancelationToken();
                var cancelationToken = CreateCurrentCancelationToken();

                ClientSetUpResponse clientEntity = null;
                // Every AddIsBusy is paired with RemoveIsBusy in finally, even when the service
                // call throws.
                AddIsBusy();
                try
                {
                    EvraTo.Framework.Common.Model.GrossPayroll.PayrollClientHeaderRequest request = new EvraTo.Framework.Common.Model.GrossPayroll.PayrollClientHeaderRequest()
                    {
                        ClientId = clientId
                    };
                    clientEntity = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollClientHeaderDetail(request, cancelationToken);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                // On cancellation clientEntity stays null, _clientDetails stays null, and the
                // caller skips navigation.
                if (clientEntity != null)
                {
                    _clientDetails = new ClientSetUpResponseViewModel(clientEntity, NavigationContext);
                }
            }
        }

        /// <summary>
        /// Maps an off-signer tile stage to a PayrollStatus and opens the crew details off-signer
        /// view for the first day of the selected month. PayrollInProgress maps to
        /// AwaitingReviewInVessel, OnboardTreansacrionPending to NotStarted, PayrollClosure to
        /// PayrollPeriodClosed and GeneratePayslip to ReadyForPayslipGeneration. A stage not listed
        /// does nothing.
        /// </summary>
        private void OpenOffsignerNavigation(DashboardStatusTracker stage)
        {
            // Only a Vessel menu item yields a value, its Identifier. A Fleet item, any other item
            // type, and a null menu all give null. The same expression appears in every method
            // that builds a request.
            string fleetId = _selectedMenu != null && _selectedMenu.MenuItemType == UserMenuItemType.Fleet ? null : _selectedMenu?.MenuItemType == UserMenuItemType.Vessel ? _selectedMenu.Identifier : null;
            switch (stage)
            {
                case DashboardStatusTracker.OnboardTreansacrionPending:
                    VMService.ModuleNavigationService.GrossPayroll.NavigateCrewDetailsOffsignersView(fleetId, PayrollStatus.NotStarted, SelectedMonth != null ? new DateTime(SelectedMonth.Value.Year, SelectedMonth.Value.Month, 1) : new DateTime());
                    break;
                case DashboardStatusTracker.AwaitingReview:
                    VMService.ModuleNavigationService.GrossPayroll.NavigateCrewDetailsOffsignersView(fleetId, PayrollStatus.AwaitingReviewInOffice, SelectedMonth != null ? new DateTime(SelectedMonth.Value.Year, SelectedMonth.Value.Month, 1) : new DateTime());
                    break;
                case DashboardStatusTracker.PayrollInProgress:
                    VMService.ModuleNavigationService.GrossPayroll.NavigateCrewDetailsOffsignersView(fleetId, PayrollStatus.AwaitingReviewInVessel, SelectedMonth != null ? new DateTime(SelectedMonth.Value.Year, SelectedMonth.Value.Month, 1) : new DateTime());
                    break;
                case DashboardStatusTracker.PartialProcessed:
                    VMService.ModuleNavigationService.GrossPayroll.NavigateCrewDetailsOffsignersView(fleetId, PayrollStatus.PartialProcessed, SelectedMonth != null ? new DateTime(SelectedMonth.Value.Year, SelectedMonth.Value.Month, 1) : new DateTime());
                    break;
                case DashboardStatusTracker.PayrollProcessed:
                    VMService.ModuleNavigationService.GrossPayroll.NavigateCrewDetailsOffsignersView(fleetId, PayrollStatus.PayrollProcessed, SelectedMonth != null ? new DateTime(SelectedMonth.Value.Year, SelectedMonth.Value.Month, 1) : new DateTime());
                    break;
                case DashboardStatusTracker.PayrollClosure:
                    VMService.ModuleNavigationService.GrossPayroll.NavigateCrewDetailsOffsignersView(fleetId, PayrollStatus.PayrollPeriodClosed, SelectedMonth != null ? new DateTime(SelectedMonth.Value.Year, SelectedMonth.Value.Month, 1) : new DateTime());
                    break;
                case DashboardStatusTracker.GeneratePayslip:
                    VMService.ModuleNavigationService.GrossPayroll.NavigateCrewDetailsOffsignersView(fleetId, PayrollStatus.ReadyForPayslipGeneration, SelectedMonth != null ? new DateTime(SelectedMonth.Value.Year, SelectedMonth.Value.Month, 1) : new DateTime());
                    break;
                case DashboardStatusTracker.PayslipGenerated:
                    VMService.ModuleNavigationService.GrossPayroll.NavigateCrewDetailsOffsignersView(fleetId, PayrollStatus.PayslipGenerated, SelectedMonth != null ? new DateTime(SelectedMonth.Value.Year, SelectedMonth.Value.Month, 1) : new DateTime());
                    break;
            }
        }

        /// <summary>
        /// Same stage-to-status mapping and period start as OpenOffsignerNavigation. Every case
        /// calls OpenAwaitingReviewInOffice with the mapped status.
        /// </summary>
        private void OpenNavigations(DashboardStatusTracker stage)
        {
            string fleetId = _selectedMenu != null && _selectedMenu.MenuItemType == UserMenuItemType.Fleet ? null : _selectedMenu?.MenuItemType == UserMenuItemType.Vessel ? _selectedMenu.Identifier : null;
            switch (stage)
            {
                case DashboardStatusTracker.OnboardTreansacrionPending:
                    VMService.ModuleNavigationService.GrossPayroll.OpenAwaitingReviewInOffice(fleetId, PayrollStatus.NotStarted, SelectedMonth != null ? new DateTime(SelectedMonth.Value.Year, SelectedMonth.Value.Month, 1) : new DateTime());
                    break;
                case DashboardStatusTracker.AwaitingReview:
                    VMService.ModuleNavigationService.GrossPayroll.OpenAwaitingReviewInOffice(fleetId, PayrollStatus.AwaitingReviewInOffice, SelectedMonth != null ? new DateTime(SelectedMonth.Value.Year, SelectedMonth.Value.Month, 1) : new DateTime());
                    break;
                case DashboardStatusTracker.PayrollInProgress:
                    VMService.ModuleNavigationService.GrossPayroll.OpenAwaitingReviewInOffice(fleetId, PayrollStatus.AwaitingReviewInVessel, SelectedMonth != null ? new DateTime(SelectedMonth.Value.Year, SelectedMonth.Value.Month, 1) : new DateTime());
                    break;
                case DashboardStatusTracker.PartialProcessed:
                    VMService.ModuleNavigationService.GrossPayroll.OpenAwaitingReviewInOffice(fleetId, PayrollStatus.PartialProcessed, SelectedMonth != null ? new DateTime(SelectedMonth.Value.Year, SelectedMonth.Value.Month, 1) : new DateTime());
                    break;
                case DashboardStatusTracker.PayrollProcessed:
                    VMService.ModuleNavigationService.GrossPayroll.OpenAwaitingReviewInOffice(fleetId, PayrollStatus.PayrollProcessed, SelectedMonth != null ? new DateTime(SelectedMonth.Value.Year, SelectedMonth.Value.Month, 1) : new DateTime());
                    break;
                case DashboardStatusTracker.PayrollClosure:
                    VMService.ModuleNavigationService.GrossPayroll.OpenAwaitingReviewInOffice(fleetId, PayrollStatus.PayrollPeriodClosed, SelectedMonth != null ? new DateTime(SelectedMonth.Value.Year, SelectedMonth.Value.Month, 1) : new DateTime());
                    break;
                case DashboardStatusTracker.GeneratePayslip:
                    VMService.ModuleNavigationService.GrossPayroll.OpenAwaitingReviewInOffice(fleetId, PayrollStatus.ReadyForPayslipGeneration, SelectedMonth != null ? new DateTime(SelectedMonth.Value.Year, SelectedMonth.Value.Month, 1) : new DateTime());
                    break;
                case DashboardStatusTracker.PayslipGenerated:
                    VMService.ModuleNavigationService.GrossPayroll.OpenAwaitingReviewInOffice(fleetId, PayrollStatus.PayslipGenerated, SelectedMonth != null ? new DateTime(SelectedMonth.Value.Year, SelectedMonth.Value.Month, 1) : new DateTime());
                    break;
            }
        }

        /// <summary>
        /// Opens the payroll start view for the clicked vessel row. The start date is
        /// _selectedMonth exactly as stored, not set to day 1. The end is one month later minus one
        /// minute, so a start on the 1st at midnight ends at 23:59 on the last day of that month.
        /// Requires _selectedMonth to have a value whenever a row is passed, because .Value on an
        /// empty nullable throws InvalidOperationException.
        /// </summary>
        private void ViewVesselDetails(PayrollSummaryResponseViewModel selectedVesselItem)
        {
            string fleetId = _selectedMenu != null && _selectedMenu.MenuItemType == UserMenuItemType.Fleet ? null : _selectedMenu?.MenuItemType == UserMenuItemType.Vessel ? _selectedMenu.Identifier : null;

            if (selectedVesselItem != null)
            {
                Dictionary<string, object> navigationParameters = new Dictionary<string, object>()
                {
                    { "PayRollPeriodStartDate", _selectedMonth },{ "PayRollPeriodEndDate", _selectedMonth.Value.AddMonths(1).AddMinutes(-1) },
                    { "EarningDeductionItem", selectedVesselItem }, { "Status", _payrollStatusId },
                    { "FleetId", fleetId }
                };
                VMService.ModuleNavigationService.GrossPayroll.NavigatePayrollStartView(navigationParameters);
            }
        }

        /// <summary>
        /// The four loads share one newly created token and run at the same time. Each one catches
        /// its own cancellation and sets its own properties when it finishes, so the tiles can
        /// update in any order.
        /// </summary>
        private async Task GetData(DateTime selectedPeriod)
        {
            ReleaseCurrentCancelationToken();
            var cancelationToken = CreateCurrentCancelationToken();

            await Task.WhenAll(
                GetOverallStatusVesselCount(selectedPeriod, _selectedMenu, cancelationToken),
                GetOffsignerCrewCount(selectedPeriod, _selectedMenu, cancelationToken),
                GetShipManOfficeAllotmentCount(selectedPeriod, _selectedMenu, cancelationToken),
                GetPayCenterAllotmentCount(selectedPeriod, _selectedMenu, cancelationToken)
                );
        }

        /// <summary>
        /// Starts from a newly constructed empty count. If the call is cancelled that empty object
        /// stays, and since it is non-null the tile is rebuilt from it. A null reply from the
        /// service keeps the previous counts.
        /// </summary>
        private async Task GetOverallStatusVesselCount(DateTime seletedMonth, PayrollMenuHierarchyItem selectedMenu, CancellationToken token)
        {
            OverallPayrollStatusVesselCount count = new OverallPayrollStatusVesselCount();
            AddIsBusy();
            try
            {
                count = await VMService.DataService.GrossPayrollServiceCoreAPI.GetOverallPayrollStatusVesselCount(selectedMenu, seletedMonth, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (count != null)
            {
                OverallVesselCount = new OverallPayrollStatusVesselCountViewModel(count, NavigationContext, false);
            }
            // Passes the current stage back to the stage handler so the detail list follows the
            // new counts. The field is cleared first so the handler selects the stage again.
            if(SelectedStage.HasValue)
            {
                // Writing the backing field, not the property, skips Set, so no notification is
                // raised for the brief null. The handler's own assignment of the stage then raises
                // it.
                DashboardStatusTracker stage = SelectedStage.Value;
                _selectedStage = null;
                FilteringPayrollStages(stage);
            }
        }

        /// <summary>
        /// Same flow as GetOverallStatusVesselCount, for the off-signer counts and the off-signer
        /// stage.
        /// </summary>
        private async Task GetOffsignerCrewCount(DateTime selectedMonth, PayrollMenuHierarchyItem selectedMenu, CancellationToken token)
        {
            OverallPayrollStatusVesselCount crewCount = new OverallPayrollStatusVesselCount();
            AddIsBusy();
            try
            {
                crewCount = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollStatusOffSignerCount(selectedMenu, selectedMonth, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (crewCount != null)
            {
                TotalOffsignerCrewCount = new OverallPayrollStatusVesselCountViewModel(crewCount, NavigationContext, false);
            }
            // Passes the current off-signer stage back to its handler after a reload, with the
            // field cleared first so the handler selects the stage again.
            if(OffsignerStage.HasValue)
            {
                // FilteringOffSignerStatus selects when OffsignerStage differs from the stage,
                // which is why the field is cleared before the call.
                DashboardStatusTracker stage = OffsignerStage.Value;
                _offsignerStage = null;
                FilteringOffSignerStatus(stage);
            }
        }

        /// <summary>
        /// Same flow for the direct-payment counts. The stage is re-applied through the toggling
        /// direct-payment handler.
        /// </summary>
        private async Task GetShipManOfficeAllotmentCount(DateTime selectedMonth, PayrollMenuHierarchyItem selectedMenu, CancellationToken token)
        {
            OverallPayrollAllotmentCount allotmentCount = new OverallPayrollAllotmentCount();
            AddIsBusy();
            try
            {
                allotmentCount = await VMService.DataService.GrossPayrollServiceCoreAPI.GetOverallShipManOfficeAllotmentCount(selectedMenu, selectedMonth, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (allotmentCount != null)
            {
                TotalShipManOfficeAllotmentCount = new OverallPayrollAllotmentCountViewModel(allotmentCount, NavigationContext, false);
            }
            // Passes the current direct-payment stage back to its handler after a reload, with
            // the field cleared first so the handler selects the stage again.
            if(ShipManOfficeAllotmentStage != null)
            {
                // With the field cleared, FilteringShipManOfficeAllotmentNavigation takes its
                // select branch and rebuilds the allotment list.
                DashboardAllotmentStatusTracker stage = ShipManOfficeAllotmentStage.Value;
                _shipManOfficeAllotmentStage = null;
                FilteringShipManOfficeAllotmentNavigation(stage);
            }
        }

        /// <summary>
        /// Starts from null. Cancellation, a null reply or an empty list all leave both pay-center
        /// lists as they were, so the previous month's lists stay shown.
        /// </summary>
        private async Task GetPayCenterAllotmentCount(DateTime selectedMonth, PayrollMenuHierarchyItem selectedMenu, CancellationToken token)
        {
            List<OverallPayrollAllotmentCountDetails> allotmentCount = null;
            AddIsBusy();
            try
            {
                allotmentCount = await VMService.DataService.GrossPayrollServiceCoreAPI.GetOverallPayCenterAllotmentCount(selectedMenu, selectedMonth, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (allotmentCount != null && allotmentCount.Any())
            {
                // Both lists are built from the same reply: the fund-request list leaves out
                // bank-file and closure entries, and the bank-file list keeps only the bank-file
                // entries.
                SetPayrollAllotmentCountDetailListForFundRequest(allotmentCount);
                SetPayrollAllotmentCountDetailListForBankFiles(allotmentCount);
            }
            // The pay-center handler does not toggle, so calling it again only rebuilds the list.
            // It runs only when a non-blank status was stored and the pay-center tracker is still
            // set.
            if (!string.IsNullOrWhiteSpace(_selectedFundRequestStatus) && PayCenterAllotmentStage.HasValue)
            {
                FilteringPayCenterAllotmentNavigation(_selectedFundRequestStatus);
            }
        }


        /// <summary>
        /// Toggles the payroll stage filter: clicking the current stage clears it, and any other
        /// stage selects it. The switch runs in both cases, so a toggle-off still updates
        /// StageName, _payrollStatusId and the flags. Only InitialiseCrewDetails skips its load,
        /// because SelectedStage is then null.
        /// </summary>
        private void FilteringPayrollStages(DashboardStatusTracker stage)
        {
            // Set first; the switch clears it only for OnboardTreansacrionPending and
            // AwaitingReview.
            StageFilterFlag = true;

            // A nullable compared with an enum value is false when SelectedStage is null, so the
            // first click always selects.
            if (SelectedStage == stage)
            {
                SelectedStage = null;
                OffsignerStage = null;
                ShipManOfficeAllotmentStage = null;
                PayCenterAllotmentStage = null;
                CommentsFlag = false;
                FileStatusFlag = false;
                ContributionFlag = false;
            }
            else
            {
                // The other three trackers are cleared in both branches, so at most one area stays
                // selected.
                SelectedStage = stage;
                OffsignerStage = null;
                ShipManOfficeAllotmentStage = null;
                PayCenterAllotmentStage = null;
                CommentsFlag = false;
                FileStatusFlag = false;
                ContributionFlag = false;
            }

            // Each case loads the crew list with the PayrollStatus key for the stage and stores
            // that key for ViewVesselDetails. For example, AwaitingReview uses the
            // AwaitingReviewInOffice key and sets ContributionFlag.
            switch (stage)
            {
                case DashboardStatusTracker.OnboardTreansacrionPending:
                    StageFilterFlag = false;
                    InitialiseCrewDetails(EnumsHelper.GetKeyValue(PayrollStatus.NotStarted));
                    StageName = EnumsHelper.GetDescription(DashboardStatusTracker.OnboardTreansacrionPending);
                    ContributionFlag = true;
                    _payrollStatusId = EnumsHelper.GetKeyValue(PayrollStatus.NotStarted);
                    break;
                case DashboardStatusTracker.AwaitingReview:
                    StageFilterFlag = false;
                    InitialiseCrewDetails(EnumsHelper.GetKeyValue(PayrollStatus.AwaitingReviewInOffice));
                    StageName = EnumsHelper.GetDescription(DashboardStatusTracker.AwaitingReview);
                    ContributionFlag = true;
                    _payrollStatusId = EnumsHelper.GetKeyValue(PayrollStatus.AwaitingReviewInOffice);
                    break;
                // The in-progress tile uses the AwaitingReviewInVessel status key.
                case DashboardStatusTracker.PayrollInProgress:
                    InitialiseCrewDetails(EnumsHelper.GetKeyValue(PayrollStatus.AwaitingReviewInVessel));
                    StageName = EnumsHelper.GetDescription(DashboardStatusTracker.PayrollInProgress);
                    _payrollStatusId = EnumsHelper.GetKeyValue(PayrollStatus.AwaitingReviewInVessel);
                    break;
                case DashboardStatusTracker.PartialProcessed:
                    InitialiseCrewDetails(EnumsHelper.GetKeyValue(PayrollStatus.PartialProcessed));
                    StageName = EnumsHelper.GetDescription(DashboardStatusTracker.PartialProcessed);
                    CommentsFlag = true;
                    _payrollStatusId = EnumsHelper.GetKeyValue(PayrollStatus.PartialProcessed);
                    break;
                case DashboardStatusTracker.PayrollProcessed:
                    InitialiseCrewDetails(EnumsHelper.GetKeyValue(PayrollStatus.PayrollProcessed));
                    StageName = EnumsHelper.GetDescription(DashboardStatusTracker.PayrollProcessed);
                    FileStatusFlag = true;
                    _payrollStatusId = EnumsHelper.GetKeyValue(PayrollStatus.PayrollProcessed);
                    break;
                case DashboardStatusTracker.PayrollClosure:
                    InitialiseCrewDetails(EnumsHelper.GetKeyValue(PayrollStatus.PayrollPeriodClosed));
                    StageName = EnumsHelper.GetDescription(DashboardStatusTracker.PayrollClosure);
                    _payrollStatusId = EnumsHelper.GetKeyValue(PayrollStatus.PayrollPeriodClosed);
                    break;
                case DashboardStatusTracker.GeneratePayslip:
                    InitialiseCrewDetails(EnumsHelper.GetKeyValue(PayrollStatus.ReadyForPayslipGeneration));
                    StageName = EnumsHelper.GetDescription(DashboardStatusTracker.GeneratePayslip);
                    _payrollStatusId = EnumsHelper.GetKeyValue(PayrollStatus.ReadyForPayslipGeneration);
                    break;
                case DashboardStatusTracker.PayslipGenerated:
                    InitialiseCrewDetails(EnumsHelper.GetKeyValue(PayrollStatus.PayslipGenerated));
                    StageName = EnumsHelper.GetDescription(DashboardStatusTracker.PayslipGenerated);
                    _payrollStatusId = EnumsHelper.GetKeyValue(PayrollStatus.PayslipGenerated);
                    break;
                // Any other value leaves only the flag resets made above.
                default:
                    break;
            }
        }

        /// <summary>
        /// Toggles the off-signer stage filter. All four column flags are reset before anything
        /// else. Unlike the payroll handler, a toggle-off skips the switch, so StageName keeps its
        /// previous text and no list is rebuilt.
        /// </summary>
        private void FilteringOffSignerStatus(DashboardStatusTracker stage)
        {
            IsOnBoardColumnVisible = false;
            IsContractualEarningVisible = false;
            IsFileSentToMasterVisible = false;
            IsOffSignerContributionVisible = false;
            StageFilterFlag = true;
            if (OffsignerStage == stage)
            {
                OffsignerStage = null;
                SelectedStage = null;
                ShipManOfficeAllotmentStage = null;
                PayCenterAllotmentStage = null;
                // A chained assignment, evaluated right to left, that sets all four to false.
                ContributionFlag = CommentsFlag = IsOnBoardColumnVisible = FileStatusFlag = false;
            }
            else
            {
                OffsignerStage = stage;
                SelectedStage = null;
                ShipManOfficeAllotmentStage = null;
                PayCenterAllotmentStage = null;
                ContributionFlag = CommentsFlag = IsOnBoardColumnVisible = FileStatusFlag = false;

                // OffsignerStage is assigned before this switch, so the guard in
                // InitialiseOffSignerCrewList passes.
                switch (stage)
                {
                    // This stage and PayrollInProgress use fixed headings, while the others use
                    // the enum description.
                    case DashboardStatusTracker.OnboardTreansacrionPending:
                        StageFilterFlag = false;
                        InitialiseOffSignerCrewList(new List<string>() { EnumsHelper.GetKeyValue(PayrollStatus.NotStarted) });
                        StageName = "Onboard TXN Pending from Vessel";
                        IsOnBoardColumnVisible = true;
                        ContributionFlag = true;
                        break;
                    case DashboardStatusTracker.AwaitingReview:
                        StageFilterFlag = false;
                        IsContractualEarningVisible = true;
                        IsOffSignerContributionVisible = true;
                        InitialiseOffSignerCrewList(new List<string>() { EnumsHelper.GetKeyValue(PayrollStatus.AwaitingReviewInOffice) });
                        StageName = EnumsHelper.GetDescription(DashboardStatusTracker.AwaitingReview);
                        ContributionFlag = true;
                        break;
                    case DashboardStatusTracker.PayrollInProgress:
                        IsContractualEarningVisible = true;
                        IsOffSignerContributionVisible = true;
                        InitialiseOffSignerCrewList(new List<string>() { EnumsHelper.GetKeyValue(PayrollStatus.AwaitingReviewInVessel) });
                        StageName = "Payroll Processing In Progress Vessels";
                        break;
                    case DashboardStatusTracker.PartialProcessed:
                        IsContractualEarningVisible = true;
                        IsOffSignerContributionVisible = true;
                        // Partial processing requests two statuses, ReviewCompletedInVessel and
                        // NoPayprocessedDueToBudgetIssue, in one list.
                        InitialiseOffSignerCrewList(new List<string>() { EnumsHelper.GetKeyValue(PayrollStatus.ReviewCompletedInVessel), EnumsHelper.GetKeyValue(PayrollStatus.NoPayprocessedDueToBudgetIssue) });
                        StageName = EnumsHelper.GetDescription(DashboardStatusTracker.PartialProcessed);
                        CommentsFlag = true;
                        break;
                    case DashboardStatusTracker.PayrollProcessed:
                        IsContractualEarningVisible = true;
                        IsOffSignerContributionVisible = true;
                        InitialiseOffSignerCrewList(new List<string>() { EnumsHelper.GetKeyValue(PayrollStatus.PayrollProcessed) });
                        StageName = EnumsHelper.GetDescription(DashboardStatusTracker.PayrollProcessed);
                        FileStatusFlag = true;
                        break;
                    // The only stage that shows the file-sent-to-master column.
                    case DashboardStatusTracker.PayrollClosure:
                        IsContractualEarningVisible = true;
                        IsOffSignerContributionVisible = true;
                        IsFileSentToMasterVisible = true;
                        InitialiseOffSignerCrewList(new List<string>() { EnumsHelper.GetKeyValue(PayrollStatus.PayrollPeriodClosed) });
                        StageName = EnumsHelper.GetDescription(DashboardStatusTracker.PayrollClosure);
                        break;
                    case DashboardStatusTracker.GeneratePayslip:
                        IsContractualEarningVisible = true;
                        IsOffSignerContributionVisible = true;
                        InitialiseOffSignerCrewList(new List<string>() { EnumsHelper.GetKeyValue(PayrollStatus.ReadyForPayslipGeneration) });
                        StageName = EnumsHelper.GetDescription(DashboardStatusTracker.GeneratePayslip);
                        break;
                    case DashboardStatusTracker.PayslipGenerated:
                        IsContractualEarningVisible = true;
                        IsOffSignerContributionVisible = true;
                        InitialiseOffSignerCrewList(new List<string>() { EnumsHelper.GetKeyValue(PayrollStatus.PayslipGenerated) });
                        StageName = EnumsHelper.GetDescription(DashboardStatusTracker.PayslipGenerated);
                        break;
                }
            }
        }

        /// <summary>
        /// Builds the direct-payment allotment list only while ShipManOfficeAllotmentStage is set.
        /// The status sent to the list comes from that tracker, and the request holds the first day
        /// of the month and the fleetId.
        /// </summary>
        private void InitialiseShipManOfficeAllotmentDetails(string allotmentStatus)
        {
            if (ShipManOfficeAllotmentStage.HasValue)
            {
                string fleetId = _selectedMenu != null && _selectedMenu.MenuItemType == UserMenuItemType.Fleet ? null : _selectedMenu?.MenuItemType == UserMenuItemType.Vessel ? _selectedMenu.Identifier : null;
                // A new collection view model replaces the previous one on every call. The true
                // flag here is the one thing that differs from the pay-center list, which passes
                // false.
                AllotmentDetailsList = new DashboardAllotmentDetailsCollectionViewModel(NavigationContext, true);
                AllotmentDetailsList.SetRequestParameter(new PayrollSummaryRequest()
                {
                    FromDate = SelectedMonth != null ? new DateTime(SelectedMonth.Value.Year, SelectedMonth.Value.Month, 1) : new DateTime(),
                    FleetId = fleetId
                }, ShipManOfficeAllotmentStage.Value);

                AllotmentDetailsList.Refresh();
            }
        }

        /// <summary>
        /// Selects a pay-center status and does not toggle. The other three trackers are cleared,
        /// the raw status is stored for reloads, the status is mapped to a tracker and a heading,
        /// and the detail list is built with the status, or with the fallback ids when the status
        /// is blank.
        /// </summary>
        private void FilteringPayCenterAllotmentNavigation(string fundRequestStatus)
        {
            ShipManOfficeAllotmentStage = null;
            OffsignerStage = null;
            SelectedStage = null;
            _selectedFundRequestStatus = fundRequestStatus;
            // The tab names come from AllotmentTab: each key is taken and turned back into the
            // enum name.
            string displayTextFundRequest = EnumsHelper.GetEnumNameFromKeyValue(typeof(AllotmentTab), EnumsHelper.GetKeyValue(AllotmentTab.FundRequest).ToString());
            string displayTextBankFile = EnumsHelper.GetEnumNameFromKeyValue(typeof(AllotmentTab), EnumsHelper.GetKeyValue(AllotmentTab.BankFile).ToString());

            // A blank status falls back to the "All" entry's comma-joined ids. When there are
            // several ids that string matches none of the single keys below, so the final else
            // branch is taken.
            if (string.IsNullOrWhiteSpace(fundRequestStatus) && _allPayrollAllotmentCountDetails != null && !string.IsNullOrWhiteSpace(_allPayrollAllotmentCountDetails.FundingStatusId))
            {
                fundRequestStatus = _allPayrollAllotmentCountDetails.FundingStatusId;
            }

            if (fundRequestStatus == EnumsHelper.GetKeyValue(FundRequestStatuses.Pending))
            {
                PayCenterAllotmentStage = DashboardAllotmentStatusTracker.FundRequestPending;
                StageName = displayTextFundRequest + " - " + EnumsHelper.GetDescription(FundRequestStatuses.Pending);
            }
            else if (fundRequestStatus == EnumsHelper.GetKeyValue(FundRequestStatuses.PartiallyProcessed))
            {
                PayCenterAllotmentStage = DashboardAllotmentStatusTracker.FundRequestPartialProcessed;
                StageName = displayTextFundRequest + " - " + EnumsHelper.GetDescription(FundRequestStatuses.PartiallyProcessed);
            }
            else if(fundRequestStatus == EnumsHelper.GetKeyValue(FundRequestStatuses.Processed))
            {
                PayCenterAllotmentStage = DashboardAllotmentStatusTracker.FundRequestProcessed;
                StageName = displayTextFundRequest + " - " + EnumsHelper.GetDescription(FundRequestStatuses.Processed);
            }
            else if (fundRequestStatus == EnumsHelper.GetKeyValue(FundRequestStatuses.BankFileGenerationPending))
            {
                // The bank-file pending status is shown under the BankFileReceived tracker with
                // the bank-file heading. NavigationToAllotment then opens the BankFile tab.
                PayCenterAllotmentStage = DashboardAllotmentStatusTracker.BankFileReceived;
                StageName = displayTextBankFile + " - " + EnumsHelper.GetDescription(FundRequestStatuses.BankFileGenerationPending);
            }
            else
            {
                // Any unmatched status, including a joined list of ids, is shown as "All" under
                // the fund-request heading.
                PayCenterAllotmentStage = DashboardAllotmentStatusTracker.All;
                StageName = displayTextFundRequest + " - All";
            }

            // The status string after fallback is used here, so for "All" the list request carries
            // every joined id.
            InitialisePayCenterAllotmentDetails(fundRequestStatus);
        }

        /// <summary>
        /// Has no guard on the tracker and always builds a new list. The request holds the first
        /// day of the selected month and the fleetId, and the status string is passed on as given.
        /// </summary>
        private void InitialisePayCenterAllotmentDetails(string fundRequestStatus)
        {
            string fleetId = _selectedMenu != null && _selectedMenu.MenuItemType == UserMenuItemType.Fleet ? null : _selectedMenu?.MenuItemType == UserMenuItemType.Vessel ? _selectedMenu.Identifier : null;

            PayrollSummaryRequest request = new PayrollSummaryRequest()
            {
                FromDate = SelectedMonth != null ? new DateTime(SelectedMonth.Value.Year, SelectedMonth.Value.Month, 1) : new DateTime(),
                FleetId = fleetId
            };

            AllotmentDetailsList = new DashboardAllotmentDetailsCollectionViewModel(NavigationContext, false);
            AllotmentDetailsList.SetRequestParameterForFundRequest(request, fundRequestStatus);

            AllotmentDetailsList.Refresh();
        }


        /// <summary>
        /// Filtering and handling Allotment details for Shipmanoffice
        /// </summary>
        /// <param name="stage"></param>
        private void FilteringShipManOfficeAllotmentNavigation(DashboardAllotmentStatusTracker stage)
        {
            if (ShipManOfficeAllotmentStage == stage)
            {
                ShipManOfficeAllotmentStage = null;
                PayCenterAllotmentStage = null;
                OffsignerStage = null;
                SelectedStage = null;
            }
            else
            {
                // Must be assigned before the switch, because
                // InitialiseShipManOfficeAllotmentDetails does nothing while this tracker is null.
                ShipManOfficeAllotmentStage = stage;
                PayCenterAllotmentStage = null;
                OffsignerStage = null;
                SelectedStage = null;

                // Heading prefix taken from the DirectPayment enum name, found through its key.
                string displayText = EnumsHelper.GetEnumNameFromKeyValue(typeof(AllotmentTab), EnumsHelper.GetKeyValue(AllotmentTab.DirectPayment).ToString());

                switch (stage)
                {
                    // The "All" tile loads with the AllAllotments key, not the All key.
                    case DashboardAllotmentStatusTracker.All:
                        InitialiseShipManOfficeAllotmentDetails(EnumsHelper.GetKeyValue(DashboardAllotmentStatusTracker.AllAllotments));
                        StageName = displayText + " - " + EnumsHelper.GetDescription(DashboardAllotmentStatusTracker.All);
                        break;
                    case DashboardAllotmentStatusTracker.FundRequestPending:
                        InitialiseShipManOfficeAllotmentDetails(EnumsHelper.GetKeyValue(DashboardAllotmentStatusTracker.FundRequestPending));
                        StageName = displayText + " - " + EnumsHelper.GetDescription(DashboardAllotmentStatusTracker.FundRequestPending);
                        break;
                    case DashboardAllotmentStatusTracker.FundRequestPartialProcessed:
                        InitialiseShipManOfficeAllotmentDetails(EnumsHelper.GetKeyValue(DashboardAllotmentStatusTracker.FundRequestPartialProcessed));
                        StageName = displayText + " - " + EnumsHelper.GetDescription(DashboardAllotmentStatusTracker.FundRequestPartialProcessed);
                        break;
                    case DashboardAllotmentStatusTracker.FundRequestProcessed:
                        InitialiseShipManOfficeAllotmentDetails(EnumsHelper.GetKeyValue(DashboardAllotmentStatusTracker.FundRequestProcessed));
                        StageName = displayText + " - " + EnumsHelper.GetDescription(DashboardAllotmentStatusTracker.FundRequestProcessed);
                        break;
                }
            }
        }

        /// <summary>
        /// Builds the fund-request tile list by leaving out bank-file-pending and closure-pending
        /// entries, then puts an "All" entry first. That entry sums the remaining counts and joins
        /// their ids. For example, Pending 3, Processed 5 and BankFileGenerationPending 2 give [All
        /// 8, Pending 3, Processed 5]. FailedBankTransactionCount then becomes 8.
        /// </summary>
        private void SetPayrollAllotmentCountDetailListForFundRequest(List<OverallPayrollAllotmentCountDetails> payrollAllotmentCountDetailList)
        {
            List<OverallPayrollAllotmentCountDetails> result = payrollAllotmentCountDetailList.Where(item => item.FundingStatusId != EnumsHelper.GetKeyValue(FundRequestStatuses.BankFileGenerationPending) && item.FundingStatusId != EnumsHelper.GetKeyValue(FundRequestStatuses.ClosurePending)).ToList();
                        
            _allPayrollAllotmentCountDetails = new OverallPayrollAllotmentCountDetails()
            {
                AllotmentCount = payrollAllotmentCountDetailList.Where(item => item.FundingStatusId != EnumsHelper.GetKeyValue(FundRequestStatuses.BankFileGenerationPending) && item.FundingStatusId != EnumsHelper.GetKeyValue(FundRequestStatuses.ClosurePending)).Sum(item => item.AllotmentCount),
                FundingStatusColor = "#606093",
                FundingStatusDescription = "All",
                FundingStatusId = string.Join(",",payrollAllotmentCountDetailList.Where(item => item.FundingStatusId != EnumsHelper.GetKeyValue(FundRequestStatuses.BankFileGenerationPending) && item.FundingStatusId != EnumsHelper.GetKeyValue(FundRequestStatuses.ClosurePending)).Select(item => item.FundingStatusId))
            };

            // The same instance is stored in _allPayrollAllotmentCountDetails and is also the
            // list's first item, which the pay-center handler reads for its fallback.
            result.Insert(0, _allPayrollAllotmentCountDetails);
            FailedBankTransactionCount = _allPayrollAllotmentCountDetails.AllotmentCount;
            PayrollAllotmentCountDetailsListForFundRequest = result;
        }

        /// <summary>
        /// Keeps only the bank-file-pending entries and puts a synthesized entry first. That entry
        /// carries the Processed entry's count, or 0 when there is none, and uses the Processed key
        /// as its id. For the example above the result is [5 with the Processed id,
        /// BankFileGenerationPending 2]. If there are duplicate Processed entries, the first one
        /// wins.
        /// </summary>
        private void SetPayrollAllotmentCountDetailListForBankFiles(List<OverallPayrollAllotmentCountDetails> payrollAllotmentCountDetailList)
        {
            List<OverallPayrollAllotmentCountDetails> result = payrollAllotmentCountDetailList.Where(item => item.FundingStatusId == EnumsHelper.GetKeyValue(FundRequestStatuses.BankFileGenerationPending)).ToList();
            result.Insert(0, new OverallPayrollAllotmentCountDetails()
            {
                AllotmentCount = payrollAllotmentCountDetailList.Any(item => item.FundingStatusId == EnumsHelper.GetKeyValue(FundRequestStatuses.Processed)) ? payrollAllotmentCountDetailList.FirstOrDefault(item => item.FundingStatusId == EnumsHelper.GetKeyValue(FundRequestStatuses.Processed)).AllotmentCount : 0,
                FundingStatusColor = "#606093",
                FundingStatusDescription = "Bank File Generation Pending",
                FundingStatusId = EnumsHelper.GetKeyValue(FundRequestStatuses.Processed)
            });
            PayrollAllotmentCountDetailsListForBankFiles = result;
        }

        /// <summary>
        /// Same pattern as the other refresh commands. It reloads the pay-center lists and applies
        /// the stored status again when one is active.
        /// </summary>
        private void RefreshFundRequestAllotmentCount()
        {
            ReleaseCurrentCancelationToken();
            var cancelationToken = CreateCurrentCancelationToken();

            if (_selectedMonth.HasValue)
                _ = GetPayCenterAllotmentCount(_selectedMonth.Value, _selectedMenu, cancelationToken);
        }

        /// <summary>
        /// Builds the payroll summary list only while SelectedStage is set, so a toggle-off in
        /// FilteringPayrollStages loads nothing. The list receives the fleetId, the status key and
        /// the first day of the selected month, and loads itself through Refresh.
        /// </summary>
        private void InitialiseCrewDetails(string payrollStatus)
        {
            if (SelectedStage.HasValue)
            {
                string fleetId = _selectedMenu != null && _selectedMenu.MenuItemType == UserMenuItemType.Fleet ? null : _selectedMenu?.MenuItemType == UserMenuItemType.Vessel ? _selectedMenu.Identifier : null;
                PayrollSummaryList = new PayrollSummaryResponseCollectionViewModel(NavigationContext, fleetId, payrollStatus, SelectedMonth != null ? new DateTime(SelectedMonth.Value.Year, SelectedMonth.Value.Month, 1) : new DateTime());
                PayrollSummaryList.Refresh();
            }
        }

        /// <summary>
        /// Builds the off-signer crew list only while OffsignerStage is set. The range runs from
        /// the first day of the month to one second before the next month: a month starting on the
        /// 1st ends at 23:59:59 on its last day.
        /// </summary>
        private void InitialiseOffSignerCrewList(List<string> payrollStatus)
        {
            if (OffsignerStage.HasValue)
            {
                PayrollSummaryRequest request = null;
                string fleetId = _selectedMenu != null && _selectedMenu.MenuItemType == UserMenuItemType.Fleet ? null : _selectedMenu?.MenuItemType == UserMenuItemType.Vessel ? _selectedMenu.Identifier : null;
                PayrollSummaryRequest parameter = new PayrollSummaryRequest()
                {
                    FleetId = fleetId,
                    FromDate = SelectedMonth != null ? new DateTime(SelectedMonth.Value.Year, SelectedMonth.Value.Month, 1) : new DateTime(),
                    ToDate = SelectedMonth != null ? new DateTime(SelectedMonth.Value.Year, SelectedMonth.Value.Month, 1).AddMonths(1).AddSeconds(-1) : new DateTime(),
                    StatusIdList = payrollStatus
                };
                request = parameter;
                OffsignerCrewList = new OffSignerCrewDetailCollectionViewModel(NavigationContext);
                OffsignerCrewList.SetRequestParameter(request);
                OffsignerCrewList.Refresh();
            }
        }

        /// <summary>
        /// Called from the SelectedMonth setter after Set has already stored the value. The period
        /// text ends one minute before the same day of the next month. The load task is not
        /// awaited, so the four trackers are cleared while the new counts are still loading.
        /// </summary>
        private void SelectedYearChanged(DateTime selectedYear)
        {
            _selectedMonth = selectedYear;
            // Constants.ApplicationDateFormat is applied to both ends. Since the start is not set
            // to day 1, a mid-month value gives a mid-month range.
            StatusMonth = _selectedMonth.Value.ToString(Constants.ApplicationDateFormat) + " - " + _selectedMonth.Value.AddMonths(1).AddMinutes(-1).ToString(Constants.ApplicationDateFormat);
            Task task = GetData(selectedYear);

            // Clearing through the properties raises a change for each tracker that was set, so
            // the detail panes reset for the new month.
            if (SelectedStage != null || OffsignerStage != null || ShipManOfficeAllotmentStage != null || PayCenterAllotmentStage != null)
            {
                SelectedStage = null;
                OffsignerStage = null;
                ShipManOfficeAllotmentStage = null;
                PayCenterAllotmentStage = null;
            }
        }

        /// <summary>
        /// Reacts only to GrossPayrollParameters that carry a date. The menu and month fields are
        /// written directly, which skips the SelectedMonth setter: StatusMonth is not rebuilt and
        /// the trackers are not cleared here. The load is started without waiting, and base.Refresh
        /// runs in every case.
        /// </summary>
        public override void Refresh(object parameter)
        {
            _parameters = parameter as GrossPayrollParameters;
            if (_parameters != null && _parameters.SelectedDate.HasValue)
            {
                _selectedMenu = _parameters.SelectedMenu;
                _selectedMonth = _parameters.SelectedDate;
                _ = GetData(_parameters.SelectedDate.Value);
            }
            base.Refresh(parameter);
        }

        /// <summary>
        /// Drops the cached command instances so the next getter access creates new ones. The
        /// trackers are cleared through their properties, which raise notifications. Child view
        /// models that have Cleanup get it, collections are cleared, and base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            _offsignerPaidStatus = null;
            _shipManOfficeAllotmentCommand = null;
            _payCenterAllotmentCommand = null;
            _commonPayrollStageCommand = null;
            _payrollProcessStageCommand = null;
            _selectedMenu = null;
            _commonOffsignerStageCommand = null;
            _refreshOverallStatusCommand = null;
            _refreshOffsignersStatusCommand = null;
            _refreshDirectPaymentCommand = null;
            _refreshFundRequestCommand = null;

            ShipManOfficeAllotmentStage = null;
            PayCenterAllotmentStage = null;
            OffsignerStage = null;
            SelectedStage = null;
            _viewVesselDetailsCommand = null;
            // Cleared before the reference is dropped, so anything bound to the collection sees it
            // empty.
            if (OffsignerCollection != null)
            {
                OffsignerCollection.Clear();
                OffsignerCollection = null;
            }
            if (OffsignerList != null)
            {
                OffsignerList.Clear();
                OffsignerList = null;
            }
            // These are cleared through their properties, so the view is notified.
            if (OverallVesselCount != null)
            {
                OverallVesselCount.Cleanup();
                OverallVesselCount = null;
            }
            if (CountOfOffsigner != null)
            {
                CountOfOffsigner.Cleanup();
                CountOfOffsigner = null;
            }
            if (TotalOffsignerCrewCount != null)
            {
                TotalOffsignerCrewCount.Cleanup();
                TotalOffsignerCrewCount = null;
            }
            // From here on the backing fields are used, so no PropertyChanged is raised for these
            // lists.
            if (_payrollSummaryList != null)
            {
                _payrollSummaryList.Cleanup();
                _payrollSummaryList = null;
            }
            if (_offsignerCrewList != null)
            {
                _offsignerCrewList.Cleanup();
                _offsignerCrewList = null;
            }
            if (_allotmentDetailsList != null)
            {
                _allotmentDetailsList.Cleanup();
                _allotmentDetailsList = null;
            }
            // Lists are cleared before the references are dropped.
            if (_payrollAllotmentCountDetailsListForFundRequest != null)
            {
                _payrollAllotmentCountDetailsListForFundRequest.Clear();
                _payrollAllotmentCountDetailsListForFundRequest = null;
            }
            if(_payrollAllotmentCountDetailsListForBankFiles != null)
            {
                _payrollAllotmentCountDetailsListForBankFiles.Clear();
                _payrollAllotmentCountDetailsListForBankFiles = null;
            }
            if(_allPayrollAllotmentCountDetails != null)
            {
                _allPayrollAllotmentCountDetails = null;
            }
            // Runs after this class has released its own state.
            base.Cleanup();
        }
    }
}
