/*
 * Drives a fund request screen for crew allotments. Refresh takes a parameter dictionary, fetches
 * the allotment header, wraps the given allotments in a row collection, and starts every row as
 * selected with its pay centre total. Commands then select or unselect whole pay centres, switch
 * to split mode for picking single rows, replace account codes on selected rows, and add or remove
 * bank charge lines, whose allowed centres and account come from two service lookups. Creating a
 * request validates the selected rows, runs up to two APS confirmation dialogs, groups rows by pay
 * id and centre, and sends them in one service call. State shared between these steps lives in
 * private fields that Refresh fills, and the command predicates stay false until it has.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    /// <summary>
    /// Busy counting, cancellation tokens, NavigationContext, CloseAfterSave and GetPropertyName,
    /// used below, are inherited members. None of them is declared here.
    /// </summary>
    public class RequestFundPaycenterNavigationViewModel : BaseNavigationViewModel
    {
        #region variables
        /// <summary>
        /// Taken from the "AllotmentHeader" entry in Refresh. Its ClientId goes into every fund
        /// request and into the bank charge account lookup. Validation and the bank charge command
        /// do nothing while it is null.
        /// </summary>
        private AllotmentSummaryRequest _fetchHeaderRequest;
        /// <summary>
        /// Optional callback from the "Action" entry in Refresh. It receives allotment ids only
        /// after a successful create, and only under the APS conditions checked in
        /// CreateFundRequest.
        /// </summary>
        private Action<List<string>> _ptaIdListAction;
        /// <summary>
        /// Snapshot of the rows to request, built in ValidateInvoiceTransaction and read later by
        /// CreateFundRequest once the dialogs close. Rows changed between those two moments are
        /// sent as they were chosen at validation time.
        /// </summary>
        private List<CrewPostAllotmentWrapperViewModel> _requestedAllotments;
        private CrewAllotmentDetailsResponseViewModel _crewAllotmentHeader;
        private string _coyDetails;
        private FundRequestCollectionViewModel _fundRequestList;
        /// <summary>
        /// Holds the current row object, not a flag. The setter marks it in split mode, and
        /// CanRemoveBankCharge and RemoveBankCharge act on it.
        /// </summary>
        private CrewPostAllotmentWrapperViewModel _isItemSelected;
        /// <summary>
        /// False after every Refresh and set true by SplitFundRequests. It decides whether
        /// unselecting a centre zeroes its total, and whether picking a row marks it as
        /// individually changed.
        /// </summary>
        private bool _isSplitMode;
        /// <summary>
        /// Backing fields for lazily built commands. RaiseCommandChanges skips any that are still
        /// null, and Cleanup sets these five back to null.
        /// </summary>
        private RelayCommand _createFundRequestCommand;
        /// <summary>
        /// The two selection commands are built without a CanExecute predicate, so RelayCommand
        /// treats them as always enabled and RaiseCommandChanges does not touch them.
        /// </summary>
        private RelayCommand<string> _selectionChangeCommand;
        private RelayCommand<string> _unSelectionChangeCommand;
        private RelayCommand _splitFundRequestCommand;
        private RelayCommand _replaceAccountForSelectedItemsCommand;
        private RelayCommand _addBankChargeCommand;
        private RelayCommand _removeBankChargeCommand;

        /// <summary>
        /// Result of the cost centre lookup, asked only for the selected centres that allow bank
        /// charges. AddBankChargeLinesForPayCentres adds one line per entry.
        /// </summary>
        private List<CostCenterDetail> _bankChargeAllowedPayCentres;
        /// <summary>
        /// First mapping returned for the bank charges payscale item. When it is null, new bank
        /// charge lines get AccId "ZP" and null account code, description, type and pay item id.
        /// </summary>
        private PayScaleAccountMappingDetail _bankChargeAccountCode;
        #endregion

        #region properties
        /// <summary>
        /// ViewModel of View: CrewAllotmentDetailsResponse
        /// </summary>
        public CrewAllotmentDetailsResponseViewModel CrewAllotmentHeader
        {
            get { return _crewAllotmentHeader; }
            set { this.Set(() => CrewAllotmentHeader, ref _crewAllotmentHeader, value); }
        }

        /// <summary>
        /// Set only by GetHeaderDetails, and only when a header arrives. A failed or cancelled
        /// fetch leaves the earlier text in place while the header itself becomes null.
        /// </summary>
        public string CoyDetails
        {
            get { return _coyDetails; }
            set { this.Set(() => CoyDetails, ref _coyDetails, value); }
        }

        /// <summary>
        /// Null until Refresh builds it, and replaced with a new collection on every Refresh. Each
        /// predicate and handler checks it for null before reading rows.
        /// </summary>
        public FundRequestCollectionViewModel FundRequestList
        {
            get { return _fundRequestList; }
            set { this.Set(() => FundRequestList, ref _fundRequestList, value); }
        }

        /// <summary>
        /// Current row of the list. Only its setter in split mode sends rows into the collection's
        /// row-selection handling; outside split mode it just stores the row.
        /// </summary>
        public CrewPostAllotmentWrapperViewModel IsItemSelected
        {
            get { return _isItemSelected; }
            // In split mode, picking a row marks it as individually changed and selected, and
            // hands it to the collection's row-selection handling. While IsChildChanged is set on
            // a row, SelectionChanged and UnSelectionChanged leave that row's whole pay centre
            // alone.
            set { if (this.Set(() => IsItemSelected, ref _isItemSelected, value) && value != null && IsSplitMode) { value.IsChildChanged = true; value.IsRowSelected = true; FundRequestList.ExecuteOnRowSelected(value); } }
        }

        /// <summary>
        /// Mirrors the flag onto the row collection, so the collection's own row handling follows
        /// the same mode.
        /// </summary>
        public bool IsSplitMode
        {
            get
            {
                return _isSplitMode;
            }

            set
            {
                // MvvmLight's Set returns false when the value is unchanged, so then nothing is
                // pushed to the collection and commands are not re-evaluated.
                if (this.Set(() => IsSplitMode, ref _isSplitMode, value))
                {
                    if (FundRequestList != null)
                    {
                        FundRequestList.IsSplitMode = value;
                    }
                    RaiseCommandChanges();
                }
            }
        }
        #endregion

        #region commands

        /// <summary>
        /// Enabled whenever the list has any rows at all. The checks on selection, amounts and
        /// validation happen only once it runs, inside ValidateInvoiceTransaction.
        /// </summary>
        public RelayCommand CreateFundRequestCommand =>
            _createFundRequestCommand ??
            (_createFundRequestCommand = new RelayCommand(FundRequest, CanFundRequest));

        /// <summary>
        /// The string parameter is a pay centre name, matched against each row's CrewPayCenter in
        /// SelectionChanged.
        /// </summary>
        public RelayCommand<string> SelectionChangeCommand => _selectionChangeCommand ?? (_selectionChangeCommand = new RelayCommand<string>(SelectionChanged));

        public RelayCommand<string> UnSelectionChangeCommand => _unSelectionChangeCommand ?? (_unSelectionChangeCommand = new RelayCommand<string>(UnSelectionChanged));
        /// <summary>
        /// Enabled under the same condition as the create command: a non-empty list.
        /// </summary>
        public RelayCommand SplitFundRequestCommand =>
            _splitFundRequestCommand ??
            (_splitFundRequestCommand = new RelayCommand(SplitFundRequests, CanSplitFundRequests));

        /// <summary>
        /// Opens the account picker for the header's chart. The chosen account is written only to
        /// row-selected items.
        /// </summary>
        public RelayCommand ReplaceAccountForSelectedItemsCommand =>
            _replaceAccountForSelectedItemsCommand ??
            (_replaceAccountForSelectedItemsCommand = new RelayCommand(ReplaceAccountForSelectedItems, CanReplaceAccountForSelectedItems));

        /// <summary>
        /// Enabled only with a client id, a header, and at least one selected row that has a centre
        /// id.
        /// </summary>
        public RelayCommand AddBankChargeCommand => _addBankChargeCommand ?? (_addBankChargeCommand = new RelayCommand(AddBankCharge, CanAddBankCharge));

        /// <summary>
        /// Enabled only while the current row is a bank charge line, so ordinary allotment rows can
        /// never be removed here.
        /// </summary>
        public RelayCommand RemoveBankChargeCommand =>
            _removeBankChargeCommand ??
            (_removeBankChargeCommand = new RelayCommand(RemoveBankCharge, CanRemoveBankCharge));

        #endregion

        #region constructors

        /// <summary>
        /// The screen holds no data after construction. Everything arrives through Refresh's
        /// parameter dictionary.
        /// </summary>
        public RequestFundPaycenterNavigationViewModel() : base("Request Fund", "Request Fund", icon: null)
        {
        }

        #endregion

        #region methods

        /// <summary>
        /// Function to get Crew Allotment Header Details
        /// </summary>
        /// <param name="request"></param>
        private async Task GetHeaderDetails(AllotmentSummaryRequest request)
        {
            // The busy count is raised here and lowered in finally, so it returns to its earlier
            // value even when the call throws or is cancelled.
            AddIsBusy();
            CrewAllotmentDetailsResponse data = null;

            try
            {
                // Only OperationCanceledException is caught. Any other exception leaves this
                // method after RemoveIsBusy, before the old header is disposed, so the previous
                // header stays in place.
                data = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewAllotmentHeaderDetails(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // The previous header is disposed even when the fetch failed or was cancelled. In that
            // case, the header ends up null.
            if (CrewAllotmentHeader != null)
            {
                CrewAllotmentHeader.Cleanup();
                CrewAllotmentHeader = null;
            }

            if (data != null)
            {
                // The new header's ChartHeaderId and APS flags are read later by Refresh, the
                // validation rules, the dialogs and the bank charge lines.
                CrewAllotmentHeader = new CrewAllotmentDetailsResponseViewModel(data, NavigationContext, false);
                // Shown as company id and name joined by " - ".
                CoyDetails = CrewAllotmentHeader.AccountingCompanyId + " - " + CrewAllotmentHeader.AccountingCompanyName;
            }
        }

        private void FundRequest()
        {
            // Validation leads, through the APS confirmations, to creating the request. Nothing is
            // sent when no selected row has a non-zero centre total.
            ValidateInvoiceTransaction();
        }

        /// <summary>
        /// Looks only at whether rows exist, not at selection. A list in which nothing is selected
        /// still enables the command, and clicking it then does nothing visible.
        /// </summary>
        private bool CanFundRequest()
        {
            return FundRequestList != null && FundRequestList.Any();
        }

        /// <summary>
        /// All four conditions must hold, otherwise the method returns without any message. A
        /// failed header fetch leaves CrewAllotmentHeader null and so blocks submission here.
        /// </summary>
        private void ValidateInvoiceTransaction()
        {
            if (FundRequestList != null && _fetchHeaderRequest != null && CrewAllotmentHeader != null &&
                FundRequestList.Any(item => item.IsRowSelected && item.TotalPayCenterFundRequestAmount != 0))
            {
                // A row is requested only when it is selected and its pay centre total is
                // non-zero. In split mode, an unselected centre has its total set to 0, which
                // keeps its rows out here.
                _requestedAllotments = FundRequestList.Where(item => item.IsRowSelected && item.TotalPayCenterFundRequestAmount != 0).ToList();

                // Collects whether any row was stripped, so that the list change is raised once
                // rather than per row.
                var hasAnyItemRemoved = false;
                // Rows that are not selected lose their validation rules and error lists, so they
                // stop showing errors for something that will not be sent.
                foreach (var item in FundRequestList)
                {
                    // This loop uses IsRowSelected alone. A selected row whose centre total is 0
                    // keeps its rules here, even though it was not put in _requestedAllotments.
                    if (!item.IsRowSelected)
                    {
                        RemoveValidationsForNonRequestedAllotment(item);
                        hasAnyItemRemoved = true;
                    }
                }

                if (hasAnyItemRemoved)
                {
                    RaisePropertyChanged(() => FundRequestList);
                }

                // Submission continues only when every requested row passes both the rule-based
                // check and the rebuilt error list. The dialogs that follow decide whether the
                // request is actually sent.
                if (_requestedAllotments != null && _requestedAllotments.Any() &&
                    ValidateInvoiceListTransactions(_requestedAllotments) &&
                    _requestedAllotments.All(invoiceTransaction => !invoiceTransaction.HasValidationErrors))
                {
                    // The dialog callbacks run later, and CreateFundRequest then works from the
                    // _requestedAllotments list built above.
                    ValidatePushToAPSVesselRegister();
                }

            }
        }

        /// <summary>
        /// Declared async void, so the dialog callbacks and the validation chain that call it do
        /// not wait for it. The busy count covers only the service call.
        /// </summary>
        private async void CreateFundRequest()
        {
            // One FundRequestDetail per (PayId, CenterId) group of non-bank-charge rows.
            var fundRequests = new List<FundRequestDetail>();
            // Bank charge lines are kept out of the grouping. Each (PayId, CenterId) group becomes
            // one fund request, and the centre's bank charge line is attached to it afterwards.
            // For example, centre C with pay ids P1 and P2 gives two requests. Each of them gets
            // C's bank charge line, stamped with that group's PayId.
            var allotmentsByPayPeriod = _requestedAllotments
                .Where(x => !x.IsBankChargeLine).GroupBy(req => new { req.PayId, req.CenterId })
                .ToList();

            foreach (var groupRequest in allotmentsByPayPeriod)
            {
                // ClientId comes from the request passed to Refresh, while ClientName comes from
                // the fetched header. Allotment entries carry AllotmentId but no Amount.
                var fundRequest = new FundRequestDetail
                {
                    ClientId = _fetchHeaderRequest.ClientId,
                    ClientName = CrewAllotmentHeader.ClientName,
                    AllotmentsDetails = groupRequest != null && groupRequest.Any() ? groupRequest.Select(item => new FundRequestAllotmentDetails
                    {
                        PayId = item.PayId,
                        CenterId = item.CenterId,
                        CenterName = item.CenterName,
                        AllotmentId = item.PtaId,
                        AccountCode = item.AccId
                    }).ToList() : null
                };

                // Searches only _requestedAllotments. A bank charge line is therefore sent only if
                // it was itself selected and its centre total was non-zero, and only the first
                // such line of the centre is used.
                var bankChargeLine = _requestedAllotments.FirstOrDefault(invoiceTransaction =>
                    invoiceTransaction.CenterId == groupRequest.Key.CenterId
                    && invoiceTransaction.IsBankChargeLine);

                // A bank charge line is attached only to a group that already holds allotments, so
                // a centre with only a bank charge line sends nothing.
                if (bankChargeLine != null && fundRequest.AllotmentsDetails != null && fundRequest.AllotmentsDetails.Any())
                {
                    // The bank charge entry takes the group's PayId, because the line itself is
                    // created without one, and carries its amount, with a null TransactionValue
                    // sent as 0.
                    fundRequest.AllotmentsDetails.Add(new FundRequestAllotmentDetails
                    {
                        PayId = groupRequest.Key.PayId,
                        CenterId = bankChargeLine.CenterId,
                        CenterName = bankChargeLine.CenterName,
                        AccountCode = bankChargeLine.AccId,
                        Amount = bankChargeLine.TransactionValue ?? 0,
                        IsBankChargeLine = bankChargeLine.IsBankChargeLine
                    });
                }

                fundRequests.Add(fundRequest);
            }

            // Groups come only from non-bank-charge rows, and each group has at least one entry.
            // So this is false only when every requested row is a bank charge line, for example a
            // centre whose allotments were all unselected except its bank charge line.
            if (fundRequests.Any(x => x.AllotmentsDetails != null && x.AllotmentsDetails.Any()))
            {
                CreateInvoiceProcessResponse response = null;
                AddIsBusy();

                try
                {
                    // All groups go in a single call, sharing the screen's current cancellation
                    // token.
                    response = await VMService.DataService.GrossPayrollServiceCoreAPI.CreateFundRequestsProcess(fundRequests, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                // Success is judged by a non-empty ResponseIdList. A cancelled call leaves
                // response null, which takes the failure alert and still closes the screen.
                if (response != null && response.ResponseIdList != null && response.ResponseIdList.Any())
                {

                    VMService.DialogService.AlertOnUI(MessageType.Success, "Fund request invoice creation started.");

                    if (CrewAllotmentHeader.IsVesselRegisteredWithAPS && CrewAllotmentHeader.IsImportAllowedOnAPSVessel && _ptaIdListAction != null)
                    {
                        // Allotment ids go to the callback only when the vessel is registered with
                        // APS and import is allowed. Even then, only allotments of the ManilaPOMI
                        // pay centre are passed.
                        _ptaIdListAction.Invoke(fundRequests.SelectMany(x => x.AllotmentsDetails.Where(y => y.CenterId == EnumsHelper.GetKeyValue(PayCenterType.ManilaPOMI)).Select(id => id.AllotmentId)).ToList());
                    }

                    // Messenger delivers the new ids only to recipients registered with this exact
                    // token string, so the token must match on both sides.
                    Messenger.Default.Send(response.ResponseIdList, "RefreshOnCreateFundRequestToken");

                    // A message on a successful response is still shown, as an error alert, after
                    // the success alert.
                    if (!string.IsNullOrEmpty(response.Message))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, response.Message);
                    }
                }
                else
                {
                    // string.Format with no arguments returns the text unchanged.
                    VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("Fund request invoice creation failed."));
                }
                // The screen closes after any server reply, success or failure, but stays open
                // when there was nothing to send.
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Select atleast one allotment for creating a fund request.");
            }
        }

        private void ValidatePushToAPSVesselRegister()
        {
            // Two confirmations run in a chain: first vessel registration, then import permission.
            // Answering No or closing either dialog stops the fund request. When both flags are
            // set, the request is created with no dialog.
            if (CrewAllotmentHeader != null && !CrewAllotmentHeader.IsVesselRegisteredWithAPS)
            {
                var dialogParams = new DialogParameters()
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = "Cannot push selected allotments to APS as vessel is not registered with APS. Do you want to continue with fund request?",
                    Closed = response =>
                    {
                        if (response.HasValue && response.Value)
                        {
                            ValidatePushToAPSIsImportAllowed();
                        }
                    }
                };

                VMService.DialogService.Confirm(dialogParams);
            }
            else
            {
                ValidatePushToAPSIsImportAllowed();
            }
        }

        /// <summary>
        /// Reached directly when the vessel is registered, or after Yes in the first dialog. A null
        /// header skips this check and goes straight to creation.
        /// </summary>
        private void ValidatePushToAPSIsImportAllowed()
        {
            if (CrewAllotmentHeader != null && !CrewAllotmentHeader.IsImportAllowedOnAPSVessel)
            {
                var dialogParams = new DialogParameters()
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = "Cannot push selected allotments to APS as import from shipsure is disabled for this vessel in APS 'vessel setup'. Do you want to continue with fund request?",
                    Closed = response =>
                   {
                       if (response.HasValue && response.Value)
                       {
                           CreateFundRequest();
                       }
                   }
                };

                VMService.DialogService.Confirm(dialogParams);
            }
            else
            {
                CreateFundRequest();
            }
        }

        /// <summary>
        /// A centre in which any row was picked individually in split mode is left as it is, and an
        /// unknown centre name changes nothing. RaiseCommandChanges runs in every case.
        /// </summary>
        private void SelectionChanged(string centerName)
        {
            if (FundRequestList != null
                    && !FundRequestList.Any(req => req.CrewPayCenter == centerName && req.IsChildChanged)
                    && FundRequestList.Any(req => req.CrewPayCenter == centerName))
            {
                // The total covers every row of the centre, selected or not, with null amounts
                // counted as 0. For example, rows of 100, 250 and null give 350 on each row of
                // that centre.
                var totalAmount = FundRequestList.Where(req => req.CrewPayCenter == centerName).Sum(x => x.TransactionValue.GetValueOrDefault());
                // Row and group flags are set through the Change methods on each row. Clearing
                // IsChildChanged keeps the centre open to later group toggles.
                FundRequestList.Where(req => req.CrewPayCenter == centerName).ToList().ForEach(item =>
                {
                    item.ChangeIsRowSelected(true);
                    item.ChangePayCenterGroupSelected(true);
                    item.IsChildChanged = false;
                    item.TotalPayCenterFundRequestAmount = totalAmount;
                });

                RaisePropertyChanged(() => FundRequestList);
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Mirrors SelectionChanged with the same guards. It does not raise the list property
        /// change, and it differs in how the total is written back.
        /// </summary>
        private void UnSelectionChanged(string centerName)
        {
            if (FundRequestList != null
                && !FundRequestList.Any(req => req.CrewPayCenter == centerName && req.IsChildChanged)
                && FundRequestList.Any(req => req.CrewPayCenter == centerName))
            {
                // Computed over every row of the centre, selected or not, with null counted as 0,
                // even though the rows are being unselected. Outside split mode this full total
                // stays on the rows.
                var totalAmount = FundRequestList.Where(req => req.CrewPayCenter == centerName).Sum(x => x.TransactionValue.GetValueOrDefault());
                FundRequestList.Where(req => req.CrewPayCenter == centerName).ToList().ForEach(item =>
                {
                    item.ChangeIsRowSelected(false);
                    item.ChangePayCenterGroupSelected(false);
                    item.IsChildChanged = false;
                    // In split mode, unselecting a centre sets its total to 0, so
                    // ValidateInvoiceTransaction leaves those rows out. Outside split mode, the
                    // full centre total is kept.
                    item.TotalPayCenterFundRequestAmount = IsSplitMode ? 0.00m : totalAmount;
                });
            }

            RaiseCommandChanges();
        }
        /// <summary>
        /// Same condition as the create command: enabled for any non-empty list, whether or not
        /// split mode is already on.
        /// </summary>
        private bool CanSplitFundRequests()
        {
            return FundRequestList != null && FundRequestList.Any();
        }

        /// <summary>
        /// IsSplitMode is set first, so the collection and the command states switch mode before
        /// any row flags change.
        /// </summary>
        private void SplitFundRequests()
        {
            IsSplitMode = true;

            if (FundRequestList != null && FundRequestList.Any())
            {
                // Entering split mode, rows whose pay centre group is not selected get only the
                // group flag. Rows whose group is already selected also get the row flag.
                FundRequestList.ToList().ForEach(item =>
                {
                    if (!item.IsPayCenterGroupSelected)
                    {
                        item.ChangePayCenterGroupSelected(true);
                    }
                    else
                    {
                        item.ChangeIsRowSelected(true);
                    }
                });
            }

            // Raised even when the list is empty, so bindings re-read the list after the mode
            // switch.
            RaisePropertyChanged(() => FundRequestList);
        }

        private bool CanReplaceAccountForSelectedItems()
        {
            // Account replacement needs the chart header id, because the account picker is opened
            // for that chart.
            return CrewAllotmentHeader != null && !string.IsNullOrWhiteSpace(CrewAllotmentHeader.ChartHeaderId)
                 && FundRequestList != null && FundRequestList.Any()
                 && (FundRequestList.Any(item => item.IsRowSelected) || FundRequestList.Any(item => item.IsPayCenterGroupSelected));
        }

        /// <summary>
        /// Checks the same predicate again before navigating. The picker calls
        /// OnReplaceAccountForSelectedItemsExecuted with the chosen item, and nothing happens if it
        /// passes anything other than a chart account view model.
        /// </summary>
        private void ReplaceAccountForSelectedItems()
        {
            if (CanReplaceAccountForSelectedItems())
            {
                VMService.ModuleNavigationService.GrossPayroll.NavigateToReplaceAccountCodesForFundRequest(NavigationContext,
                    CrewAllotmentHeader.ChartHeaderId, OnReplaceAccountForSelectedItemsExecuted);
            }
        }

        private void OnReplaceAccountForSelectedItemsExecuted(object selectedAccount)
        {
            // Only row-selected items get the new account. Rows that only have their pay centre
            // group selected are left unchanged, even though the command is enabled for them.
            if (selectedAccount != null && selectedAccount is ChartAccountDetailResponseViewModel &&
                FundRequestList.Any(x => x.IsRowSelected))
            {
                // Both AccId and AccountCode receive the account's AccountId. Setting the lookup's
                // SelectedItem lets the currency checks in the AccId rule and in
                // SetValidationErrors read this account.
                var account = selectedAccount as ChartAccountDetailResponseViewModel;

                FundRequestList.Where(x => x.IsRowSelected).ToList().ForEach(item =>
                {
                    item.AccId = account.AccountId;
                    item.AccountCode = account.AccountId;
                    item.ChartDetailAccountLookup.SelectedItem = account;
                });
            }
        }
        #endregion

        #region Add Bank Charge

        /// <summary>
        /// The client id is needed by the account mapping lookup, and a centre id on a selected row
        /// is needed for the cost centre lookup.
        /// </summary>
        private bool CanAddBankCharge()
        {
            return _fetchHeaderRequest != null && !string.IsNullOrWhiteSpace(_fetchHeaderRequest.ClientId)
                && CrewAllotmentHeader != null
                && FundRequestList != null
                && FundRequestList.Any(fundRequest => fundRequest.IsRowSelected && !string.IsNullOrWhiteSpace(fundRequest.CenterId));
        }
        /// <summary>
        /// Worked case: selected rows in centres A, A and B query A and B once each. If the lookup
        /// allows only B, one line is added for B and no alert mentions A. The alert appears only
        /// when no centre at all is allowed.
        /// </summary>
        private async void AddBankCharge()
        {
            if (CanAddBankCharge())
            {
                // One token is shared by both lookups, so cancelling the screen's work cancels
                // both.
                var token = GetCurrentCancellationToken();
                // Keyed by centre id so each pay centre is queried once. The names are kept for
                // the alert text.
                var selectedPayCentres = new Dictionary<string, string>();
                // Only selected rows with a centre id count. The first name seen for a centre id
                // is kept.
                foreach (var fundRequest in FundRequestList)
                {
                    if (fundRequest.IsRowSelected && !string.IsNullOrWhiteSpace(fundRequest.CenterId)
                        && !selectedPayCentres.ContainsKey(fundRequest.CenterId))
                    {
                        selectedPayCentres.Add(fundRequest.CenterId, fundRequest.CenterName);
                    }
                }

                // Both lookups run at the same time and write to fields. If either is cancelled,
                // its field keeps whatever value it had before.
                await Task.WhenAll(GetCostCenterSideDetailsList(selectedPayCentres.Keys.ToList(), token),
                    GetPayscaleAccountMapping(token));

                // When no selected centre allows bank charges, the alert lists every selected
                // centre as a numbered list, and no line is added.
                if (_bankChargeAllowedPayCentres == null || !_bankChargeAllowedPayCentres.Any())
                {
                    var alertMessage = "The selected pay centres do not allow bank charges to be added: -";
                    var idx = 0;
                    foreach (var payCentreName in selectedPayCentres.Values)
                    {
                        // The counter starts at 1 for the first centre. Two centres named North
                        // and South append "\n1. North" and "\n2. South" to the header text.
                        alertMessage += $"\n{++idx}. {payCentreName}";
                    }

                    await NavigationHelper.ShowAlertAsync(alertMessage);
                    return;
                }

                AddBankChargeLinesForPayCentres();
            }
        }

        /// <summary>
        /// Stores the result in _bankChargeAllowedPayCentres instead of returning it, so
        /// AddBankCharge can read both lookups after Task.WhenAll.
        /// </summary>
        private async Task GetCostCenterSideDetailsList(List<string> payCentreIds, System.Threading.CancellationToken token)
        {
            try
            {
                AddIsBusy();
                // The filter asks for the given centres restricted to those that allow bank
                // charges, so an empty result means none of them do.
                var filter = new ClientSetUpListFilter
                {
                    PayCentreIds = payCentreIds,
                    IsBankChargeAllowed = true
                };

                _bankChargeAllowedPayCentres =
                    await VMService.DataService.GrossPayrollServiceCoreAPI.GetCostCenterSideDetailsList(filter,
                        token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Writes _bankChargeAccountCode only when the call returns a list. An empty list sets it
        /// to null through FirstOrDefault, while a null result or cancellation keeps the previous
        /// value.
        /// </summary>
        private async Task GetPayscaleAccountMapping(System.Threading.CancellationToken token)
        {
            List<PayScaleAccountMappingDetail> bankChargeAccountMapping = null;
            try
            {
                AddIsBusy();

                // The mapping is requested for this client and the single payscale code of the
                // bank charges item.
                var request = new PayscaleAccountMappingRequest
                {
                    CliId = _fetchHeaderRequest.ClientId,
                    PsnCodes = new List<string> { EnumsHelper.GetKeyValue(CrewPayscaleItemName.BANK_CHARGES) }
                };
                bankChargeAccountMapping = await VMService.DataService
                    .GrossPayrollServiceCoreAPI
                    .GetPayscaleAccountCodeMapping(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Only the first mapping is kept. Any further mappings for the same code are ignored.
            if (bankChargeAccountMapping != null)
            {
                _bankChargeAccountCode = bankChargeAccountMapping.FirstOrDefault();
            }
        }

        /// <summary>
        /// Expects _bankChargeAllowedPayCentres to be non-null and non-empty, which AddBankCharge
        /// has checked just before calling.
        /// </summary>
        private void AddBankChargeLinesForPayCentres()
        {
            foreach (var payCentre in _bankChargeAllowedPayCentres)
            {
                // At most one bank charge line per pay centre. A centre that already has one is
                // skipped.
                var bankChargeLine = FundRequestList.FirstOrDefault(fundRequest => payCentre.CenId == fundRequest.CenterId && fundRequest.IsBankChargeLine);

                if (bankChargeLine != null)
                {
                    continue;
                }
                // Without a mapped account, AccId falls back to "ZP", which the AccId rule rejects
                // while invoice approval is not required. The 0 amount also fails the bank charge
                // check until a positive value is entered. WageCurrency is the client currency, so
                // the transaction-versus-client currency check passes for a new line. The header
                // is non-null here because CanAddBankCharge required it.
                bankChargeLine = new CrewPostAllotmentWrapperViewModel(new CrewPostAllotmentDetails
                {
                    AccId = _bankChargeAccountCode != null && !string.IsNullOrWhiteSpace(_bankChargeAccountCode.AccountCode) ? _bankChargeAccountCode.AccountCode : "ZP",
                    AccountCode = _bankChargeAccountCode?.AccountCode,
                    AccountDesc = _bankChargeAccountCode?.AccountDecription,
                    AllotmentCreatedDate = DateTime.Now,
                    AllotmenType = _bankChargeAccountCode?.PayScaleItemName,
                    CenterId = payCentre.CenId,
                    CenterName = payCentre.CenDescription,
                    CrewFirstName = VMService.ModuleService.GlobalSettings?.GblPrlFundRequestBankChargeText,
                    FundRequestStatusId = "GLAS00000001",
                    TransactionValue = 0.00m,
                    WageCurrency = CrewAllotmentHeader.ClientCurr
                }, NavigationContext, CrewAllotmentHeader?.ChartHeaderId, RaiseCommandChanges, CrewAllotmentHeader?.IsImportAllowedOnAPSVessel ?? false)
                { IsBankChargeLine = true, PayItemId = _bankChargeAccountCode?.PayScaleItemId };

                // Rules are attached before the line is selected and added, just as Refresh
                // attaches them to loaded rows.
                SetValidationsForInvoiceTransaction(bankChargeLine);
                // New bank charge lines start selected and report amount changes through
                // OnAmountChanged, which keeps the centre total current.
                bankChargeLine.ChangeIsRowSelected(true);
                bankChargeLine.AmountChanged = OnAmountChanged;

                // A new line enters _requestedAllotments only when the next create attempt
                // rebuilds that list.
                FundRequestList.Add(bankChargeLine);
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Assigned only to bank charge lines in this class. The argument is compared with each
        /// row's CrewPayCenter, and a blank value does nothing.
        /// </summary>
        private void OnAmountChanged(string crewPayCentre)
        {
            if (!string.IsNullOrWhiteSpace(crewPayCentre))
            {
                // This total counts only selected rows, unlike the group selection handlers. For
                // example, selected rows of 100 and 40 plus an unselected row of 60 give 140, and
                // that value is written to every row of the centre, selected or not.
                var payCentreFundRequestAmount = 0.00m;
                foreach (var fundRequest in FundRequestList)
                {
                    if (fundRequest.CrewPayCenter == crewPayCentre && fundRequest.IsRowSelected)
                    {
                        payCentreFundRequestAmount += fundRequest.TransactionValue ?? 0m;
                    }
                }

                foreach (var fundRequest in FundRequestList)
                {
                    if (fundRequest.CrewPayCenter == crewPayCentre)
                    {
                        fundRequest.TotalPayCenterFundRequestAmount = payCentreFundRequestAmount;
                    }
                }
            }
        }

        /// <summary>
        /// Reads IsItemSelected, so the command state follows the current row once
        /// RaiseCommandChanges re-evaluates it.
        /// </summary>
        private bool CanRemoveBankCharge()
        {
            return IsItemSelected != null && IsItemSelected.IsBankChargeLine;
        }
        /// <summary>
        /// Acts on the current row and takes it out of the list. The centre totals are not
        /// recomputed here.
        /// </summary>
        private void RemoveBankCharge()
        {
            if (CanRemoveBankCharge())
            {
                RemoveValidationsForNonRequestedAllotment(IsItemSelected);
                // The amount is cleared before the line is disposed and taken out of the list.
                IsItemSelected.TransactionValue = null;
                IsItemSelected.Cleanup();
                FundRequestList.Remove(IsItemSelected);
            }
        }

        /// <summary>
        /// Adds at most one rule per property, keyed by property name. Calling it again on a row,
        /// as Refresh and every create attempt do, does not stack rules. With a null header,
        /// nothing is added.
        /// </summary>
        private void SetValidationsForInvoiceTransaction(CrewPostAllotmentWrapperViewModel invoiceTransaction)
        {
            if (CrewAllotmentHeader != null)
            {
                //AmntInClientCurr Validations
                if (!invoiceTransaction.ValidationRules.ContainsKey(GetPropertyName(() => invoiceTransaction.TransactionValue)))
                {
                    // The rule reads CrewAllotmentHeader's flags each time it runs, not as they
                    // were when the rule was added.
                    invoiceTransaction.AddPropertyValidation(() => invoiceTransaction.TransactionValue, () =>
                    {
                        // Every evaluation of the rule also rebuilds the row's error list and its
                        // HasValidationErrors flag.
                        SetValidationErrors(invoiceTransaction);

                        if (invoiceTransaction.IsBankChargeLine)
                        {
                            // A bank charge amount must be above 0 whatever the approval setting,
                            // and null counts as 0.
                            if (invoiceTransaction.TransactionValue.GetValueOrDefault() <= 0.00m)
                            {
                                return "Bank charge amount should be greater than 0.";
                            }
                        }
                        else if (!CrewAllotmentHeader.IsInvoiceApprovalRequired)
                        {
                            // These wage checks run only when invoice approval is not required.
                            // With approval required, a null, negative or zero wage passes this
                            // rule. The first failing check wins, so -5 gives the negative
                            // message.
                            if (invoiceTransaction.TransactionValue == null)
                                return "Wage amount cannot be empty.";

                            if (invoiceTransaction.TransactionValue < 0.00m)
                                return "Wage amount cannot be negative.";

                            if (invoiceTransaction.TransactionValue == 0.00m)
                                return "Wage amount cannot be 0.";
                        }

                        return string.Empty;
                    });
                }

                //AccId Validations
                if (!invoiceTransaction.ValidationRules.ContainsKey(GetPropertyName(() => invoiceTransaction.AccId)))
                {
                    // Like the amount rule, it rebuilds the whole error list before returning its
                    // own message.
                    invoiceTransaction.AddPropertyValidation(() => invoiceTransaction.AccId, () =>
                    {
                        SetValidationErrors(invoiceTransaction);

                        // The blank check comes first, so the ZP comparison below never calls
                        // ToUpper on a null AccId.
                        if (string.IsNullOrWhiteSpace(invoiceTransaction.AccId))
                        {
                            return "Account code cannot be empty.";
                        }

                        // The ZP check ignores case.
                        if (!CrewAllotmentHeader.IsInvoiceApprovalRequired && string.Equals(invoiceTransaction.AccId.ToUpper(), "ZP"))
                        {
                            return "Account code cannot be ZP.";
                        }

                        // Currency checks need a chosen account in the lookup. A typed AccId with
                        // no selected account gets no currency error from this rule.
                        if (invoiceTransaction.ChartDetailAccountLookup != null && invoiceTransaction.ChartDetailAccountLookup.SelectedItem != null)
                        {
                            var errorMessage = string.Empty;

                            var accountDetails = invoiceTransaction.ChartDetailAccountLookup.SelectedItem;

                            // An account with no currency type produces no currency error from
                            // this rule.
                            if (accountDetails.ChartCurrencyType != null)
                            {
                                // Worked case: a multi-currency account in USD on a EUR line gives
                                // the transaction mismatch. The same account on a USD line for a
                                // GBP client gives the client mismatch, and all three in USD pass.
                                switch (accountDetails.ChartCurrencyType.Value)
                                {
                                    // Only multi-currency accounts are checked here. Company-fixed
                                    // accounts are checked in SetValidationErrors.
                                    case ChartDetailCurrencyType.MultiCurrency:
                                        //Account currency must match bank charge line currency
                                        if (!string.Equals(accountDetails.ChartCurrencyId, invoiceTransaction.WageCurrency))
                                        {
                                            errorMessage = string.Format("Account invalid due to {0} currency and {1} currency mismatch.", "account",
                                                invoiceTransaction.IsBankChargeLine ? "bank charge" : "transaction");
                                        }
                                        //Account currency must match client's currency
                                        else if (!string.Equals(accountDetails.ChartCurrencyId, CrewAllotmentHeader.ClientCurr))
                                        {
                                            errorMessage = string.Format("Account invalid due to {0} currency and {1} currency mismatch.", "account",
                                                                "client");
                                        }
                                        else
                                        {
                                            errorMessage = string.Empty;
                                        }
                                        break;
                                    default:
                                        errorMessage = string.Empty;
                                        break;
                                }
                            }

                            return errorMessage;
                        }

                        return string.Empty;
                    });
                }
            }
        }

        /// <summary>
        /// Rebuilds the error list from scratch each call, so the errors shown and
        /// HasValidationErrors always match the row's current values.
        /// </summary>
        private void SetValidationErrors(CrewPostAllotmentWrapperViewModel invoiceTransaction)
        {
            // A null row is ignored, and its flag is not touched.
            if (invoiceTransaction != null)
            {
                // Created on first use. RemoveValidationsForNonRequestedAllotment sets it back to
                // null, so this branch runs again for a row that is requested later.
                if (invoiceTransaction.ValidationErrors == null)
                {
                    invoiceTransaction.ValidationErrors = new SpecialisedObservableCollection<string>();
                }
                else
                {
                    invoiceTransaction.ValidationErrors.Clear();
                }

                // Without a header, the list stays empty and HasValidationErrors ends up false.
                if (CrewAllotmentHeader != null)
                {
                    if (!CrewAllotmentHeader.IsInvoiceApprovalRequired)
                    {
                        if (!invoiceTransaction.IsBankChargeLine && invoiceTransaction.TransactionValue == null)
                        {
                            invoiceTransaction.ValidationErrors.Add("Wage amount cannot be empty.");
                        }

                        if (!invoiceTransaction.IsBankChargeLine && invoiceTransaction.TransactionValue != null && invoiceTransaction.TransactionValue < 0.00m)
                        {
                            invoiceTransaction.ValidationErrors.Add("Wage amount cannot be negative.");
                        }

                        if (!invoiceTransaction.IsBankChargeLine && invoiceTransaction.TransactionValue != null && invoiceTransaction.TransactionValue == 0.00m)
                        {
                            invoiceTransaction.ValidationErrors.Add("Wage amount cannot be 0.");
                        }

                        if (!string.IsNullOrWhiteSpace(invoiceTransaction.AccId) && string.Equals(invoiceTransaction.AccId.ToUpper(), "ZP"))
                        {
                            invoiceTransaction.ValidationErrors.Add("Account code cannot be ZP.");
                        }

                        // These header-level problems are added to every row's list. A single
                        // missing accounting company currency therefore fails every requested row.
                        if (string.IsNullOrWhiteSpace(CrewAllotmentHeader.AccountingCompanyId)
                            || string.IsNullOrWhiteSpace(CrewAllotmentHeader.AccountingCompanyName))
                        {
                            invoiceTransaction.ValidationErrors.Add("Accounting company is not assigned to client.");
                        }

                        if (string.IsNullOrWhiteSpace(CrewAllotmentHeader.AccCompanyCurr))
                        {
                            invoiceTransaction.ValidationErrors.Add("Accounting company currency missing.");
                        }

                        if (string.IsNullOrWhiteSpace(CrewAllotmentHeader.ClientCurr))
                        {
                            invoiceTransaction.ValidationErrors.Add("Client currency missing.");
                        }

                        // A server-supplied error message on the row also blocks submission, but
                        // only while invoice approval is not required.
                        if (!string.IsNullOrWhiteSpace(invoiceTransaction.ErrorMessage))
                        {
                            invoiceTransaction.ValidationErrors.Add(invoiceTransaction.ErrorMessage);
                        }
                    }

                    // The bank charge amount check and the checks below apply whatever the
                    // approval setting.
                    if (invoiceTransaction.IsBankChargeLine && invoiceTransaction.TransactionValue.GetValueOrDefault() <= 0.00m)
                    {
                        invoiceTransaction.ValidationErrors.Add("Bank charge amount should be greater than 0.");
                    }

                    // Unlike the AccId rule, a "ZP" account adds an error here only inside the
                    // approval-not-required block above.
                    if (string.IsNullOrWhiteSpace(invoiceTransaction.AccId))
                    {
                        invoiceTransaction.ValidationErrors.Add("Account code cannot be empty.");
                    }

                    // The transaction currency must match the client currency even when invoice
                    // approval is required.
                    if (!string.Equals(invoiceTransaction.WageCurrency, CrewAllotmentHeader.ClientCurr))
                    {
                        invoiceTransaction.ValidationErrors.Add(string.Format("{0} currency does not match with {1} currency.", "Transaction",
                            "client"));
                    }

                    // These messages append the account id, unlike the rule's messages.
                    // Company-fixed accounts are checked only here.
                    if (invoiceTransaction.ChartDetailAccountLookup != null && invoiceTransaction.ChartDetailAccountLookup.SelectedItem != null)
                    {
                        var accountDetails = invoiceTransaction.ChartDetailAccountLookup.SelectedItem;

                        if (accountDetails.ChartCurrencyType != null)
                        {
                            // Any currency type other than the two cases adds no error.
                            switch (accountDetails.ChartCurrencyType)
                            {
                                // For a company-fixed account, the accounting company currency
                                // must match both the line currency and the client currency.
                                case ChartDetailCurrencyType.CompanyFixed:
                                    // Worked case: accounting company currency USD on a EUR line
                                    // gives the transaction mismatch. A USD line for a GBP client
                                    // gives the client mismatch.
                                    if (!string.Equals(CrewAllotmentHeader.AccCompanyCurr, invoiceTransaction.WageCurrency))
                                    {
                                        invoiceTransaction.ValidationErrors.Add(string.Format("Account invalid due to {0} currency and {1} currency mismatch.", "accounting company",
                                            invoiceTransaction.IsBankChargeLine ? "bank charge" : "transaction"));
                                    }
                                    else if (!string.Equals(CrewAllotmentHeader.AccCompanyCurr, CrewAllotmentHeader.ClientCurr))
                                    {
                                        invoiceTransaction.ValidationErrors.Add(string.Format("Account invalid due to {0} currency and {1} currency mismatch.", "accounting company",
                                            "client"));
                                    }
                                    break;
                                case ChartDetailCurrencyType.MultiCurrency:
                                    if (!string.Equals(accountDetails.ChartCurrencyId, invoiceTransaction.WageCurrency))
                                    {
                                        invoiceTransaction.ValidationErrors.Add(string.Format("Account invalid due to {0} currency and {1} currency mismatch : {2}", "account",
                                            invoiceTransaction.IsBankChargeLine ? "bank charge" : "transaction", accountDetails.AccountId));
                                    }
                                    else if (!string.Equals(accountDetails.ChartCurrencyId, CrewAllotmentHeader.ClientCurr))
                                    {
                                        invoiceTransaction.ValidationErrors.Add(string.Format("Account invalid due to {0} currency and {1} currency mismatch : {2}", "account",
                                                                "client", accountDetails.AccountId));
                                    }
                                    break;
                            }
                        }
                    }
                }

                // The flag is true exactly when the rebuilt list holds at least one message.
                // ValidateInvoiceTransaction reads it for every requested row.
                invoiceTransaction.HasValidationErrors = invoiceTransaction.ValidationErrors != null && invoiceTransaction.ValidationErrors.Any();
            }
        }

        /// <summary>
        /// Drops both property rules, clears the errors and the dirty state, so an excluded row
        /// shows as untouched.
        /// </summary>
        private void RemoveValidationsForNonRequestedAllotment(CrewPostAllotmentWrapperViewModel invoiceTransaction)
        {
            // Each removal is guarded by ContainsKey, so calling this on a row without rules only
            // resets its errors and dirty state.
            if (invoiceTransaction.ValidationRules.ContainsKey(GetPropertyName(() => invoiceTransaction.TransactionValue)))
            {
                invoiceTransaction.RemovePropertyValidation(() => invoiceTransaction.TransactionValue);
            }

            if (invoiceTransaction.ValidationRules.ContainsKey(GetPropertyName(() => invoiceTransaction.AccId)))
            {
                invoiceTransaction.RemovePropertyValidation(() => invoiceTransaction.AccId);
            }

            // The flag is cleared before the list is emptied and set to null. A later
            // SetValidationErrors call creates a fresh list.
            invoiceTransaction.HasValidationErrors = false;

            if (invoiceTransaction.ValidationErrors != null)
            {
                invoiceTransaction.ValidationErrors.Clear();
                invoiceTransaction.ValidationErrors = null;
            }

            invoiceTransaction.ClearIsDirty();
        }
        /// <summary>
        /// Returns true when the list is empty or the header is null, because the flag starts true
        /// and nothing changes it.
        /// </summary>
        private bool ValidateInvoiceListTransactions(List<CrewPostAllotmentWrapperViewModel> requestedAllotments)
        {
            var areTransactionsValid = true;

            if (requestedAllotments != null && requestedAllotments.Any()
                && CrewAllotmentHeader != null)
            {
                // A non-blank server ErrorMessage fails the row here whatever the approval
                // setting. SetValidationErrors lists it only when approval is not required.
                requestedAllotments.ToList().ForEach(invoiceTransaction =>
                {
                    SetValidationsForInvoiceTransaction(invoiceTransaction);
                    // Validate() is evaluated before the running flag. This way every row is
                    // validated and shows its errors, even after an earlier row has failed.
                    areTransactionsValid = invoiceTransaction.Validate() && string.IsNullOrWhiteSpace(invoiceTransaction.ErrorMessage)
                          && areTransactionsValid;
                    // The error list is rebuilt after Validate has run the rules, so it reflects
                    // the values just checked. The caller then reads HasValidationErrors.
                    SetValidationErrors(invoiceTransaction);
                });
            }

            return areTransactionsValid;
        }
        #endregion

        #region overrides

        /// <summary>
        /// "AllotmentHeader" and "CrewPostAllotmentList" are read by indexer and must be present;
        /// "Action" is optional. The header is fetched first, because its chart header id and APS
        /// flag are passed into the collection and every row wrapper.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            // Stays null if the dictionary has no usable "CrewPostAllotmentList" entry.
            List<CrewPostAllotmentDetailsViewModel> allotmentsList = null;
            // A null or non-dictionary parameter does nothing at all, not even the split mode
            // reset or a command refresh.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> parameters = parameter as Dictionary<string, object>;

                _fetchHeaderRequest = parameters["AllotmentHeader"] as AllotmentSummaryRequest;

                if (_fetchHeaderRequest != null)
                {
                    await GetHeaderDetails(_fetchHeaderRequest);
                }

                allotmentsList = parameters["CrewPostAllotmentList"] as List<CrewPostAllotmentDetailsViewModel>;

                // Without this key the callback from an earlier Refresh is kept.
                if (parameters.ContainsKey("Action"))
                {
                    _ptaIdListAction = parameters["Action"] as Action<List<string>>;

                }

                // The chart header id is null when the header fetch failed, and it is passed on to
                // every row below.
                FundRequestList = new FundRequestCollectionViewModel(NavigationContext, CrewAllotmentHeader?.ChartHeaderId);

                FundRequestList.OnSelectedItemsChanged += RaiseCommandChanges;
                // Each row copies the allotment's fields into new details. It also gets the chart
                // header id, RaiseCommandChanges as a callback, and the APS import flag, which is
                // false when there is no header.
                FundRequestList.AddRange(allotmentsList.Select(x =>
                    new CrewPostAllotmentWrapperViewModel(new CrewPostAllotmentDetails
                    {
                        AccId = x.AccId,
                        AccountCode = x.AccountCode,
                        AccountDesc = x.AccountDesc,
                        AllotmentCreatedDate = x.AllotmentCreatedDate,
                        AllotmenType = x.AllotmenType,
                        BeneficiaryAccountName = x.BeneficiaryAccountName,
                        BeneficiaryAccountNumber = x.BeneficiaryAccountNumber,
                        BeneficiaryBankName = x.BeneficiaryBankName,
                        CalId = x.CalId,
                        CrewFirstName = x.CrewFirstName,
                        CrewLastName = x.CrewLastName,
                        CrewMiddleName = x.CrewMiddleName,
                        CrewNationality = x.CrewNationality,
                        CrewRank = x.CrewRank,
                        CrewRankCategory = x.CrewRankCategory,
                        BnfCurrency = x.BnfCurrency,
                        InvoiceStatus = x.InvoiceStatus,
                        IsInvoiceCreated = x.IsInvoiceCreated,
                        IsPaid = x.IsPaid,
                        PtaId = x.PtaId,
                        TransactionValue = x.TransactionValue,
                        CenterId = x.CenterId,
                        CenterName = x.CenterName,
                        PlpId = x.PlpId,
                        WageCurrency = x.WageCurrency,
                        FundRequestStatusId = x.FundRequestStatusId,
                        FundRequestStatusDescription = x.FundRequestStatusDescription,
                        FundRequestStatusShortCode = x.FundRequestStatusShortCode,
                        FundRequestStatusBackgroundColor = x.FundRequestStatusBackgroundColor,
                        FundRequestStatusForegroundColor = x.FundRequestStatusForegroundColor,
                        AccountCurrency = x.AccountCurrency,
                        AccountCurrencyType = x.AccountCurrencyType,
                        ErrorMessage = x.ErrorMessage,
                        PayId = x.PayId
                    }, NavigationContext, CrewAllotmentHeader?.ChartHeaderId, RaiseCommandChanges, CrewAllotmentHeader?.IsImportAllowedOnAPSVessel ?? false)));

                if (FundRequestList != null && FundRequestList.Any())
                {
                    FundRequestList.OnSelectedItemsChanged += RaiseCommandChanges;

                    // Initial state: every row is selected at both row and group level, and
                    // carries its pay centre's full total.
                    foreach (var payCentreGroup in FundRequestList.GroupBy(req => req.CrewPayCenter).ToList())
                    {
                        // Grouped by CrewPayCenter with null amounts as 0. For example, rows of
                        // 100, null and 50 give 150 on each of the three rows.
                        var totalAmount = payCentreGroup.Sum(x => x.TransactionValue.GetValueOrDefault());

                        foreach (var item in payCentreGroup)
                        {
                            // Every loaded row gets its rules now. Rows that are later excluded at
                            // submit lose them, and they get them back on a later submit once
                            // requested.
                            SetValidationsForInvoiceTransaction(item);

                            item.TotalPayCenterFundRequestAmount = totalAmount;
                            item.ChangePayCenterGroupSelected(true);
                            item.ChangeIsRowSelected(true);
                        }
                    }
                }

                // Refresh always leaves split mode.
                IsSplitMode = false;
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Commands are created lazily, so only the ones already built are re-evaluated.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_createFundRequestCommand != null)
                _createFundRequestCommand.RaiseCanExecuteChanged();

            if (_splitFundRequestCommand != null)
                _splitFundRequestCommand.RaiseCanExecuteChanged();

            if (_replaceAccountForSelectedItemsCommand != null)
                _replaceAccountForSelectedItemsCommand.RaiseCanExecuteChanged();

            if (_addBankChargeCommand != null)
                _addBankChargeCommand.RaiseCanExecuteChanged();

            if (_removeBankChargeCommand != null)
                _removeBankChargeCommand.RaiseCanExecuteChanged();

            // The base call comes last, so any commands the base class owns are refreshed after
            // these.
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Nulling the command fields makes the properties build fresh commands if the screen is
        /// used again.
        /// </summary>
        public override void Cleanup()
        {
            // The two selection command fields are not reset here.
            _splitFundRequestCommand = null;
            _createFundRequestCommand = null;
            _replaceAccountForSelectedItemsCommand = null;
            _addBankChargeCommand = null;
            _removeBankChargeCommand = null;

            // The header is disposed before the row collection, and the collection is unsubscribed
            // before it is disposed.
            if (CrewAllotmentHeader != null)
            {
                CrewAllotmentHeader.Cleanup();
                CrewAllotmentHeader = null;
            }

            if (FundRequestList != null)
            {
                FundRequestList.OnSelectedItemsChanged -= RaiseCommandChanges;
                FundRequestList.Cleanup();
                FundRequestList = null;
            }

            if (_isItemSelected != null)
            {
                _isItemSelected.Cleanup();
                _isItemSelected = null;
            }

            // Drops the reference to the caller's callback, so a later create cannot invoke it.
            if (_ptaIdListAction != null)
            {
                _ptaIdListAction = null;
            }

            if (_requestedAllotments != null)
            {
                _requestedAllotments.Clear();
                _requestedAllotments = null;
            }

            if (_bankChargeAllowedPayCentres != null)
            {
                _bankChargeAllowedPayCentres.Clear();
                _bankChargeAllowedPayCentres = null;
            }

            if (_bankChargeAccountCode != null)
            {
                _bankChargeAccountCode = null;
            }

            // Base cleanup runs after all of this class's fields are released.
            base.Cleanup();
        }

        #endregion
    }
}
