/*
 * Loads and shows the pay summary for one crew member in one pay period. Refresh reads the pay
 * period, crew and client from a dictionary parameter and builds a request from them. GetData then
 * loads data in stages: adjustment pay scales first, then transactions and the balance summary
 * together, then service records and accumulators for crew who are not extra crew. The
 * transactions are split into earnings, deduction, expense and contribution lists, and their
 * per-line rounded totals go into the shared CrewBalanceSummaryDetail, from which Balance,
 * FinalBalance and seven pay summary rows are derived. Saves in the adjustment collections and
 * accumulator history change messages reload the screen through OnRefresh, which replays the
 * stored parameter.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    /// <summary>
    /// Payroll summary for one crew member in one pay period. It loads earnings, deductions,
    /// expenses, contributions, accumulators and service records, then derives Balance and
    /// FinalBalance and builds the pay summary rows from them.
    /// </summary>
    public class CrewSummaryStartViewModel : BaseNavigationViewModel
    {
        #region Variables

        /// <summary>
        /// Built by Refresh from the crew, period and client contexts. Every data load, the input
        /// details fetch and both navigation commands read their ids from it, and CleanUpProperties
        /// sets it back to null.
        /// </summary>
        private PayrollCrewDetailRequest _request = null;
        /// <summary>
        /// Holds the parameter last given to Refresh, after any string source has been expanded
        /// into a dictionary. OnRefresh replays it.
        /// </summary>
        private object _parameter = null;
        /// <summary>
        /// Holds the client's manual adjustment pay scales, loaded before transactions.
        /// GetPayrollCrewTransaction splits it by pay attribute into the pay scale list that each
        /// adjustment collection receives.
        /// </summary>
        private List<ManualAdjustmentResponse> _adjustmentList = null;
        /// <summary>
        /// Holds the raw transactions for the crew and period. The earnings, deduction, expense and
        /// contribution lists are all filtered views of this one list.
        /// </summary>
        private List<PayrollCrewTransactionDetail> _crewTransactions = null;
        /// <summary>
        /// Assigned once in the constructor and handed to each adjustment collection as its
        /// after-save callback.
        /// </summary>
        private Action<bool> _refreshCrewSummaryAfterSave = null;
        /// <summary>
        /// Says whether the screen was opened from the crew offsigner screen. It is passed on to
        /// the adjustment collections and to the add/edit accumulator dialog.
        /// </summary>
        private bool _isFromCrewOffsignerScreen;

        #endregion Variables

        #region Properties

        private SpecialisedObservableCollection<PayrollCrewServiceDetailViewModel> _serviceRecordList;

        /// <summary>
        /// Replaced rather than filled by GetPayrollCrewService, and only when the service returns
        /// rows. It is never loaded for extra crew.
        /// </summary>
        public SpecialisedObservableCollection<PayrollCrewServiceDetailViewModel> ServiceRecordList
        {
            get { return _serviceRecordList; }
            set { Set(() => ServiceRecordList, ref _serviceRecordList, value); }
        }

        private SpecialisedObservableCollection<CrewAccumulatorDetailViewModel> _accumulatorList;

        public SpecialisedObservableCollection<CrewAccumulatorDetailViewModel> AccumulatorList
        {
            get { return _accumulatorList; }
            set { Set(() => AccumulatorList, ref _accumulatorList, value); }
        }

        private CrewTransactionAdjustmentCollectionViewModel _additionalEarningList;

        /// <summary>
        /// Holds the AdditionalEarnings and DeductionsInTax pay attributes together. Its rounded
        /// values make up part of TotalEarnings.
        /// </summary>
        public CrewTransactionAdjustmentCollectionViewModel AdditionalEarningList
        {
            get { return _additionalEarningList; }
            set { Set(() => AdditionalEarningList, ref _additionalEarningList, value); }
        }

        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> _contractualEarningList;

        /// <summary>
        /// Assigned only when at least one additional-earning or deductions-in-tax transaction
        /// exists. GetData counts a null list as processed payroll.
        /// </summary>
        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> ContractualEarningList
        {
            get { return _contractualEarningList; }
            set { Set(() => ContractualEarningList, ref _contractualEarningList, value); }
        }

        private CrewTransactionAdjustmentCollectionViewModel _deductionList;

        /// <summary>
        /// Deductions are listed in DeductionColumnSortOrder order first, and any others follow by
        /// name. Their rounded values sum to TotalDeduction.
        /// </summary>
        public CrewTransactionAdjustmentCollectionViewModel DeductionList
        {
            get { return _deductionList; }
            set { Set(() => DeductionList, ref _deductionList, value); }
        }

        private CrewTransactionAdjustmentCollectionViewModel _expenseList;

        public CrewTransactionAdjustmentCollectionViewModel ExpenseList
        {
            get { return _expenseList; }
            set { Set(() => ExpenseList, ref _expenseList, value); }
        }

        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> _contributionList;

        /// <summary>
        /// Used for display only. Contributions feed no total and no balance.
        /// </summary>
        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> ContributionList
        {
            get { return _contributionList; }
            set { Set(() => ContributionList, ref _contributionList, value); }
        }

        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> _paySummaryList;

        /// <summary>
        /// GetPaySummaryList rebuilds this from CrewBalanceSummaryDetail after every load.
        /// </summary>
        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> PaySummaryList
        {
            get { return _paySummaryList; }
            set { Set(() => PaySummaryList, ref _paySummaryList, value); }
        }

        private PayrollCrewSummaryResponseViewModel _crewDetail;

        public PayrollCrewSummaryResponseViewModel CrewDetail
        {
            get { return _crewDetail; }
            set { Set(() => CrewDetail, ref _crewDetail, value); }
        }

        private PayrollPeriodHeaderViewModel _payRollPeriodItem;

        public PayrollPeriodHeaderViewModel PayRollPeriodItem
        {
            get { return _payRollPeriodItem; }
            set { Set(() => PayRollPeriodItem, ref _payRollPeriodItem, value); }
        }

        private ClientSetUpResponseViewModel _clientDetail;

        public ClientSetUpResponseViewModel ClientDetail
        {
            get { return _clientDetail; }
            set { Set(() => ClientDetail, ref _clientDetail, value); }
        }

        private CrewBalanceSummaryDetailsViewModel _crewBalanceSummaryDetail;

        /// <summary>
        /// Written by the load tasks: the transaction load sets the three totals, the balance
        /// summary load sets rollover and pay figures, and the accumulator load sets
        /// AccumulatorAmount. GetAdditionalBalances reads all of them afterwards.
        /// </summary>
        public CrewBalanceSummaryDetailsViewModel CrewBalanceSummaryDetail
        {
            get { return _crewBalanceSummaryDetail; }
            set { Set(() => CrewBalanceSummaryDetail, ref _crewBalanceSummaryDetail, value); }
        }

        private bool _showFooter;

        /// <summary>
        /// Set to true when the transaction load returns at least one row.
        /// </summary>
        public bool ShowFooter
        {
            get { return _showFooter; }
            set { Set(() => ShowFooter, ref _showFooter, value); }
        }

        private bool _canUserAddEditAdjustment;

        /// <summary>
        /// Set from the crew's payment status in Refresh. It also decides whether the add/edit
        /// accumulator command can run.
        /// </summary>
        public bool CanUserAddEditAdjustment
        {
            get { return _canUserAddEditAdjustment; }
            set { Set(() => CanUserAddEditAdjustment, ref _canUserAddEditAdjustment, value); }
        }

        /// <summary>
        /// Full input list, cancelled rows included. Keeping it lets cancelled rows be shown or
        /// hidden without a new request, while InputDetails holds only the displayed subset.
        /// </summary>
        private SpecialisedObservableCollection<CrewPayrollPeriodInputsDetail> _inputDetailsLocal;
        private SpecialisedObservableCollection<CrewPayrollPeriodInputsDetail> _inputDetails;

        public SpecialisedObservableCollection<CrewPayrollPeriodInputsDetail> InputDetails
        {
            get { return _inputDetails; }
            set { Set(() => InputDetails, ref _inputDetails, value); }
        }

        private bool _showCancelledInputDetails;

        public bool ShowCancelledInputDetails
        {
            get
            {
                return _showCancelledInputDetails;
            }
            set
            {
                // Set returns true only when the value actually changes, so the filter runs once
                // per real change and cancelled rows are not added twice.
                if (Set(() => ShowCancelledInputDetails, ref _showCancelledInputDetails, value))
                {
                    ShowHideCancelledInputDetails();
                }
            }
        }

        private bool _isPayrollProcessed;

        /// <summary>
        /// Forced to true near the start of each Refresh that has a dictionary parameter, and
        /// recomputed at the end of GetData. It stays true when GetData skips loading.
        /// </summary>
        public bool IsPayrollProcessed
        {
            get { return _isPayrollProcessed; }
            set { Set(() => IsPayrollProcessed, ref _isPayrollProcessed, value); }
        }

        private bool _isExtraCrew;

        public bool IsExtraCrew
        {
            get { return _isExtraCrew; }
            set { Set(() => IsExtraCrew, ref _isExtraCrew, value); }
        }

        private bool _isAddEditAccumulatorsVisible = false;

        /// <summary>
        /// Controls only whether the option is visible. Whether the command can run follows the
        /// payment status on its own.
        /// </summary>
        public bool IsAddEditAccumulatorsVisible
        {
            get { return _isAddEditAccumulatorsVisible; }
            set { Set(() => IsAddEditAccumulatorsVisible, ref _isAddEditAccumulatorsVisible, value); }
        }

        private RelayCommand _refreshCommand;

        /// <summary>
        /// Each command is created on first get and then cached. Cleanup nulls the backing fields,
        /// so a later get would create a new command.
        /// </summary>
        public RelayCommand RefreshCommand
        {
            get
            {
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(this.OnRefresh));
            }
        }

        private RelayCommand _navigateToAccumulatorHistoryCommand;

        public RelayCommand NavigateToAccumulatorHistoryCommand
        {
            get
            {
                return _navigateToAccumulatorHistoryCommand ?? (_navigateToAccumulatorHistoryCommand = new RelayCommand(this.NavigateToAccumulatorHistoryDetails));
            }
        }

        private RelayCommand _navigateToAddEditAccumulatorCommand;

        public RelayCommand NavigateToAddEditAccumulatorCommand
        {
            get
            {
                return _navigateToAddEditAccumulatorCommand ?? (_navigateToAddEditAccumulatorCommand = new RelayCommand(this.NavigateToToAddEditAccumulatorDetailsDialogView, this.CanNavigateToToAddEditAccumulatorDetailsDialogView));
            }
        }

        private RelayCommand _showInputDetailsCommand;

        public RelayCommand ShowInputDetailsCommand
        {
            get
            {
                return _showInputDetailsCommand ?? (_showInputDetailsCommand = new RelayCommand(this.ShowInputDetails));
            }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// The design-mode sample data only fills the crew and client headers for the designer. At
        /// run time both stay null until Refresh.
        /// </summary>
        public CrewSummaryStartViewModel() : base("Crew Summary", "Crew Summary Tab", new Common.Model.Icons.ResourceIcon("PayrollCrewSummaryGeometry"))
        {
            if (IsInDesignMode)
            {
                CrewDetail = new PayrollCrewSummaryResponseViewModel(new PayrollCrewSummaryResponse()
                {
                    FirstName = "Alex Sample",
                    LastName = "Doe",
                    RankDescription = "Master",
                    DepartmentName = "Deck"
                }, NavigationContext.DesignContext(), false);

                ClientDetail = new ClientSetUpResponseViewModel(new ClientSetUpResponse()
                {
                    VesselName = "Demo Vessel",
                }, NavigationContext.DesignContext(), false);
            }

            // Storing the method group once means every adjustment collection built later receives
            // the same delegate instance.
            _refreshCrewSummaryAfterSave = AfterCRewSummaryAddEditSave;
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Clears the lists and rebuilds the contexts and the request from the parameter. It then
        /// starts the load without waiting for it, and records the parameter and page URL before
        /// the base refresh.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // Reset empties list contents only. The loads below replace the collections with new
            // ones.
            Reset();

            // A string parameter is a stored page source. It is expanded back into the dictionary,
            // with the defaults here giving each expected key and its type.
            if (parameter != null && parameter is string)
            {
                Dictionary<string, object> viewParam = new Dictionary<string, object> { //Since we are expecting viewModel immplementation to implement the same reset up in Parameter Chnage method
                        {"PayRollPeriodDate", new PayrollPeriodHeader()},
                        {"CrewDetail", new PayrollCrewSummaryResponse()},
                        {"ClientDetail", new ClientSetUpResponse()},
                        {"IsCrewOffsigner", false},
                };

                // When the source cannot be read back as a dictionary, the as-cast gives null and
                // the dictionary branch below is skipped.
                parameter = ContextDataHelper.GetAllSourceParameters(viewParam, parameter as string) as Dictionary<string, object>;
            }

            // Only a dictionary parameter loads data. Null or any other type goes straight on to
            // the visibility, URL and base refresh steps.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                var viewParmMapper = parameter as Dictionary<string, object>;

                // A missing key gives an empty view model. A key whose value is not of the
                // expected type passes null to the view model constructor.
                PayRollPeriodItem = viewParmMapper.ContainsKey("PayRollPeriodDate") ? new PayrollPeriodHeaderViewModel(viewParmMapper["PayRollPeriodDate"] as PayrollPeriodHeader, NavigationContext) : new PayrollPeriodHeaderViewModel();
                CrewDetail = viewParmMapper.ContainsKey("CrewDetail") ? new PayrollCrewSummaryResponseViewModel(viewParmMapper["CrewDetail"] as PayrollCrewSummaryResponse, NavigationContext) : new PayrollCrewSummaryResponseViewModel();
                ClientDetail = viewParmMapper.ContainsKey("ClientDetail") ? new ClientSetUpResponseViewModel(viewParmMapper["ClientDetail"] as ClientSetUpResponse, NavigationContext) : new ClientSetUpResponseViewModel();
                // The cast throws if IsCrewOffsigner holds something other than a bool.
                _isFromCrewOffsignerScreen = viewParmMapper.ContainsKey("IsCrewOffsigner") ? (bool)viewParmMapper["IsCrewOffsigner"] : false;
                // A new request is made on each refresh, so no ids carry over from an earlier crew
                // or period.
                _request = new PayrollCrewDetailRequest();

                // The request ids stay empty unless all three contexts exist, and GetData then
                // skips loading.
                if (CrewDetail != null && PayRollPeriodItem != null && ClientDetail != null)
                {
                    CrewDetail.SetStatus();
                    _request.CrewId = CrewDetail.CrewId;
                    _request.SetId = CrewDetail.SetId;
                    _request.PpcId = CrewDetail.PpcId;
                    _request.PayPeriodId = PayRollPeriodItem.PayId;
                    _request.PayPeriodStartDate = PayRollPeriodItem.PayPeriodStartDate;

                    _request.VesselId = ClientDetail.VesselIdentifier;
                    _request.ClientId = ClientDetail.ClientIdentifier;
                    IsExtraCrew = CrewDetail.IsExtraCrew;
                    CanUserPerformAddEditAdjustment(CrewDetail.PaymentStatusId);
                }

                // Starts as true until GetData works out the real state. A new balance summary is
                // created before loading, because the load tasks write into it.
                IsPayrollProcessed = true;
                CrewBalanceSummaryDetail = new CrewBalanceSummaryDetailsViewModel(new CrewBalanceSummaryDetails(), NavigationContext, false);
                // GetData is async void, so Refresh carries on at once and the steps below run
                // while the data is still loading.
                GetData();
            }

            if (NavigateToAddEditAccumulatorCommand != null)
            {
                NavigateToAddEditAccumulatorCommand.RaiseCanExecuteChanged();
            }

            // The expanded form is stored, so a replay passes the dictionary and skips the string
            // branch.
            _parameter = parameter;
            // The add/edit accumulator option is hidden for extra crew and for users without this
            // security key.
            IsAddEditAccumulatorsVisible = !_isExtraCrew && VMService.ModuleService.GetSecurityKey("GrossPayroll", "2D3B6259-130A-453D-8DB6-6D4112F889A2").Permission;
            // Describes this view and its parameter for SetURL.
            var source = new PageSourceParameters()
            {
                NavigationDetails = new PageSourceNavigationDetails
                {
                    ModuleName = "GrossPayroll",
                    ViewName = "CrewSummaryStartView",
                    Param = parameter,
                },
            };
            SetURL(source);

            // _parameter is kept so that OnRefresh can reload with the same inputs.
            base.Refresh(parameter);
        }

        /// <summary>
        /// Registers for accumulator history change messages, so a save made in the history dialog
        /// reloads this summary.
        /// </summary>
        protected override void Initialise()
        {
            //Edit refereh message for accumulaotr hisotry
            Messenger.Default.Register<Framework.Common.Messaging.EntityChangedMessage<AccumulatorHistoryResponseViewModel>>(this, RefereshAfterSavingCrewAccumulatorDetails);
            base.Initialise();
        }

        /// <summary>
        /// Called back by the adjustment collections after a save, with a flag saying whether the
        /// status should move to partial save.
        /// </summary>
        private void AfterCRewSummaryAddEditSave(bool isStatusChnageRequired)
        {
            //Once after saving Adjsutment and if we want to change the status to partial save we have to do it manually to reflect in next refresh
            if (CrewDetail != null && isStatusChnageRequired)
            {
                //Conditional check here is to adopt Source Business Logic
                if (!(CrewDetail.PaymentStatusId == EnumsHelper.GetKeyValue(PayrollStatus.PayAdviceGenerated) || CrewDetail.PaymentStatusId == EnumsHelper.GetKeyValue(PayrollStatus.NotProcessed) || CrewDetail.PaymentStatusId == EnumsHelper.GetKeyValue(PayrollStatus.Closed)))
                {
                    // Example: a crew member in Processed moves to PartialSave here, while one in
                    // Closed keeps Closed.
                    CrewDetail.PaymentStatusId = EnumsHelper.GetKeyValue(PayrollStatus.PartialSave);
                    CrewDetail.SetStatus();
                }
            }

            // The reload runs whether or not the status was changed above.
            OnRefresh();
        }

        /// <summary>
        /// Any accumulator history change message reloads this summary. The message content is not
        /// read.
        /// </summary>
        private void RefereshAfterSavingCrewAccumulatorDetails(Framework.Common.Messaging.EntityChangedMessage<AccumulatorHistoryResponseViewModel> accumulatorDetails)
        {
            OnRefresh();
        }

        /// <summary>
        /// Only clears contents. CleanUpProperties is what disposes the collections and drops the
        /// references.
        /// </summary>
        private void Reset()
        {
            // The raw lists are cleared in place. GetAdjustmentListAsync and
            // GetPayrollCrewTransaction later assign new list objects.
            if (_crewTransactions != null)
            {
                _crewTransactions.Clear();
            }
            if (_adjustmentList != null)
            {
                _adjustmentList.Clear();
            }

            // The null-conditional calls cover the first refresh and refreshes after
            // CleanUpProperties, when these collections are null.
            AccumulatorList?.Clear();
            ContractualEarningList?.Clear();
            ServiceRecordList?.Clear();
            AdditionalEarningList?.Clear();
            DeductionList?.Clear();
            ExpenseList?.Clear();
            PaySummaryList?.Clear();
        }

        /// <summary>
        /// Adjustments are enabled when the status equals one of the seven named statuses, because
        /// the negated conjunction is true exactly when some not-equal test fails. Example:
        /// PartialSave makes the first test false, so the whole expression is true. A status that
        /// matches none of them leaves every test true and gives false.
        /// </summary>
        private void CanUserPerformAddEditAdjustment(string paymentStatusId)
        {
            // Adjustments are allowed for any status outside PartialSave, ReProcessRequired,
            // PeriodClosed, Processed, PayAdviceGenerated and NotProcessed, and also for Closed.
            // Every other listed status blocks them.
            CanUserAddEditAdjustment = !(!EnumsHelper.GetKeyValue(PayrollStatus.PartialSave).Equals(paymentStatusId) &&
                !EnumsHelper.GetKeyValue(PayrollStatus.ReProcessRequired).Equals(paymentStatusId) &&
                !EnumsHelper.GetKeyValue(PayrollStatus.PeriodClosed).Equals(paymentStatusId) &&
                !EnumsHelper.GetKeyValue(PayrollStatus.Processed).Equals(paymentStatusId) &&
                !EnumsHelper.GetKeyValue(PayrollStatus.PayAdviceGenerated).Equals(paymentStatusId) &&
                !EnumsHelper.GetKeyValue(PayrollStatus.NotProcessed).Equals(paymentStatusId)
                ) ||
                (EnumsHelper.GetKeyValue(PayrollStatus.Closed).Equals(paymentStatusId));
        }

        /// <summary>
        /// Runs the loads in three stages on one cancellation token, then derives the balances and
        /// the processed flag. Nothing runs when the crew, pay period or vessel id is blank.
        /// </summary>
        private async void GetData()
        {
            // ClientId is not tested here. A blank client id only stops the adjustment load.
            if (_request != null && !string.IsNullOrWhiteSpace(_request.CrewId)
                && !string.IsNullOrWhiteSpace(_request.PayPeriodId)
                && !string.IsNullOrWhiteSpace(_request.VesselId))
            {
                // Releasing the old token before taking a new one lets a new refresh cancel a load
                // that is still running.
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();
                // AddIsBusy is paired with RemoveIsBusy in finally, so the busy state ends even
                // when a load is cancelled.
                AddIsBusy();
                try
                {
                    // Adjustments must load before transactions, because GetPayrollCrewTransaction
                    // filters _adjustmentList into the pay scale list for each type.
                    await GetAdjustmentListAsync(token);

                    // Transactions and the balance summary run together. They write different
                    // members of CrewBalanceSummaryDetail, so the order in which they finish does
                    // not matter.
                    await Task.WhenAll(new List<Task>()
                    {
                    GetPayrollCrewTransaction(token),
                    GetCrewBalanceSummaryDetail(token)
                    });

                    // Extra crew skip service records and accumulators, so AccumulatorAmount stays
                    // at its default and those lists stay empty.
                    if (!_isExtraCrew)
                    {
                        await Task.WhenAll(new List<Task>()
                        {
                        GetPayrollCrewService(token),
                        GetAccumulatorList(token)
                        });
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    // The catch above swallows cancellation, so the balances below are still
                    // computed from whatever totals were written before the cancel.
                    RemoveIsBusy();
                }
                //Once result gone we are doing the additional calculation here
                GetAdditionalBalances();
                // Payroll counts as processed when there is no contractual earning list. It also
                // counts as processed when that list is empty and the status is PeriodClosed,
                // Processed, PayAdviceGenerated, NotProcessed or Closed.
                IsPayrollProcessed = ContractualEarningList == null || (ContractualEarningList != null && ContractualEarningList.Count == 0
                    && ((EnumsHelper.GetKeyValue(PayrollStatus.PeriodClosed).Equals(CrewDetail.PaymentStatusId) || EnumsHelper.GetKeyValue(PayrollStatus.Processed).Equals(CrewDetail.PaymentStatusId) || EnumsHelper.GetKeyValue(PayrollStatus.PayAdviceGenerated).Equals(CrewDetail.PaymentStatusId) ||
                    EnumsHelper.GetKeyValue(PayrollStatus.NotProcessed).Equals(CrewDetail.PaymentStatusId)) || EnumsHelper.GetKeyValue(PayrollStatus.Closed).Equals(CrewDetail.PaymentStatusId)));
            }
        }

        /// <summary>
        /// Loads accumulators and sums their TotalCost into AccumulatorAmount. Only a leaver's
        /// final balance and the Accumulator Balance row use that amount.
        /// </summary>
        private async Task GetAccumulatorList(CancellationToken token)
        {
            // Uses the same request as the other loads, so the accumulators belong to the same
            // crew and period.
            var result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewAccumulatorDetails(_request, token);

            if (result != null && result.Any())
            {
                AccumulatorList = new SpecialisedObservableCollection<CrewAccumulatorDetailViewModel>(
                    NavigationContext,
                    result.Select(
                        x => new CrewAccumulatorDetailViewModel(x, NavigationContext)));

                // AccumulatorList is only replaced when the service returns rows, so with no rows
                // the amount stays at its default.
                CrewBalanceSummaryDetail.AccumulatorAmount = (decimal?)AccumulatorList.Sum(x => x.TotalCost);
                // Example: three accumulators of 100.00, 150.00 and 50.00 give an
                // AccumulatorAmount of 300.00.
                CrewBalanceSummaryDetail.AccumulatorAmount = (CrewBalanceSummaryDetail.AccumulatorAmount != null ? CrewBalanceSummaryDetail.AccumulatorAmount : decimal.Zero);
            }
        }

        /// <summary>
        /// Service records only fill a display list and take no part in the balances.
        /// </summary>
        private async Task GetPayrollCrewService(CancellationToken token)
        {
            var result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollCrewServiceById(_request, token);

            if (result != null && result.Any())
            {
                ServiceRecordList = new SpecialisedObservableCollection<PayrollCrewServiceDetailViewModel>(
                    NavigationContext,
                    result.Select(
                        x => new PayrollCrewServiceDetailViewModel(x, NavigationContext)));
            }
        }

        /// <summary>
        /// With a blank client id nothing loads, and _adjustmentList keeps its earlier value,
        /// either cleared by Reset or nulled by CleanUpProperties. Either way every pay scale list
        /// built later is empty.
        /// </summary>
        private async Task GetAdjustmentListAsync(CancellationToken token)
        {
            if (_request != null && !string.IsNullOrWhiteSpace(_request.ClientId))
            {
                AddIsBusy();
                try
                {
                    // A cancellation is caught here and leaves _adjustmentList unchanged. GetData
                    // then goes on to the transaction stage, whose calls get the same token.
                    _adjustmentList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetAdjustmentsByClientId(_request.ClientId, true, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Builds the three adjustment collections with their allowed pay scales. It then fills
        /// them, and the contractual and contribution lists, from one transaction fetch, and writes
        /// rounded totals into CrewBalanceSummaryDetail.
        /// </summary>
        private async Task GetPayrollCrewTransaction(CancellationToken token)
        {
            // This empty list is replaced at once by the service result, which may be null. The
            // null check further down handles that case.
            _crewTransactions = new List<PayrollCrewTransactionDetail>();

            _crewTransactions = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollCrewTransactionById(_request, token);

            //Since Separating for each type we have to filter to expected type only - Additional Earning
            List<ManualAdjustmentResponse> addtionalEarningPayScaleList = _adjustmentList != null ? _adjustmentList.Where(item => item.PsnPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.AdditionalEarnings)) || item.PsnPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.DeductionsInTax))).ToList() : new List<ManualAdjustmentResponse>();
            // The collection is created even when there are no transactions, so the add/edit
            // screens for this type always have a target and its allowed pay scales.
            AdditionalEarningList = new CrewTransactionAdjustmentCollectionViewModel(NavigationContext, _request.ClientId, _request.PpcId, _request.PayPeriodId, null, CrewDetail.CrewFullName, true, _refreshCrewSummaryAfterSave, _isFromCrewOffsignerScreen, addtionalEarningPayScaleList);

            //Since Separating for each type we have to filter to expected type only - Deduction
            List<ManualAdjustmentResponse> deductionPayScaleList = _adjustmentList != null ? _adjustmentList.Where(item => item.PsnPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Deduction))).ToList() : new List<ManualAdjustmentResponse>();
            // Each collection gets only the pay scales of its own attribute, so its add/edit
            // dialog offers only that type. DeductionsInTax pay scales go with the additional
            // earnings.
            DeductionList = new CrewTransactionAdjustmentCollectionViewModel(NavigationContext, _request.ClientId, _request.PpcId, _request.PayPeriodId, null, CrewDetail.CrewFullName, true, _refreshCrewSummaryAfterSave, _isFromCrewOffsignerScreen, deductionPayScaleList);

            //Since Separating for each type we have to filter to expected type only - Expense
            List<ManualAdjustmentResponse> expensePayScaleList = _adjustmentList != null ? _adjustmentList.Where(item => item.PsnPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Expenses))).ToList() : new List<ManualAdjustmentResponse>();
            ExpenseList = new CrewTransactionAdjustmentCollectionViewModel(NavigationContext, _request.ClientId, _request.PpcId, _request.PayPeriodId, null, CrewDetail.CrewFullName, true, _refreshCrewSummaryAfterSave, _isFromCrewOffsignerScreen, expensePayScaleList);

            // With a null or empty result, all three collections stay empty and no total is
            // written. GetAdditionalBalances then counts the missing totals as zero.
            if (_crewTransactions != null && _crewTransactions.Any())
            {
                ShowFooter = true;

                #region Additional Earning

                // The same two-attribute test is used for this existence check, the additional
                // list and the contractual list. Changing one of them without the others would
                // split transactions between the two lists inconsistently.
                if (_crewTransactions.Any(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.AdditionalEarnings)) || x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.DeductionsInTax))))
                {
                    // Lines flagged RequestedForLetter are left out here. They become the
                    // contractual earnings below, so each transaction is shown in only one of the
                    // two lists.
                    AdditionalEarningList.AddRange(_crewTransactions.Where(x => (x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.AdditionalEarnings)) || x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.DeductionsInTax))) && !x.RequestedForLetter).OrderBy(x => x.TransactionName).Select(y => new PayrollPeriodTransactionDetailViewModel(new PayrollPeriodTransactionDetail
                    {
                        TransactionId = y.TransactionId,
                        PayScaleNameId = y.PayscaleId,
                        PayScaleName = y.TransactionName,
                        PayId = _payRollPeriodItem.PayId,
                        ClientId = _request.ClientId,
                        PeriodTransactionHeaderId = _request.PpcId,
                        Value = Convert.ToDecimal(y.Cost.GetValueOrDefault()),
                        IsMultiTransAllowed = addtionalEarningPayScaleList.Where(x => x.PayScaleItemId == y.PayscaleId).Select(c => c.IsMultiTransAllowed.GetValueOrDefault()).FirstOrDefault(),
                        AdjustmentReason = y.Comments,
                        FundRequestId = y.FundRequestStatusId,
                        CurId = y.CurId,
                        IsInvoiceCreated = y.IsInvoiceCreated
                    }, NavigationContext)
                    {
                        // IsMultiTransAllowed above takes the first pay scale with the same id.
                        // When none matches it is false, since FirstOrDefault of a bool gives
                        // false.
                        PayScaleItemName = y.TransactionName,
                        FromDate = y.FromDate,
                    }));

                    // Ordered by ColID, whereas the additional list is ordered by transaction
                    // name.
                    ContractualEarningList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>(
                   NavigationContext,
                   _crewTransactions.Where(x => (x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.AdditionalEarnings)) || x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.DeductionsInTax))) && x.RequestedForLetter).OrderBy(x => x.ColID).Select(
                       z => new PayrollCrewTransactionDetailViewModel(z, NavigationContext)));

                    // Each line is rounded to 2 decimals before summing, so the total matches the
                    // displayed rows. Example: 10.005 and 10.005 round to 10.00 each, giving 20.00
                    // rather than 20.01.
                    CrewBalanceSummaryDetail.TotalEarnings = AdditionalEarningList.Sum(x => decimal.Round(Convert.ToDecimal(x.Value), 2)) + ContractualEarningList.Sum(x => decimal.Round(Convert.ToDecimal(x.Cost), 2)); //Defaulting to zero so that additional balance calculation will go smooth for all the nodes
                    CrewBalanceSummaryDetail.TotalEarnings = (CrewBalanceSummaryDetail.TotalEarnings != null ? CrewBalanceSummaryDetail.TotalEarnings : decimal.Zero); //One more checking to be on safer side
                }

                #endregion Additional Earning

                #region Deduction

                //The below logic is mirrored from source logic
                if (_crewTransactions.Any(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Deduction))))
                {
                    // Deductions whose code appears in DeductionColumnSortOrder come first, in the
                    // enum's declared order. Any other deductions follow, sorted by name.
                    foreach (var item in Enum.GetValues(typeof(DeductionColumnSortOrder)))
                    {
                        // The existence check and the AddRange below both compare PayscaleId.
                        if (_crewTransactions.Any(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Deduction)) && x.PayscaleId == EnumsHelper.GetKeyValue((DeductionColumnSortOrder)item)))
                        {
                            //Adding data to leftmost side for order to maintain
                            DeductionList.AddRange(_crewTransactions.Where(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Deduction)) && x.PayscaleId == EnumsHelper.GetKeyValue((DeductionColumnSortOrder)item)).Select(y => new PayrollPeriodTransactionDetailViewModel(new PayrollPeriodTransactionDetail
                            {
                                TransactionId = y.TransactionId,
                                PayScaleNameId = y.PayscaleId,
                                PayScaleName = y.TransactionName,
                                PayId = _payRollPeriodItem.PayId,
                                ClientId = _request.ClientId,
                                PeriodTransactionHeaderId = _request.PpcId,
                                Value = Convert.ToDecimal(y.Cost.GetValueOrDefault()),
                                IsMultiTransAllowed = deductionPayScaleList.Where(x => x.PayScaleItemId == y.PayscaleId).Select(c => c.IsMultiTransAllowed.GetValueOrDefault()).FirstOrDefault(),
                                AdjustmentReason = y.Comments,
                                IsDeduction = true,
                                FundRequestId = y.FundRequestStatusId,
                                CurId = y.CurId,
                                IsInvoiceCreated = y.IsInvoiceCreated
                            }, NavigationContext)
                            {
                                // The sort-order enum values are walked in their declared order. A
                                // matching PayscaleId appends all of its transactions at once, in
                                // the order the service returned them.
                                PayScaleItemName = y.TransactionName,
                                FromDate = y.FromDate
                            }));
                        }
                    }

                    //Anything alien which is not in projection level can be shown in the last which user want
                    DeductionList.AddRange(_crewTransactions.Where(x => EnumsHelper.GetEnumItemFromKeyValue(typeof(DeductionColumnSortOrder), x.PayscaleId) == null && x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Deduction))).OrderBy(x => x.TransactionName).Select(y => new PayrollPeriodTransactionDetailViewModel(new PayrollPeriodTransactionDetail
                    {
                        TransactionId = y.TransactionId,
                        PayScaleNameId = y.PayscaleId,
                        PayScaleName = y.TransactionName,
                        PayId = _payRollPeriodItem.PayId,
                        ClientId = _request.ClientId,
                        PeriodTransactionHeaderId = _request.PpcId,
                        Value = Convert.ToDecimal(y.Cost.GetValueOrDefault()),
                        IsMultiTransAllowed = deductionPayScaleList.Where(x => x.PayScaleItemId == y.PayscaleId).Select(c => c.IsMultiTransAllowed.GetValueOrDefault()).FirstOrDefault(),
                        AdjustmentReason = y.Comments,
                        IsDeduction = true,
                        FundRequestId = y.FundRequestStatusId,
                        CurId = y.CurId,
                        IsInvoiceCreated = y.IsInvoiceCreated
                    }, NavigationContext)
                    {
                        PayScaleItemName = y.TransactionName,
                        FromDate = y.FromDate
                    }));
                    // Ordered and remaining deduction lines are summed alike. Example: values of
                    // -120.004 and -80.006 round to -120.00 and -80.01, giving -200.01.
                    CrewBalanceSummaryDetail.TotalDeduction = DeductionList.Sum(x => decimal.Round(Convert.ToDecimal(x.Value), 2));
                    CrewBalanceSummaryDetail.TotalDeduction = (CrewBalanceSummaryDetail.TotalDeduction != null ? CrewBalanceSummaryDetail.TotalDeduction : decimal.Zero);
                }

                #endregion Deduction

                #region Expense

                // Expenses keep the service order, because no sort is applied.
                if (_crewTransactions.Any(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Expenses))))
                {
                    ExpenseList.AddRange(_crewTransactions.Where(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Expenses))).Select(y => new PayrollPeriodTransactionDetailViewModel(new PayrollPeriodTransactionDetail
                    {
                        TransactionId = y.TransactionId,
                        PayScaleNameId = y.PayscaleId,
                        PayScaleName = y.TransactionName,
                        PayId = _payRollPeriodItem.PayId,
                        ClientId = _request.ClientId,
                        PeriodTransactionHeaderId = _request.PpcId,
                        Value = Convert.ToDecimal(y.Cost.GetValueOrDefault()),
                        IsMultiTransAllowed = expensePayScaleList.Where(x => x.PayScaleItemId == y.PayscaleId).Select(c => c.IsMultiTransAllowed.GetValueOrDefault()).FirstOrDefault(),
                        AdjustmentReason = y.Comments,
                        FundRequestId = y.FundRequestStatusId,
                        CurId = y.CurId,
                        IsInvoiceCreated = y.IsInvoiceCreated
                    }, NavigationContext)
                    {
                        PayScaleItemName = y.TransactionName,
                        FromDate = y.FromDate
                    }));
                    // Expense values are added to Balance as they stand, with the same 2-decimal
                    // rounding per line.
                    CrewBalanceSummaryDetail.TotalExpense = ExpenseList.Sum(x => decimal.Round(Convert.ToDecimal(x.Value), 2));
                    CrewBalanceSummaryDetail.TotalExpense = (CrewBalanceSummaryDetail.TotalExpense != null ? CrewBalanceSummaryDetail.TotalExpense : decimal.Zero);
                }

                #endregion Expense

                #region Payroll Contribution

                // Contributions need no adjustment collection or pay scale list. The list holds
                // the raw transaction view models.
                if (_crewTransactions.Any(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.PayrollContribution))))
                {
                    ContributionList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>(
                    NavigationContext,
                    _crewTransactions.Where(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.PayrollContribution))).Select(
                        y => new PayrollCrewTransactionDetailViewModel(y, NavigationContext)));
                }

                #endregion Payroll Contribution
            }
        }

        /// <summary>
        /// Copies the server's balance figures into the summary that Refresh created. With a null
        /// result those figures keep their initial values.
        /// </summary>
        private async Task GetCrewBalanceSummaryDetail(CancellationToken token)
        {
            var result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewBalanceSummaryDetails(_request, token);

            if (result != null)
            {
                CrewBalanceSummaryDetail.OtHours = result.OtHours;
                CrewBalanceSummaryDetail.ObDays = result.ObDays;
                CrewBalanceSummaryDetail.TravelDays = result.TravelDays;

                // Missing money figures become zero so the balance sums never see null. Hours and
                // days are copied as they come.
                CrewBalanceSummaryDetail.RolloverBalance = (result.RolloverBalance != null ? result.RolloverBalance.Value : decimal.Zero);
                CrewBalanceSummaryDetail.ContractualBasicPay = (result.ContractualBasicPay != null ? result.ContractualBasicPay.Value : decimal.Zero);
                // Example: a result with RolloverBalance null and ContractualBasicPay 3000.00
                // stores 0 and 3000.00.
                CrewBalanceSummaryDetail.TotalContractedlPay = (result.TotalContractedlPay != null ? result.TotalContractedlPay.Value : decimal.Zero);
            }
        }

        /// <summary>
        /// Runs after all loads and before the pay summary rows are built, since those rows read
        /// Balance and FinalBalance.
        /// </summary>
        private void GetAdditionalBalances()
        {
            // When the summary is null, for example after CleanUpProperties, no balances and no
            // summary rows are produced.
            if (CrewBalanceSummaryDetail != null)
            {
                // Balance adds earnings, expenses and deductions, so deduction totals are expected
                // to arrive already negative. Example: earnings 1000.00, expenses 50.00 and
                // deductions -200.00 give 850.00. A null total counts as zero.
                CrewBalanceSummaryDetail.Balance = ((CrewBalanceSummaryDetail.TotalEarnings != null ? CrewBalanceSummaryDetail.TotalEarnings : decimal.Zero) + (CrewBalanceSummaryDetail.TotalExpense != null ? CrewBalanceSummaryDetail.TotalExpense : decimal.Zero)) + (CrewBalanceSummaryDetail.TotalDeduction != null ? CrewBalanceSummaryDetail.TotalDeduction : decimal.Zero);

                //Final Balance Caluclation with Leaver Balance Calculation
                if (CrewDetail != null && CrewDetail.IsLeaver != null && CrewDetail.IsLeaver.Value)
                {
                    // A leaver's final balance also takes in the accumulator amount. Example:
                    // balance 850.00, rollover 100.00 and accumulators 300.00 give 1250.00. For a
                    // regular crew member the same figures give 950.00.
                    CrewBalanceSummaryDetail.FinalBalance = (CrewBalanceSummaryDetail.Balance + (CrewBalanceSummaryDetail.RolloverBalance != null ? CrewBalanceSummaryDetail.RolloverBalance : decimal.Zero)) + (CrewBalanceSummaryDetail.AccumulatorAmount != null ? CrewBalanceSummaryDetail.AccumulatorAmount : decimal.Zero);
                }
                //Reguler Employee Balance Calculation
                else
                {
                    // A regular crew member's accumulators still appear in their own row but are
                    // left out of FinalBalance.
                    CrewBalanceSummaryDetail.FinalBalance = (CrewBalanceSummaryDetail.Balance + (CrewBalanceSummaryDetail.RolloverBalance != null ? CrewBalanceSummaryDetail.RolloverBalance : decimal.Zero));
                }

                GetPaySummaryList();
            }
        }

        /// <summary>
        /// Builds the fixed summary rows from CrewBalanceSummaryDetail, with IsFinalBalance marking
        /// the Balance and Final Balance rows. Each decimal total is converted to float? to fit the
        /// transaction contract's Cost.
        /// </summary>
        private void GetPaySummaryList()
        {
            // A new collection replaces the old one rather than the old one being cleared.
            PaySummaryList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>(NavigationContext);
            // The rows are built in a plain list first, so the leaver swap can reorder them before
            // a single AddRange.
            List<PayrollCrewTransactionDetailViewModel> paySummaryList = new List<PayrollCrewTransactionDetailViewModel>();

            //Order same as Projection
            paySummaryList.Add(new PayrollCrewTransactionDetailViewModel(new Contracts.Custom.GrossPayroll.PayrollCrewTransactionDetail()
            {
                TransactionName = "Total Earnings",
                Cost = (float?)CrewBalanceSummaryDetail.TotalEarnings
            }, NavigationContext)
            { IsFinalBalance = false });

            paySummaryList.Add(new PayrollCrewTransactionDetailViewModel(new Contracts.Custom.GrossPayroll.PayrollCrewTransactionDetail()
            {
                TransactionName = "Total Expenses",
                Cost = (float?)CrewBalanceSummaryDetail.TotalExpense
            }, NavigationContext)
            { IsFinalBalance = false });

            paySummaryList.Add(new PayrollCrewTransactionDetailViewModel(new Contracts.Custom.GrossPayroll.PayrollCrewTransactionDetail()
            {
                TransactionName = "Total Deduction",
                Cost = (float?)CrewBalanceSummaryDetail.TotalDeduction
            }, NavigationContext)
            { IsFinalBalance = false });

            paySummaryList.Add(new PayrollCrewTransactionDetailViewModel(new Contracts.Custom.GrossPayroll.PayrollCrewTransactionDetail()
            {
                TransactionName = "Balance",
                Cost = (float?)CrewBalanceSummaryDetail.Balance
            }, NavigationContext)
            { IsFinalBalance = true });

            paySummaryList.Add(new PayrollCrewTransactionDetailViewModel(new Contracts.Custom.GrossPayroll.PayrollCrewTransactionDetail()
            {
                TransactionName = "Rollover Balance",
                Cost = (float?)CrewBalanceSummaryDetail.RolloverBalance
            }, NavigationContext)
            { IsFinalBalance = false });

            paySummaryList.Add(new PayrollCrewTransactionDetailViewModel(new Contracts.Custom.GrossPayroll.PayrollCrewTransactionDetail()
            {
                TransactionName = "Final Balance",
                Cost = (float?)CrewBalanceSummaryDetail.FinalBalance
            }, NavigationContext)
            { IsFinalBalance = true });

            paySummaryList.Add(new PayrollCrewTransactionDetailViewModel(new Contracts.Custom.GrossPayroll.PayrollCrewTransactionDetail()
            {
                TransactionName = "Accumulator Balance",
                Cost = (float?)CrewBalanceSummaryDetail.AccumulatorAmount
            }, NavigationContext)
            { IsFinalBalance = false });

            // For leavers, "Final Balance" and "Accumulator Balance" trade places, because the
            // accumulator amount is part of a leaver's final balance. Indexes 5 and 6 depend on
            // the order of the Add calls above, so adding or removing a row before them breaks
            // this swap.
            if (CrewDetail != null && CrewDetail.IsLeaver != null && CrewDetail.IsLeaver.Value)
            {
                //Order swap for Acmulator Balance in case of Leaver
                var temp = paySummaryList[5];
                paySummaryList[5] = paySummaryList[6];
                paySummaryList[6] = temp;
            }

            // Example for a leaver: the rows end as Total Earnings, Total Expenses, Total
            // Deduction, Balance, Rollover Balance, Accumulator Balance and Final Balance.
            PaySummaryList.AddRange(paySummaryList);
        }

        #endregion Methods

        #region CommandMethods

        /// <summary>
        /// Used by the refresh command, the after-save callback and the accumulator message
        /// handler. Each of them reloads with the last stored parameter.
        /// </summary>
        private void OnRefresh()
        {
            // Disposes the current child view models before Refresh builds new ones.
            CleanUpProperties();
            // With a null _parameter, Refresh only clears the lists and loads nothing, so the
            // screen stays empty.
            Refresh(_parameter);
        }

        /// <summary>
        /// Needs only the set id and the period start. Without a SetId, for example after cleanup,
        /// nothing opens.
        /// </summary>
        private void NavigateToAccumulatorHistoryDetails()
        {
            if (_request != null && !string.IsNullOrWhiteSpace(_request.SetId))
            {
                var viewPrmMapper = new Dictionary<string, object>();
                viewPrmMapper.Add("SetId", _request.SetId);
                viewPrmMapper.Add("PayRollPeriodStartDate", _request.PayPeriodStartDate);

                VMService.ModuleNavigationService.GrossPayroll.NavigateToAccumulatorHistoryDailog(NavigationContext, viewPrmMapper);
            }
        }

        private bool CanNavigateToToAddEditAccumulatorDetailsDialogView()
        {
            // Follows CanUserAddEditAdjustment, so Refresh raises CanExecuteChanged after that
            // flag is set.
            return CanUserAddEditAdjustment;
        }

        /// <summary>
        /// Passes the period ids and the offsigner flag so the dialog can save against this crew
        /// period. PayPeriodId is read from PayRollPeriodItem, the same value Refresh copied into
        /// the request.
        /// </summary>
        private void NavigateToToAddEditAccumulatorDetailsDialogView()
        {
            if (_request != null && !string.IsNullOrWhiteSpace(_request.SetId))
            {
                var viewPrmMapper = new Dictionary<string, object>();
                viewPrmMapper.Add("SetId", _request.SetId);
                viewPrmMapper.Add("PayRollPeriodStartDate", _request.PayPeriodStartDate);
                viewPrmMapper.Add("ClientId", _request.ClientId);
                viewPrmMapper.Add("PpcId", _request.PpcId);
                viewPrmMapper.Add("PayPeriodId", PayRollPeriodItem.PayId);
                viewPrmMapper.Add("IsCrewOffsigner", _isFromCrewOffsignerScreen);

                VMService.ModuleNavigationService.GrossPayroll.NavigateToAddEditCrewAccumulatorDetailsDailog(NavigationContext, viewPrmMapper);
            }
        }

        private async void ShowInputDetails()
        {
            // The input list is always fetched with cancelled records included.
            // ShowCancelledInputDetails then only filters locally, with no new request.
            CancellationToken token = GetCurrentCancellationToken();
            // Both lists are replaced before the fetch, so a cancelled or empty fetch leaves an
            // empty display.
            _inputDetailsLocal = new SpecialisedObservableCollection<CrewPayrollPeriodInputsDetail>();
            InputDetails = new SpecialisedObservableCollection<CrewPayrollPeriodInputsDetail>();
            List<CrewPayrollPeriodInputsDetail> inputDetails = null;
            // The busy state is set on the collection itself rather than on the view model.
            InputDetails.AddIsBusy();
            try
            {
                inputDetails = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewPayrollPeriodInputsDetails(new SearchCrewPayrollPeriodInputsDetailsRequest
                {
                    PpcId = _request.PpcId,
                    IsCancelRecordRequired = true
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                InputDetails.RemoveIsBusy();
            }
            if (inputDetails != null && inputDetails.Any())
            {
                InputDetails.Reset();
                _inputDetails.Reset();
                // Non-cancelled rows are added first. ShowHideCancelledInputDetails then adds the
                // cancelled rows from the full local copy, or removes them.
                InputDetails.AddRange(inputDetails.Where(x => !x.IsCancelled.GetValueOrDefault()).ToList());
                _inputDetailsLocal.AddRange(inputDetails);
                // Applies the current ShowCancelledInputDetails value to the new list, because its
                // setter only acts on a change.
                ShowHideCancelledInputDetails();
            }
        }

        /// <summary>
        /// Runs from the ShowCancelledInputDetails setter only when the value changes. Toggling
        /// twice adds the cancelled rows and then removes them again.
        /// </summary>
        private void ShowHideCancelledInputDetails()
        {
            // Before the input details are loaded, or after a refresh cleared them, there is
            // nothing to filter; the next load applies the option.
            if (InputDetails == null || _inputDetailsLocal == null)
            {
                return;
            }

            if (ShowCancelledInputDetails)
            {
                // Example: with 5 rows of which 2 are cancelled, 3 rows show first, and turning
                // the option on appends the 2 cancelled rows at the end.
                InputDetails.AddRange(_inputDetailsLocal.Where(x => x.IsCancelled.GetValueOrDefault()).ToList());
            }
            else
            {
                InputDetails.RemoveRange(_inputDetailsLocal.Where(x => x.IsCancelled.GetValueOrDefault()).ToList());
            }
        }

        #endregion CommandMethods

        #region Cleanup

        /// <summary>
        /// Disposes the child view models, drops the cached commands and unregisters from the
        /// messenger before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            CleanUpProperties();

            _refreshCommand = null;
            _navigateToAccumulatorHistoryCommand = null;
            _navigateToAddEditAccumulatorCommand = null;
            _showInputDetailsCommand = null;
            // Unregisters with NavigationContext.ID as the token, while registration in Initialise
            // uses no token.
            Messenger.Default.Unregister<Framework.Common.Messaging.EntityChangedMessage<AccumulatorHistoryResponseViewModel>>(this, NavigationContext.ID, RefereshAfterSavingCrewAccumulatorDetails);
            base.Cleanup();
        }

        /// <summary>
        /// Each child view model gets Cleanup before its field is nulled. The fields are set
        /// directly, so no property change is raised for them, except InputDetails, which goes
        /// through its property.
        /// </summary>
        private void CleanUpProperties()
        {
            if (_serviceRecordList != null)
            {
                _serviceRecordList.Cleanup();
                _serviceRecordList = null;
            }

            if (_additionalEarningList != null)
            {
                _additionalEarningList.Cleanup();
                _additionalEarningList = null;
            }

            if (_contractualEarningList != null)
            {
                _contractualEarningList.Cleanup();
                _contractualEarningList = null;
            }

            if (_deductionList != null)
            {
                _deductionList.Cleanup();
                _deductionList = null;
            }

            if (_expenseList != null)
            {
                _expenseList.Cleanup();
                _expenseList = null;
            }

            if (_contributionList != null)
            {
                _contributionList.Cleanup();
                _contributionList = null;
            }

            // The adjustment list holds plain data, so it is only cleared.
            if (_adjustmentList != null)
            {
                _adjustmentList.Clear();
                _adjustmentList = null;
            }

            if (_crewDetail != null)
            {
                _crewDetail.Cleanup();
                _crewDetail = null;
            }

            if (_payRollPeriodItem != null)
            {
                _payRollPeriodItem.Cleanup();
                _payRollPeriodItem = null;
            }

            if (_clientDetail != null)
            {
                _clientDetail.Cleanup();
                _clientDetail = null;
            }

            if (_crewBalanceSummaryDetail != null)
            {
                _crewBalanceSummaryDetail.Cleanup();
                _crewBalanceSummaryDetail = null;
            }

            if (_accumulatorList != null)
            {
                _accumulatorList.Cleanup();
                _accumulatorList = null;
            }

            if (_paySummaryList != null)
            {
                _paySummaryList.Cleanup();
                _paySummaryList = null;
            }

            if (InputDetails != null)
            {
                InputDetails.Cleanup();
                InputDetails = null;
            }

            // Dropping the local copy makes ShowHideCancelledInputDetails return early until the
            // command loads the input details again.
            if (_inputDetailsLocal != null)
            {
                _inputDetailsLocal.Cleanup();
                _inputDetailsLocal = null;
            }
            // Clearing the request stops GetData and the navigation commands until Refresh builds
            // a new request.
            _request = null;
        }

        #endregion Cleanup
    }
}
