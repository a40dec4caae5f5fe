/*
 * Shows one extra crew member's payroll summary for a pay period: earnings, deductions and
 * expenses as adjustment collections, the period inputs, and a four-row pay summary ending in a
 * balance. Refresh takes the period, crew, client and identifier from a navigation dictionary,
 * builds the request and starts GetData. GetData loads the client's adjustment catalogue first,
 * then loads the crew's transactions, the period inputs and the payscale pay items in parallel.
 * The transaction and input loaders write separate fields of CrewBalanceSummaryDetail, and the
 * balance and pay summary are built only after all three loads end. Child collections call back
 * after a save, which may move the crew's status and then clears state and reloads from the stored
 * parameter.
 */
namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll {
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.GrossPayroll;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data;

    /// <summary>
    /// Every property setter goes through Set, so bindings are notified on change;
    /// CleanUpProperties writes most backing fields directly and so raises no notification for
    /// them.
    /// </summary>
    internal class ExtraCrewSummaryStartViewModel_MV : BaseNavigationViewModel {
        /// <summary>
        /// Client adjustment catalogue, read by GetPayrollCrewTransaction to split pay items into
        /// earning, deduction and expense lists and to look up IsMultiTransAllowed, so it has to be
        /// loaded before that method runs.
        /// </summary>
        List<ManualAdjustmentResponse> _adjustmentList;
        /// <summary>
        /// Last navigation parameter, kept so OnRefresh can replay Refresh after clearing state.
        /// </summary>
        private object _parameter;
        /// <summary>
        /// Parsed from CrewDetail's payment status in Refresh and handed to each adjustment
        /// collection.
        /// </summary>
        private PayrollStatus? _status;
        /// <summary>
        /// Set in the constructor to AfterCrewSummaryAddEditSave and given to the three adjustment
        /// collections.
        /// </summary>
        private Action<bool> _refreshCrewSummaryAfterSave;
        private PayrollPeriodHeaderViewModel _payRollPeriodItem;
        private ClientSetUpResponseViewModel _clientDetail;
        /// <summary>
        /// Carries the single PEC id and the PayId; a blank PayId stops GetData from loading
        /// anything.
        /// </summary>
        private ExtraCrewSummaryRequest _request;
        private PayrollCrewSummaryResponseViewModel _crewDetail;
        private string _pecId;
        private ExtraCrewTransactionAdjustmentCollectionViewModel_MV _additionalEarningList;
        private ExtraCrewTransactionAdjustmentCollectionViewModel_MV _deductionList;
        private ExtraCrewTransactionAdjustmentCollectionViewModel_MV _expenseList;
        /// <summary>
        /// Earning and bonus transactions flagged RequestedForLetter; filled only when payroll is
        /// processed and then added into TotalEarnings.
        /// </summary>
        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> _afterProcessInputList;
        private CrewBalanceSummaryDetailsViewModel _crewBalanceSummaryDetail;
        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> _paySummaryList;
        private bool _isPayrollProcessed;
        private List<PayrollCrewTransactionDetail> _crewTransactions;
        private bool _showFooter;
        /// <summary>
        /// Letter-requested inputs that are not cancelled; these seed the editable input list.
        /// </summary>
        private SpecialisedObservableCollection<ExtraCrewPayrollPeriodInputsDetail> _inputsList;
        /// <summary>
        /// Inputs not requested for letter, cancelled ones included.
        /// </summary>
        private SpecialisedObservableCollection<ExtraCrewPayrollPeriodInputsDetail> _staticInputsList;
        private int _inputItemsCount;
        private ExtraCrewInputEditableCollectionViewModel_MV _payscaleInputList;
        private RelayCommand _refreshCommand;

        public PayrollPeriodHeaderViewModel PayRollPeriodItem {
            get => _payRollPeriodItem;
            set => Set(() => PayRollPeriodItem, ref _payRollPeriodItem, value);
        }
        public ClientSetUpResponseViewModel ClientDetail {
            get => _clientDetail;
            set => Set(() => ClientDetail, ref _clientDetail, value);
        }
        public PayrollCrewSummaryResponseViewModel CrewDetail {
            get => _crewDetail;
            set => Set(() => CrewDetail, ref _crewDetail, value);
        }
        public string PecId {
            get => _pecId;
            set => Set(() => PecId, ref _pecId, value);
        }

        public ExtraCrewTransactionAdjustmentCollectionViewModel_MV AdditionalEarningList {
            get => _additionalEarningList;
            set => Set(() => AdditionalEarningList, ref _additionalEarningList, value);
        }
        public ExtraCrewTransactionAdjustmentCollectionViewModel_MV DeductionList {
            get => _deductionList;
            set => Set(() => DeductionList, ref _deductionList, value);
        }
        public ExtraCrewTransactionAdjustmentCollectionViewModel_MV ExpenseList {
            get => _expenseList;
            set => Set(() => ExpenseList, ref _expenseList, value);
        }

        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> AfterProcessInputList {
            get => _afterProcessInputList;
            set => Set(() => AfterProcessInputList, ref _afterProcessInputList, value);
        }
        public CrewBalanceSummaryDetailsViewModel CrewBalanceSummaryDetail {
            get => _crewBalanceSummaryDetail;
            set => Set(() => CrewBalanceSummaryDetail, ref _crewBalanceSummaryDetail, value);
        }
        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> PaySummaryList {
            get => _paySummaryList;
            set => Set(() => PaySummaryList, ref _paySummaryList, value);
        }
        public bool IsPayrollProcessed {
            get => _isPayrollProcessed;
            set => Set(() => IsPayrollProcessed, ref _isPayrollProcessed, value);
        }
        public bool ShowFooter {
            get => _showFooter;
            set => Set(() => ShowFooter, ref _showFooter, value);
        }
        public SpecialisedObservableCollection<ExtraCrewPayrollPeriodInputsDetail> InputsList {
            get => _inputsList;
            set => Set(() => InputsList, ref _inputsList, value);
        }
        public SpecialisedObservableCollection<ExtraCrewPayrollPeriodInputsDetail> StaticInputsList {
            get => _staticInputsList;
            set => Set(() => StaticInputsList, ref _staticInputsList, value);
        }
        public int InputItemsCount {
            get => _inputItemsCount;
            set => Set(() => InputItemsCount, ref _inputItemsCount, value);
        }
        public ExtraCrewInputEditableCollectionViewModel_MV PayscaleInputList {
            get => _payscaleInputList;
            set => Set(() => PayscaleInputList, ref _payscaleInputList, value);
        }

        /// <summary>
        /// Created on first read and cached; runs the same clear-and-reload as a post-save refresh,
        /// without any status change.
        /// </summary>
        public RelayCommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new RelayCommand(OnRefresh));

        public ExtraCrewSummaryStartViewModel_MV() : base("Crew Summary", "Crew Summary Tab", new ResourceIcon("PayrollCrewSummaryGeometry")) {
            _refreshCrewSummaryAfterSave = AfterCrewSummaryAddEditSave;
        }

        protected override void Refresh(object parameter) {
            // A parameter that is not a dictionary is only stored and passed to the base; nothing
            // is loaded for it.
            if (parameter != null && parameter is Dictionary<string, object>) {
                Dictionary<string, object> param = parameter as Dictionary<string, object>;
                // All four keys must be present, since the indexer throws KeyNotFoundException for
                // a missing one; a value of the wrong type becomes null through as.
                PayRollPeriodItem = param["PayRollPeriodDate"] as PayrollPeriodHeaderViewModel;
                CrewDetail = param["CrewDetail"] as PayrollCrewSummaryResponseViewModel;
                ClientDetail = param["ClientDetail"] as ClientSetUpResponseViewModel;
                PecId = param["PecId"] as string;
                // The status id is mapped back to its enum item with EnumsHelper and then parsed
                // into PayrollStatus.
                _status = (PayrollStatus) Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), CrewDetail.PaymentStatusId));
                _request = new ExtraCrewSummaryRequest();
                // PecIds and PayId are filled only when crew, period and client are all present;
                // otherwise the request keeps a blank PayId and GetData loads nothing.
                if (CrewDetail != null && PayRollPeriodItem != null && ClientDetail != null) {
                    CrewDetail.SetStatus();
                    _request.PecIds = new List<string>() { PecId };
                    _request.PayId = PayRollPeriodItem.PayId;
                }
                // A fresh summary is made on every Refresh, so totals from an earlier load do not
                // carry over into categories that have no transactions this time.
                CrewBalanceSummaryDetail = new CrewBalanceSummaryDetailsViewModel(new CrewBalanceSummaryDetails(), NavigationContext, false);
                // Rebuilt here, before GetData, because GetData calls its GetPayItemForPayElement
                // alongside the other loaders.
                PayscaleInputList = new ExtraCrewInputEditableCollectionViewModel_MV(NavigationContext, PayRollPeriodItem.PayId, PecId, CrewDetail.CrewFullName, AfterCrewSummaryAddEditSave);
                // GetData is async void and is not awaited, so storing _parameter and base.Refresh
                // run while loading is still in progress.
                GetData();
            }
            _parameter = parameter;
            base.Refresh(parameter);
        }

        /// <summary>
        /// Loads everything for the current request in three stages: the adjustment catalogue, then
        /// three loads together, then the balance and pay summary. Does nothing when the request is
        /// missing or its PayId is blank.
        /// </summary>
        private async void GetData() {
            if (_request != null && !string.IsNullOrWhiteSpace(_request.PayId)) {
                ReleaseCurrentCancelationToken();
                // This token is passed to every service call below, so one cancellation stops the
                // whole load.
                CancellationToken token = GetCurrentCancellationToken();
                // This is assigned before the loads start, so everything that reads
                // IsPayrollProcessed during the loads sees the current status. Processed means any
                // status other than Draft, Recalculated and the three accounting calculation states.
                IsPayrollProcessed = !PayrollStatus.Draft.GetKeyValue().Equals(CrewDetail.PaymentStatusId) &&
                                     !PayrollStatus.Recalculated.GetKeyValue().Equals(CrewDetail.PaymentStatusId) &&
                                     !PayrollStatus.AccountingRecalCalculated.GetKeyValue().Equals(CrewDetail.PaymentStatusId) &&
                                     !PayrollStatus.AccountingCalculated.GetKeyValue().Equals(CrewDetail.PaymentStatusId) &&
                                     !PayrollStatus.AccountingRecalCalculationInProgress.GetKeyValue().Equals(CrewDetail.PaymentStatusId);

                // The busy count is raised here and again inside two of the loaders; each
                // AddIsBusy has its RemoveIsBusy in a finally, so the count returns to its
                // starting value even when a load fails.
                AddIsBusy();
                try {
                    // Awaited on its own first because GetPayrollCrewTransaction filters
                    // _adjustmentList into the three adjustment collections; starting them
                    // together would let it see a null or stale list.
                    await GetAdjustmentListAsync(token);
                    // These run concurrently; the transaction loader writes the totals of
                    // CrewBalanceSummaryDetail while the input loader writes the day, hour and pay
                    // figures, so they do not overwrite each other.
                    await Task.WhenAll(GetPayrollCrewTransaction(token), GetCrewInputSummaryDetail(token), PayscaleInputList.GetPayItemForPayElement());
                }
                catch (OperationCanceledException) {
                }
                finally {
                    RemoveIsBusy();
                }
                // Runs after the finally, so the balance and pay summary are built even when a
                // load was cancelled, from whatever totals were set by then.
                GetAdditionalBalances();
            }
        }


        /// <summary>
        /// Leaves _adjustmentList unchanged when the client identifier is blank or the call is
        /// cancelled; the filters in GetPayrollCrewTransaction treat a null list as empty.
        /// </summary>
        private async Task GetAdjustmentListAsync(CancellationToken token) {
            if (ClientDetail != null && !string.IsNullOrWhiteSpace(ClientDetail.ClientIdentifier)) {
                AddIsBusy();
                try {
                    _adjustmentList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetAdjustmentsByClientId(ClientDetail.ClientIdentifier, true, token);
                }
                catch (OperationCanceledException) {
                }
                finally {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Fetches the crew's transactions, sorts them into the three adjustment collections and
        /// recomputes each category total from its collection; a category with no transactions
        /// keeps whatever total it had.
        /// </summary>
        private async Task GetPayrollCrewTransaction(CancellationToken token) {
            _crewTransactions = new List<PayrollCrewTransactionDetail>();
            try {
                // Failures other than cancellation propagate through Task.WhenAll to GetData,
                // whose catch handles only OperationCanceledException.
                _crewTransactions = await VMService.DataService.GrossPayrollServiceCoreAPI.GetExtraCrewTransactionById_MV(_request, token);
            }
            catch (Exception) {
                throw;
            }
            // Earning and Bonus items together make the earnings catalogue; PsnPayAttribute is
            // compared with the integer form of the CrewTransactionType key.
            List<ManualAdjustmentResponse> addtionalEarningPayScaleList = _adjustmentList != null ? _adjustmentList.Where(item => item.PsnPayAttribute == int.Parse(CrewTransactionType.Earning.GetKeyValue()) || item.PsnPayAttribute == int.Parse(CrewTransactionType.Bonus.GetKeyValue())).ToList() : new List<ManualAdjustmentResponse>();
            // The collections are created even when there are no transactions, so the view always
            // has three lists to bind.
            AdditionalEarningList = new ExtraCrewTransactionAdjustmentCollectionViewModel_MV(NavigationContext, ClientDetail.ClientIdentifier, PecId, PayRollPeriodItem.PayId, _status, CrewDetail.CrewFullName, true, _refreshCrewSummaryAfterSave, addtionalEarningPayScaleList);
            List<ManualAdjustmentResponse> deductionPayScaleList = _adjustmentList != null ? _adjustmentList.Where(item => item.PsnPayAttribute == int.Parse(CrewTransactionType.Deduction.GetKeyValue())).ToList() : new List<ManualAdjustmentResponse>();
            DeductionList = new ExtraCrewTransactionAdjustmentCollectionViewModel_MV(NavigationContext, ClientDetail.ClientIdentifier, PecId, PayRollPeriodItem.PayId, _status, CrewDetail.CrewFullName, true, _refreshCrewSummaryAfterSave, deductionPayScaleList);
            List<ManualAdjustmentResponse> expensePayScaleList = _adjustmentList != null ? _adjustmentList.Where(item => item.PsnPayAttribute == int.Parse(CrewTransactionType.Expense.GetKeyValue())).ToList() : new List<ManualAdjustmentResponse>();
            ExpenseList = new ExtraCrewTransactionAdjustmentCollectionViewModel_MV(NavigationContext, ClientDetail.ClientIdentifier, PecId, PayRollPeriodItem.PayId, _status, CrewDetail.CrewFullName, true, _refreshCrewSummaryAfterSave, expensePayScaleList);
            // With no transactions ShowFooter is not changed and no total is touched.
            if (_crewTransactions != null && _crewTransactions.Any()) {
                ShowFooter = true;
                if (IsPayrollProcessed) {
                    if (_crewTransactions.Any(x => x.PayScaleItemPayAttribute == int.Parse(CrewTransactionType.Earning.GetKeyValue()) || x.PayScaleItemPayAttribute == int.Parse(CrewTransactionType.Bonus.GetKeyValue()))) {
                        // Only letter-requested earnings go here, ordered by ColID; the remaining
                        // earnings go into AdditionalEarningList below.
                        AfterProcessInputList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>(NavigationContext, _crewTransactions.Where(x => (x.PayScaleItemPayAttribute == int.Parse(CrewTransactionType.Earning.GetKeyValue()) || x.PayScaleItemPayAttribute == int.Parse(CrewTransactionType.Bonus.GetKeyValue())) && x.RequestedForLetter).OrderBy(y => y.ColID).Select(z => new PayrollCrewTransactionDetailViewModel(z, NavigationContext)));
                        if (IsPayrollProcessed && AfterProcessInputList != null) {
                            // Each value is rounded to two places before summing, and
                            // Decimal.Round rounds halves to even: 10.005 and 5.125 become 10.00
                            // and 5.12, totalling 15.12.
                            CrewBalanceSummaryDetail.TotalEarnings = AdditionalEarningList.Sum(x => Decimal.Round(Convert.ToDecimal(x.Value), 2)) + AfterProcessInputList.Sum(x => Decimal.Round(Convert.ToDecimal(x.Value), 2));
                        }
                        else {
                            CrewBalanceSummaryDetail.TotalEarnings = AdditionalEarningList.Sum(x => Decimal.Round(Convert.ToDecimal(x.Value), 2));
                        }
                        CrewBalanceSummaryDetail.TotalEarnings = CrewBalanceSummaryDetail.TotalEarnings.HasValue ? CrewBalanceSummaryDetail.TotalEarnings.Value : decimal.Zero;
                    }
                }
                if (_crewTransactions.Any(x => x.PayScaleItemPayAttribute == int.Parse(CrewTransactionType.Earning.GetKeyValue()) || x.PayScaleItemPayAttribute == int.Parse(CrewTransactionType.Bonus.GetKeyValue()))) {
                    // Non-letter earnings are appended sorted by TransactionName;
                    // IsMultiTransAllowed comes from the catalogue entry whose PayScaleItemId
                    // matches the PayscaleId, and is false when none matches.
                    AdditionalEarningList.AddRange(_crewTransactions.Where(x => (x.PayScaleItemPayAttribute == int.Parse(CrewTransactionType.Earning.GetKeyValue()) || x.PayScaleItemPayAttribute == int.Parse(CrewTransactionType.Bonus.GetKeyValue())) && !x.RequestedForLetter).OrderBy(y => y.TransactionName).Select(y => new ExtraCrewTransactionDetailViewModel(new ExtraCrewTransactionDetail() {
                        TransactionId = y.TransactionId,
                        PayScaleNameId = y.PayscaleId,
                        PayScaleName = y.TransactionName,
                        Value = Convert.ToDecimal(y.Cost ?? 0),
                        IsMultiTransAllowed = (from x in addtionalEarningPayScaleList
                                               where x.PayScaleItemId == y.PayscaleId
                                               select x.IsMultiTransAllowed.GetValueOrDefault()).FirstOrDefault(),
                        AdjustmentReason = y.Comments
                    }, NavigationContext) { PayScaleItemName = y.TransactionName, FromDate = y.FromDate }));
                    // Recomputed after the append so the total covers both lists; because this
                    // branch has the same condition as the processed branch above, it always
                    // overwrites that earlier assignment.
                    if (IsPayrollProcessed && AfterProcessInputList != null) {
                        CrewBalanceSummaryDetail.TotalEarnings = AdditionalEarningList.Sum(x => Decimal.Round(Convert.ToDecimal(x.Value), 2)) + AfterProcessInputList.Sum(x => Decimal.Round(Convert.ToDecimal(x.Value), 2));
                    }
                    else {
                        CrewBalanceSummaryDetail.TotalEarnings = AdditionalEarningList.Sum(x => Decimal.Round(Convert.ToDecimal(x.Value), 2));
                    }
                    CrewBalanceSummaryDetail.TotalEarnings = CrewBalanceSummaryDetail.TotalEarnings.HasValue ? CrewBalanceSummaryDetail.TotalEarnings.Value : decimal.Zero;
                }
                if (_crewTransactions.Any(x => x.PayScaleItemPayAttribute == int.Parse(CrewTransactionType.Deduction.GetKeyValue()))) {
                    // Deductions whose PayscaleId matches a DeductionColumnSortOrder key are added
                    // group by group in the enum's declared order; with items declared P then Q,
                    // transactions Q, X, P come out as P, Q, and X is left for the next step.
                    foreach (DeductionColumnSortOrder sortOrder in Enum.GetValues(typeof(DeductionColumnSortOrder))) {
                        if (_crewTransactions.Any(x => x.PayScaleItemPayAttribute == int.Parse(CrewTransactionType.Deduction.GetKeyValue()) && x.PayscaleId == sortOrder.GetKeyValue())) {
                            DeductionList.AddRange(_crewTransactions.Where(x => x.PayScaleItemPayAttribute == int.Parse(CrewTransactionType.Deduction.GetKeyValue()) && x.PayscaleId == sortOrder.GetKeyValue()).Select(y => new ExtraCrewTransactionDetailViewModel(new ExtraCrewTransactionDetail() {
                                TransactionId = y.TransactionId,
                                PayScaleNameId = y.PayscaleId,
                                PayScaleName = y.TransactionName,
                                Value = Convert.ToDecimal(y.Cost ?? 0),
                                IsMultiTransAllowed = (from x in deductionPayScaleList
                                                       where x.PayScaleItemId == y.PayscaleId
                                                       select x.IsMultiTransAllowed.GetValueOrDefault()).FirstOrDefault(),
                                AdjustmentReason = y.Comments,
                                IsDeduction = true
                            }, NavigationContext) { PayScaleItemName = y.TransactionName, FromDate = y.FromDate }));
                        }
                    }
                    // Deductions whose PayscaleId maps to no DeductionColumnSortOrder item follow,
                    // sorted by TransactionName, so deductions the loop skipped are still listed.
                    DeductionList.AddRange(_crewTransactions.Where(x => x.PayScaleItemPayAttribute == int.Parse(CrewTransactionType.Deduction.GetKeyValue()) && EnumsHelper.GetEnumItemFromKeyValue(typeof(DeductionColumnSortOrder), x.PayscaleId) == null).OrderBy(x => x.TransactionName).Select(y => new ExtraCrewTransactionDetailViewModel(new ExtraCrewTransactionDetail() {
                        TransactionId = y.TransactionId,
                        PayScaleNameId = y.PayscaleId,
                        PayScaleName = y.TransactionName,
                        Value = Convert.ToDecimal(y.Cost ?? 0),
                        IsMultiTransAllowed = (from x in deductionPayScaleList
                                               where x.PayScaleItemId == y.PayscaleId
                                               select x.IsMultiTransAllowed.GetValueOrDefault()).FirstOrDefault(),
                        AdjustmentReason = y.Comments,
                        IsDeduction = true
                    }, NavigationContext) { PayScaleItemName = y.TransactionName, FromDate = y.FromDate }));
                    // The total is the plain sum of the rounded deduction values, so its sign
                    // follows the values as stored.
                    CrewBalanceSummaryDetail.TotalDeduction = DeductionList.Sum(x => Decimal.Round(Convert.ToDecimal(x.Value), 2));
                    CrewBalanceSummaryDetail.TotalDeduction = CrewBalanceSummaryDetail.TotalDeduction.HasValue ? CrewBalanceSummaryDetail.TotalDeduction.Value : decimal.Zero;

                }
                if (_crewTransactions.Any(x => x.PayScaleItemPayAttribute == int.Parse(CrewTransactionType.Expense.GetKeyValue()))) {
                    // Expenses keep the order the service returned them in.
                    ExpenseList.AddRange(_crewTransactions.Where(x => x.PayScaleItemPayAttribute == int.Parse(CrewTransactionType.Expense.GetKeyValue())).Select(y => new ExtraCrewTransactionDetailViewModel(new ExtraCrewTransactionDetail() {
                        TransactionId = y.TransactionId,
                        PayScaleNameId = y.PayscaleId,
                        PayScaleName = y.TransactionName,
                        IsDeduction = false,
                        Value = Convert.ToDecimal(y.Cost ?? 0),
                        IsMultiTransAllowed = (from x in expensePayScaleList
                                               where x.PayScaleItemId == y.PayscaleId
                                               select x.IsMultiTransAllowed.GetValueOrDefault()).FirstOrDefault(),
                        AdjustmentReason = y.Comments
                    }, NavigationContext) { PayScaleItemName = y.TransactionName, FromDate = y.FromDate }));
                    CrewBalanceSummaryDetail.TotalExpense = ExpenseList.Sum(x => Decimal.Round(Convert.ToDecimal(x.Value), 2));
                    CrewBalanceSummaryDetail.TotalExpense = CrewBalanceSummaryDetail.TotalExpense.HasValue ? CrewBalanceSummaryDetail.TotalExpense.Value : decimal.Zero;
                }
            }
        }

        /// <summary>
        /// Fetches the period inputs, splits them into live and static lists, sets the day, hour
        /// and pay figures of the summary, and seeds the editable input list while payroll is
        /// unprocessed.
        /// </summary>
        private async Task GetCrewInputSummaryDetail(CancellationToken token) {
            List<ExtraCrewPayrollPeriodInputsDetail> result = null;
            InputsList = new SpecialisedObservableCollection<ExtraCrewPayrollPeriodInputsDetail>();
            StaticInputsList = new SpecialisedObservableCollection<ExtraCrewPayrollPeriodInputsDetail>();

            // Only the first PEC id of the shared request is sent; cancelled records are asked for
            // too, and they end up only among the static inputs.
            ExtraCrewInputDetailRequest request = new ExtraCrewInputDetailRequest() {
                PecId = _request.PecIds.FirstOrDefault(),
                IsCancelRecordRequired = true
            };
            AddIsBusy();
            try {
                // Any exception, cancellation included, is swallowed here and leaves result null,
                // so both lists stay empty and no summary figure is set.
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetExtraCrewInputsDetailsById_MV(request, token);
            }
            catch (Exception) {
            }
            finally {
                RemoveIsBusy();
            }
            if (result != null) {
                // A null IsCancelled counts as not cancelled, so such rows stay in the live list.
                InputsList.AddRange(result.Where(x => x.RequestedForLetter && !x.IsCancelled.GetValueOrDefault()).ToList());
                StaticInputsList.AddRange(result.Where(x => !x.RequestedForLetter).ToList());
                // Each payscale code sets one summary figure from its first matching row; a null
                // Value gives zero, and a code absent from the result leaves that figure
                // untouched.
                if (result.Any(x => x.PayscaleCode == PayrollPayscaleCodes.OB.GetKeyValue())) {
                    CrewBalanceSummaryDetail.ObDays = result.Where(x => x.PayscaleCode == PayrollPayscaleCodes.OB.GetKeyValue()).FirstOrDefault().Value.GetValueOrDefault();
                }
                if (result.Any(x => x.PayscaleCode == PayrollPayscaleCodes.TD.GetKeyValue())) {
                    CrewBalanceSummaryDetail.TravelDays = result.Where(x => x.PayscaleCode == PayrollPayscaleCodes.TD.GetKeyValue()).FirstOrDefault().Value.GetValueOrDefault();
                }
                if (result.Any(x => x.PayscaleCode == PayrollPayscaleCodes.OT.GetKeyValue())) {
                    CrewBalanceSummaryDetail.OtHours = result.Where(x => x.PayscaleCode == PayrollPayscaleCodes.OT.GetKeyValue()).FirstOrDefault().Value.GetValueOrDefault();
                }
                if (result.Any(x => x.PayscaleCode == PayrollPayscaleCodes.DR.GetKeyValue())) {
                    CrewBalanceSummaryDetail.DayRate = result.Where(x => x.PayscaleCode == PayrollPayscaleCodes.DR.GetKeyValue()).FirstOrDefault().Value.GetValueOrDefault();
                }
                if (result.Any(x => x.PayscaleCode == PayrollPayscaleCodes.BP.GetKeyValue())) {
                    CrewBalanceSummaryDetail.ContractualBasicPay = result.Where(x => x.PayscaleCode == PayrollPayscaleCodes.BP.GetKeyValue()).FirstOrDefault().Value.GetValueOrDefault();
                }
                // Refresh normally creates this list before loading; it is recreated here if it is
                // null by this point.
                if (PayscaleInputList == null) {
                    PayscaleInputList = new ExtraCrewInputEditableCollectionViewModel_MV(NavigationContext, PayRollPeriodItem.PayId, PecId, CrewDetail.CrewFullName, AfterCrewSummaryAddEditSave);
                }
                // Serial numbers run 1, 2, 3 in InputsList order, because srNo is incremented each
                // time AddRange pulls the next projected item.
                if (!IsPayrollProcessed) {
                    int srNo = 1;
                    PayscaleInputList.AddRange(InputsList.Select(y => new ExtraCrewTransactionDetailViewModel(new ExtraCrewTransactionDetail() {
                        TransactionId = y.PpeId,
                        PayScaleNameId = y.PsnId,
                        PayScaleName = y.PayscaleName,
                        Value = Convert.ToDecimal(y.Value.GetValueOrDefault()),
                        IsMultiTransAllowed = false,
                        IsDeduction = false,
                    }, NavigationContext) { PayScaleItemName = y.PayscaleName, SerialNumber = srNo++ }));

                }
            }
        }

        /// <summary>
        /// Adds the three totals, treating null as zero: earnings 1000.00, expenses 50.00 and
        /// deductions -200.00 give 850.00, while a deduction total of 200.00 would give 1250.00.
        /// </summary>
        private void GetAdditionalBalances() {
            if (CrewBalanceSummaryDetail != null) {
                CrewBalanceSummaryDetail.Balance = ((CrewBalanceSummaryDetail.TotalEarnings ?? decimal.Zero) + (CrewBalanceSummaryDetail.TotalExpense ?? decimal.Zero)) + (CrewBalanceSummaryDetail.TotalDeduction ?? decimal.Zero);
                GetPaySummaryList();
            }
        }

        /// <summary>
        /// Rebuilds the four-row summary from CrewBalanceSummaryDetail, with only the Balance row
        /// flagged IsFinalBalance; each decimal total is cast to float? for Cost, and a null total
        /// stays null.
        /// </summary>
        private void GetPaySummaryList() {
            PaySummaryList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>(NavigationContext);
            var PaySummaryMainList = new List<PayrollCrewTransactionDetailViewModel>();
            PaySummaryMainList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail { TransactionName = "Total Earnings", Cost = (float?) CrewBalanceSummaryDetail.TotalEarnings }, NavigationContext) { IsFinalBalance = false });
            PaySummaryMainList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail { TransactionName = "Total Expenses", Cost = (float?) CrewBalanceSummaryDetail.TotalExpense }, NavigationContext) { IsFinalBalance = false });
            PaySummaryMainList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail { TransactionName = "Total Deduction", Cost = (float?) CrewBalanceSummaryDetail.TotalDeduction }, NavigationContext) { IsFinalBalance = false });
            PaySummaryMainList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail { TransactionName = "Balance", Cost = (float?) CrewBalanceSummaryDetail.Balance }, NavigationContext) { IsFinalBalance = true });
            PaySummaryList.AddRange(PaySummaryMainList);
        }

        /// <summary>
        /// Clears loaded state first so Refresh starts from scratch, then replays the stored
        /// parameter; a non-dictionary parameter reloads nothing.
        /// </summary>
        private void OnRefresh() {
            CleanUpProperties();
            Refresh(_parameter);
        }

        /// <summary>
        /// Runs when a child collection reports a save; when asked, it moves the crew to a
        /// recalculation status before reloading everything.
        /// </summary>
        private void AfterCrewSummaryAddEditSave(bool isStatusChnageRequired) {
            if (CrewDetail != null && isStatusChnageRequired) {
                // The three accounting statuses are kept as they are; any other status becomes
                // RecalculationInProgress, which is not one of the statuses GetData counts as
                // unprocessed.
                if (!(CrewDetail.PaymentStatusId == PayrollStatus.AccountingRecalCalculated.GetKeyValue() || CrewDetail.PaymentStatusId == PayrollStatus.AccountingCalculated.GetKeyValue() || CrewDetail.PaymentStatusId == PayrollStatus.AccountingRecalCalculationInProgress.GetKeyValue())) {
                    CrewDetail.PaymentStatusId = PayrollStatus.RecalculationInProgress.GetKeyValue();
                    CrewDetail.SetStatus();
                }
            }
            // Reloads whether or not the status was changed.
            OnRefresh();
        }
        /// <summary>
        /// Releases only the three adjustment collections and the pay summary before the base
        /// cleanup.
        /// </summary>
        public override void Cleanup() {
            if (AdditionalEarningList != null) {
                AdditionalEarningList.Cleanup();
                AdditionalEarningList = null;
            }
            if (DeductionList != null) {
                DeductionList.Cleanup();
                DeductionList = null;
            }
            if (ExpenseList != null) {
                ExpenseList.Cleanup();
                ExpenseList = null;
            }
            if (PaySummaryList != null) {
                PaySummaryList.Cleanup();
                PaySummaryList = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Most backing fields are written directly, so no PropertyChanged is raised for them until
        /// Refresh assigns the properties again; InputsList and PayscaleInputList go through their
        /// setters and notify at once. Cleanup is called on the crew, period and client models, and
        /// Refresh then reads those same objects back from the stored dictionary.
        /// </summary>
        private void CleanUpProperties() {
            if (_additionalEarningList != null) {
                _additionalEarningList.Cleanup();
                _additionalEarningList = null;
            }
            if (_afterProcessInputList != null) {
                _afterProcessInputList.Cleanup();
                _afterProcessInputList = null;
            }
            if (_deductionList != null) {
                _deductionList.Cleanup();
                _deductionList = null;
            }
            if (_expenseList != null) {
                _expenseList.Cleanup();
                _expenseList = null;
            }
            if (_adjustmentList != null) {
                _adjustmentList.Clear();
                _adjustmentList = null;
            }
            if (_crewDetail != null) {
                _crewDetail.Cleanup();
                _crewDetail = null;
            }
            if (_payRollPeriodItem != null) {
                _payRollPeriodItem.Cleanup();
                _payRollPeriodItem = null;
            }
            if (_clientDetail != null) {
                _clientDetail.Cleanup();
                _clientDetail = null;
            }
            if (_crewBalanceSummaryDetail != null) {
                _crewBalanceSummaryDetail.Cleanup();
                _crewBalanceSummaryDetail = null;
            }
            if (_paySummaryList != null) {
                _paySummaryList.Cleanup();
                _paySummaryList = null;
            }
            if (InputsList != null) {
                InputsList.Cleanup();
                InputsList = null;
            }
            if (PayscaleInputList != null) {
                PayscaleInputList.Cleanup();
                PayscaleInputList = null;
            }
            // Refresh builds a new request on each pass, so this only drops the old one.
            _request = null;
        }

    }
}
