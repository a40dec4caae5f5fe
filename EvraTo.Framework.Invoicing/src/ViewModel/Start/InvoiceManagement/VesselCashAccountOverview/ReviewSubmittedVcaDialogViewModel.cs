/*
 * Backs a dialog for reviewing a submitted vessel cash account for one vessel, month and currency,
 * and for approving it with a remark. RefreshAsync reads the navigation parameters and then loads
 * data in order. It loads the matching account status first, then the vessel header and
 * transactions in parallel, then the ADM10 and cash advance summary documents, because each later
 * step reads fields an earlier one set. Selecting a summary row filters the transaction list by
 * that row's type. Save approves the account header, closes the dialog and calls back the opener
 * with the header id. Cleanup releases the collections, handlers and commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom;
using System.Threading;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.OnboardCrewing;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.OnboardCrewing;
using System.Windows;
using EvraTo.Framework.Common.Model.Login;
using EvraTo.Framework.Common.Model.Marine.Document;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.DocumentAPI;
using OBCrewVesselSummaryViewModel = EvraTo.Framework.Common.Module.ViewModelBase.OBCrewVesselSummaryViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.VesselCashAccountOverview
{
    public class ReviewSubmittedVcaDialogViewModel : BaseNavigationViewModel
    {

        /// <summary>
        /// Callback supplied by the opener under the "ActionId" parameter; Save invokes it with the
        /// account header id, or an empty string, after a successful approval.
        /// </summary>
        private Action<string> _singleRefresh;

        private string _vesselId;
        private string _period;  
        private DateTime? _transactionMonth;
        private string _accountHeaderId;
        private string _transactionTypeId;
        /// <summary>
        /// Documents found for the ADM10 submodule. ViewADM10Command is enabled only while this
        /// list holds at least one entry.
        /// </summary>
        private List<OnboardDocumentDetails> _adm10DocumentsList;
        /// <summary>
        /// Documents found for the cash advance summary submodule; ViewCashAdvanceSummaryCommand is
        /// enabled only while this list is non-empty.
        /// </summary>
        private List<OnboardDocumentDetails> _cashAdvanceSummaryDocumentList;

        private string _cashAccountApprovedRemark;
        public string CashAccountApprovedRemark
        {
            get { return _cashAccountApprovedRemark; }
            set
            {
                // Set returns true only when the value actually changes, so re-assigning the same
                // remark does not mark the view dirty.
                if (Set(() => CashAccountApprovedRemark, ref _cashAccountApprovedRemark, value))
                {
                    AddIsDirty();
                }
            }
        }

        private AccountStatusDetail _selectedAccountDetails;

        public AccountStatusDetail SelectedAccountDetails
        {
            get { return _selectedAccountDetails; }
            set { Set(() => SelectedAccountDetails, ref _selectedAccountDetails, value); }
        }

        private OBCrewVesselSummaryViewModel _vesselSummaryDetails;

        public OBCrewVesselSummaryViewModel VesselSummaryDetails
        {
            get { return _vesselSummaryDetails; }
            set { Set(() => VesselSummaryDetails, ref _vesselSummaryDetails, value); }
        }

        private KPI _statusKPI;

        public KPI StatusKPI
        {
            get { return _statusKPI; }
            set { Set(() => StatusKPI, ref _statusKPI, value); }
        }

        private SpecialisedObservableCollection<OBCrewAccountTransactionDetailViewModel> _cashAccountDetails;

        public SpecialisedObservableCollection<OBCrewAccountTransactionDetailViewModel> CashAccountDetails
        {
            get { return _cashAccountDetails; }
            set { Set(() => CashAccountDetails, ref _cashAccountDetails, value); }
        }

        private AccountTransactionCollectionViewModel _transactionDetails;

        public AccountTransactionCollectionViewModel TransactionDetails
        {
            get { return _transactionDetails; }
            set { Set(() => TransactionDetails, ref _transactionDetails, value); }
        }

        private decimal? _totalReceipts;

        public decimal? TotalReceipts
        {
            get { return _totalReceipts; }
            set { Set(() => TotalReceipts, ref _totalReceipts, value); }
        }

        private decimal? _totalPayments;

        public decimal? TotalPayments
        {
            get { return _totalPayments; }
            set { Set(() => TotalPayments, ref _totalPayments, value); }
        }

        private decimal? _balanceCarryForward;

        public decimal? BalanceCarryForward
        {
            get { return _balanceCarryForward; }
            set { Set(() => BalanceCarryForward, ref _balanceCarryForward, value); }
        }

        private string _currency;

        public string Currency
        {
            get { return _currency; }
            set { Set(() => Currency, ref _currency, value); }
        }


        private ProgressIndicator _progress;

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        private RelayCommand<string> _navigateAttachmentsCommand;

        public RelayCommand<string> NavigateAttachmentsCommand
        {
            // Commands are created lazily on first access. Cleanup nulls the backing fields, so a
            // later access builds a fresh command.
            get { return _navigateAttachmentsCommand ?? (_navigateAttachmentsCommand = new RelayCommand<string>(NavigateToAttachments)); }
        }

        private RelayCommand _saveCommand;

        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save)); }
        }

        private RelayCommand _viewADM10Command;

        public RelayCommand ViewADM10Command
        {
            // CanViewADM10 is re-evaluated when RaiseCommandChanges runs, which RefreshAsync does
            // after the documents are loaded.
            get { return _viewADM10Command ?? (_viewADM10Command = new RelayCommand(ViewADM10, CanViewADM10)); }
        }

        private RelayCommand _viewCashAdvanceSummaryCommand;

        public RelayCommand ViewCashAdvanceSummaryCommand
        {
            get { return _viewCashAdvanceSummaryCommand ?? (_viewCashAdvanceSummaryCommand = new RelayCommand(ViewCashAdvanceSummary, CanViewCashAdvanceSummary)); }
        }


        public ReviewSubmittedVcaDialogViewModel() : base("Review Submitted VCA", "Review Submitted VCA", null)
        {
        }

        protected override void Initialise()
        {
            // Created here so the selection handler is attached before any data arrives.
            // GetTransactions later replaces this collection with one built from the loaded
            // summary rows.
            CashAccountDetails = new SpecialisedObservableCollection<OBCrewAccountTransactionDetailViewModel>(NavigationContext);
            CashAccountDetails.OnSelectedItemChanged += SelectedItemChanged;

            // Starting with empty lists keeps both view-document commands disabled until
            // GetDocumentDetails finds documents.
            _adm10DocumentsList = new List<OnboardDocumentDetails>();
            _cashAdvanceSummaryDocumentList = new List<OnboardDocumentDetails>();
        }

        public override async Task RefreshAsync(object parameter)
        {
            // Releases the previous token before taking the one that every load in this refresh
            // receives.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            if (parameter != null)
            {
                // Only a Dictionary<string, object> parameter is read; any other parameter type
                // leaves the previously extracted vessel, month, currency and header values in
                // place.
                if (parameter is Dictionary<string, object> parameters)
                {
                    ExtractParameters(parameters);
                }
            }

            // Must finish first, because GetTransactions only loads data when
            // SelectedAccountDetails has been set here.
            await GetAccountDetails(token);
            // The vessel header and the transactions are independent of each other, so they load
            // together.
            await Task.WhenAll(GetVesselHeaderDetailAsync(token),
                            GetTransactions(token));

            // Runs last because it needs VesselSummaryDetails, set by the header load, to supply
            // the onboard period header id.
            await GetDocumentDetails(token);

            base.Refresh(parameter);
            // Re-evaluates the view-document commands now that the document lists may have been
            // filled.
            RaiseCommandChanges();
        }

        public override void RaiseCommandChanges()
        {
            _saveCommand?.RaiseCanExecuteChanged();
            _viewADM10Command?.RaiseCanExecuteChanged();
            _viewCashAdvanceSummaryCommand?.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        private void NavigateToAttachments(string obaId)
        {
            // The attachment id comes from the command parameter; the vessel is the one extracted
            // from the navigation parameters.
            this.VMService.ModuleNavigationService.OnboardCrewing
                .AttachmentsNavigationView(this.NavigationContext, _vesselId, obaId, null);
        }

        /// <summary>
        /// Method to Select Account Type and filter details
        /// </summary>
        private void SelectedItemChanged(OBCrewAccountTransactionDetailViewModel selectedItem)
        {
            // A null selection, or no transaction list yet, leaves the current filter unchanged.
            if (selectedItem != null && TransactionDetails != null)
            {
                // Remembered so the next GetTransactions computes the transaction footer for this
                // same type.
                _transactionTypeId = selectedItem.TransactionTypeId;
                // Clears the show-all state before narrowing the list to the chosen transaction
                // type.
                TransactionDetails.IsAll = false;
                TransactionDetails.FilterByTransactionType(selectedItem.TransactionTypeId);
            }
        }

        private async void Save()
        {
            UpdateResponse<string> result = null;
            this.AddIsBusy();
            try
            {
                // The request carries the header id, remark, vessel, currency, vessel name and
                // period. A cancellation is swallowed and leaves result null, which shows neither
                // message below.
                result =
                    await this.VMService.DataService.CrewOnboardAPI.ApproveOnboardCashAccountHeader(new ApproveCashAccountHeaderRequest()
                    {
                        OahId = _accountHeaderId,
                        Comments = this.CashAccountApprovedRemark,
                        VesselId = _vesselId,
                        Currency = Currency,
                        VesselName = this.VesselSummaryDetails?.VesselName,
                        Period = _period
                    }, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs whether the call succeeded, failed or was cancelled, so the busy count
                // added above is always released.
                this.RemoveIsBusy();
            }

            if (result != null && result.OperationSuccess)
            {
                // On success the order is alert, close the dialog, then notify the opener so it
                // can refresh that one account.
                this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Info, "Cash account closed successfully.");
                this.CloseAfterSave();
                _singleRefresh(!string.IsNullOrWhiteSpace(_accountHeaderId) ? _accountHeaderId : string.Empty);
            }
            else if (result != null && !result.OperationSuccess)
            {
                this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Failed to close cash  account.");
            }

        }

        /// <summary>
        /// Loads the detail and summary rows for the current account header. It only does so when
        /// an account was selected, that account has a currency and a transaction month was
        /// supplied; otherwise the lists are reset.
        /// </summary>
        private async Task GetTransactions(CancellationToken token)
        {
            // Show Transaction Details
            if (this.SelectedAccountDetails != null && !string.IsNullOrWhiteSpace(this.SelectedAccountDetails.AccountCurrency)
                && _transactionMonth != null)
            {
                AccountTransactionDetail data = null;
                this.AddIsBusy();
                try
                {
                    data = await this.VMService.DataService.VesselOnboardCrewService.GetAccountTransactionDetail(_accountHeaderId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (data != null)
                {
                    if (data.ListDetails != null && data.ListDetails.Any())
                    {
                        // Moves the first cash collection entry to the front of the list. For
                        // example, [Payment, CashCollection, Advance] becomes [CashCollection,
                        // Payment, Advance]; any further cash collection entries keep their
                        // places.
                        if (data.ListDetails.Any(x => x.TransactionTypeId == EnumsHelper.GetKeyValue<OBTransactionType>(OBTransactionType.CashCollection)))
                        {

                            var item = data.ListDetails.FirstOrDefault(x => x.TransactionTypeId == EnumsHelper.GetKeyValue<OBTransactionType>(OBTransactionType.CashCollection));
                            data.ListDetails.Remove(item);
                            data.ListDetails.Insert(0, item);
                        }

                        // A new collection is built for each load and tied to the selected
                        // account.
                        TransactionDetails = new AccountTransactionCollectionViewModel(NavigationContext, SelectedAccountDetails);
                        TransactionDetails.AddRange(data.ListDetails.Select(x => new OBCrewAccountTransactionDetailViewModel(x, this.NavigationContext, _vesselId, OBAccountType.Cash)).ToList());
                        // _transactionTypeId is null until a summary row has been selected;
                        // otherwise it is the type of the last selected row.
                        TransactionDetails.GetAccountFooterDetails(_transactionTypeId);
                        TransactionDetails.IsAllChecked += SelectedItemUnChecked;
                        // Set after the rows and handler are in place so the list opens showing
                        // every transaction.
                        TransactionDetails.IsAll = true;
                    }

                    // Show Cash Account
                    if (data.SummaryDetails != null && data.SummaryDetails.Any())
                    {
                        // Builds the summary list from the summary rows and attaches the same
                        // selection handler that Initialise attached.
                        CashAccountDetails = new SpecialisedObservableCollection<OBCrewAccountTransactionDetailViewModel>(
                                                    NavigationContext, data.SummaryDetails.Select(x => new OBCrewAccountTransactionDetailViewModel(x, this.NavigationContext)).ToList());
                        CashAccountDetails.OnSelectedItemChanged += SelectedItemChanged;

                        // The footer totals are computed from the new summary rows.
                        GetSummaryFooterDetails();
                    }
                }
            }
            else
            {
                ResetTransactionDetails();
            }
        }

        private void SelectedItemUnChecked()
        {
        }

        /// <summary>
        /// Reset Transaction Details
        /// </summary>
        private void ResetTransactionDetails()
        {
            // The handler is detached before cleanup so the discarded collection no longer calls
            // back into this view model.
            if (TransactionDetails != null)
            {
                TransactionDetails.IsAllChecked -= SelectedItemUnChecked;
                TransactionDetails.Cleanup();
                TransactionDetails = null;
            }


            if (CashAccountDetails != null)
            {
                CashAccountDetails.OnSelectedItemChanged -= SelectedItemChanged;
                CashAccountDetails.Cleanup();
                CashAccountDetails = null;
            }

            // Leaves an empty transaction list with no account so bindings still have an object;
            // CashAccountDetails stays null.
            TransactionDetails = new AccountTransactionCollectionViewModel(NavigationContext, null);
        }

        /// <summary>
        /// Get Summary Details Footer Amounts
        /// </summary>
        private void GetSummaryFooterDetails()
        {
            // Each row contributes its own amount plus the sum of its sub-row amounts, with null
            // amounts counted as zero.
            if (CashAccountDetails != null && CashAccountDetails.Any())
            {
                // Example: row A with debit 100 and sub-debits 20 and null, and row B with no
                // debit, give receipts 100 + 20 + 0 = 120.
                TotalReceipts = CashAccountDetails.Sum(x => x.DebitAmount.GetValueOrDefault() + (x.SubDetails != null ? x.SubDetails.Sum(y => y.DebitAmount).GetValueOrDefault() : 0.0m));
                TotalPayments = CashAccountDetails.Sum(x => x.CreditAmount.GetValueOrDefault() + (x.SubDetails != null ? x.SubDetails.Sum(y => y.CreditAmount).GetValueOrDefault() : 0.0m));
                // Continuing the example, if row B carries a credit of 50 and nothing else has
                // credits, payments are 50 and the balance carried forward is 120 - 50 = 70.
                BalanceCarryForward = TotalReceipts - TotalPayments;
            }
            else
            {
                // With no summary rows the three footer values show zero rather than staying
                // empty.
                TotalReceipts = 0m;
                TotalPayments = 0m;
                BalanceCarryForward = 0m;
            }
        }

        /// <summary>
        /// Fetches the status of every cash account for the vessel and picks the one for this
        /// review. The first match wins among three rules, tried in order. Rule one is same month
        /// and currency, any status. Rule two is same month and currency with status NotStarted or
        /// Saved. Rule three is same month with status NotStarted or Saved, any currency.
        /// </summary>
        private async Task GetAccountDetails(CancellationToken token)
        {
            List<AccountStatusDetail> data = null;
            this.AddIsBusy();
            try
            {
                data = await this.VMService.DataService.VesselOnboardCrewService.GetOBAccountStatusDetail(new AccountStatusDetailRequest()
                {
                    VesselId = _vesselId,
                    AccountType = new List<OBAccountType>() { OBAccountType.Cash }
                },
                    token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs whether the status load succeeded, failed or was cancelled, so the busy
                // count added above is always released.
                this.RemoveIsBusy();
            }

            if (data != null && data.Any(x => x.FromDate == _transactionMonth.Value && x.AccountCurrency == Currency) && !string.IsNullOrWhiteSpace(_currency) && _transactionMonth != null)
            {
                SelectedAccountDetails = data.FirstOrDefault(x => x.FromDate == _transactionMonth.Value && x.AccountCurrency == Currency);
            }
            else if (data != null && data.Any(x => x.FromDate == _transactionMonth &&
                ((x.AccountStatus == OBAccountStatus.NotStarted || x.AccountStatus == OBAccountStatus.Saved) && x.AccountCurrency == _currency)) && !string.IsNullOrWhiteSpace(_currency))
            {
                SelectedAccountDetails = data.FirstOrDefault(x => x.FromDate == _transactionMonth
                && (x.AccountStatus == OBAccountStatus.NotStarted || x.AccountStatus == OBAccountStatus.Saved) && x.AccountCurrency == _currency);
            }
            else if (data != null && data.Any(x => x.FromDate == _transactionMonth
                    && (x.AccountStatus == OBAccountStatus.NotStarted || x.AccountStatus == OBAccountStatus.Saved)))
            {
                // If none of the three rules matches, SelectedAccountDetails keeps whatever value
                // it already had.
                SelectedAccountDetails = data.FirstOrDefault(x => x.FromDate == _transactionMonth
                 && (x.AccountStatus == OBAccountStatus.NotStarted || x.AccountStatus == OBAccountStatus.Saved));
            }

            if (SelectedAccountDetails != null)
            {
                // Maps the status to the indicator: NotStarted shows None, Saved shows Pending and
                // every other status shows Passed.
                StatusKPI = SelectedAccountDetails.AccountStatus == OBAccountStatus.NotStarted ? KPI.None :
                    ((SelectedAccountDetails.AccountStatus == OBAccountStatus.Saved) ? KPI.Pending : KPI.Passed);
            }
        }

        /// <summary>
        /// Each key is optional; an absent key leaves the current value. Because of the "as" casts,
        /// a value of the wrong type becomes null.
        /// </summary>
        private void ExtractParameters(Dictionary<string, object> parameters)
        {
            if (parameters.ContainsKey("VesselId"))
            {
                _vesselId = parameters["VesselId"] as string;
            }

            if (parameters.ContainsKey("TransactionMonth"))
            {
                _transactionMonth = parameters["TransactionMonth"] as DateTime?;
            }

            if (parameters.ContainsKey("CurrencyName"))
            {
                // Assigned through the property so the dialog's currency display is notified.
                Currency = parameters["CurrencyName"] as string;
            }

            if (parameters.ContainsKey("AccountHeaderId"))
            {
                _accountHeaderId = parameters["AccountHeaderId"] as string;
            }

            if (parameters.ContainsKey("ActionId"))
            {
                _singleRefresh = parameters["ActionId"] as Action<string>;
            }

            if (parameters.ContainsKey("Period"))
            {
                _period = parameters["Period"] as string;
            }
        }

        #region -- Vessel header Methods--

        /// <summary>
        /// Loads the vessel header for the vessel and month. VesselSummaryDetails is only replaced
        /// when the service returns a summary, so a cancelled load leaves the old one.
        /// </summary>
        private async Task GetVesselHeaderDetailAsync(CancellationToken token)
        {
            var headerDetailsRequest = GetHeaderDetailsRequest();

            OBCrewVesselSummary vesselSummary = null;
            this.AddIsBusy();
            try
            {
                vesselSummary = await this.VMService.DataService.CrewOnboardAPI.GetOnboardPayrollHeaderDetails(headerDetailsRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (vesselSummary != null)
            {
                VesselSummaryDetails = new OBCrewVesselSummaryViewModel(vesselSummary, this.NavigationContext);
            }
        }

        private OnboardHeaderDetailsRequest GetHeaderDetailsRequest()
        {
            var requestData = new OnboardHeaderDetailsRequest
            {
                VesselId = _vesselId
            };

            requestData.TransactionMonth = _transactionMonth;
            return requestData;
        }

        /// <summary>
        /// Fired by the indicator when it completes; it detaches the handler and drops the
        /// indicator.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        private void CreateProgess()
        {
            // Only one indicator exists at a time; a second call while one is active does nothing.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private async Task GetDocumentDetails(CancellationToken token)
        {
            // Both source ids are required, so nothing is requested without an account header and
            // a loaded vessel header.
            if (!string.IsNullOrWhiteSpace(_accountHeaderId) && VesselSummaryDetails != null)
            {
                List<string> sourceIds = new List<string> { _accountHeaderId, VesselSummaryDetails.OnboardPeriodHeaderId };
                this.AddIsBusy();
                try
                {
                    // Asks in one request for the fixed document type across both submodules and
                    // both source ids. The results are then split by submodule into the two lists.
                    var request = new OnboardDocumentDetailRequest()
                    {
                        DctId = "GLAS00000005",
                        SsmIds = new List<string>() { EnumsHelper.GetKeyValue(SubModule.ADM10), EnumsHelper.GetKeyValue(SubModule.CashAdvanceSummary) },
                        SourceIds = sourceIds
                    };

                    var results = await this.VMService.DataService.SSMarineDocumentAPI.GetOnboardDocumentsDetails(request, token);

                    if (results != null)
                    {
                        if (results.Any(x => x.SsmId == EnumsHelper.GetKeyValue(SubModule.ADM10)))
                        {
                            // Matching documents are appended to the list built in Initialise.
                            _adm10DocumentsList.AddRange(results.Where(y => y.SsmId == EnumsHelper.GetKeyValue(SubModule.ADM10)));
                        }

                        if (results.Any(x => x.SsmId == EnumsHelper.GetKeyValue(SubModule.CashAdvanceSummary)))
                        {
                            _cashAdvanceSummaryDocumentList.AddRange(results.Where(y => y.SsmId == EnumsHelper.GetKeyValue(SubModule.CashAdvanceSummary)));
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Downloads each given document in turn under a newly created token. A cancellation on one
        /// document is swallowed and the loop continues with the next.
        /// </summary>
        public async Task ViewDocument(List<OnboardDocumentDetails> documentDetails)
        {
            if (documentDetails != null && documentDetails.Any())
            {
                this.AddIsBusy();
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();
                CreateProgess();
                foreach (var document in documentDetails)
                {
                    try
                    {
                        string documentPath = await this.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest()
                        {
                            EttId = document.EttId,
                            EtxId = document.EtxId
                        }, cancellationToken: cancelToken);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                }
            }

            // The indicator is dropped once every download has been attempted.
            CleanupProgess();
            this.RemoveIsBusy();
        }

        private void ViewADM10()
        {
            // The returned task is discarded so the command handler can stay synchronous.
            _ = ViewDocument(_adm10DocumentsList);
        }

        private bool CanViewADM10()
        {
            return _adm10DocumentsList != null && _adm10DocumentsList.Any();
        }

        private void ViewCashAdvanceSummary()
        {
            _ = ViewDocument(_cashAdvanceSummaryDocumentList);
        }

        private bool CanViewCashAdvanceSummary()
        {
            return _cashAdvanceSummaryDocumentList != null && _cashAdvanceSummaryDocumentList.Any();
        }

        private void CleanupProgess()
        {
            // Runs on the WPF dispatcher so the bound Progress property changes on the UI thread,
            // even when the caller is on another thread.
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (Progress != null)
                {
                    Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                    Progress = null;
                }
            });
        }

        #endregion

        /// <summary>
        /// Clears dirty state on this context and its parent, releases child view models and
        /// collections, drops the callback and document lists, and nulls the commands before the
        /// base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (NavigationContext != null)
            {
                if (NavigationContext.ParentNavigationContext != null)
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                }
                NavigationContext.ClearIsDirty();
            }

            if (VesselSummaryDetails != null)
            {
                VesselSummaryDetails.Cleanup();
                VesselSummaryDetails = null;
            }

            if (SelectedAccountDetails != null)
            {
                SelectedAccountDetails = null;
            }

            if (CashAccountDetails != null)
            {
                CashAccountDetails.Cleanup();
                CashAccountDetails = null;
            }

            if (TransactionDetails != null)
            {
                TransactionDetails.Cleanup();
                TransactionDetails = null;
            }

            if (_singleRefresh != null)
            {
                _singleRefresh = null;
            }

            if (_adm10DocumentsList != null)
            {
                _adm10DocumentsList.Clear();
                _adm10DocumentsList = null;
            }

            if (_cashAdvanceSummaryDocumentList != null)
            {
                _cashAdvanceSummaryDocumentList.Clear();
                _cashAdvanceSummaryDocumentList = null;
            }

            // Also drops any active progress indicator and its completion handler.
            CleanupProgess();
            _navigateAttachmentsCommand = null;
            _saveCommand = null;
            _viewADM10Command = null;
            _viewCashAdvanceSummaryCommand = null;

            base.Cleanup();
        }
    }
}
