/*
 * Loads and shows one crew member's payroll summary for a pay period: manual additional earnings,
 * deductions, expenses, period inputs and a closing balance. Refresh reads the period, crew,
 * client and id from a dictionary parameter, builds the request and starts GetData without
 * awaiting it. GetData first fetches the client's adjustment items. It then runs the
 * crew-transaction, input-detail and pay-item loads together; these fill the lists and the fields
 * of CrewBalanceSummaryDetail. GetAdditionalBalances then adds the totals into a balance and
 * builds four summary rows. A save in a child collection calls AfterCrewSummaryAddEditSave, which
 * may mark the crew Recalculated, and then clears the loaded state and reloads from the stored
 * parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    /// <summary>
    /// Refresh and Cleanup override base members and call the base versions after their own work.
    /// </summary>
    public class ExtraCrewSummaryStartViewModel : BaseNavigationViewModel
    {
        #region Class fields        
        /// <summary>
        /// Adjustment pay scale items for the client, filled by GetAdjustmentListAsync and split by
        /// pay attribute in GetPayrollCrewTransaction. When it is null, the three pick lists built
        /// from it are empty.
        /// </summary>
        List<ManualAdjustmentResponse> _adjustmentList;
        /// <summary>
        /// The last parameter given to Refresh; OnRefresh passes it back to Refresh to reload after
        /// a save or the refresh command.
        /// </summary>
        object _parameter;
        /// <summary>
        /// Status parsed in Refresh from CrewDetail.PaymentStatusId and handed to the three
        /// adjustment collections. When AfterCrewSummaryAddEditSave changes the status, this field
        /// changes only when the reload parses it again.
        /// </summary>
        PayrollStatus? _status;
        /// <summary>
        /// Points at AfterCrewSummaryAddEditSave, so a save inside an adjustment collection calls
        /// back here and reloads this view.
        /// </summary>
        Action<bool> _refreshCrewSummaryAfterSave;
        #endregion        

        #region Properties

       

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

        /// <summary>
        /// Holds PayId and the single PecId. GetData loads nothing while this is null or its PayId
        /// is blank. That is the case when period, crew or client was missing in Refresh.
        /// </summary>
        private ExtraCrewSummaryRequest _request;
        private PayrollCrewSummaryResponseViewModel _crewDetail;

        public PayrollCrewSummaryResponseViewModel CrewDetail
        {
            get { return _crewDetail; }
            set { Set(() => CrewDetail, ref _crewDetail, value); }
        }

        private string _pecId;

        public string PecId
        {
            get { return _pecId; }
            set { Set(() => PecId, ref _pecId, value); }
        }

        private ExtraCrewTransactionAdjustmentCollectionViewModel _additionalEarningList;

        public ExtraCrewTransactionAdjustmentCollectionViewModel AdditionalEarningList
        {
            get { return _additionalEarningList; }
            set { Set(() => AdditionalEarningList, ref _additionalEarningList, value); }
        }

        private ExtraCrewTransactionAdjustmentCollectionViewModel _deductionList;

        public ExtraCrewTransactionAdjustmentCollectionViewModel DeductionList
        {
            get { return _deductionList; }
            set { Set(() => DeductionList, ref _deductionList, value); }
        }

        private ExtraCrewTransactionAdjustmentCollectionViewModel _expenseList;

        public ExtraCrewTransactionAdjustmentCollectionViewModel ExpenseList
        {
            get { return _expenseList; }
            set { Set(() => ExpenseList, ref _expenseList, value); }
        }

        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> _afterProcessInputList;

        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> AfterProcessInputList
        {
            get { return _afterProcessInputList; }
            set { Set(() => AfterProcessInputList, ref _afterProcessInputList, value); }
        }

        private CrewBalanceSummaryDetailsViewModel _crewBalanceSummaryDetail;

        public CrewBalanceSummaryDetailsViewModel CrewBalanceSummaryDetail
        {
            get { return _crewBalanceSummaryDetail; }
            set { Set(() => CrewBalanceSummaryDetail, ref _crewBalanceSummaryDetail, value); }
        }

        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> _paySummaryList;

        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> PaySummaryList
        {
            get { return _paySummaryList; }
            set { Set(() => PaySummaryList, ref _paySummaryList, value); }
        }

        /// <summary>
        /// Set by GetData before the loads. It is false when the crew status is cancelled,
        /// approved, completed, sent for approval or no monthly payment, and true otherwise. When
        /// true, letter-requested earnings go to AfterProcessInputList and count in TotalEarnings.
        /// When false, the editable PayscaleInputList is filled.
        /// </summary>
        private bool _isPayrollProcessed;

        public bool IsPayrollProcessed
        {
            get { return _isPayrollProcessed; }
            set { Set(() => IsPayrollProcessed, ref _isPayrollProcessed, value); }
        }
        /// <summary>
        /// Transactions of this crew for the pay period, replaced on each load. When the service
        /// returns null, no rows or totals are produced from it.
        /// </summary>
        List<PayrollCrewTransactionDetail> _crewTransactions;
        private bool _showFooter;

        public bool ShowFooter
        {
            get { return _showFooter; }
            set { Set(() => ShowFooter, ref _showFooter, value); }
        }
        private SpecialisedObservableCollection<ExtraCrewPayrollPeriodInputsDetail> _inputsList;

        public SpecialisedObservableCollection<ExtraCrewPayrollPeriodInputsDetail> InputsList
        {
            get { return _inputsList; }
            set { Set(() => InputsList, ref _inputsList, value); }
        }

        private SpecialisedObservableCollection<ExtraCrewPayrollPeriodInputsDetail> _staticInputsList;

        public SpecialisedObservableCollection<ExtraCrewPayrollPeriodInputsDetail> StaticInputsList
        {
            get { return _staticInputsList; }
            set { Set(() => StaticInputsList, ref _staticInputsList, value); }
        }
        private int _inputItemsCount;

        public int InputItemsCount
        {
            get { return _inputItemsCount; }
            set { Set(() => InputItemsCount, ref _inputItemsCount, value); }
        }
        private ExtraCrewInputEditableCollectionViewModel_MV _payscaleInputList;

        public ExtraCrewInputEditableCollectionViewModel_MV PayscaleInputList
        {
            get { return _payscaleInputList; }
            set { Set(() => PayscaleInputList, ref _payscaleInputList, value); }
        }
        #endregion

        /// <summary>
        /// Created on first access. Each run clears the loaded state and reloads from the stored
        /// parameter.
        /// </summary>
        private RelayCommand _refreshCommand;
        public RelayCommand RefreshCommand
        {
            get
            {
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(OnRefresh));
            }
        }

        #region Ctor
        /// <summary>
        /// The delegate is set once here, so every adjustment collection built later gets the same
        /// reload method.
        /// </summary>
        public ExtraCrewSummaryStartViewModel() : base("Crew Summary", "Crew Summary Tab", new ResourceIcon("PayrollCrewSummaryGeometry"))
        {
            _refreshCrewSummaryAfterSave = AfterCrewSummaryAddEditSave;
        }
        #endregion

        #region Methods


        /// <summary>
        /// Only a dictionary parameter triggers a load. All four keys must be present, because the
        /// dictionary indexer throws on a missing key. A value of the wrong type becomes null
        /// through the as casts.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {

                Dictionary<string, object> paramater = parameter as Dictionary<string, object>;
                PayRollPeriodItem = paramater["PayRollPeriodDate"] as PayrollPeriodHeaderViewModel;
                CrewDetail = paramater["CrewDetail"] as PayrollCrewSummaryResponseViewModel;
                ClientDetail = paramater["ClientDetail"] as ClientSetUpResponseViewModel;
                PecId = paramater["PecId"] as string;
                // Maps the stored key value to a PayrollStatus member name and parses it into the
                // enum. This line needs a non-null CrewDetail, since it runs before the null check
                // below.
                _status = (PayrollStatus)Enum.Parse(
                typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), CrewDetail.PaymentStatusId)
                     );

                // A fresh request is built on every refresh. Without all three objects it gets no
                // PayId, so GetData skips loading.
                _request = new ExtraCrewSummaryRequest();

                if (CrewDetail != null && PayRollPeriodItem != null && ClientDetail != null)
                {
                    CrewDetail.SetStatus();

                    _request.PecIds = new List<string>() { PecId };
                    _request.PayId = PayRollPeriodItem.PayId;

                }

                // A new, empty balance summary for each load, so totals from an earlier load do
                // not carry over. GetPayrollCrewTransaction and GetCrewInputSummaryDetail fill it
                // later.
                CrewBalanceSummaryDetail = new CrewBalanceSummaryDetailsViewModel(new CrewBalanceSummaryDetails(), NavigationContext, false);

                // Created before GetData, because GetData calls
                // PayscaleInputList.GetPayItemForPayElement alongside the other loads. It also
                // receives the reload callback.
                PayscaleInputList = new ExtraCrewInputEditableCollectionViewModel_MV(NavigationContext, PayRollPeriodItem.PayId, PecId, CrewDetail.CrewFullName, AfterCrewSummaryAddEditSave);


                // GetData is async void and is not awaited, so base.Refresh below runs while the
                // loads are still pending.
                GetData();
            }
            // Stored even when it is not a dictionary, so OnRefresh passes back exactly what was
            // last given.
            _parameter = parameter;
            base.Refresh(parameter);
        }

        /// <summary>
        /// Runs the load chain for one refresh. The adjustment items must be present before the
        /// transactions are split, so that call is awaited first and the other three run together.
        /// </summary>
        private async void GetData()
        {
            if (_request != null && !string.IsNullOrWhiteSpace(_request.PayId))
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();
                // IsPayrollProcessed is set before the loads, so GetPayrollCrewTransaction and
                // GetCrewInputSummaryDetail see the current status of this crew.
                IsPayrollProcessed = !(EnumsHelper.GetKeyValue<PayrollStatus>(PayrollStatus.PayrollCancelled) == CrewDetail.PaymentStatusId || EnumsHelper.GetKeyValue<PayrollStatus>(PayrollStatus.Payment_Request_Approved) == CrewDetail.PaymentStatusId || EnumsHelper.GetKeyValue<PayrollStatus>(PayrollStatus.Completed) == CrewDetail.PaymentStatusId || EnumsHelper.GetKeyValue<PayrollStatus>(PayrollStatus.Payment_Request_Sent_For_Approval) == CrewDetail.PaymentStatusId || EnumsHelper.GetKeyValue<PayrollStatus>(PayrollStatus.NoMonthlyPayment) == CrewDetail.PaymentStatusId);
                AddIsBusy();
                try
                {
                    // Awaited alone because GetPayrollCrewTransaction filters _adjustmentList into
                    // the three pick lists and would otherwise see an old or null list.
                    await GetAdjustmentListAsync(token);
                    // These three write separate state. The first sets the adjustment collections
                    // and the earnings, deduction and expense totals. The second sets the input
                    // lists and the day, hour and pay fields of CrewBalanceSummaryDetail. The
                    // third sets the pay items of PayscaleInputList.
                    await Task.WhenAll(GetPayrollCrewTransaction(token), GetCrewInputSummaryDetail(token), PayscaleInputList.GetPayItemForPayElement());
                }
                catch (System.OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
                // Runs after the loads finish or are cancelled. The balance and summary rows then
                // use whatever totals were set by that point.
                GetAdditionalBalances();
            }
        }

        /// <summary>
        /// Skipped when the client has no identifier. A cancellation is swallowed and leaves
        /// _adjustmentList as it was.
        /// </summary>
        private async Task GetAdjustmentListAsync(CancellationToken token)
        {
            if (ClientDetail != null && !string.IsNullOrWhiteSpace(ClientDetail.ClientIdentifier))
            {
                AddIsBusy();
                try
                {
                    _adjustmentList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetAdjustmentsByClientId(ClientDetail.ClientIdentifier, true, token);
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
        /// Builds the three adjustment collections, then fills them from the crew's transactions
        /// grouped by pay attribute and sets the matching totals. Each row's Value is its float
        /// Cost as a decimal, or 0 when Cost is null.
        /// </summary>
        private async Task GetPayrollCrewTransaction(CancellationToken token)
        {
            // Reset first, so a failed call below leaves an empty list rather than the previous
            // crew's transactions. The rethrow passes the exception on to GetData.
            _crewTransactions = new List<PayrollCrewTransactionDetail>();
            try
            {
                _crewTransactions = await VMService.DataService.
                        GrossPayrollServiceCoreAPI.GetExtraCrewTransactionById(_request, token);
            }
            catch (Exception)
            {

                throw;
            }

            //Additional Earning 
            List<ManualAdjustmentResponse> addtionalEarningPayScaleList = _adjustmentList != null ?
                    _adjustmentList.Where(item => item.PsnPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.ManualNonTaxableAddition)) || item.PsnPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.ManualTaxableAddition))).ToList()
                    : new List<ManualAdjustmentResponse>();
            // Pick list for additional earnings: items whose PsnPayAttribute is a manual
            // non-taxable or taxable addition. The same two values on PayScaleItemPayAttribute
            // select the earning transactions below. All three collections are created even when
            // there are no transactions.
            AdditionalEarningList = new ExtraCrewTransactionAdjustmentCollectionViewModel(NavigationContext, ClientDetail.ClientIdentifier, PecId, PayRollPeriodItem.PayId, _status, CrewDetail.CrewFullName,
                true,
                _refreshCrewSummaryAfterSave,
                addtionalEarningPayScaleList);

            //Deduction
            List<ManualAdjustmentResponse> deductionPayScaleList = _adjustmentList != null ? _adjustmentList.Where(item => item.PsnPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.ManualDeduction))).ToList() : new List<ManualAdjustmentResponse>();
            // Deductions use the manual deduction attribute, both for the pick list and for the
            // rows added below.
            DeductionList = new ExtraCrewTransactionAdjustmentCollectionViewModel(NavigationContext, ClientDetail.ClientIdentifier, PecId, PayRollPeriodItem.PayId, _status, CrewDetail.CrewFullName,
                true,
                _refreshCrewSummaryAfterSave,
                deductionPayScaleList);

            //Expenses
            List<ManualAdjustmentResponse> expensePayScaleList = _adjustmentList != null ? _adjustmentList.Where(item => item.PsnPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.ManualCrewExpenses))).ToList() : new List<ManualAdjustmentResponse>();
            // Expenses use the manual crew expenses attribute in the same way.
            ExpenseList = new ExtraCrewTransactionAdjustmentCollectionViewModel(NavigationContext, ClientDetail.ClientIdentifier, PecId, PayRollPeriodItem.PayId, _status, CrewDetail.CrewFullName,
                true,
                _refreshCrewSummaryAfterSave,
                expensePayScaleList);

            // With null or no transactions, nothing below runs. ShowFooter keeps its previous
            // value, and the totals stay as CrewBalanceSummaryDetail was created.
            if (_crewTransactions != null && _crewTransactions.Any())
            {
                ShowFooter = true;
              
                //Fill After Procceed List
                if (IsPayrollProcessed)
                {
                    // Entered only when IsPayrollProcessed is true and at least one earning
                    // transaction exists.
                    if (_crewTransactions.Any(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.ManualNonTaxableAddition)) || x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.ManualTaxableAddition))))
                    {
                        // Letter-requested earnings, ordered by ColID. The other earnings go to
                        // AdditionalEarningList below.
                        AfterProcessInputList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>(NavigationContext,
                        _crewTransactions.Where(x => (x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.ManualNonTaxableAddition)) || x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.ManualTaxableAddition))) && x.RequestedForLetter).OrderBy(y => y.ColID).Select(z => new PayrollCrewTransactionDetailViewModel(z, NavigationContext)));

                        if (IsPayrollProcessed && AfterProcessInputList != null)
                        {
                            CrewBalanceSummaryDetail.TotalEarnings = AdditionalEarningList.Sum(x => decimal.Round(Convert.ToDecimal(x.Value), 2)) + AfterProcessInputList.Sum(x => decimal.Round(Convert.ToDecimal(x.Value), 2));
                        }
                        else
                        {
                            CrewBalanceSummaryDetail.TotalEarnings = AdditionalEarningList.Sum(x => decimal.Round(Convert.ToDecimal(x.Value), 2));
                        }
                        CrewBalanceSummaryDetail.TotalEarnings = CrewBalanceSummaryDetail.TotalEarnings.HasValue ? CrewBalanceSummaryDetail.TotalEarnings.Value : 0;
                    }
                }
                // Additional Earning
                if (_crewTransactions.Any(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.ManualNonTaxableAddition)) || x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.ManualTaxableAddition))))
                {
                    // Earnings not requested for a letter, ordered by transaction name.
                    // IsMultiTransAllowed comes from the pick list item whose PayScaleItemId
                    // equals the transaction's PayscaleId. It is false when no item matches or the
                    // item's flag is null.
                    AdditionalEarningList.AddRange(_crewTransactions.Where(x => (x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.ManualNonTaxableAddition)) || x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.ManualTaxableAddition))) && !x.RequestedForLetter).OrderBy(x => x.TransactionName).Select(y => new ExtraCrewTransactionDetailViewModel(new ExtraCrewTransactionDetail
                    {
                        TransactionId = y.TransactionId,
                        PayScaleNameId = y.PayscaleId,
                        PayScaleName = y.TransactionName,
                        Value = Convert.ToDecimal(y.Cost ?? default(float)),
                        IsMultiTransAllowed = addtionalEarningPayScaleList.Where(x => x.PayScaleItemId == y.PayscaleId).Select(item => item.IsMultiTransAllowed.GetValueOrDefault()).FirstOrDefault(),
                        AdjustmentReason = y.Comments

                    }, NavigationContext, null)
                    {
                        PayScaleItemName = y.TransactionName,
                        FromDate = y.FromDate
                    }));

                    if (IsPayrollProcessed && AfterProcessInputList != null)
                    {
                        // Each value is rounded to two places before summing, using the default
                        // round-half-to-even of decimal.Round. For example, rows of 2.125 and
                        // 3.335 give 2.12 + 3.34 = 5.46. Letter-requested rows count only when
                        // AfterProcessInputList was built above.
                        CrewBalanceSummaryDetail.TotalEarnings = AdditionalEarningList.Sum(x => decimal.Round(Convert.ToDecimal(x.Value), 2)) + AfterProcessInputList.Sum(x => decimal.Round(Convert.ToDecimal(x.Value), 2));
                    }
                    else
                    {
                        CrewBalanceSummaryDetail.TotalEarnings = AdditionalEarningList.Sum(x => decimal.Round(Convert.ToDecimal(x.Value), 2));
                    }
                    CrewBalanceSummaryDetail.TotalEarnings = CrewBalanceSummaryDetail.TotalEarnings.HasValue ? CrewBalanceSummaryDetail.TotalEarnings.Value : 0;
                }

                //Deductions
                if (_crewTransactions.Any(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.ManualDeduction))))
                {
                    // Deductions are added in groups, one group per DeductionColumnSortOrder
                    // member. Groups follow the order Enum.GetValues returns, which is ascending
                    // underlying value, and rows inside a group keep the service order. With
                    // members valued 1 and 2, the rows whose PayscaleId equals member 1's key
                    // value come before those for member 2.
                    foreach (DeductionColumnSortOrder vals in Enum.GetValues(typeof(DeductionColumnSortOrder)))
                    {
                        // The guard and the rows below both test PayscaleId.
                        if (_crewTransactions.Any(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.ManualDeduction))
                        && x.PayscaleId == EnumsHelper.GetKeyValue<DeductionColumnSortOrder>(vals)))
                        {
                            DeductionList.AddRange(_crewTransactions.Where(x => (x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.ManualDeduction))
                        && x.PayscaleId == EnumsHelper.GetKeyValue<DeductionColumnSortOrder>(vals))).Select(y => new ExtraCrewTransactionDetailViewModel(new ExtraCrewTransactionDetail
                        {
                            TransactionId = y.TransactionId,
                            PayScaleNameId = y.PayscaleId,
                            PayScaleName = y.TransactionName,
                            Value = Convert.ToDecimal(y.Cost ?? default(float)),
                            IsMultiTransAllowed = deductionPayScaleList.Where(x => x.PayScaleItemId == y.PayscaleId).Select(item => item.IsMultiTransAllowed.GetValueOrDefault()).FirstOrDefault(),
                            AdjustmentReason = y.Comments,
                            IsDeduction = true
                        }, NavigationContext, null)
                            {
                                PayScaleItemName = y.TransactionName,
                                FromDate = y.FromDate
                            }));
                        }
                    }

                    // Then come the deductions whose PayscaleId maps to no
                    // DeductionColumnSortOrder member, ordered by transaction name.
                    DeductionList.AddRange(_crewTransactions.Where(x => EnumsHelper.GetEnumItemFromKeyValue(typeof(DeductionColumnSortOrder), x.PayscaleId) == null
                    && x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.ManualDeduction))).OrderBy(x => x.TransactionName).Select(y => new ExtraCrewTransactionDetailViewModel(new ExtraCrewTransactionDetail
                    {
                        TransactionId = y.TransactionId,
                        PayScaleNameId = y.PayscaleId,
                        PayScaleName = y.TransactionName,
                        Value = Convert.ToDecimal(y.Cost ?? default(float)),
                        IsMultiTransAllowed = deductionPayScaleList.Where(x => x.PayScaleItemId == y.PayscaleId).Select(item => item.IsMultiTransAllowed.GetValueOrDefault()).FirstOrDefault(),
                        AdjustmentReason = y.Comments,
                        IsDeduction = true
                    }, NavigationContext, null)
                    {
                        PayScaleItemName = y.TransactionName,
                        FromDate = y.FromDate
                    }));
                    // Sums every row now in DeductionList, each rounded to two places the same way
                    // as the earnings.
                    CrewBalanceSummaryDetail.TotalDeduction = DeductionList.Sum(x => decimal.Round(Convert.ToDecimal(x.Value), 2));
                    CrewBalanceSummaryDetail.TotalDeduction = CrewBalanceSummaryDetail.TotalDeduction.HasValue ? CrewBalanceSummaryDetail.TotalDeduction.Value : 0;
                }

                //Expenses
                if (_crewTransactions.Any(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.ManualCrewExpenses))))
                {
                    // Expenses keep the service order and are marked as not a deduction.
                    ExpenseList.AddRange(_crewTransactions.Where(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue<CrewTransactionType>(CrewTransactionType.ManualCrewExpenses))).Select(y => new ExtraCrewTransactionDetailViewModel(new ExtraCrewTransactionDetail
                    {
                        TransactionId = y.TransactionId,
                        PayScaleNameId = y.PayscaleId,
                        PayScaleName = y.TransactionName,
                        IsDeduction = false,
                        Value = Convert.ToDecimal(y.Cost ?? default(float)),
                        IsMultiTransAllowed = expensePayScaleList.Where(x => x.PayScaleItemId == y.PayscaleId).Select(item => item.IsMultiTransAllowed.GetValueOrDefault()).FirstOrDefault(),
                        AdjustmentReason = y.Comments
                    }, NavigationContext, null)
                    {
                        PayScaleItemName = y.TransactionName,
                        FromDate = y.FromDate
                    }));
                    // Set only when at least one expense transaction exists. Otherwise
                    // GetAdditionalBalances counts a null total as 0.
                    CrewBalanceSummaryDetail.TotalExpense = ExpenseList.Sum(x => decimal.Round(Convert.ToDecimal(x.Value), 2));
                    CrewBalanceSummaryDetail.TotalExpense = CrewBalanceSummaryDetail.TotalExpense.HasValue ? CrewBalanceSummaryDetail.TotalExpense.Value : 0;
                }
            }
        }

        /// <summary>
        /// Loads the crew's period inputs and splits them into an editable list and a static list.
        /// It copies selected values into CrewBalanceSummaryDetail and fills PayscaleInputList when
        /// IsPayrollProcessed is false.
        /// </summary>
        private async Task GetCrewInputSummaryDetail(CancellationToken token)
        {
            List<ExtraCrewPayrollPeriodInputsDetail> result = null;
            // Both lists are replaced before the call, so a failed call leaves them empty rather
            // than showing old rows.
            InputsList = new SpecialisedObservableCollection<ExtraCrewPayrollPeriodInputsDetail>();
            StaticInputsList = new SpecialisedObservableCollection<ExtraCrewPayrollPeriodInputsDetail>();
            // Uses the request's first PecId. Cancelled records are filtered out below where
            // needed.
            ExtraCrewInputDetailRequest request = new ExtraCrewInputDetailRequest()
            {
                PecId = _request.PecIds.FirstOrDefault(),
                IsCancelRecordRequired = true
            };
            AddIsBusy();
            try
            {
                // Every exception is swallowed here, including cancellation. The result then stays
                // null, and only the empty lists remain.
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.
                    GetExtraCrewInputsDetailsById(request, token);
            }
            catch (Exception)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {

                // InputsList takes inputs that are requested for a letter and not cancelled; a
                // null IsCancelled counts as not cancelled. StaticInputsList takes inputs not
                // requested for a letter, whether cancelled or not.
                InputsList.AddRange(result.Where(x => x.RequestedForLetter && !x.IsCancelled.GetValueOrDefault()).ToList());
                StaticInputsList.AddRange(result.Where(x => !x.RequestedForLetter).ToList());


                // Each balance field takes the value of the first input with the matching payscale
                // code, or 0 when that value is null. A field with no matching input keeps the
                // value it had. These fields differ from the totals that GetPayrollCrewTransaction
                // sets at the same time.
                if (result.Any(x => x.PayscaleCode == EnumsHelper.GetKeyValue<PayrollPayscaleCodes>(PayrollPayscaleCodes.OB_Days)))
                {
                    CrewBalanceSummaryDetail.ObDays = result.Where(x => x.PayscaleCode == EnumsHelper.GetKeyValue<PayrollPayscaleCodes>(PayrollPayscaleCodes.OB_Days)).
                        FirstOrDefault().Value.GetValueOrDefault();
                }
                if (result.Any(x => x.PayscaleCode == EnumsHelper.GetKeyValue<PayrollPayscaleCodes>(PayrollPayscaleCodes.Travel_Days)))
                {
                    CrewBalanceSummaryDetail.TravelDays = result.Where(x => x.PayscaleCode == EnumsHelper.GetKeyValue<PayrollPayscaleCodes>(PayrollPayscaleCodes.Travel_Days)).
                        FirstOrDefault().Value.GetValueOrDefault();
                }
                if (result.Any(x => x.PayscaleCode == EnumsHelper.GetKeyValue<PayrollPayscaleCodes>(PayrollPayscaleCodes.OvertimeSailorsOnly)))
                {
                    CrewBalanceSummaryDetail.OtHours = result.Where(x => x.PayscaleCode == EnumsHelper.GetKeyValue<PayrollPayscaleCodes>(PayrollPayscaleCodes.OvertimeSailorsOnly)).
                        FirstOrDefault().Value.GetValueOrDefault();
                }
                if (result.Any(x => x.PayscaleCode == EnumsHelper.GetKeyValue<PayrollPayscaleCodes>(PayrollPayscaleCodes.Daily)))
                {
                    CrewBalanceSummaryDetail.DayRate = result.Where(x => x.PayscaleCode == EnumsHelper.GetKeyValue<PayrollPayscaleCodes>(PayrollPayscaleCodes.Daily)).
                        FirstOrDefault().Value.GetValueOrDefault();
                }

                if (result.Any(x => x.PayscaleCode == EnumsHelper.GetKeyValue<PayrollPayscaleCodes>(PayrollPayscaleCodes.ContractualBasicPay)))
                {
                    CrewBalanceSummaryDetail.ContractualBasicPay = result.Where(x => x.PayscaleCode == EnumsHelper.GetKeyValue<PayrollPayscaleCodes>(PayrollPayscaleCodes.ContractualBasicPay)).
                        FirstOrDefault().Value.GetValueOrDefault();
                }

                // Refresh normally creates this list. If it is null here, the guard rebuilds it
                // with the same arguments.
                if (PayscaleInputList == null)
                {
                    PayscaleInputList = new ExtraCrewInputEditableCollectionViewModel_MV(NavigationContext, PayRollPeriodItem.PayId, PecId, CrewDetail.CrewFullName, AfterCrewSummaryAddEditSave);
                }
                // Editable payscale rows are added only while IsPayrollProcessed is false. Serial
                // numbers start at 1 and follow InputsList order, so three inputs get 1, 2 and 3.
                if (!IsPayrollProcessed)
                {
                    int srNo = 1;
                    PayscaleInputList.AddRange(InputsList.Select(y => new ExtraCrewTransactionDetailViewModel(new ExtraCrewTransactionDetail
                    {
                        TransactionId = y.PpeId,
                        PayScaleNameId = y.PsnId,
                        PayScaleName = y.PayscaleName,
                        Value = Convert.ToDecimal(y.Value.GetValueOrDefault()),
                        IsMultiTransAllowed = false,
                        IsDeduction = false
                    }, NavigationContext, null)
                    {
                        PayScaleItemName = y.PayscaleName,
                        SerialNumber = srNo++
                    }));
                }
            }
        }
        /// <summary>
        /// The balance is the plain sum of the three totals, with a missing total counting as 0.
        /// Deductions are added, not subtracted, so the sign of the deduction values decides
        /// whether the balance falls. For example, earnings 1000, expenses 50 and deductions -200
        /// give 850. The summary rows are then rebuilt.
        /// </summary>
        private void GetAdditionalBalances()
        {
            if (CrewBalanceSummaryDetail != null)
            {
                CrewBalanceSummaryDetail.Balance = (
                        (CrewBalanceSummaryDetail.TotalEarnings ?? 0) +
                        (CrewBalanceSummaryDetail.TotalExpense ?? 0)
                       ) +
                       (
                        CrewBalanceSummaryDetail.TotalDeduction ?? 0
                       );
                GetPaySummaryList();
            }
        }

        /// <summary>
        /// Rebuilds the footer rows in a fixed order: earnings, expenses, deduction, balance. Only
        /// the balance row is flagged IsFinalBalance. Totals are cast from decimal to float, which
        /// holds about seven significant digits, so a total of 1234567.89 becomes 1234567.875.
        /// </summary>
        private void GetPaySummaryList()
        {
            PaySummaryList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>(NavigationContext);
            List<PayrollCrewTransactionDetailViewModel> temp = new List<PayrollCrewTransactionDetailViewModel>();
            temp.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail
            {
                TransactionName = "Total Earnings",
                Cost = (float?)CrewBalanceSummaryDetail.TotalEarnings
            }, NavigationContext)
            {
                IsFinalBalance = false
            });
            temp.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail
            {
                TransactionName = "Total Expenses",
                Cost = (float?)CrewBalanceSummaryDetail.TotalExpense
            }, NavigationContext)
            {
                IsFinalBalance = false
            });
            temp.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail
            {
                TransactionName = "Total Deduction",
                Cost = (float?)CrewBalanceSummaryDetail.TotalDeduction
            }, NavigationContext)
            {
                IsFinalBalance = false
            });

            temp.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail
            {
                TransactionName = "Balance",
                Cost = (float?)CrewBalanceSummaryDetail.Balance
            }, NavigationContext)
            {
                IsFinalBalance = true
            });

            PaySummaryList.AddRange(temp);

        }

        /// <summary>
        /// Clears the loaded state, then lets Refresh read the period, crew, client and id again
        /// from the stored dictionary.
        /// </summary>
        private void OnRefresh()
        {
            // CleanUpProperties calls Cleanup on the crew, period and client objects and nulls
            // their fields. Refresh then reassigns them from the same dictionary entries.
            CleanUpProperties();
            Refresh(_parameter);
        }

        /// <summary>
        /// Reload callback for saves in the child collections. If a status change is requested and
        /// the crew is not Completed, sent for approval or no monthly payment, the status becomes
        /// Recalculated. GetData then sets IsPayrollProcessed to true for that status. The reload
        /// runs in every case.
        /// </summary>
        void AfterCrewSummaryAddEditSave(bool isStatusChnageRequired)
        {
            if (CrewDetail != null && isStatusChnageRequired)
            {
                if (CrewDetail.PaymentStatusId == EnumsHelper.GetKeyValue<PayrollStatus>(PayrollStatus.Completed) ||
                    CrewDetail.PaymentStatusId == EnumsHelper.GetKeyValue<PayrollStatus>(PayrollStatus.Payment_Request_Sent_For_Approval)
                    || CrewDetail.PaymentStatusId == EnumsHelper.GetKeyValue<PayrollStatus>(PayrollStatus.NoMonthlyPayment))
                {
                }
                else
                {
                    CrewDetail.PaymentStatusId = EnumsHelper.GetKeyValue<PayrollStatus>(PayrollStatus.Recalculated);
                    CrewDetail.SetStatus();
                }
            }
            OnRefresh();
        }
        #endregion

        /// <summary>
        /// Cleans up the three adjustment collections and the summary list and nulls them through
        /// their setters, then runs the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (AdditionalEarningList != null)
            {
                AdditionalEarningList.Cleanup();
                AdditionalEarningList = null;
            }

            if (DeductionList != null)
            {
                DeductionList.Cleanup();
                DeductionList = null;
            }

            if (ExpenseList != null)
            {
                ExpenseList.Cleanup();
                ExpenseList = null;
            }
            if (PaySummaryList != null)
            {
                PaySummaryList.Cleanup();
                PaySummaryList = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Clears the loaded state before a reload. Most fields are cleared directly, so no
        /// property change is raised until Refresh sets them again; InputsList and
        /// PayscaleInputList go through their setters. StaticInputsList and ShowFooter are not
        /// touched here, and the next load replaces StaticInputsList.
        /// </summary>
        private void CleanUpProperties()
        {

            if (_additionalEarningList != null)
            {
                _additionalEarningList.Cleanup();
                _additionalEarningList = null;
            }
            if (_afterProcessInputList != null)
            {
                _afterProcessInputList.Cleanup();
                _afterProcessInputList = null;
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
            // The adjustment list is cleared and dropped, and GetAdjustmentListAsync loads a new
            // one on the next load.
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
            if (_paySummaryList != null)
            {
                _paySummaryList.Cleanup();
                _paySummaryList = null;
            }
            if (InputsList != null)
            {
                InputsList.Cleanup();
                InputsList = null;
            }
            if (PayscaleInputList != null)
            {
                PayscaleInputList.Cleanup();
                PayscaleInputList = null;
            }
            // With no request, GetData loads nothing until Refresh builds a new one.
            _request = null;
        }
    }
}
