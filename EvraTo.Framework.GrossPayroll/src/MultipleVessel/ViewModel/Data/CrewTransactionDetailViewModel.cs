/*
 * Backs a crew payroll detail screen for one pay period. It loads a crew's transactions, the
 * client's adjustment catalogue, accumulators, balance figures and contract pay scales from the
 * gross payroll service, and turns them into earning, deduction, expense, contribution and pay
 * summary collections. RefershCrewServiceSummaryDetails drives each load: it clears the lists,
 * fetches the adjustment catalogue, runs four loaders in parallel that each fill their own part of
 * a shared CrewBalanceSummaryDetailsViewModel, and then derives balances and pay summary rows from
 * those totals. The caller sets ServicePayrollDetail, CrewDetail, PayRollPeriodItem and
 * ClientDetail before a load. A true bool message on the navigation id triggers a reload, input
 * details are fetched separately on command, and CleanUpItems disposes the child view models and
 * drops the message registration.
 */
namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
    using EvraTo.Framework.Common.Helpers;
    using EvraTo.Framework.Common.Model.GrossPayroll;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Contracts.Custom.GrossPayroll;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Contracts.Custom;

    /// <summary>
    /// Works in two modes chosen by ServicePayrollDetail.IsSummaryType. Summary mode asks the
    /// service by crew id and loads accumulators. Per-service mode asks by PPC_ID and loads
    /// contract pay scales. The adjustment collections are editable only in per-service mode, and
    /// only summary mode can open the accumulator dialog and shows balance rows in the pay summary.
    /// </summary>
    public class CrewTransactionDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// The service payroll detail.
        /// </summary>
        private CrewMultiServicePayrollDetailViewModel _servicePayrollDetail;

        /// <summary>
        /// Navigation id captured in the constructor. It is the token the bool message handler is
        /// registered under, and it is passed as "ParentId" to the accumulator dialog.
        /// </summary>
        private string _parentNavigationId;

        /// <summary>
        /// The adjustment list.
        /// </summary>
        private List<ManualAdjustmentResponse> _adjustmentList;

        /// <summary>
        /// The crew transactions.
        /// </summary>
        private List<PayrollCrewTransactionDetail> _crewTransactions;

        /// <summary>
        /// The refresh crew summary after save.
        /// </summary>
        private Action<bool> _refreshCrewSummaryAfterSave;

        /// <summary>
        /// The input details local.
        /// </summary>
        private SpecialisedObservableCollection<CrewPayrollPeriodInputsDetail> _inputDetailsLocal;

        /// <summary>
        /// Every loader reads this view model. IsSummaryType picks which id goes into the requests,
        /// PayrollStatusId drives the permission and processed flags, and IsLeaver changes how
        /// FinalBalance is built and the order of the pay summary rows.
        /// </summary>
        public CrewMultiServicePayrollDetailViewModel ServicePayrollDetail
        {
            get => _servicePayrollDetail;
            set => Set(() => ServicePayrollDetail, ref _servicePayrollDetail, value);
        }

        /// <summary>
        /// The show cancelled input details.
        /// </summary>
        private bool showCancelledInputDetails;

        /// <summary>
        /// The crew detail.
        /// </summary>
        private PayrollCrewSummaryResponseViewModel crewDetail;

        /// <summary>
        /// The pay roll period item.
        /// </summary>
        private PayrollPeriodHeaderViewModel _payRollPeriodItem;

        /// <summary>
        /// The client detail.
        /// </summary>
        private ClientSetUpResponseViewModel clientDetail;

        /// <summary>
        /// The input details.
        /// </summary>
        private SpecialisedObservableCollection<CrewPayrollPeriodInputsDetail> inputDetails;

        /// <summary>
        /// The is payroll processed.
        /// </summary>
        private bool isPayrollProcessed;

        /// <summary>
        /// The contractual earning list.
        /// </summary>
        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> contractualEarningList;

        /// <summary>
        /// The additional earning list.
        /// </summary>
        private CrewServiceTransactionAdjustmentCollectionViewModel_MV additionalEarningList;

        /// <summary>
        /// The accumulator list.
        /// </summary>
        private SpecialisedObservableCollection<CrewAccumulatorDetailViewModel> accumulatorList;

        /// <summary>
        /// The contribution list.
        /// </summary>
        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> contributionList;

        /// <summary>
        /// The pay summary list.
        /// </summary>
        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> paySummaryList;

        /// <summary>
        /// The crew balance summary detail.
        /// </summary>
        private CrewBalanceSummaryDetailsViewModel crewBalanceSummaryDetail;

        /// <summary>
        /// The deduction list.
        /// </summary>
        private CrewServiceTransactionAdjustmentCollectionViewModel_MV deductionList;

        /// <summary>
        /// The expense list.
        /// </summary>
        private CrewServiceTransactionAdjustmentCollectionViewModel_MV expenseList;

        /// <summary>
        /// The can user add edit adjustment.
        /// </summary>
        private bool canUserAddEditAdjustment;

        /// <summary>
        /// The can user perform add edit accumulators for summary.
        /// </summary>
        private bool canUserPerformAddEditAccumulatorsForSummary;

        /// <summary>
        /// The show day ratebifurcation details.
        /// </summary>
        private bool showDayRatebifurcationDetails;

        /// <summary>
        /// The crew contract pay scale details.
        /// </summary>
        private SpecialisedObservableCollection<CrewContractPayScaleDetailsViewModel> crewContractPayScaleDetails;

        /// <summary>
        /// Backing field for IsDirectEmploymentClient. Its value is copied into the transaction
        /// request and into each adjustment collection when they are built.
        /// </summary>
        private bool isDirectEmploymentClient;
        /// <summary>
        /// Gets or sets a value indicating whether show cancelled input details.
        /// </summary>
        public bool ShowCancelledInputDetails
        {
            get
            {
                return this.showCancelledInputDetails;
            }

            set
            {
                // Set returns true only when the value actually changes, so assigning the same
                // value twice does not add or remove the cancelled rows a second time.
                if (this.Set(() => this.ShowCancelledInputDetails, ref this.showCancelledInputDetails, value))
                {
                    this.ShowHideCancelledInputDetails();
                }
            }
        }

        /// <summary>
        /// Gets or sets the crew detail.
        /// </summary>
        public PayrollCrewSummaryResponseViewModel CrewDetail
        {
            get => this.crewDetail;
            set => this.Set(() => this.CrewDetail, ref this.crewDetail, value);
        }

        /// <summary>
        /// Gets or sets the pay roll period item.
        /// </summary>
        public PayrollPeriodHeaderViewModel PayRollPeriodItem
        {
            get => this._payRollPeriodItem;
            set => this.Set(() => this.PayRollPeriodItem, ref this._payRollPeriodItem, value);
        }

        /// <summary>
        /// Gets or sets the client detail.
        /// </summary>
        public ClientSetUpResponseViewModel ClientDetail
        {
            get => this.clientDetail;
            set => this.Set(() => this.ClientDetail, ref this.clientDetail, value);
        }

        /// <summary>
        /// Gets or sets the input details.
        /// </summary>
        public SpecialisedObservableCollection<CrewPayrollPeriodInputsDetail> InputDetails
        {
            get => this.inputDetails;
            set => this.Set(() => this.InputDetails, ref this.inputDetails, value);
        }

        /// <summary>
        /// Derived at the end of RefershCrewServiceSummaryDetails from ContractualEarningList and
        /// the payroll status. It is not recomputed when those change on their own.
        /// </summary>
        public bool IsPayrollProcessed
        {
            get => this.isPayrollProcessed;
            set => Set(() => IsPayrollProcessed, ref isPayrollProcessed, value);
        }

        /// <summary>
        /// Gets or sets the contractual earning list.
        /// </summary>
        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> ContractualEarningList
        {
            get => this.contractualEarningList;
            set => this.Set(() => this.ContractualEarningList, ref this.contractualEarningList, value);
        }

        /// <summary>
        /// Gets or sets the additional earning list.
        /// </summary>
        public CrewServiceTransactionAdjustmentCollectionViewModel_MV AdditionalEarningList
        {
            get => this.additionalEarningList;
            set => this.Set(() => this.AdditionalEarningList, ref this.additionalEarningList, value);
        }

        /// <summary>
        /// Gets or sets the accumulator list.
        /// </summary>
        public SpecialisedObservableCollection<CrewAccumulatorDetailViewModel> AccumulatorList
        {
            get => this.accumulatorList;
            set => this.Set(() => this.AccumulatorList, ref this.accumulatorList, value);
        }

        /// <summary>
        /// Gets or sets the contribution list.
        /// </summary>
        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> ContributionList
        {
            get => this.contributionList;
            set => this.Set(() => this.ContributionList, ref this.contributionList, value);
        }

        /// <summary>
        /// Gets or sets the pay summary list.
        /// </summary>
        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> PaySummaryList
        {
            get => this.paySummaryList;
            set => this.Set(() => this.PaySummaryList, ref this.paySummaryList, value);
        }

        /// <summary>
        /// Gets or sets the crew balance summary detail.
        /// </summary>
        public CrewBalanceSummaryDetailsViewModel CrewBalanceSummaryDetail
        {
            get => this.crewBalanceSummaryDetail;
            set => this.Set(() => this.CrewBalanceSummaryDetail, ref this.crewBalanceSummaryDetail, value);
        }

        /// <summary>
        /// Gets or sets the deduction list.
        /// </summary>
        public CrewServiceTransactionAdjustmentCollectionViewModel_MV DeductionList
        {
            get => this.deductionList;
            set => this.Set(() => this.DeductionList, ref this.deductionList, value);
        }

        /// <summary>
        /// Gets or sets the expense list.
        /// </summary>
        public CrewServiceTransactionAdjustmentCollectionViewModel_MV ExpenseList
        {
            get => this.expenseList;
            set => this.Set(() => this.ExpenseList, ref this.expenseList, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether can user add edit adjustment.
        /// </summary>
        public bool CanUserAddEditAdjustment
        {
            get => this.canUserAddEditAdjustment;
            set => this.Set(() => this.CanUserAddEditAdjustment, ref this.canUserAddEditAdjustment, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether can user perform add edit accumulators for summary.
        /// </summary>
        public bool CanUserPerformAddEditAccumulatorsForSummary
        {
            get => this.canUserPerformAddEditAccumulatorsForSummary;
            set => this.Set(() => this.CanUserPerformAddEditAccumulatorsForSummary, ref this.canUserPerformAddEditAccumulatorsForSummary, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether show day ratebifurcation details.
        /// </summary>
        public bool ShowDayRatebifurcationDetails
        {
            get => this.showDayRatebifurcationDetails;
            set => this.Set(() => this.ShowDayRatebifurcationDetails, ref this.showDayRatebifurcationDetails, value);
        }

        /// <summary>
        /// Gets or sets the crew contract pay scale details.
        /// </summary>
        public SpecialisedObservableCollection<CrewContractPayScaleDetailsViewModel> CrewContractPayScaleDetails
        {
            get => this.crewContractPayScaleDetails;
            set => this.Set(() => this.CrewContractPayScaleDetails, ref this.crewContractPayScaleDetails, value);
        }

        /// <summary>
        /// Read only while a load builds its requests and collections. Changing it afterwards does
        /// not update collections that already exist until the next refresh.
        /// </summary>
        public bool IsDirectEmploymentClient
        {
            get { return this.isDirectEmploymentClient; }
            set { Set(() => this.IsDirectEmploymentClient, ref this.isDirectEmploymentClient, value); }
        }

        /// <summary>
        /// The navigate to accumulator history command.
        /// </summary>
        private RelayCommand _navigateToAccumulatorHistoryCommand;

        /// <summary>
        /// The navigate to add edit accumulator command.
        /// </summary>
        private RelayCommand _navigateToAddEditAccumulatorCommand;

        /// <summary>
        /// The show input details command.
        /// </summary>
        private RelayCommand _showInputDetailsCommand;

        /// <summary>
        /// Gets the navigate to accumulator history command.
        /// </summary>
        public RelayCommand NavigateToAccumulatorHistoryCommand
        {
            get
            {
                // Each command is created on first access and cached, so bindings and
                // RaiseCanExecuteChanged all act on the same instance.
                return this._navigateToAccumulatorHistoryCommand
                ?? (this._navigateToAccumulatorHistoryCommand =
                new RelayCommand(this.NavigateToAccumulatorHistoryDetails));
            }
        }

        /// <summary>
        /// Gets the navigate to add edit accumulator command.
        /// </summary>
        public RelayCommand NavigateToAddEditAccumulatorCommand
        {
            get
            {
                // The CanExecute delegate depends on ServicePayrollDetail and
                // CanUserPerformAddEditAccumulatorsForSummary. A refresh calls
                // RaiseCanExecuteChanged so that the UI picks up changes to either.
                return this._navigateToAddEditAccumulatorCommand
                ?? (this._navigateToAddEditAccumulatorCommand = new RelayCommand(
                  this.NavigateToToAddEditAccumulatorDetailsDialogView,
                  this.CanNavigateToToAddEditAccumulatorDetailsDialogView));
            }
        }

        /// <summary>
        /// Gets the show input details command.
        /// </summary>
        public RelayCommand ShowInputDetailsCommand
        {
            get
            {
                return this._showInputDetailsCommand
                ?? (this._showInputDetailsCommand = new RelayCommand(this.ShowInputDetails));
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="CrewTransactionDetailViewModel"/> class.
        /// </summary>
        /// <param name="context">
        /// The context.
        /// </param>
        /// <param name="refreshCrewSummaryAfterSave">
        /// The refresh crew summary after save.
        /// </param>
        public CrewTransactionDetailViewModel(INavigationContext context, Action<bool> refreshCrewSummaryAfterSave)
          : base(context)
        {
            // The callback is passed on to each adjustment collection built in
            // GetPayrollCrewTransaction. It also gates the message-driven refresh, so once
            // CleanUpItems nulls it, bool messages no longer reload this view model.
            this._refreshCrewSummaryAfterSave = refreshCrewSummaryAfterSave;
            this._parentNavigationId = context.ID;
            // Listens for bool messages sent with the same token that
            // NavigateToToAddEditAccumulatorDetailsDialogView passes as "ParentId".
            Messenger.Default.Register<bool>(this, context.ID, RefereshAfterSavingCrewAccumulatorDetails);
        }


        /// <summary>
        /// The crew accumulator detail save or canc event.
        /// </summary>
        /// <param name="isSavedActionPerformed">
        /// The is saved action performed.
        /// </param>
        private void RefereshAfterSavingCrewAccumulatorDetails(bool isSavedActionPerformed)
        {
            // A false message does nothing, and after CleanUpItems has nulled the callback no
            // message reloads the data.
            if (isSavedActionPerformed && this._refreshCrewSummaryAfterSave != null)
            {
                // Starts a full reload without waiting for it. The handler returns as soon as the
                // first await inside the refresh yields.
                var task = this.RefershCrewServiceSummaryDetails();
            }
        }

        /// <summary>
        /// The can navigate to to add edit accumulator details dialog view.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool CanNavigateToToAddEditAccumulatorDetailsDialogView()
        {
            // True only in summary mode when the accumulator permission flag is set. It is false
            // until ServicePayrollDetail is assigned.
            return this.ServicePayrollDetail != null && this.ServicePayrollDetail.IsSummaryType && this.CanUserPerformAddEditAccumulatorsForSummary;
        }

        /// <summary>
        /// The navigate to to add edit accumulator details dialog view.
        /// </summary>
        private void NavigateToToAddEditAccumulatorDetailsDialogView()
        {
            // Only CrewDetail is checked here. PayRollPeriodItem and ClientDetail are read
            // directly, so both must be set before the command runs.
            if (this.CrewDetail != null)
            {
                // The keys, "CrweId" among them, are the names the receiving dialog reads, so they
                // must stay spelled exactly as here. IsSigningOff travels as "IsCrewOffsigner".
                var parameter = new Dictionary<string, object>
                {
                    { "CrweId", this.CrewDetail.CrewId },
                    { "PayRollPeriodStartDate", this.PayRollPeriodItem.PayPeriodStartDate },
                    { "ClientId", this.ClientDetail.ClientIdentifier },
                    { "PayrollPeriodHeaderId", this.CrewDetail.PPHId },
                    { "PayPeriodId", this.PayRollPeriodItem.PayId },
                    { "IsCrewOffsigner", this.CrewDetail.IsSigningOff },
                    { "IsDirectEmploymentClient", this.IsDirectEmploymentClient },
                    { "ParentId", this._parentNavigationId }
                };

                // The dialog opens in this view model's navigation context. Its result comes back
                // through the bool message registered in the constructor.
                this.VMService.ModuleNavigationService.GrossPayroll.NavigateToAddEditCrewAccumulatorDetailsDailog_MV(this.NavigationContext, parameter);
            }
        }

        /// <summary>
        /// The can user perform add edit adjustment.
        /// </summary>
        /// <param name="paymentStatusId">
        /// The payment status id.
        /// </param>
        private void CanUserPerformAddEditAdjustment(string paymentStatusId)
        {
            // Double negation: the first part is true when the status equals any of Pending, Paid,
            // Hold, Cancelled, Draft or Verified, and InQueue is OR-ed on. Any of these seven
            // statuses gives true, and any other status id gives false. For example, InQueue gives
            // true and an unlisted status gives false.
            var result = !(!PayrollStatus.Pending.GetKeyValue().Equals(paymentStatusId) && !PayrollStatus.Paid.GetKeyValue().Equals(paymentStatusId) && !PayrollStatus.Hold.GetKeyValue().Equals(paymentStatusId) && !PayrollStatus.Cancelled.GetKeyValue().Equals(paymentStatusId) && !PayrollStatus.Draft.GetKeyValue().Equals(paymentStatusId) && !PayrollStatus.Verified.GetKeyValue().Equals(paymentStatusId)) || PayrollStatus.InQueue.GetKeyValue().Equals(paymentStatusId);
            // Summary mode never allows adjustment edits, whatever the status. The caller checks
            // ServicePayrollDetail for null before calling, because the field is read directly
            // here.
            this.CanUserAddEditAdjustment = result && !this._servicePayrollDetail.IsSummaryType;
        }

        /// <summary>
        /// The show hide cancelled input details.
        /// </summary>
        private void ShowHideCancelledInputDetails()
        {
            // _inputDetailsLocal holds every row, cancelled ones included, and InputDetails holds
            // what is visible. Toggling adds or removes only the cancelled rows, so the active
            // rows keep their order. Before the input details are loaded, or after they were
            // cleaned up, there is nothing to filter; the next load applies the option.
            if (this.InputDetails == null || this._inputDetailsLocal == null)
            {
                return;
            }

            if (this.ShowCancelledInputDetails)
            {
                // Cancelled rows are appended after the active rows rather than put back in their
                // original positions. For active A and B and cancelled C, the grid shows A, B, C.
                this.InputDetails.AddRange(this._inputDetailsLocal.Where(x => x.IsCancelled.GetValueOrDefault()).ToList());
            }
            else
            {
                // Removes the same cancelled instances taken from _inputDetailsLocal, which are
                // the objects added above and in ShowInputDetails.
                this.InputDetails.RemoveRange(this._inputDetailsLocal.Where(x => x.IsCancelled.GetValueOrDefault()).ToList());
            }
        }

        /// <summary>
        /// The navigate to accumulator history details.
        /// </summary>
        private void NavigateToAccumulatorHistoryDetails()
        {
            // No navigation happens without a non-blank crew id and a pay period, because both go
            // into the parameters.
            if (this.CrewDetail != null && !string.IsNullOrWhiteSpace(this.CrewDetail.CrewId) && this.PayRollPeriodItem != null)
            {
                var parameter = new Dictionary<string, object>
                {
                    { "CrweId", this.CrewDetail.CrewId },
                    { "PayRollPeriodStartDate", this.PayRollPeriodItem.PayPeriodStartDate }
                };

                this.VMService.ModuleNavigationService.GrossPayroll.NavigateToAccumulatorHistoryDailog_MV(this.NavigationContext, parameter);
            }
        }

        /// <summary>
        /// The show input details.
        /// </summary>
        private async void ShowInputDetails()
        {
            // Uses the current cancellation token without releasing it first, so a refresh that
            // releases the token can cancel this request.
            var token = this.GetCurrentCancellationToken();
            // Both collections are replaced on every call, so the rows from an earlier call
            // disappear at once, even if the request below then fails or is cancelled.
            this._inputDetailsLocal = new SpecialisedObservableCollection<CrewPayrollPeriodInputsDetail>();
            this.InputDetails = new SpecialisedObservableCollection<CrewPayrollPeriodInputsDetail>();
            List<CrewPayrollPeriodInputsDetail> result = null;
            // The busy marker is on the InputDetails collection, not on the view model, so only
            // the input grid shows as loading.
            this.InputDetails.AddIsBusy();
            try
            {
                // IsCancelRecordRequired asks for cancelled rows as well. Whether they are shown
                // is decided locally by ShowCancelledInputDetails, with no second request.
                result = await this.VMService.DataService.GrossPayrollServiceCoreAPI
                .GetCrewPayrollPeriodInputsDetails(
                  new SearchCrewPayrollPeriodInputsDetailsRequest 
                  { PpcId = this.ServicePayrollDetail.PPC_ID, IsCancelRecordRequired = true }, token);
            }
            catch (OperationCanceledException)
            {
                // On cancellation both collections stay empty. The finally block still clears the
                // busy marker.
                return;
            }
            finally
            {
                this.InputDetails.RemoveIsBusy();
            }

            // A null or empty result leaves both collections empty.
            if (result != null && result.Any())
            {
                this.InputDetails.Reset();
                this.inputDetails.Reset();
                // Only active rows are added first. The cancelled ones reach the visible list only
                // through ShowHideCancelledInputDetails below.
                this.InputDetails.AddRange(result.Where(x => !x.IsCancelled.GetValueOrDefault()).ToList());
                // _inputDetailsLocal keeps every returned row, so the cancelled rows can be added
                // or removed later without another service call.
                this._inputDetailsLocal.AddRange(result);
                // Applies the current checkbox state to the freshly loaded rows.
                this.ShowHideCancelledInputDetails();
            }
        }

        /// <summary>
        /// The reset.
        /// </summary>
        private void Reset()
        {
            // Empties the collections in place instead of replacing them, so existing bindings see
            // empty lists during a reload. InputDetails, ContributionList and
            // CrewContractPayScaleDetails are not touched here.
            if (this._crewTransactions != null)
            {
                this._crewTransactions.Clear();
            }

            if (this._adjustmentList != null)
            {
                this._adjustmentList.Clear();
            }

            if (this.AccumulatorList != null)
            {
                this.AccumulatorList.Clear();
            }

            if (this.ContractualEarningList != null)
            {
                this.ContractualEarningList.Clear();
            }

            if (this.AdditionalEarningList != null)
            {
                this.AdditionalEarningList.Clear();
            }

            if (this.DeductionList != null)
            {
                this.DeductionList.Clear();
            }

            if (this.ExpenseList != null)
            {
                this.ExpenseList.Clear();
            }

            if (this.PaySummaryList != null)
            {
                this.PaySummaryList.Clear();
            }
        }

        /// <summary>
        /// The refersh crew service summary details.
        /// </summary>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task RefershCrewServiceSummaryDetails()
        {
            // Clearing comes first so the grids are empty while the new data loads.
            this.Reset();
            // The token is fetched after the release, so every loader in this pass uses the same
            // token.
            this.ReleaseCurrentCancelationToken();
            var token = this.GetCurrentCancellationToken();
            // A new summary object starts with its totals unset. Any total that a loader does not
            // fill stays null, and GetAdditionalBalances treats it as 0.
            this.CrewBalanceSummaryDetail = new CrewBalanceSummaryDetailsViewModel(new CrewBalanceSummaryDetails(), this.NavigationContext, false);
            if (this.ServicePayrollDetail != null)
            {
                // Recomputes CanUserAddEditAdjustment from the current status before the
                // adjustment collections are rebuilt.
                this.CanUserPerformAddEditAdjustment(this.ServicePayrollDetail.PayrollStatusId);
            }

            // Must finish before GetPayrollCrewTransaction starts, because that loader splits
            // _adjustmentList into the earning, deduction and expense catalogues.
            await this.GetAdjustmentListAsync(token);
            // These four loaders run at the same time and write to different properties of
            // CrewBalanceSummaryDetail: accumulator amount, totals, day rate and rollover fields,
            // and the pay-scale flag and list.
            await Task.WhenAll(
              new Task[]
              {
        this.GetAccumulatorList(token),
        this.GetPayrollCrewTransaction(token),
        this.GetCrewBalanceSummaryDetail(token),
        this.GetCrewContractPayScaleDetails(token)
              });
            // Runs only after all four loaders have completed, because it combines the totals,
            // RolloverBalance and AccumulatorAmount they set.
            this.GetAdditionalBalances();
            // True when ContractualEarningList is still null, which happens on the first load when
            // no letter-requested earnings exist. It is also true when the list is empty and the
            // status is Hold, Cancelled, Draft, Verified or InQueue. A non-empty list always gives
            // false.
            this.IsPayrollProcessed = this.ContractualEarningList == null || (this.ContractualEarningList != null && this.ContractualEarningList.Count == 0 && (!(!PayrollStatus.Hold.GetKeyValue().Equals(this.ServicePayrollDetail.PayrollStatusId)
                                                                        && !PayrollStatus.Cancelled.GetKeyValue().Equals(this.ServicePayrollDetail.PayrollStatusId)
                                                                        && !PayrollStatus.Draft.GetKeyValue().Equals(this.ServicePayrollDetail.PayrollStatusId)
                                                                        && !PayrollStatus.Verified.GetKeyValue().Equals(this.ServicePayrollDetail.PayrollStatusId))
                                                                        || PayrollStatus.InQueue.GetKeyValue().Equals(this.ServicePayrollDetail.PayrollStatusId)));

            if (this.NavigateToAddEditAccumulatorCommand != null)
            {
                // The accumulator command's CanExecute may have changed along with the permission
                // and mode, so the UI is told to requery it.
                this.NavigateToAddEditAccumulatorCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// The get crew contract pay scale details.
        /// </summary>
        /// <param name="token">
        /// The token.
        /// </param>
        private async Task GetCrewContractPayScaleDetails(CancellationToken token)
        {
            // Per-service mode only, and it needs a contract id, a client id and a pay period. In
            // any other case the bifurcation panel is hidden and the previous pay-scale list is
            // left as it was.
            if (this.ServicePayrollDetail != null && !string.IsNullOrEmpty(this.ServicePayrollDetail.CrewContractId) && this.ClientDetail != null && !string.IsNullOrEmpty(this.ClientDetail.ClientIdentifier) && !this.ServicePayrollDetail.IsSummaryType && this.PayRollPeriodItem != null)
            {
                List<CrewContractPayScaleDetails> result = null;
                CrewContractWageScaleRequest request = new CrewContractWageScaleRequest
                {
                    ContractId = this.ServicePayrollDetail.CrewContractId,
                    PayPeriodStartDate = this.PayRollPeriodItem.PayPeriodStartDate,
                    PayPeriodEndDate = this.PayRollPeriodItem.PayPeriodEndDate,
                    ClientId = this.ClientDetail.ClientIdentifier,
                    SetId = this.ServicePayrollDetail.SET_ID
                };
                this.AddIsBusy();
                try
                {
                    result = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewContractPayScaleDetails(request, token);
                }
                catch (OperationCanceledException)
                {
                    return;
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                // Day-rate bifurcation is shown only when more than one pay-scale row applies to
                // the period. Three rows give true and a filled list, while one row gives false
                // and a null list.
                if (result != null && result.Any() && result.Count > 1)
                {
                    this.ShowDayRatebifurcationDetails = true;
                    this.CrewContractPayScaleDetails = new SpecialisedObservableCollection<CrewContractPayScaleDetailsViewModel>(this.NavigationContext, result.Select(x => new CrewContractPayScaleDetailsViewModel(x, this.NavigationContext)));
                }
                else
                {
                    // A single row, or no rows, clears the list and hides the panel.
                    this.CrewContractPayScaleDetails = null;
                    this.ShowDayRatebifurcationDetails = false;
                }
            }
            else
            {
                // Summary mode, or missing ids, hides the panel without touching
                // CrewContractPayScaleDetails.
                this.ShowDayRatebifurcationDetails = false;
            }

            return;
        }

        /// <summary>
        /// The get crew balance summary detail.
        /// </summary>
        /// <param name="token">
        /// The token.
        /// </param>
        private async Task GetCrewBalanceSummaryDetail(CancellationToken token)
        {
            CrewBalanceSummaryDetails result = null;
            // ServicePayrollDetail must be set, and in summary mode CrewDetail as well, because
            // both are read here without checks.
            PayrollMultiserviceCrewDetailRequest request = new PayrollMultiserviceCrewDetailRequest();
            request.isForSummary = this.ServicePayrollDetail.IsSummaryType;
            request.PayID = this.PayRollPeriodItem != null && !string.IsNullOrEmpty(this.PayRollPeriodItem.PayId) ? this.PayRollPeriodItem.PayId : string.Empty;
            request.CrewID = this.ServicePayrollDetail.IsSummaryType && !string.IsNullOrEmpty(this.CrewDetail.CrewId) ? this.CrewDetail.CrewId : string.Empty;
            // Exactly one of CrewID and PPCID is filled, depending on the mode. The other is sent
            // as an empty string.
            request.PPCID = !this.ServicePayrollDetail.IsSummaryType && !string.IsNullOrEmpty(this.ServicePayrollDetail.PPC_ID) ? this.ServicePayrollDetail.PPC_ID : string.Empty;

            this.AddIsBusy();
            try
            {
                result = await this.VMService.DataService.GrossPayrollServiceCoreAPI
                .GetCrewBalanceSummaryDetails_MV(request, token);
            }
            catch (OperationCanceledException)
            {
                return;
            }
            finally
            {
                this.RemoveIsBusy();
            }


            if (result != null)
            {
                // Null DayRate, RolloverBalance, ContractualBasicPay and TotalContractedlPay
                // become 0, while OtHours, ObDays and TravelDays are copied as they are. On a null
                // result or cancellation every field keeps its fresh, unset value.
                this.CrewBalanceSummaryDetail.DayRate = result.DayRate.HasValue ? result.DayRate.Value : 0;
                this.CrewBalanceSummaryDetail.OtHours = result.OtHours;
                this.CrewBalanceSummaryDetail.ObDays = result.ObDays;
                this.CrewBalanceSummaryDetail.TravelDays = result.TravelDays;
                this.CrewBalanceSummaryDetail.RolloverBalance = result.RolloverBalance.HasValue ? result.RolloverBalance.Value : 0;
                this.CrewBalanceSummaryDetail.ContractualBasicPay = result.ContractualBasicPay.HasValue ? result.ContractualBasicPay.Value : 0;
                this.CrewBalanceSummaryDetail.TotalContractedlPay = result.TotalContractedlPay.HasValue ? result.TotalContractedlPay.Value : 0;
            }
        }

        /// <summary>
        /// The get accumulator list.
        /// </summary>
        /// <param name="token">
        /// The token.
        /// </param>
        private async Task GetAccumulatorList(CancellationToken token)
        {
            // Accumulators exist only in summary mode. In per-service mode AccumulatorAmount stays
            // null and counts as 0 later.
            if (this.ServicePayrollDetail != null && this.ServicePayrollDetail.IsSummaryType)
            {
                List<CrewAccumulatorDetail> result = null;
                // Missing values fall back to empty strings, and a missing pay period falls back
                // to the current local time as the start date.
                PayrollCrewDetailRequest request = new PayrollCrewDetailRequest
                {
                    CrewId = this.CrewDetail != null && !string.IsNullOrEmpty(this.CrewDetail.CrewId) ? this.CrewDetail.CrewId : string.Empty,
                    PayPeriodId = this.PayRollPeriodItem != null && !string.IsNullOrEmpty(this.PayRollPeriodItem.PayId) ? this.PayRollPeriodItem.PayId : string.Empty,
                    PayPeriodStartDate = this.PayRollPeriodItem != null ? this.PayRollPeriodItem.PayPeriodStartDate : DateTime.Now,
                    ClientId = this.ClientDetail != null && !string.IsNullOrEmpty(this.ClientDetail.ClientIdentifier) ? this.ClientDetail.ClientIdentifier : string.Empty
                };

                this.AddIsBusy();
                try
                {
                    result = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewAccumulatorDetails_MV(request, token);
                }
                catch (OperationCanceledException)
                {
                    return;
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (result != null && result.Any())
                {
                    // Replaces the list with a new collection instead of filling the one Reset
                    // cleared. An empty result leaves the cleared collection and an unset
                    // AccumulatorAmount.
                    this.AccumulatorList = new SpecialisedObservableCollection<CrewAccumulatorDetailViewModel>(this.NavigationContext, result.Select(x => new CrewAccumulatorDetailViewModel(x, this.NavigationContext)));
                    // Sums TotalCost over the rows. For rows of 100 and 25.5 it gives 125.5.
                    this.CrewBalanceSummaryDetail.AccumulatorAmount = (decimal?)this.AccumulatorList.Sum(x => x.TotalCost);

                    // Makes sure the stored amount is not null once accumulator rows exist.
                    this.CrewBalanceSummaryDetail.AccumulatorAmount = this.CrewBalanceSummaryDetail.AccumulatorAmount.HasValue ? this.CrewBalanceSummaryDetail.AccumulatorAmount.Value : 0;
                }
            }

            return;
        }

        /// <summary>
        /// The get adjustment list async.
        /// </summary>
        /// <param name="token">
        /// The token.
        /// </param>
        private async Task GetAdjustmentListAsync(CancellationToken token)
        {
            // Without a client id, _adjustmentList keeps the contents Reset left, which is an
            // empty list or null, so every catalogue below is empty.
            if (this.ClientDetail!=null && !string.IsNullOrWhiteSpace(this.ClientDetail.ClientIdentifier))
            {
                this.AddIsBusy();
                try
                {
                    // The whole client adjustment catalogue. GetPayrollCrewTransaction filters it
                    // by PsnPayAttribute into one list per collection.
                    this._adjustmentList = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetAdjustmentsByClientId(this.ClientDetail.ClientIdentifier, true, token);
                }
                catch (OperationCanceledException)
                {
                    return;
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }

            return;
        }

        /// <summary>
        /// The get payroll crew transaction.
        /// </summary>
        /// <param name="token">
        /// The token.
        /// </param>
        private async Task GetPayrollCrewTransaction(CancellationToken token)
        {
            // Reset to an empty list first, so that a cancelled request leaves no transactions
            // from the previous load.
            this._crewTransactions = new List<PayrollCrewTransactionDetail>();

            // Same mode rules as GetCrewBalanceSummaryDetail: crew id in summary mode and PPC_ID
            // otherwise, plus the direct-employment flag.
            PayrollMultiserviceCrewDetailRequest request = new PayrollMultiserviceCrewDetailRequest();
            request.isForSummary = this._servicePayrollDetail.IsSummaryType;
            request.PayID = this.PayRollPeriodItem!=null && !string.IsNullOrEmpty(this.PayRollPeriodItem.PayId) ? this.PayRollPeriodItem.PayId : string.Empty;
            request.CrewID = this._servicePayrollDetail.IsSummaryType && this.CrewDetail!=null && !string.IsNullOrEmpty(this.CrewDetail.CrewId) ? this.CrewDetail.CrewId : string.Empty;
            request.PPCID = !this._servicePayrollDetail.IsSummaryType && this.ServicePayrollDetail!=null && !string.IsNullOrEmpty(this.ServicePayrollDetail.PPC_ID) ? this.ServicePayrollDetail.PPC_ID : string.Empty;
            request.IsDirectEmploymentClient = this.IsDirectEmploymentClient;

            this.AddIsBusy();

            try
            {
                this._crewTransactions = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollCrewTransactionById_MV(request, token);
            }
            catch (OperationCanceledException)
            {
                return;
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Earning adjustments accept both additional and contractual pay attributes, matching
            // how the earning transactions are split below.
            var addtionalEarningPayScaleList = this._adjustmentList != null ? this._adjustmentList.Where(item => item.PsnPayAttribute == int.Parse(CrewTransactionType.AdditionalEarning.GetKeyValue()) || item.PsnPayAttribute == int.Parse(CrewTransactionType.ContractualEarning.GetKeyValue())).ToList() : new List<ManualAdjustmentResponse>();

            // The three adjustment collections are built even when no transactions come back, so
            // the user can still add adjustments. Each gets its own catalogue and the refresh
            // callback.
            this.AdditionalEarningList = new CrewServiceTransactionAdjustmentCollectionViewModel_MV(
                this.NavigationContext,
                this.CrewDetail.ClientId,
                this.ServicePayrollDetail.PPC_ID,
                this.PayRollPeriodItem.PayId,
                default(PayrollStatus?),
                this.CrewDetail.CrewFullName,
                true,
                this._refreshCrewSummaryAfterSave,
                false,
                addtionalEarningPayScaleList,
                this.CrewDetail.PPHId);
            // Set after construction, so the flag is in place before any rows are added.
            this.AdditionalEarningList.IsDirectEmploymentClient = this.IsDirectEmploymentClient;

            var deductionPayScaleList = this._adjustmentList != null ? this._adjustmentList.Where(item => item.PsnPayAttribute == int.Parse(CrewTransactionType.Deduction.GetKeyValue())).ToList() : new List<ManualAdjustmentResponse>();

            this.DeductionList = new CrewServiceTransactionAdjustmentCollectionViewModel_MV(this.NavigationContext, this.CrewDetail.ClientId, this.ServicePayrollDetail.PPC_ID, this.PayRollPeriodItem.PayId, default(PayrollStatus?), this.CrewDetail.CrewFullName, true, this._refreshCrewSummaryAfterSave, false, deductionPayScaleList, this.CrewDetail.PPHId);
            this.DeductionList.IsDirectEmploymentClient = this.IsDirectEmploymentClient;

            var expensePayScaleList = this._adjustmentList != null ? this._adjustmentList.Where(item => item.PsnPayAttribute == int.Parse(CrewTransactionType.Expense.GetKeyValue())).ToList() : new List<ManualAdjustmentResponse>();

            this.ExpenseList = new CrewServiceTransactionAdjustmentCollectionViewModel_MV(this.NavigationContext, this.CrewDetail.ClientId, this.ServicePayrollDetail.PPC_ID, this.PayRollPeriodItem.PayId, default(PayrollStatus?), this.CrewDetail.CrewFullName, true, this._refreshCrewSummaryAfterSave, false, expensePayScaleList, this.CrewDetail.PPHId);
            this.ExpenseList.IsDirectEmploymentClient = this.IsDirectEmploymentClient;

            // On a null or empty transaction list the adjustment collections stay empty and no
            // totals are set, so they count as 0 in GetAdditionalBalances.
            if (this._crewTransactions != null && this._crewTransactions.Any())
            {
                if (this._crewTransactions.Any(x => x.PayScaleItemPayAttribute == int.Parse(CrewTransactionType.AdditionalEarning.GetKeyValue()) || x.PayScaleItemPayAttribute == int.Parse(CrewTransactionType.ContractualEarning.GetKeyValue())))
                {
                    // Earning rows not requested for a letter become editable adjustment rows,
                    // ordered by TransactionName.
                    this.AdditionalEarningList.AddRange(this._crewTransactions.Where(x => (x.PayScaleItemPayAttribute == int.Parse(CrewTransactionType.AdditionalEarning.GetKeyValue()) || x.PayScaleItemPayAttribute == int.Parse(CrewTransactionType.ContractualEarning.GetKeyValue())) && !x.RequestedForLetter).OrderBy(y => y.TransactionName).Select(y => new PayrollPeriodTransactionDetailViewModel(
                    new PayrollPeriodTransactionDetail()
                    {
                        TransactionId = y.TransactionId,
                        PayScaleNameId = y.PayscaleId,
                        PayScaleName = y.TransactionName,
                        PayId = this._payRollPeriodItem.PayId,
                        ClientId = this.CrewDetail.ClientId,
                        PeriodTransactionHeaderId = this.ServicePayrollDetail.PPC_ID,
                        Value = Convert.ToDecimal(y.Cost.GetValueOrDefault()),
                        IsMultiTransAllowed = addtionalEarningPayScaleList.Where(x => x.PayScaleItemId == y.PayscaleId).Select(item => item.IsMultiTransAllowed.GetValueOrDefault()).FirstOrDefault(),
                        AdjustmentReason = y.Comments,                        
                    }, this.NavigationContext, null)
                    {
                        PayScaleItemName = y.TransactionName,
                        FromDate = y.FromDate
                    }));

                    // Earning rows requested for a letter go into the read-only contractual list,
                    // ordered by ColID. With no such rows the collection is empty but not null.
                    this.ContractualEarningList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>(
                this.NavigationContext,
                this._crewTransactions.Where(
                x => (x.PayScaleItemPayAttribute == int.Parse(CrewTransactionType.AdditionalEarning.GetKeyValue()) || x.PayScaleItemPayAttribute == int.Parse(CrewTransactionType.ContractualEarning.GetKeyValue())) && (x.RequestedForLetter)).OrderBy(y => y.ColID).Select(z => new PayrollCrewTransactionDetailViewModel(z, this.NavigationContext)));

                    // Each row is rounded to two places before it is summed. decimal.Round rounds
                    // halves to even, so 10.005 becomes 10.00 and 10.015 becomes 10.02.
                    this.CrewBalanceSummaryDetail.TotalEarnings =
                  this.AdditionalEarningList.Sum(x => decimal.Round(Convert.ToDecimal(x.Value), 2)) + this.ContractualEarningList.Sum(x => decimal.Round(Convert.ToDecimal(x.Cost), 2));
                    this.CrewBalanceSummaryDetail.TotalEarnings = this.CrewBalanceSummaryDetail.TotalEarnings.HasValue ? this.CrewBalanceSummaryDetail.TotalEarnings.Value : 0;
                }

                if (this._crewTransactions.Any(x => x.PayScaleItemPayAttribute == int.Parse(CrewTransactionType.Deduction.GetKeyValue())))
                {
                    // Deductions listed in DeductionColumnSortOrder come first, in enum order. The
                    // existence check and the row selection both compare PayscaleId.
                    foreach (DeductionColumnSortOrder sortOrder in Enum.GetValues(typeof(DeductionColumnSortOrder)))
                    {
                        // Sort-order entries with no matching rows are skipped.
                        if (this._crewTransactions.Any(j => j.PayScaleItemPayAttribute == int.Parse(CrewTransactionType.Deduction.GetKeyValue()) && j.PayscaleId == sortOrder.GetKeyValue()))
                        {
                            // Each row becomes an editable deduction with IsDeduction set, so the
                            // collection can tell it apart from earnings and expenses.
                            this.DeductionList.AddRange(this._crewTransactions.Where(j => j.PayScaleItemPayAttribute == int.Parse(CrewTransactionType.Deduction.GetKeyValue()) && j.PayscaleId == sortOrder.GetKeyValue()).Select(y => new PayrollPeriodTransactionDetailViewModel(
                            new PayrollPeriodTransactionDetail()
                            {
                                TransactionId = y.TransactionId,
                                PayScaleNameId = y.PayscaleId,
                                PayScaleName = y.TransactionName,
                                PayId = this._payRollPeriodItem.PayId,
                                ClientId = this.CrewDetail.ClientId,
                                PeriodTransactionHeaderId = this.ServicePayrollDetail.PPC_ID,
                                Value = Convert.ToDecimal(y.Cost.GetValueOrDefault()),
                                IsMultiTransAllowed = deductionPayScaleList.Where(x => x.PayScaleItemId == y.PayscaleId).Select(item => item.IsMultiTransAllowed.GetValueOrDefault()).FirstOrDefault(),
                                AdjustmentReason = y.Comments,
                                IsDeduction = true
                            }, this.NavigationContext, null)
                            {
                                PayScaleItemName = y.TransactionName,
                                FromDate = y.FromDate
                            }));
                        }
                    }

                    // Next come the deductions whose pay-scale id is not a
                    // DeductionColumnSortOrder key, ordered by TransactionName. Each deduction row
                    // lands in exactly one of the two groups.
                    this.DeductionList.AddRange(this._crewTransactions.Where(z => EnumsHelper.GetEnumItemFromKeyValue(typeof(DeductionColumnSortOrder), z.PayscaleId) == null && z.PayScaleItemPayAttribute == int.Parse(CrewTransactionType.Deduction.GetKeyValue())).OrderBy(a => a.TransactionName).Select(y => new PayrollPeriodTransactionDetailViewModel(
                        new PayrollPeriodTransactionDetail()
                        {
                            TransactionId = y.TransactionId,
                            PayScaleNameId = y.PayscaleId,
                            PayScaleName = y.TransactionName,
                            PayId = this._payRollPeriodItem.PayId,
                            ClientId = this.CrewDetail.ClientId,
                            PeriodTransactionHeaderId = this.ServicePayrollDetail.PPC_ID,
                            Value = Convert.ToDecimal(y.Cost.GetValueOrDefault()),
                            IsMultiTransAllowed = deductionPayScaleList.Where(x => x.PayScaleItemId == y.PayscaleId).Select(item => item.IsMultiTransAllowed.GetValueOrDefault()).FirstOrDefault(),
                            AdjustmentReason = y.Comments,
                            IsDeduction = true
                        }, this.NavigationContext, null)
                        {
                            PayScaleItemName = y.TransactionName,
                            FromDate = y.FromDate
                        }));

                    // The total uses the same per-row two-place rounding as earnings.
                    this.CrewBalanceSummaryDetail.TotalDeduction = this.DeductionList.Sum(x => decimal.Round(Convert.ToDecimal(x.Value), 2));
                    this.CrewBalanceSummaryDetail.TotalDeduction = this.CrewBalanceSummaryDetail.TotalDeduction.HasValue ? this.CrewBalanceSummaryDetail.TotalDeduction.Value : 0;
                }

                if (this._crewTransactions.Any(x => x.PayScaleItemPayAttribute == int.Parse(CrewTransactionType.Expense.GetKeyValue())))
                {
                    // Expense rows keep the order the service returned them in. No sorting is
                    // applied.
                    this.ExpenseList.AddRange(this._crewTransactions.Where(x => x.PayScaleItemPayAttribute == int.Parse(CrewTransactionType.Expense.GetKeyValue())).Select(y => new PayrollPeriodTransactionDetailViewModel(
                    new PayrollPeriodTransactionDetail()
                    {
                        TransactionId = y.TransactionId,
                        PayScaleNameId = y.PayscaleId,
                        PayScaleName = y.TransactionName,
                        PayId = this._payRollPeriodItem.PayId,
                        ClientId = this.CrewDetail.ClientId,
                        PeriodTransactionHeaderId = this.ServicePayrollDetail.PPC_ID,
                        Value = Convert.ToDecimal(y.Cost.GetValueOrDefault()),
                        IsMultiTransAllowed = expensePayScaleList.Where(x => x.PayScaleItemId == y.PayscaleId).Select(item => item.IsMultiTransAllowed.GetValueOrDefault()).FirstOrDefault(),
                        AdjustmentReason = y.Comments
                    }, this.NavigationContext, null)
                    {
                        PayScaleItemName = y.TransactionName,
                        FromDate = y.FromDate
                    }));

                    this.CrewBalanceSummaryDetail.TotalExpense = this.ExpenseList.Sum(x => decimal.Round(Convert.ToDecimal(x.Value), 2));
                    this.CrewBalanceSummaryDetail.TotalExpense = this.CrewBalanceSummaryDetail.TotalExpense.HasValue ? this.CrewBalanceSummaryDetail.TotalExpense.Value : 0;
                }

                if (this._crewTransactions.Any(x => x.PayScaleItemPayAttribute == int.Parse(CrewTransactionType.Contribution.GetKeyValue())))
                {
                    // The contribution list is read-only and replaced only when contribution rows
                    // exist. Reset does not clear it.
                    this.ContributionList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>(
                    this.NavigationContext,
                    this._crewTransactions.Where(x => x.PayScaleItemPayAttribute == int.Parse(CrewTransactionType.Contribution.GetKeyValue())).Select(y => new PayrollCrewTransactionDetailViewModel(y, this.NavigationContext)));
                }
            }
        }

        /// <summary>
        /// The get additional balances.
        /// </summary>
        private void GetAdditionalBalances()
        {
            // Combines the totals filled in by the parallel loaders.
            if (this.CrewBalanceSummaryDetail != null)
            {
                // Each missing total is replaced by 0, so every HasValue test below is true and
                // Balance and FinalBalance always come out non-null.
                decimal? storedTotalEarnings = this.CrewBalanceSummaryDetail.TotalEarnings;
                Decimal defaultTotalEarnings = new Decimal(0);
                Decimal? totalEarnings;
                if (!(storedTotalEarnings.HasValue))
                {
                    totalEarnings = new Decimal?(defaultTotalEarnings);
                }
                else
                {
                    totalEarnings = this.CrewBalanceSummaryDetail.TotalEarnings;
                }

                decimal? storedAmount = this.CrewBalanceSummaryDetail.TotalExpense;
                Decimal defaultTotalExpense = new Decimal(0);
                Decimal? totalExpense;
                if (!(storedAmount.HasValue))
                {
                    totalExpense = new Decimal?(defaultTotalExpense);
                }
                else
                {
                    totalExpense = this.CrewBalanceSummaryDetail.TotalExpense;
                }

                // The & evaluates both operands, and both are always true here, so the result is
                // simply TotalEarnings plus TotalExpense.
                Decimal? earningsAndExpenses = totalEarnings.HasValue & totalExpense.HasValue ? new Decimal?(totalEarnings.GetValueOrDefault() + totalExpense.GetValueOrDefault()) : new Decimal?();
                storedAmount = this.CrewBalanceSummaryDetail.TotalDeduction;
                Decimal defaultTotalDeduction = new Decimal(0);
                Decimal? totalDeduction;
                if (!(storedAmount.HasValue))
                {
                    totalDeduction = new Decimal?(defaultTotalDeduction);
                }
                else
                {
                    totalDeduction = this.CrewBalanceSummaryDetail.TotalDeduction;
                }

                // Balance is earnings plus expenses plus the stored TotalDeduction. For earnings
                // 1000, expenses 50 and a deduction total of 200, Balance is 1250.
                Decimal? balance = earningsAndExpenses.HasValue & totalDeduction.HasValue ? new Decimal?(earningsAndExpenses.GetValueOrDefault() + totalDeduction.GetValueOrDefault()) : new Decimal?();
                this.CrewBalanceSummaryDetail.Balance = balance;

                // Leavers also get the accumulator amount added into their final balance.
                if (this.ServicePayrollDetail != null && this.ServicePayrollDetail.IsLeaver)
                {
                    var leaverBalance = this.CrewBalanceSummaryDetail.Balance;
                    storedAmount = this.CrewBalanceSummaryDetail.RolloverBalance;
                    Decimal defaultRolloverBalance = new Decimal(0);
                    decimal? leaverRolloverBalance;
                    if (!(storedAmount.HasValue))
                    {
                        leaverRolloverBalance = new decimal?(defaultRolloverBalance);
                    }
                    else
                    {
                        leaverRolloverBalance = this.CrewBalanceSummaryDetail.RolloverBalance;
                    }

                    Decimal? leaverBalanceWithRollover = leaverBalance.HasValue & leaverRolloverBalance.HasValue ? new Decimal?(leaverBalance.GetValueOrDefault() + leaverRolloverBalance.GetValueOrDefault()) : new Decimal?();
                    storedAmount = this.CrewBalanceSummaryDetail.AccumulatorAmount;
                    Decimal defaultAccumulatorAmount = new Decimal(0);
                    Decimal? leaverAccumulatorAmount;
                    if (!(storedAmount.HasValue))
                    {
                        leaverAccumulatorAmount = new Decimal?(defaultAccumulatorAmount);
                    }
                    else
                    {
                        leaverAccumulatorAmount = this.CrewBalanceSummaryDetail.AccumulatorAmount;
                    }

                    // Leaver: FinalBalance = Balance + RolloverBalance + AccumulatorAmount. With
                    // Balance 1250, rollover 100 and accumulator 25.5, it is 1375.5.
                    this.CrewBalanceSummaryDetail.FinalBalance = leaverBalanceWithRollover.HasValue & leaverAccumulatorAmount.HasValue ? new Decimal?(leaverBalanceWithRollover.GetValueOrDefault() + leaverAccumulatorAmount.GetValueOrDefault()) : new Decimal?();                    
                }
                else
                {
                    var currentBalance = this.CrewBalanceSummaryDetail.Balance;
                    storedAmount = this.CrewBalanceSummaryDetail.RolloverBalance;
                    Decimal defaultRolloverBalance = new Decimal(0);
                    Decimal? rolloverBalance;
                    if (!(storedAmount.HasValue))
                    {
                        rolloverBalance = new Decimal?(defaultRolloverBalance);
                    }
                    else
                    {
                        rolloverBalance = this.CrewBalanceSummaryDetail.RolloverBalance;
                    }

                    // Non-leaver: FinalBalance = Balance + RolloverBalance, and the accumulator
                    // amount stays only on its own row.
                    this.CrewBalanceSummaryDetail.FinalBalance = currentBalance.HasValue & rolloverBalance.HasValue ? new Decimal?(currentBalance.GetValueOrDefault() + rolloverBalance.GetValueOrDefault()) : new Decimal?(); 
                }

                // Built last, because the pay summary rows read the totals and balances computed
                // above.
                this.GetPaySummaryList();
            }
        }

        /// <summary>
        /// The get pay summary list.
        /// </summary>
        private void GetPaySummaryList()
        {
            // A new collection on every refresh, so the rows are never appended to an old list.
            this.PaySummaryList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>(this.NavigationContext);
            List<PayrollCrewTransactionDetailViewModel> source = new List<PayrollCrewTransactionDetailViewModel>();
            
            // The three total rows are always present. Costs are converted to float, which keeps
            // about seven significant digits, so a total like 12345678.91 shows as roughly
            // 12345679.
            source.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail()
            {
                TransactionName = "Total Earnings",
                Cost = this.CrewBalanceSummaryDetail.TotalEarnings != null ? (float?)this.CrewBalanceSummaryDetail.TotalEarnings : null
            }, this.NavigationContext)
            {IsFinalBalance = false});
            source.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail()
            {
                TransactionName = "Total Expenses",
                Cost = this.CrewBalanceSummaryDetail.TotalExpense != null ? (float?)this.CrewBalanceSummaryDetail.TotalExpense : null
            }, this.NavigationContext)
            { IsFinalBalance = false });
            source.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail()
            {
                TransactionName = "Total Deduction",
                Cost = this.CrewBalanceSummaryDetail.TotalDeduction != null ? (float?)this.CrewBalanceSummaryDetail.TotalDeduction : null
            }, this.NavigationContext)
            { IsFinalBalance = false });

            // Balance, rollover, final and accumulator rows are added only in summary mode, giving
            // seven rows in total.
            if (this._servicePayrollDetail != null && this._servicePayrollDetail.IsSummaryType)
            {
                // IsFinalBalance marks the Balance and Final Balance rows, and only those two.
                source.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail()
                {
                    TransactionName = "Balance",
                    Cost = this.CrewBalanceSummaryDetail.Balance != null ? (float?)this.CrewBalanceSummaryDetail.Balance : null
                }, this.NavigationContext)
                { IsFinalBalance = true });
                source.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail()
                {
                    TransactionName = "Rollover Balance",
                    Cost = this.CrewBalanceSummaryDetail.RolloverBalance != null ? (float?)this.CrewBalanceSummaryDetail.RolloverBalance : null
                }, this.NavigationContext)
                { IsFinalBalance = false });
                source.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail()
                {
                    TransactionName = "Final Balance",
                    Cost = this.CrewBalanceSummaryDetail.FinalBalance != null ? (float?)this.CrewBalanceSummaryDetail.FinalBalance : null
                }, this.NavigationContext)
                { IsFinalBalance = true });
                source.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail()
                {
                    TransactionName = "Accumulator Balance",
                    Cost = this.CrewBalanceSummaryDetail.AccumulatorAmount != null ? (float?)this.CrewBalanceSummaryDetail.AccumulatorAmount : null
                }, this.NavigationContext)
                { IsFinalBalance = false });
            }

            // More than six rows happens only in summary mode. For leavers, Final Balance at index
            // 5 swaps with Accumulator Balance at index 6, so the accumulator row comes before the
            // final balance that includes it.
            if (this.ServicePayrollDetail != null && this.ServicePayrollDetail.IsLeaver && source.Count > 6)
            {
                var temp = source[5];
                source[5] = source[6];
                source[6] = temp;
            }

            // Added in one call after the order is settled.
            this.PaySummaryList.AddRange(source);
        }

        /// <summary>
        /// The cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // Child view models are cleaned up before the commands are dropped and the base
            // cleanup runs.
            this.CleanUpItems();
            this._navigateToAccumulatorHistoryCommand = null;
            this._showInputDetailsCommand = null;
            base.Cleanup();
        }

        /// <summary>
        /// The clean up items.
        /// </summary>
        public void CleanUpItems()
        {
            // Unlike Reset, this calls Cleanup on each child collection and view model and nulls
            // the reference. A later load then needs the inputs set again, and cancelled-row
            // toggling has nothing to work on.
            if (this.InputDetails != null)
            {
                this.InputDetails.Cleanup();
                this.InputDetails = null;
            }

            if (this.ContributionList != null)
            {
                this.ContributionList.Cleanup();
                this.ContributionList = null;
            }

            if (this.ContractualEarningList != null)
            {
                this.ContractualEarningList.Cleanup();
                this.ContractualEarningList = null;
            }

            if (this.CrewDetail != null)
            {
                this.CrewDetail.Cleanup();
                this.CrewDetail = null;
            }

            if (this.PayRollPeriodItem != null)
            {
                this.PayRollPeriodItem.Cleanup();
                this.PayRollPeriodItem = null;
            }

            if (this.ClientDetail != null)
            {
                this.ClientDetail.Cleanup();
                this.ClientDetail = null;
            }

            if (this._inputDetailsLocal != null)
            {
                this._inputDetailsLocal.Cleanup();
                this._inputDetailsLocal = null;
            }

            if (this._crewTransactions != null)
            {
                this._crewTransactions = null;
            }

            if (this._adjustmentList != null)
            {
                this._adjustmentList = null;
            }

            // A null callback makes RefereshAfterSavingCrewAccumulatorDetails ignore any further
            // bool messages.
            if (this._refreshCrewSummaryAfterSave != null)
            {
                this._refreshCrewSummaryAfterSave = null;
            }

            if (this.AccumulatorList != null)
            {
                this.AccumulatorList.Cleanup();
                this.AccumulatorList = null;
            }

            if (this.ContractualEarningList != null)
            {
                this.ContractualEarningList.Cleanup();
                this.ContractualEarningList = null;
            }

            if (this.AdditionalEarningList != null)
            {
                this.AdditionalEarningList.Cleanup();
                this.AdditionalEarningList = null;
            }

            if (this.DeductionList != null)
            {
                this.DeductionList.Cleanup();
                this.DeductionList = null;
            }

            if (this.ExpenseList != null)
            {
                this.ExpenseList.Cleanup();
                this.ExpenseList = null;
            }

            if (this.PaySummaryList != null)
            {
                this.PaySummaryList.Cleanup();
                this.PaySummaryList = null;
            }

            // ServicePayrollDetail is cleaned up here as well, so after this call the accumulator
            // command's CanExecute returns false.
            if (this.ServicePayrollDetail != null)
            {
                this.ServicePayrollDetail.Cleanup();
                this.ServicePayrollDetail = null;
            }

            if (this.CrewContractPayScaleDetails != null)
            {
                this.CrewContractPayScaleDetails.Cleanup();
                this.CrewContractPayScaleDetails = null;
            }

            // Removes the bool handler registered in the constructor, using this.ID as the token.
            Messenger.Default.Unregister<bool>(this, this.ID, RefereshAfterSavingCrewAccumulatorDetails);
        }
    }
}
