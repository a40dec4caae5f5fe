/*
 * Loads and shows one crew member's payroll summary for a single pay period: service records,
 * accumulators, earnings, deductions, expenses, contributions, balances and, on demand, the
 * period's input records. Refresh reads the crew, pay period and client from its navigation
 * parameter, builds the shared _request and starts GetData. GetData loads the client's manual
 * adjustments first, then runs five fetches in parallel that fill the lists and the shared
 * CrewBalanceSummaryDetail. Once those finish, GetAdditionalBalances derives the balances and
 * GetPaySummaryList turns them into summary rows. A save in a child dialog or adjustment
 * collection reports back through the messenger or the _refreshCrewSummaryAfterSave callback, and
 * either path clears everything and reruns Refresh with the stored parameter.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public class CrewSummaryStartViewModel_MV : BaseNavigationViewModel
    {
        #region Field

        /// <summary>
        /// Built in Refresh from CrewDetail, PayRollPeriodItem and ClientDetail. Every fetch and
        /// both navigation commands read it. CleanUpProperties sets it back to null, so the
        /// navigation guards stop acting until the next Refresh builds it again.
        /// </summary>
        private PayrollCrewDetailRequest _request;
        /// <summary>
        /// Holds the last parameter Refresh received, after a string has been converted to a
        /// dictionary. OnRefresh passes it back into Refresh to rebuild the screen.
        /// </summary>
        private object _parameter;
        /// <summary>
        /// Points at AfterCRewSummaryAddEditSave from the constructor on. It is handed to the
        /// additional-earning, deduction and expense collections so that a save there can refresh
        /// this summary.
        /// </summary>
        private Action<bool> _refreshCrewSummaryAfterSave;
        /// <summary>
        /// Read from the required "IsCrewOffsigner" parameter. It is passed on to the adjustment
        /// collections and to the add/edit accumulator dialog.
        /// </summary>
        private bool _isFromCrewOffsignerScreen;

        /// <summary>
        /// Holds all manual adjustments for the client. GetPayrollCrewTransaction filters it by pay
        /// attribute into one list each for earnings, deductions and expenses, and reads
        /// IsMultiTransAllowed from those lists.
        /// </summary>
        private List<ManualAdjustmentResponse> _adjustmentList;
        /// <summary>
        /// Holds the raw transactions for this crew and period. GetPayrollCrewTransaction splits
        /// them into the earning, deduction, expense and contribution lists.
        /// </summary>
        private List<PayrollCrewTransactionDetail> _crewTransactions;

        private SpecialisedObservableCollection<PayrollCrewServiceDetailViewModel> _serviceRecordList;
        private SpecialisedObservableCollection<CrewAccumulatorDetailViewModel> _accumulatorList;
        private CrewServiceTransactionAdjustmentCollectionViewModel_MV _additionalEarningList;
        /// <summary>
        /// Holds the earning transactions flagged RequestedForLetter, ordered by ColID. The
        /// unflagged earnings go into AdditionalEarningList instead. GetData reads whether this
        /// list is null or empty to decide IsPayrollProcessed.
        /// </summary>
        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> _contractualEarningList;
        private CrewServiceTransactionAdjustmentCollectionViewModel_MV _deductionList;
        private CrewServiceTransactionAdjustmentCollectionViewModel_MV _expenseList;
        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> _contributionList;
        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> _paySummaryList;

        private PayrollCrewSummaryResponseViewModel _crewDetail;
        private PayrollPeriodHeaderViewModel _payRollPeriodItem;
        private ClientSetUpResponseViewModel _clientDetail;
        private CrewBalanceSummaryDetailsViewModel _crewBalanceSummaryDetail;

        private bool _showFooter;
        private bool _canUserAddEditAdjustment;

        /// <summary>
        /// Holds every input record of the period, cancelled ones included. _inputDetails holds
        /// only the rows on display, so ShowHideCancelledInputDetails can add cancelled rows to it
        /// or remove them.
        /// </summary>
        private SpecialisedObservableCollection<CrewPayrollPeriodInputsDetail> _inputDetailsLocal;
        private SpecialisedObservableCollection<CrewPayrollPeriodInputsDetail> _inputDetails;
        private bool _showCancelledInputDetails;
        private bool _isPayrollProcessed;

        private bool _showDayRatebifurcationDetails;
        private SpecialisedObservableCollection<CrewContractPayScaleDetailsViewModel> _crewContractPayScaleDetails;

        private bool _isDirectlyEmployedRecord;
        private bool _isDirectEmploymentClient;
        #endregion Field

        #region Properties

        public SpecialisedObservableCollection<PayrollCrewServiceDetailViewModel> ServiceRecordList
        {
            get => _serviceRecordList;
            set => Set(() => ServiceRecordList, ref _serviceRecordList, value);
        }

        public SpecialisedObservableCollection<CrewAccumulatorDetailViewModel> AccumulatorList
        {
            get => _accumulatorList;
            set => Set(() => AccumulatorList, ref _accumulatorList, value);
        }

        public CrewServiceTransactionAdjustmentCollectionViewModel_MV AdditionalEarningList
        {
            get => _additionalEarningList;
            set => Set(() => AdditionalEarningList, ref _additionalEarningList, value);
        }

        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> ContractualEarningList
        {
            get => _contractualEarningList;
            set => Set(() => ContractualEarningList, ref _contractualEarningList, value);
        }

        public CrewServiceTransactionAdjustmentCollectionViewModel_MV DeductionList
        {
            get => _deductionList;
            set => Set(() => DeductionList, ref _deductionList, value);
        }

        public CrewServiceTransactionAdjustmentCollectionViewModel_MV ExpenseList
        {
            get => _expenseList;
            set => Set(() => ExpenseList, ref _expenseList, value);
        }

        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> ContributionList
        {
            get => _contributionList;
            set => Set(() => ContributionList, ref _contributionList, value);
        }

        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> PaySummaryList
        {
            get => _paySummaryList;
            set => Set(() => PaySummaryList, ref _paySummaryList, value);
        }

        public PayrollCrewSummaryResponseViewModel CrewDetail
        {
            get => _crewDetail;
            set => Set(() => CrewDetail, ref _crewDetail, value);
        }

        public PayrollPeriodHeaderViewModel PayRollPeriodItem
        {
            get => _payRollPeriodItem;
            set => Set(() => PayRollPeriodItem, ref _payRollPeriodItem, value);
        }

        public ClientSetUpResponseViewModel ClientDetail
        {
            get => _clientDetail;
            set => Set(() => ClientDetail, ref _clientDetail, value);
        }

        public CrewBalanceSummaryDetailsViewModel CrewBalanceSummaryDetail
        {
            get => _crewBalanceSummaryDetail;
            set => Set(() => CrewBalanceSummaryDetail, ref _crewBalanceSummaryDetail, value);
        }

        public bool ShowFooter
        {
            get => _showFooter;
            set => Set(() => ShowFooter, ref _showFooter, value);
        }

        public bool CanUserAddEditAdjustment
        {
            get => _canUserAddEditAdjustment;
            set => Set(() => CanUserAddEditAdjustment, ref _canUserAddEditAdjustment, value);
        }

        public SpecialisedObservableCollection<CrewPayrollPeriodInputsDetail> InputDetails
        {
            get => _inputDetails;
            set => Set(() => InputDetails, ref _inputDetails, value);
        }

        /// <summary>
        /// Setting this re-filters the visible input details. Set returns true only when the value
        /// actually changes, so assigning the same value does nothing.
        /// </summary>
        public bool ShowCancelledInputDetails
        {
            get => _showCancelledInputDetails;
            set
            {
                if (Set(() => ShowCancelledInputDetails, ref _showCancelledInputDetails, value))
                {
                    ShowHideCancelledInputDetails();
                }
            }
        }

        /// <summary>
        /// Refresh sets this to true before loading starts. GetData recomputes it after the load
        /// from the contractual earnings and the payment status.
        /// </summary>
        public bool IsPayrollProcessed
        {
            get => _isPayrollProcessed;
            set => Set(() => IsPayrollProcessed, ref _isPayrollProcessed, value);
        }

        /// <summary>
        /// Set to true only when the contract returns more than one pay-scale row for the period.
        /// </summary>
        public bool ShowDayRatebifurcationDetails
        {
            get => _showDayRatebifurcationDetails;
            set => Set(() => ShowDayRatebifurcationDetails, ref _showDayRatebifurcationDetails, value);
        }

        public SpecialisedObservableCollection<CrewContractPayScaleDetailsViewModel> CrewContractPayScaleDetails
        {
            get => _crewContractPayScaleDetails;
            set => Set(() => CrewContractPayScaleDetails, ref _crewContractPayScaleDetails, value);
        }

        public bool IsDirectlyEmployedRecord
        {
            get => _isDirectlyEmployedRecord;
            set => Set(() => IsDirectlyEmployedRecord, ref _isDirectlyEmployedRecord, value);
        }

        public bool IsDirectEmploymentClient
        {
            get => _isDirectEmploymentClient;
            set => Set(() => IsDirectEmploymentClient, ref _isDirectEmploymentClient, value);
        }
        #endregion Properties

        #region Commands

        private RelayCommand _refreshCommand;

        /// <summary>
        /// Each command is created on first access and then reused.
        /// </summary>
        public RelayCommand RefreshCommand =>
            _refreshCommand == null
                ? (_refreshCommand = new RelayCommand(OnRefresh))
                : _refreshCommand;

        private RelayCommand _navigateToAccumulatorHistoryCommand;

        public RelayCommand NavigateToAccumulatorHistoryCommand =>
            _navigateToAccumulatorHistoryCommand == null
                ? (_navigateToAccumulatorHistoryCommand = new RelayCommand(NavigateToAccumulatorHistoryDetails))
                : _navigateToAccumulatorHistoryCommand;

        private RelayCommand _navigateToAddEditAccumulatorCommand;
        /// <summary>
        /// CanExecute follows CanUserAddEditAdjustment. Changing that property does not re-query
        /// the command, so Refresh calls RaiseCanExecuteChanged after the status has been
        /// evaluated.
        /// </summary>
        public RelayCommand NavigateToAddEditAccumulatorCommand =>
            _navigateToAddEditAccumulatorCommand == null
                ? (_navigateToAddEditAccumulatorCommand = new RelayCommand(NavigateToToAddEditAccumulatorDetailsDialogView, CanNavigateToToAddEditAccumulatorDetailsDialogView))
                : _navigateToAddEditAccumulatorCommand;

        private RelayCommand _showInputDetailsCommand;
        public RelayCommand ShowInputDetailsCommand =>
            _showInputDetailsCommand == null
                ? (_showInputDetailsCommand = new RelayCommand(ShowInputDetails))
                : _showInputDetailsCommand;

        #endregion Commands

        #region Constructor

        /// <summary>
        /// In design mode, fills CrewDetail and ClientDetail with sample values so the designer has
        /// data to bind to. The save callback is assigned in every mode, because the adjustment
        /// collections receive it on each load.
        /// </summary>
        public CrewSummaryStartViewModel_MV() : base("Crew Summary", "Crew Summary Tab", new ResourceIcon("PayrollCrewSummaryGeometry"))
        {
            if (IsInDesignMode)
            {
                CrewDetail = new PayrollCrewSummaryResponseViewModel(new PayrollCrewSummaryResponse() { FirstName = "Sample", LastName = "Seafarer", RankDescription = "Master", DepartmentName = "Deck" }, NavigationContext.DesignContext(), false);
                ClientDetail = new ClientSetUpResponseViewModel(new ClientSetUpResponse() { VesselName = "Sample Vessel" }, NavigationContext.DesignContext(), false);
            }
            _refreshCrewSummaryAfterSave = AfterCRewSummaryAddEditSave;
        }

        #endregion Constructor

        #region Method

        /// <summary>
        /// Accepts either a serialised string or a dictionary. A string is parsed through
        /// ContextDataHelper with typed defaults for each key and then handled as a dictionary. If
        /// the parsed value is not a dictionary, the parameter becomes null: nothing is loaded, but
        /// the page URL is still set. The lists are cleared in place first, so bound views empty
        /// out while the new data loads.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            Reset();
            if (parameter != null && parameter is string)
            {
                var values = ContextDataHelper.GetAllSourceParameters(
                    new Dictionary<string, object>()
                    {
                        { "PayRollPeriodDate", new PayrollPeriodHeader() },
                        { "CrewDetail", new PayrollCrewSummaryResponse() },
                        { "ClientDetail", new ClientSetUpResponse() },
                        { "IsCrewOffsigner", false },
                        { "IsDirectEmploymentClient", false },
                    }, parameter as string);

                parameter = values as Dictionary<string, object>;
            }
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                var parameters = parameter as Dictionary<string, object>;
                // "PayRollPeriodDate", "CrewDetail", "ClientDetail" and "IsCrewOffsigner" are read
                // without a key check, so they must be present. "IsCrewOffsigner" must also hold a
                // bool. The two direct-employment flags are optional and default to false.
                PayRollPeriodItem = new PayrollPeriodHeaderViewModel(parameters["PayRollPeriodDate"] as PayrollPeriodHeader, NavigationContext);
                CrewDetail = new PayrollCrewSummaryResponseViewModel(parameters["CrewDetail"] as PayrollCrewSummaryResponse, NavigationContext);
                ClientDetail = new ClientSetUpResponseViewModel(parameters["ClientDetail"] as ClientSetUpResponse, NavigationContext);
                _isFromCrewOffsignerScreen = (bool)parameters["IsCrewOffsigner"];
                IsDirectEmploymentClient = parameters.ContainsKey("IsDirectEmploymentClient") ? (bool)parameters["IsDirectEmploymentClient"] : false;
                IsDirectlyEmployedRecord = parameters.ContainsKey("IsDirectlyEmployedRecord") ? (bool)parameters["IsDirectlyEmployedRecord"] : false;

                // A new request is created even when one of the three details is missing. In that
                // case its ids stay unset, and GetData's check on CrewId and PayPeriodId then
                // skips the load.
                _request = new PayrollCrewDetailRequest();
                if (CrewDetail != null && PayRollPeriodItem != null && ClientDetail != null)
                {
                    CrewDetail.SetStatus();
                    _request.CrewId = CrewDetail.CrewId;
                    _request.SetId = CrewDetail.SetId;
                    _request.PpcId = CrewDetail.PpcId;
                    _request.PayPeriodId = PayRollPeriodItem.PayId;
                    _request.PayPeriodStartDate = PayRollPeriodItem.PayPeriodStartDate;
                    _request.VesselId = CrewDetail.VesselId;
                    _request.ClientId = ClientDetail.ClientIdentifier;
                    // Decides from the loaded payment status whether adjustments and accumulators
                    // can be added or edited.
                    CanUserPerformAddEditAdjustment(CrewDetail.PaymentStatusId);
                }
                IsPayrollProcessed = true;
                // A fresh balance summary is created before GetData runs, because the parallel
                // fetches write their totals into this one shared object.
                CrewBalanceSummaryDetail = new CrewBalanceSummaryDetailsViewModel(new CrewBalanceSummaryDetails(), NavigationContext);
                // GetData is async void and is not awaited. The URL and base refresh below
                // therefore run while the data is still loading.
                GetData();
            }

            // Stored after the string-to-dictionary conversion, so a later OnRefresh goes straight
            // to the dictionary branch.
            _parameter = parameter;
            var pageSourceParameter = new PageSourceParameters
            {
                PageTags = ContextDataHelper.GenerateSourceTags(parameter),
                NavigationDetails = new PageSourceNavigationDetails { ModuleName = "GrossPayroll", ViewName = "CrewSummaryStartView_MV", Param = parameter }
            };
            SetURL(pageSourceParameter);

            if (NavigateToAddEditAccumulatorCommand != null)
            {
                NavigateToAddEditAccumulatorCommand.RaiseCanExecuteChanged();
            }
            base.Refresh(parameter);
        }

        /// <summary>
        /// Runs when an adjustment collection reports a save. If a status change is requested, any
        /// status other than NotPaid, PartiallyPaid or Skipped is moved to Payment and the status
        /// display is updated. NotPaid, PartiallyPaid and Skipped stay as they are. In every case
        /// the whole screen is then rebuilt through OnRefresh.
        /// </summary>
        private void AfterCRewSummaryAddEditSave(bool isStatusChnageRequired)
        {
            if (CrewDetail != null & isStatusChnageRequired)
            {
                if (!(CrewDetail.PaymentStatusId == EnumsHelper.GetKeyValue(PayrollStatus.NotPaid) ||
                    CrewDetail.PaymentStatusId == EnumsHelper.GetKeyValue(PayrollStatus.PartiallyPaid) ||
                    CrewDetail.PaymentStatusId == EnumsHelper.GetKeyValue(PayrollStatus.Skipped)
                    ))
                {
                    CrewDetail.PaymentStatusId = EnumsHelper.GetKeyValue(PayrollStatus.Payment);
                    CrewDetail.SetStatus();
                }
            }
            OnRefresh();
        }

        /// <summary>
        /// Listens for bool messages sent with this view model's ID as the token. The same ID goes
        /// to the add/edit accumulator dialog as "ParentId". Cleanup unregisters with the same
        /// token.
        /// </summary>
        protected override void Initialise()
        {
            Messenger.Default.Register<bool>(this, ID, RefereshAfterSavingCrewAccumulatorDetails);
            base.Initialise();

        }

        /// <summary>
        /// A true message rebuilds the summary. A false message is ignored.
        /// </summary>
        private void RefereshAfterSavingCrewAccumulatorDetails(bool isSavedActionPerformed)
        {
            if (isSavedActionPerformed)
            {
                OnRefresh();
            }
        }

        private bool CanNavigateToToAddEditAccumulatorDetailsDialogView()
        {
            return CanUserAddEditAdjustment;
        }

        /// <summary>
        /// Opens the add/edit accumulator dialog with the current crew, period, client and header
        /// ids. The keys are passed exactly as written, so renaming one changes what the dialog
        /// receives. Nothing happens before Refresh has built _request and CrewDetail.
        /// </summary>
        private void NavigateToToAddEditAccumulatorDetailsDialogView()
        {
            if (_request != null && CrewDetail != null)
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("CrweId", _request.CrewId);
                parameters.Add("PayRollPeriodStartDate", _request.PayPeriodStartDate);
                parameters.Add("ClientId", _request.ClientId);
                parameters.Add("PayrollPeriodHeaderId", CrewDetail.PPHId);
                parameters.Add("PayPeriodId", PayRollPeriodItem.PayId);
                parameters.Add("IsCrewOffsigner", _isFromCrewOffsignerScreen);
                parameters.Add("IsDirectEmploymentClient", IsDirectEmploymentClient);
                parameters.Add("ParentId", ID);
                VMService.ModuleNavigationService.GrossPayroll.NavigateToAddEditCrewAccumulatorDetailsDailog_MV(NavigationContext, parameters);
            }
        }

        /// <summary>
        /// Empties the lists without replacing them, so existing bindings stay attached. A list
        /// that was never loaded is null and is skipped. A list left empty here stays empty but not
        /// null if the new load brings no rows for it, which matters for the null check on
        /// ContractualEarningList in GetData.
        /// </summary>
        private void Reset()
        {
            _crewTransactions?.Clear();
            _adjustmentList?.Clear();
            AccumulatorList?.Clear();
            ContractualEarningList?.Clear();
            ServiceRecordList?.Clear();
            AdditionalEarningList?.Clear();
            DeductionList?.Clear();
            ExpenseList?.Clear();
            PaySummaryList?.Clear();
        }

        /// <summary>
        /// Allows add/edit only for the seven statuses listed. Any other status, including null,
        /// gives false. For example, an Authorized record gets true, and a status outside the list
        /// gets false.
        /// </summary>
        private void CanUserPerformAddEditAdjustment(string paymentStatusId)
        {
            CanUserAddEditAdjustment = EnumsHelper.GetKeyValue(PayrollStatus.Payment).Equals(paymentStatusId)
                                            || EnumsHelper.GetKeyValue(PayrollStatus.NotAvailable).Equals(paymentStatusId)
                                            || EnumsHelper.GetKeyValue(PayrollStatus.Authorized).Equals(paymentStatusId)
                                            || EnumsHelper.GetKeyValue(PayrollStatus.FullyPaid).Equals(paymentStatusId)
                                            || EnumsHelper.GetKeyValue(PayrollStatus.NotPaid).Equals(paymentStatusId)
                                            || EnumsHelper.GetKeyValue(PayrollStatus.PartiallyPaid).Equals(paymentStatusId)
                                            || EnumsHelper.GetKeyValue(PayrollStatus.Skipped).Equals(paymentStatusId);
        }

        /// <summary>
        /// Runs only when a request with both CrewId and PayPeriodId exists. Any earlier load's
        /// token is released first, so a quick second refresh cancels the first. The adjustments
        /// are awaited on their own before the rest, because GetPayrollCrewTransaction filters
        /// _adjustmentList. The other five fetches then run together under one busy marker.
        /// </summary>
        private async void GetData()
        {
            if (_request != null && !string.IsNullOrWhiteSpace(_request.CrewId) && !string.IsNullOrWhiteSpace(_request.PayPeriodId))
            {
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                AddIsBusy();
                try
                {
                    await GetAdjustmentListAsync(token);
                    // Cancellation is swallowed. Other exceptions are not caught here, and because
                    // this method is async void they are not returned to Refresh.
                    await Task.WhenAll(GetPayrollCrewService(token), GetPayrollCrewTransaction(token), GetCrewBalanceSummaryDetail(token), GetAccumulatorList(token), GetCrewContractPayScaleDetails(token));
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // Runs after the fetches even when they were cancelled. The balances are then
                // worked out from whatever totals have already been filled in.
                GetAdditionalBalances();

                // True when no contractual-earning list was created at all. It is also true when
                // the list exists but is empty and the status is Authorized, FullyPaid, NotPaid,
                // PartiallyPaid or Skipped. For example, an empty list with status Payment gives
                // false.
                IsPayrollProcessed =
                        ContractualEarningList == null ||
                        ((ContractualEarningList != null && ContractualEarningList.Count == 0)
                         && ((EnumsHelper.GetKeyValue(PayrollStatus.Authorized).Equals(CrewDetail.PaymentStatusId)
                            || EnumsHelper.GetKeyValue(PayrollStatus.FullyPaid).Equals(CrewDetail.PaymentStatusId)
                            || EnumsHelper.GetKeyValue(PayrollStatus.NotPaid).Equals(CrewDetail.PaymentStatusId)
                            || EnumsHelper.GetKeyValue(PayrollStatus.PartiallyPaid).Equals(CrewDetail.PaymentStatusId))
                                || EnumsHelper.GetKeyValue(PayrollStatus.Skipped).Equals(CrewDetail.PaymentStatusId)));
            }
        }

        /// <summary>
        /// Replaces AccumulatorList and sets AccumulatorAmount only when rows come back. With no
        /// rows, both keep their current values: the list cleared by Reset or nulled by cleanup,
        /// and the amount of the freshly created summary. The sum is cast to decimal? and then
        /// coalesced to 0.
        /// </summary>
        private async Task GetAccumulatorList(CancellationToken token)
        {
            var result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewAccumulatorDetails_MV(_request, token);
            if (result != null && result.Any())
            {
                AccumulatorList = new SpecialisedObservableCollection<CrewAccumulatorDetailViewModel>(NavigationContext, result.Select(x => new CrewAccumulatorDetailViewModel(x, NavigationContext)));
                CrewBalanceSummaryDetail.AccumulatorAmount = (decimal?)AccumulatorList.Sum(x => x.TotalCost);
                CrewBalanceSummaryDetail.AccumulatorAmount = CrewBalanceSummaryDetail.AccumulatorAmount ?? 0;
            }
        }

        /// <summary>
        /// The contract's pay scales are fetched only when a contract id, a pay period and a client
        /// id are all known. Day-rate details are shown only for two or more rows: one row hides
        /// them and nulls the list, and two rows show both.
        /// </summary>
        private async Task GetCrewContractPayScaleDetails(CancellationToken token)
        {
            if (CrewDetail != null && !string.IsNullOrEmpty(CrewDetail.ContractId) && PayRollPeriodItem != null && _request != null && !string.IsNullOrWhiteSpace(_request.ClientId))
            {
                var request = new CrewContractWageScaleRequest
                {
                    ContractId = CrewDetail.ContractId,
                    PayPeriodStartDate = PayRollPeriodItem.PayPeriodStartDate,
                    PayPeriodEndDate = PayRollPeriodItem.PayPeriodEndDate,
                    ClientId = _request.ClientId,
                    SetId = _request.SetId
                };
                var result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewContractPayScaleDetails(request, token);
                if (result != null && result.Any() && result.Count > 1)
                {
                    ShowDayRatebifurcationDetails = true;
                    CrewContractPayScaleDetails = new SpecialisedObservableCollection<CrewContractPayScaleDetailsViewModel>(NavigationContext, result.Select(x => new CrewContractPayScaleDetailsViewModel(x, NavigationContext)));
                }
                else
                {
                    CrewContractPayScaleDetails = null;
                    ShowDayRatebifurcationDetails = false;
                }
            }
            else
            {
                ShowDayRatebifurcationDetails = false;
            }
        }

        /// <summary>
        /// Directly employed records have no service records loaded here, so ServiceRecordList
        /// keeps its current contents.
        /// </summary>
        private async Task GetPayrollCrewService(CancellationToken token)
        {
            if (!IsDirectlyEmployedRecord)
            {
                var result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollCrewServiceById(_request, token);
                if (result != null && result.Any())
                {
                    ServiceRecordList = new SpecialisedObservableCollection<PayrollCrewServiceDetailViewModel>(NavigationContext, result.Select(x => new PayrollCrewServiceDetailViewModel(x, NavigationContext)));
                }
            }
        }

        /// <summary>
        /// Fetches the client's adjustments under its own busy marker, nested inside GetData's. On
        /// cancellation the field keeps whatever value it had before the call.
        /// </summary>
        private async Task GetAdjustmentListAsync(CancellationToken token)
        {
            if (_request != null && !string.IsNullOrWhiteSpace(_request.ClientId))
            {
                AddIsBusy();
                try
                {
                    _adjustmentList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetAdjustmentsByClientId(_request.ClientId, true, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Fetches the transactions and sorts them by pay attribute. The three adjustment
        /// collections are always rebuilt, even when no transactions come back, so adjustments can
        /// still be added. The totals are written to CrewBalanceSummaryDetail only for the types
        /// that have transactions.
        /// </summary>
        private async Task GetPayrollCrewTransaction(CancellationToken token)
        {
            _crewTransactions = new List<PayrollCrewTransactionDetail>();

            _crewTransactions = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollCrewTransactionById_MV(new PayrollMultiserviceCrewDetailRequest { isForSummary = false, PPCID = _request.PpcId, PayID = _request.PayPeriodId, IsDirectEmploymentClient = IsDirectEmploymentClient}, token);

            #region Crew Transaction (Additional Earning)

            // The earning adjustments cover both the AdditionalEarnings and ContractualPayment
            // attributes. The transactions below are split on the same two attributes.
            var addtionalEarningPayScaleList = _adjustmentList != null ?
                _adjustmentList.Where(item => item.PsnPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.AdditionalEarnings)) || item.PsnPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.ContractualPayment))).ToList() : new List<ManualAdjustmentResponse>();
            AdditionalEarningList = new CrewServiceTransactionAdjustmentCollectionViewModel_MV(
                NavigationContext,
                _request.ClientId,
                _request.PpcId,
                _request.PayPeriodId,
                null,
                CrewDetail.CrewFullName,
                true,
                _refreshCrewSummaryAfterSave, _isFromCrewOffsignerScreen, addtionalEarningPayScaleList, CrewDetail.PPHId) { IsDirectEmploymentClient = IsDirectEmploymentClient };

            #endregion Crew Transaction (Additional Earning)

            #region Crew Transaction (Deduction)

            var deductionPayScaleList = _adjustmentList != null ? _adjustmentList.Where(item => item.PsnPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.Deduction))).ToList() : new List<ManualAdjustmentResponse>();

            DeductionList = new CrewServiceTransactionAdjustmentCollectionViewModel_MV(
                NavigationContext,
                _request.ClientId,
                _request.PpcId,
                _request.PayPeriodId,
                null,
                CrewDetail.CrewFullName,
                true,
                _refreshCrewSummaryAfterSave, _isFromCrewOffsignerScreen, deductionPayScaleList, CrewDetail.PPHId) { IsDirectEmploymentClient = IsDirectEmploymentClient };

            #endregion Crew Transaction (Deduction)

            #region Crew Transaction (Expense)

            var expensePayScaleList = _adjustmentList != null ? _adjustmentList.Where(item => item.PsnPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.Expenses))).ToList() : new List<ManualAdjustmentResponse>();

            ExpenseList = new CrewServiceTransactionAdjustmentCollectionViewModel_MV(
                NavigationContext,
                _request.ClientId,
                _request.PpcId,
                _request.PayPeriodId,
                null,
                CrewDetail.CrewFullName,
                true,
                _refreshCrewSummaryAfterSave, _isFromCrewOffsignerScreen, expensePayScaleList, CrewDetail.PPHId) { IsDirectEmploymentClient = IsDirectEmploymentClient };

            #endregion Crew Transaction (Expense)

            #region Crew Transaction (Earning & Contribution)

            // ShowFooter becomes true only when at least one transaction exists. It is never set
            // back to false here.
            if (_crewTransactions != null && _crewTransactions.Any())
            {
                ShowFooter = true;
                if (_crewTransactions.Any(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.ContractualPayment)) || x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.AdditionalEarnings))))
                {
                    // Earnings not flagged RequestedForLetter become editable rows, ordered by
                    // name. IsMultiTransAllowed comes from the first matching earning adjustment
                    // and defaults to false when none matches.
                    AdditionalEarningList.AddRange(_crewTransactions.Where(x => (x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.ContractualPayment)) || x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.AdditionalEarnings))) && !x.RequestedForLetter).OrderBy(y => y.TransactionName).Select(y =>
                        {
                            var viewModel = new PayrollPeriodTransactionDetailViewModel(new PayrollPeriodTransactionDetail
                            {
                                TransactionId = y.TransactionId,
                                PayScaleNameId = y.PayscaleId,
                                PayScaleName = y.TransactionName,
                                PayId = _payRollPeriodItem.PayId,
                                ClientId = _request.ClientId,
                                PeriodTransactionHeaderId = _request.PpcId,
                                Value = Convert.ToDecimal(y.Cost.GetValueOrDefault()),
                                IsMultiTransAllowed = addtionalEarningPayScaleList.Where(x => x.PayScaleItemId == y.PayscaleId).Select(item => item.IsMultiTransAllowed.GetValueOrDefault()).FirstOrDefault(),
                                AdjustmentReason = y.Comments
                            }, NavigationContext, null) { PayScaleItemName = y.TransactionName, FromDate = y.FromDate };
                            return viewModel;
                        }));

                    // Earnings flagged RequestedForLetter go to this read-only list, ordered by
                    // ColID, and are kept as transaction view models.
                    ContractualEarningList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>(NavigationContext, _crewTransactions.Where(x => (x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.ContractualPayment)) || x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.AdditionalEarnings))) && x.RequestedForLetter).OrderBy(y => y.ColID).Select(z => new PayrollCrewTransactionDetailViewModel(z, NavigationContext)));

                    // Each value is rounded to two decimals before summing. For example, editable
                    // rows of 10.456 and 5.004 plus a letter row of 20.5 give 10.46 + 5.00 + 20.50
                    // = 35.96.
                    CrewBalanceSummaryDetail.TotalEarnings = AdditionalEarningList.Sum(x => Math.Round(Convert.ToDecimal(x.Value), 2)) + ContractualEarningList.Sum(x => Math.Round(Convert.ToDecimal(x.Cost), 2));
                    CrewBalanceSummaryDetail.TotalEarnings = CrewBalanceSummaryDetail.TotalEarnings ?? 0;
                }

                if (_crewTransactions.Any(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.Deduction))))
                {
                    // Enum.GetValues yields the members ordered by underlying value. Each
                    // deduction whose PayscaleId matches a member's key value is therefore placed
                    // in that member's position.
                    foreach (DeductionColumnSortOrder deductionOrder in Enum.GetValues(typeof(DeductionColumnSortOrder)))
                    {
                        if (_crewTransactions.Any(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.Deduction)) && x.PayscaleId == EnumsHelper.GetKeyValue<DeductionColumnSortOrder>(deductionOrder)))
                        {
                            DeductionList.AddRange(_crewTransactions.Where(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.Deduction)) && x.PayscaleId == EnumsHelper.GetKeyValue<DeductionColumnSortOrder>(deductionOrder)).Select(y =>
                            {
                                var viewModel = new PayrollPeriodTransactionDetailViewModel(new PayrollPeriodTransactionDetail
                                {
                                    TransactionId = y.TransactionId,
                                    PayScaleNameId = y.PayscaleId,
                                    PayScaleName = y.TransactionName,
                                    PayId = _payRollPeriodItem.PayId,
                                    ClientId = _request.ClientId,
                                    PeriodTransactionHeaderId = _request.PpcId,
                                    Value = Convert.ToDecimal(y.Cost.GetValueOrDefault()),
                                    IsMultiTransAllowed = deductionPayScaleList.Where(x => x.PayScaleItemId == y.PayscaleId).Select(item => item.IsMultiTransAllowed.GetValueOrDefault()).FirstOrDefault(),
                                    AdjustmentReason = y.Comments,
                                    IsDeduction = true
                                }, NavigationContext, null)
                                { PayScaleItemName = y.TransactionName, FromDate = y.FromDate };
                                return viewModel;
                            }));
                        }
                    }
                    
                    // Deductions whose PayscaleId maps to no DeductionColumnSortOrder member are
                    // appended after the ordered ones, sorted by name. A deduction therefore lands
                    // in exactly one of the two passes.
                    DeductionList.AddRange(_crewTransactions.Where(x => EnumsHelper.GetEnumItemFromKeyValue(typeof(DeductionColumnSortOrder), x.PayscaleId) == null && x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.Deduction))).OrderBy(x => x.TransactionName).Select(y =>
                    {
                        var viewModel = new PayrollPeriodTransactionDetailViewModel(new PayrollPeriodTransactionDetail
                        {
                            TransactionId = y.TransactionId,
                            PayScaleNameId = y.PayscaleId,
                            PayScaleName = y.TransactionName,
                            PayId = _payRollPeriodItem.PayId,
                            ClientId = _request.ClientId,
                            PeriodTransactionHeaderId = _request.PpcId,
                            Value = Convert.ToDecimal(y.Cost.GetValueOrDefault()),
                            IsMultiTransAllowed = deductionPayScaleList.Where(x => x.PayScaleItemId == y.PayscaleId).Select(item => item.IsMultiTransAllowed.GetValueOrDefault()).FirstOrDefault(),
                            AdjustmentReason = y.Comments,
                            IsDeduction = true
                        }, NavigationContext, null)
                        { PayScaleItemName = y.TransactionName, FromDate = y.FromDate };
                        return viewModel;
                    }));

                    // The deduction total uses the same two-decimal rounding per row as the
                    // earnings total.
                    CrewBalanceSummaryDetail.TotalDeduction = DeductionList.Sum(x => Math.Round(Convert.ToDecimal(x.Value), 2));
                    CrewBalanceSummaryDetail.TotalDeduction = CrewBalanceSummaryDetail.TotalDeduction ?? 0;
                }
                if (_crewTransactions.Any(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.Expenses))))
                {
                    // Expenses keep the order the service returns. Unlike deductions, they carry
                    // no IsDeduction flag.
                    ExpenseList.AddRange(_crewTransactions.Where(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.Expenses))).Select(y =>
                    {
                        var viewModel = new PayrollPeriodTransactionDetailViewModel(new PayrollPeriodTransactionDetail
                        {
                            TransactionId = y.TransactionId,
                            PayScaleNameId = y.PayscaleId,
                            PayScaleName = y.TransactionName,
                            PayId = _payRollPeriodItem.PayId,
                            ClientId = _request.ClientId,
                            PeriodTransactionHeaderId = _request.PpcId,
                            Value = Convert.ToDecimal(y.Cost.GetValueOrDefault()),
                            IsMultiTransAllowed = expensePayScaleList.Where(x => x.PayScaleItemId == y.PayscaleId).Select(item => item.IsMultiTransAllowed.GetValueOrDefault()).FirstOrDefault(),
                            AdjustmentReason = y.Comments,
                        }, NavigationContext, null)
                        { PayScaleItemName = y.TransactionName, FromDate = y.FromDate };
                        return viewModel;
                    }));

                    CrewBalanceSummaryDetail.TotalExpense = ExpenseList.Sum(x => Math.Round(Convert.ToDecimal(x.Value), 2));
                    CrewBalanceSummaryDetail.TotalExpense = CrewBalanceSummaryDetail.TotalExpense ?? 0;
                }
                if (_crewTransactions.Any(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.Contribution))))
                {
                    // A new contribution list is created only when contributions exist. Otherwise
                    // the list keeps its earlier contents, which Reset has cleared.
                    ContributionList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>(NavigationContext, _crewTransactions.Where(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.Contribution))).Select(y => new PayrollCrewTransactionDetailViewModel(y, NavigationContext)));
                }
            }

            #endregion Crew Transaction (Earning & Contribution)
        }
        /// <summary>
        /// Copies the hours and days as returned. Day rate, rollover balance, contractual basic pay
        /// and total contracted pay become 0 when they are null. A null result leaves the summary
        /// unchanged.
        /// </summary>
        private async Task GetCrewBalanceSummaryDetail(CancellationToken token)
        {
            var result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewBalanceSummaryDetails_MV(new PayrollMultiserviceCrewDetailRequest { isForSummary = false, PPCID = _request.PpcId, PayID = _request.PayPeriodId }, token);

            if (result != null)
            {
                CrewBalanceSummaryDetail.OtHours = result.OtHours;
                CrewBalanceSummaryDetail.ObDays = result.ObDays;
                CrewBalanceSummaryDetail.TravelDays = result.TravelDays;
                CrewBalanceSummaryDetail.DayRate = result.DayRate.HasValue ? result.DayRate.Value : 0;
                CrewBalanceSummaryDetail.RolloverBalance = result.RolloverBalance.HasValue ? result.RolloverBalance.Value : 0;
                CrewBalanceSummaryDetail.ContractualBasicPay = result.ContractualBasicPay.HasValue ? result.ContractualBasicPay.Value : 0;
                CrewBalanceSummaryDetail.TotalContractedlPay = result.TotalContractedlPay.HasValue ? result.TotalContractedlPay.Value : 0;
            }
        }

        /// <summary>
        /// Balance is the plain sum of earnings, expenses and deductions, with null counted as
        /// zero. Final balance adds the rollover and, for leavers only, the accumulator. For
        /// example, with a balance of 850, a rollover of 100 and an accumulator of 40, a leaver
        /// gets 990 and anyone else gets 950.
        /// </summary>
        private void GetAdditionalBalances()
        {
            if (CrewBalanceSummaryDetail != null)
            {
                CrewBalanceSummaryDetail.Balance = (CrewBalanceSummaryDetail.TotalEarnings ?? decimal.Zero) + (CrewBalanceSummaryDetail.TotalExpense ?? decimal.Zero) + (CrewBalanceSummaryDetail.TotalDeduction ?? decimal.Zero);

                if (CrewDetail != null && CrewDetail.IsLeaver.HasValue && CrewDetail.IsLeaver.Value)
                {
                    CrewBalanceSummaryDetail.FinalBalance = (CrewBalanceSummaryDetail.Balance ?? decimal.Zero) + (CrewBalanceSummaryDetail.RolloverBalance ?? decimal.Zero) + (CrewBalanceSummaryDetail.AccumulatorAmount ?? decimal.Zero);
                }
                else
                {
                    CrewBalanceSummaryDetail.FinalBalance = (CrewBalanceSummaryDetail.Balance ?? decimal.Zero) + (CrewBalanceSummaryDetail.RolloverBalance ?? decimal.Zero);
                }

                GetPaySummaryList();
            }
        }

        /// <summary>
        /// Builds seven rows in a fixed order: Total Earnings, Total Expenses, Total Deduction,
        /// Balance, Rollover Balance, Final Balance and Accumulator Balance. Only Balance and Final
        /// Balance are marked IsFinalBalance. The amounts are cast from decimal? to float? for
        /// display.
        /// </summary>
        private void GetPaySummaryList()
        {
            PaySummaryList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>(NavigationContext);
            var transactionDetails = new List<PayrollCrewTransactionDetailViewModel>();

            transactionDetails.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail
            {
                TransactionName = "Total Earnings",
                Cost = (float?)CrewBalanceSummaryDetail.TotalEarnings
            }, NavigationContext)
            { IsFinalBalance = false });

            transactionDetails.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail
            {
                TransactionName = "Total Expenses",
                Cost = (float?)CrewBalanceSummaryDetail.TotalExpense
            }, NavigationContext)
            { IsFinalBalance = false });

            transactionDetails.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail
            {
                TransactionName = "Total Deduction",
                Cost = (float?)CrewBalanceSummaryDetail.TotalDeduction
            }, NavigationContext)
            { IsFinalBalance = false });

            transactionDetails.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail
            {
                TransactionName = "Balance",
                Cost = (float?)CrewBalanceSummaryDetail.Balance
            }, NavigationContext)
            { IsFinalBalance = true });

            transactionDetails.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail
            {
                TransactionName = "Rollover Balance",
                Cost = (float?)CrewBalanceSummaryDetail.RolloverBalance
            }, NavigationContext)
            { IsFinalBalance = false });
            transactionDetails.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail
            {
                TransactionName = "Final Balance",
                Cost = (float?)CrewBalanceSummaryDetail.FinalBalance
            }, NavigationContext)
            { IsFinalBalance = true });

            transactionDetails.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail
            {
                TransactionName = "Accumulator Balance",
                Cost = (float?)CrewBalanceSummaryDetail.AccumulatorAmount
            }, NavigationContext)
            { IsFinalBalance = false });

            // For a leaver, the rows at index 5 and 6 swap places, so Accumulator Balance appears
            // above the Final Balance that includes it. The final order is then Rollover Balance,
            // Accumulator Balance, Final Balance.
            if (CrewDetail != null && CrewDetail.IsLeaver.HasValue && CrewDetail.IsLeaver.Value)
            {
                var newVal = transactionDetails[5];
                transactionDetails[5] = transactionDetails[6];
                transactionDetails[6] = newVal;
            }

            PaySummaryList.AddRange(transactionDetails);
        }

        /// <summary>
        /// Disposes every child view model and the request first, so Refresh rebuilds them from the
        /// stored parameter instead of clearing old ones.
        /// </summary>
        private void OnRefresh()
        {
            CleanUpProperties();
            Refresh(_parameter);
        }

        /// <summary>
        /// Opens the accumulator history for the current crew and period start date. It does
        /// nothing until a request with a crew id exists.
        /// </summary>
        private void NavigateToAccumulatorHistoryDetails()
        {
            if (_request != null && !string.IsNullOrWhiteSpace(_request.CrewId))
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("CrweId", _request.CrewId);
                parameters.Add("PayRollPeriodStartDate", _request.PayPeriodStartDate);
                VMService.ModuleNavigationService.GrossPayroll.NavigateToAccumulatorHistoryDailog_MV(NavigationContext, parameters);
            }
        }

        /// <summary>
        /// Creates both input-detail collections anew, then fetches every input of the period,
        /// cancelled records included. The visible list receives the rows not marked cancelled, the
        /// local list receives all rows, and the current toggle then decides whether the cancelled
        /// rows are added. On cancellation, or when no rows come back, both lists stay empty.
        /// </summary>
        private async void ShowInputDetails()
        {
            var token = GetCurrentCancellationToken();
            _inputDetailsLocal = new SpecialisedObservableCollection<CrewPayrollPeriodInputsDetail>();
            InputDetails = new SpecialisedObservableCollection<CrewPayrollPeriodInputsDetail>();
            List<CrewPayrollPeriodInputsDetail> InputDetailsTemp = null;
            InputDetails.AddIsBusy();
            try
            {
                InputDetailsTemp = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewPayrollPeriodInputsDetails(new SearchCrewPayrollPeriodInputsDetailsRequest { PpcId = _request.PpcId, IsCancelRecordRequired = true }, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                InputDetails.RemoveIsBusy();
            }
            if (InputDetailsTemp != null && InputDetailsTemp.Any())
            {
                InputDetails.Reset();
                _inputDetails.Reset();
                InputDetails.AddRange(InputDetailsTemp.Where(x => x.IsCancelled == null || x.IsCancelled == false).ToList());
                _inputDetailsLocal.AddRange(InputDetailsTemp);
                ShowHideCancelledInputDetails();
            }

        }

        void ShowHideCancelledInputDetails()
        {
            // Before the input details are loaded, or after a refresh cleared them, there is
            // nothing to filter; the next load applies the option.
            if (InputDetails == null || _inputDetailsLocal == null)
            {
                return;
            }

            // Cancelled rows are appended after the active ones when shown. They are removed again
            // when the toggle is turned off.
            if (ShowCancelledInputDetails)
            {
                InputDetails.AddRange(_inputDetailsLocal.Where(x => x.IsCancelled == true).ToList());
            }
            else
            {
                InputDetails.RemoveRange(_inputDetailsLocal.Where(x => x.IsCancelled == true).ToList());
            }

        }

        #endregion Method

        #region Life Cycle
        /// <summary>
        /// Disposes the child view models, drops three of the lazily built commands and stops
        /// listening for the accumulator-saved messages before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            CleanUpProperties();

            _refreshCommand = null;
            _navigateToAccumulatorHistoryCommand = null;
            _showInputDetailsCommand = null;

            Messenger.Default.Unregister<bool>(this, ID, RefereshAfterSavingCrewAccumulatorDetails);
            base.Cleanup();
        }

        /// <summary>
        /// Calls Cleanup on each child view model and then nulls it. Most children are nulled
        /// through their backing fields, which sends no change notification. InputDetails and
        /// CrewContractPayScaleDetails go through their properties. Nulling _request makes the
        /// navigation commands do nothing until the next Refresh.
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

            if (_inputDetailsLocal != null)
            {
                _inputDetailsLocal.Cleanup();
                _inputDetailsLocal = null;
            }

            if (CrewContractPayScaleDetails != null)
            {
                CrewContractPayScaleDetails.Cleanup();
                CrewContractPayScaleDetails = null;
            }
            _request = null;
        }
        #endregion LIfe Cycle
    }
}
