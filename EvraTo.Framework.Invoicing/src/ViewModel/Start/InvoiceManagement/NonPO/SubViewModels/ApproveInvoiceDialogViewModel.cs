/*
 * Drives a dialog that approves, matches or deletes a batch of invoices picked on another screen.
 * Refresh receives a dictionary holding the requested status, the invoices and an approval type.
 * It loads global settings, fetches non-PO reasons when they apply, sets the labels for the chosen
 * mode and builds one row per invoice. The save command then branches on the status stored by
 * Refresh. Each branch calls the accounts core API with a fresh cancellation token. On success it
 * closes the dialog with an alert and a refresh message; on failure it keeps the dialog open,
 * showing failed rows, their errors and counts. Refresh must run before Save, because the rows and
 * the stored status only exist after it.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.GlobalSettings;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.Model;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.SubViewModels
{
    /// <summary>
    /// The base constructor gets the default title, and Refresh replaces that title for each mode.
    /// Busy state is counted through paired AddIsBusy and RemoveIsBusy calls, and CanClose reads
    /// it.
    /// </summary>
    public class ApproveInvoiceDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set only in Refresh and read by Save to pick the mode: Requested means approve, Matched
        /// means match, and any other status means delete.
        /// </summary>
        InvoiceStatus _requestedInvoiceStatus;
        private string _cancelButtonText;

        public string CancelButtonText
        {
            get { return _cancelButtonText; }
            set { Set(() => CancelButtonText, ref _cancelButtonText, value); }
        }

        private string _saveButtonText;

        public string SaveButtonText
        {
            get { return _saveButtonText; }
            set { Set(() => SaveButtonText, ref _saveButtonText, value); }
        }

        private bool _isSummaryVisible;

        public bool IsSummaryVisible
        {
            get { return _isSummaryVisible; }
            set { Set(() => IsSummaryVisible, ref _isSummaryVisible, value); }
        }

        private bool _isMatchReasonVisible;

        public bool IsMatchReasonVisible
        {
            get { return _isMatchReasonVisible; }
            set { Set(() => IsMatchReasonVisible, ref _isMatchReasonVisible, value); }
        }

        private string _matchReason;

        public string MatchReason
        {
            get { return _matchReason; }
            // Raises command changes so the save button's state is checked again, and marks the
            // dialog dirty. The value is checked by the rule added in AddValidationRulesForMatch.
            set
            {
                Set(() => MatchReason, ref _matchReason, value);
                RaiseCommandChanges();
                AddIsDirty();
            }
        }

        private int _totalInvoicesCount;

        public int TotalInvoicesCount
        {
            get { return _totalInvoicesCount; }
            set { Set(() => TotalInvoicesCount, ref _totalInvoicesCount, value); }
        }

        private int _successfullyPostedInvoicesCount;

        public int SuccessfullyPostedInvoicesCount
        {
            get { return _successfullyPostedInvoicesCount; }
            set { Set(() => SuccessfullyPostedInvoicesCount, ref _successfullyPostedInvoicesCount, value); }
        }

        /// <summary>
        /// Holds the failed count shown in the summary; the approve, match and delete paths each
        /// set it differently.
        /// </summary>
        private int _faildPostingInvoicesCount;

        public int FaildPostingInvoicesCount
        {
            get { return _faildPostingInvoicesCount; }
            set { Set(() => FaildPostingInvoicesCount, ref _faildPostingInvoicesCount, value); }
        }

        /// <summary>
        /// Holds one row per invoice passed to Refresh. Its SelectedItems decide CanSave in delete
        /// mode and which invoices DeleteInvoices sends.
        /// </summary>
        private SpecialisedObservableCollection<ApproveInvoiceViewModel> _approveInvoicesCollection;

        public SpecialisedObservableCollection<ApproveInvoiceViewModel> ApproveInvoicesCollection
        {
            get { return _approveInvoicesCollection; }
            set { Set(() => ApproveInvoicesCollection, ref _approveInvoicesCollection, value); }
        }

        private ApproveInvoiceViewModel _selectedInvoice;

        public ApproveInvoiceViewModel SelectedInvoice
        {
            get { return _selectedInvoice; }
            set { Set(() => SelectedInvoice, ref _selectedInvoice, value); }
        }

        private bool _isSelectAll;

        public bool IsSelectAll
        {
            get { return _isSelectAll; }
            // Pushes the new value into every row through SelectInvoiceWithoutRaisingEvent, so
            // rows do not call back one by one, then raises command changes once. It expects the
            // collection that Refresh builds.
            set
            {
                Set(() => IsSelectAll, ref _isSelectAll, value);
                foreach (var item in ApproveInvoicesCollection)
                {
                    item.SelectInvoiceWithoutRaisingEvent(_isSelectAll);
                }
                RaiseCommandChanges();
            }
        }

        private string _gridHeaderTitle;

        public string GridHeaderTitle
        {
            get { return _gridHeaderTitle; }
            set { Set(() => GridHeaderTitle, ref _gridHeaderTitle, value); }
        }

        private bool _isCheckBoxColumnVisible;

        public bool IsCheckBoxColumnVisible
        {
            get { return _isCheckBoxColumnVisible; }
            set { Set(() => IsCheckBoxColumnVisible, ref _isCheckBoxColumnVisible, value); }
        }

        /// <summary>
        /// Read from the parameter with an "as" cast, so a value of another type becomes null. It
        /// picks the approval title and whether ApproveInvoices asks for company rates.
        /// </summary>
        private AwaitingApprovalInvoiceTypeEnum? _approvalInvoiceTypeEnum;

        public AwaitingApprovalInvoiceTypeEnum? ApprovalInvoiceTypeEnum
        {
            get { return _approvalInvoiceTypeEnum; }
            set { Set(() => ApprovalInvoiceTypeEnum, ref _approvalInvoiceTypeEnum, value); }
        }

        /// <summary>
        /// Filled by GetAuthorisationReasons, which writes the field directly. Each row looks up
        /// its entry by company id and voucher number.
        /// </summary>
        List<AuthorisationReasonsResponse> _reasonCommentsList;
        public List<AuthorisationReasonsResponse> ReasonCommentsList
        {
            get { return _reasonCommentsList; }
            set
            {
                Set(() => ReasonCommentsList, ref _reasonCommentsList, value);
            }
        }

        /// <summary>
        /// Holds the reason dropdown options from IntialiseReasonDropdown. The same list is given
        /// to every non-PO row.
        /// </summary>
        List<Contracts.Custom.Accounts.FNAttributeLookupCodeDetails> _reasonList;

        /// <summary>
        /// Set once per Refresh and copied into every row, so either all rows show the reason
        /// columns or none do.
        /// </summary>
        bool _isNonPoInvoice;
        public bool IsNonPoInvoice
        {
            get { return _isNonPoInvoice; }
            set { Set(() => IsNonPoInvoice, ref _isNonPoInvoice, value); }
        }

        /// <summary>
        /// Taken from the global setting in GetGlobalSettingsAsync; when false, IsNonPoInvoice
        /// stays false.
        /// </summary>
        private bool _nonPoInvoiceReasonEnabled;
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            // The command is built lazily on first read. RaiseCommandChanges checks the field
            // rather than the property, so it never creates the command itself.
            get
            {
                if (_saveCommand == null)
                    _saveCommand = new RelayCommand(Save, CanSave);
                return _saveCommand;
            }
        }

        /// <summary>
        /// Outside design mode the collection stays null until Refresh builds it. The checkbox
        /// column starts hidden, so CanSave is true until delete mode turns it on.
        /// </summary>
        public ApproveInvoiceDialogViewModel() : base("Invoice Approval Summary", "Invoice Approval Summary", null)
        {
            if (IsInDesignMode == true)
            {
                ApproveInvoicesCollection = new SpecialisedObservableCollection<ApproveInvoiceViewModel>(Randomizer.GetInvoicesToBeApproved(NavigationContext));
            }
            CancelButtonText = "Cancel";
            IsSummaryVisible = false;
            IsCheckBoxColumnVisible = false;
        }

        /// <summary>
        /// The parameter must be a dictionary with the keys "Status", "Invoices" and
        /// "AwaitingApprovalInvoiceTypeEnum". Global settings are awaited first, because the non-PO
        /// check below reads the flag they set.
        /// </summary>
        protected async override void Refresh(object parameter)
        {
            var invoiceParameter = parameter as Dictionary<string, object>;
            _requestedInvoiceStatus = (InvoiceStatus)invoiceParameter["Status"];
            var invoices = invoiceParameter["Invoices"] as List<NonPOInvoiceForApprovalViewModel>;
            ApprovalInvoiceTypeEnum = invoiceParameter["AwaitingApprovalInvoiceTypeEnum"] as AwaitingApprovalInvoiceTypeEnum?;

            await GetGlobalSettingsAsync();

            if (_requestedInvoiceStatus == InvoiceStatus.Requested)
            {
                // True only when the setting is enabled and at least one invoice has its AstId in
                // NonPoAstIds or its InhOrigin in NonPoInhOrigins. One matching invoice turns on
                // the reason columns for the whole batch.
                IsNonPoInvoice = _requestedInvoiceStatus == InvoiceStatus.Requested
                                        && _nonPoInvoiceReasonEnabled
                                        && invoices.Any(x => Common.Constant.NonPoAstIds.Contains(x.AstId) || Common.Constant.NonPoInhOrigins.Contains(x.InhOrigin));

                if (IsNonPoInvoice)
                {
                    // Invoices (A, V1), (A, V2) and (B, V3) become two requests: company A with
                    // [V1, V2] and company B with [V3].
                    var request = invoices
                                    .GroupBy(x => x.AccountingCompanyId) //Need to distinct as API request can contain only unique records for CoyId                                        
                                    .Select(g => new AuthorisationReasonsRequest()
                                    {
                                        CoyId = g.Key,
                                        VoucherNo = g.Select(x => x.InvoiceVoucherNumber).ToList()
                                    }).ToList();

                    // Both lookups run at the same time. Both must finish before the rows are
                    // built, because CreateApproveInvoiceViewModel reads _reasonList and
                    // ReasonCommentsList.
                    await Task.WhenAll(GetAuthorisationReasons(request), IntialiseReasonDropdown());
                    request = null;
                }

                SaveButtonText = "Approve";
                Title = ApprovalInvoiceTypeEnum == AwaitingApprovalInvoiceTypeEnum.PreCoding ? "Approval Summary" : "Invoice Approval Summary";
                GridHeaderTitle = "Requested For Approval";
                IsCheckBoxColumnVisible = false;
            }
            else if (_requestedInvoiceStatus == InvoiceStatus.Matched)
            {
                SaveButtonText = "Match";
                Title = "Invoice Match Summary";
                GridHeaderTitle = "Requested For Match";
                IsMatchReasonVisible = true;
                IsCheckBoxColumnVisible = false;
                AddValidationRulesForMatch();
            }
            else
            {
                SaveButtonText = "Delete";
                Title = "Invoice Delete Summary";
                GridHeaderTitle = "Requested For Delete";
                IsCheckBoxColumnVisible = true;
            }

            // Rows are built after the mode branch, so IsNonPoInvoice and the reason lists are
            // already set when each row copies them.
            ApproveInvoicesCollection = new SpecialisedObservableCollection<ApproveInvoiceViewModel>(invoices.Select(CreateApproveInvoiceViewModel));
            // The handler keeps the save button in step with row selection; Cleanup removes it
            // again.
            ApproveInvoicesCollection.OnSelectedItemsChanged += RaiseCommandChanges;
            // Every row starts selected, so in delete mode all invoices are chosen until the user
            // unticks some.
            ApproveInvoicesCollection.MarkSelectedItems(new System.Collections.ObjectModel.ObservableCollection<ApproveInvoiceViewModel>(ApproveInvoicesCollection.Select(x => x).ToList()));
            SaveCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The ContainsKey check stops a second Refresh from adding the rule twice. The rule
        /// returns a message for a null or whitespace reason and null when the reason is valid.
        /// </summary>
        private void AddValidationRulesForMatch()
        {
            if (!ValidationRules.ContainsKey("MatchReason"))
            {
                ValidationRules.Add("MatchReason", () =>
                {
                    if (string.IsNullOrWhiteSpace(MatchReason)) return "Enter match reason";
                    return null;
                });
            }
        }

        /// <summary>
        /// Copies the invoice fields into a new row and passes CheckForSelectedAll as the row's
        /// callback. Reason data is filled in only when the batch is non-PO.
        /// </summary>
        private ApproveInvoiceViewModel CreateApproveInvoiceViewModel(NonPOInvoiceForApprovalViewModel invoiceToBeApproved)
        {
            var invoice = new ApproveInvoiceViewModel(NavigationContext, CheckForSelectedAll);
            invoice.AccountingCompanyId = invoiceToBeApproved.AccountingCompanyId;
            invoice.InvoiceHeaderId = invoiceToBeApproved.InvoiceHeaderId;
            invoice.InvoiceNumber = invoiceToBeApproved.InvoiceNumber;
            invoice.VoucherNumber = invoiceToBeApproved.InvoiceVoucherNumber;
            invoice.Supplier = invoiceToBeApproved.SupplierName;
            invoice.Amount = invoiceToBeApproved.InvoiceAmount;
            invoice.Currency = invoiceToBeApproved.InvoiceCurrency;
            invoice.ApprovalStatus = invoiceToBeApproved.ApprovalStatus;
            invoice.InvoiceAuthLevel = invoiceToBeApproved.InvoiceAuthorisationLevel;
            invoice.IsNonPoInvoice = IsNonPoInvoice;

            if (IsNonPoInvoice)
            {
                // An empty option list is passed on as null, the same as a missing one.
                invoice.ReasonList = _reasonList != null && _reasonList.Any() ? _reasonList : null;

                if (ReasonCommentsList != null && ReasonCommentsList.Any())
                {
                    // Uses the first reason entry with the same company and voucher number. When
                    // none matches, the row's Reason and Comment keep their defaults.
                    var reasonListFromApi = ReasonCommentsList.FirstOrDefault(x => x.CoyId == invoiceToBeApproved.AccountingCompanyId && x.VoucherNo == invoiceToBeApproved.InvoiceVoucherNumber);
                    if (reasonListFromApi != null)
                    {
                        invoice.Reason = reasonListFromApi.Reason;
                        invoice.Comment = reasonListFromApi.Comment;
                    }
                }

                invoice.SupplierType = invoiceToBeApproved.Cmt_Id;
            }
            return invoice;
        }

        /// <summary>
        /// Called back by rows when their selection changes, so CanSave is checked again.
        /// </summary>
        private void CheckForSelectedAll()
        {
            RaiseCommandChanges();
        }

        private void Save()
        {
            if (_requestedInvoiceStatus == InvoiceStatus.Requested)
            {
                // Asks the question only when some row is MasterCoded with an authorisation level
                // of null or 0. Otherwise it approves without pre-coding.
                if (ApproveInvoicesCollection.Any(x => x.ApprovalStatus == InvoiceApprovalStatus.MasterCoded && (x.InvoiceAuthLevel == null || x.InvoiceAuthLevel == 0)))
                {
                    VMService.DialogService.Confirm(new DialogParameters
                    {
                        CancelButtonContent = "No",
                        OkButtonContent = "Yes",
                        Content = "Some selected invoices are Master Coded.\nDo you want to pre-code all invoices?",
                        Closed = ApproveInvoiceDialogViewModel_Closed
                    });
                }
                else
                {
                    ApproveInvoices(false);
                }
            }
            else if (_requestedInvoiceStatus == InvoiceStatus.Matched)
            {
                MatchInvoices();
            }
            else
            {
                // Deletion goes ahead only on an explicit Yes; No or a dismissed dialog does
                // nothing.
                VMService.DialogService.Confirm(new DialogParameters
                {
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Content = "Are you sure you want to delete selected invoice(s)?",
                    Closed = response =>
                    {
                        if (response.HasValue && response.Value)
                        {
                            DeleteInvoices();
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Yes approves with pre-coding and No approves without it. A dismissed dialog gives null,
        /// and then nothing is sent.
        /// </summary>
        private void ApproveInvoiceDialogViewModel_Closed(bool? userChoice)
        {
            if (userChoice.HasValue)
            {
                ApproveInvoices(userChoice.Value);
            }
        }

        /// <summary>
        /// Sends every row in the collection, not just the selected ones. Nothing is sent unless
        /// Validate passes for all rows and for the base rules.
        /// </summary>
        private async void ApproveInvoices(bool isPrecodeEnable)
        {
            if (ApproveInvoicesCollection != null && ApproveInvoicesCollection.Any())
            {
                if (Validate())
                {
                    var invoiceApproval = new List<Contracts.Custom.Accounts.InvoiceApprovalRequest>();
                    invoiceApproval.AddRange(ApproveInvoicesCollection.Select(x =>
                            new Contracts.Custom.Accounts.InvoiceApprovalRequest
                            {
                                InvoiceHeaderId = x.InvoiceHeaderId,
                                ApprovalStatus = x.ApprovalStatus,
                                AuthorisationLevel = x.InvoiceAuthLevel,
                                Reason = x.Reason,
                                Comment = x.Comment
                            }));

                    // Releases the earlier token without cancelling it before taking a new one.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();

                    List<Contracts.Custom.Accounts.InvoiceApprovalResult> result = new List<Contracts.Custom.Accounts.InvoiceApprovalResult>();
                    List<AccCompanyApplicableRateRes> accCompanyApplicableRateRes = null;
                    try
                    {
                        AddIsBusy();

                        // The rate lookup is skipped for PreCoding, AuthorisedPreCoding and
                        // PostApproval. A null type is not equal to any of these, so the lookup
                        // still runs.
                        if (ApprovalInvoiceTypeEnum != AwaitingApprovalInvoiceTypeEnum.PreCoding &&
                            ApprovalInvoiceTypeEnum != AwaitingApprovalInvoiceTypeEnum.AuthorisedPreCoding &&
                            ApprovalInvoiceTypeEnum != AwaitingApprovalInvoiceTypeEnum.PostApproval)
                        {
                            accCompanyApplicableRateRes = await IsAccountingCompanyRateApplicable(ApproveInvoicesCollection.Select(x => x.AccountingCompanyId).ToList(), token);
                        }

                        result = await VMService.DataService.AccountsServiceCoreAPI.ApproveInvoices(new Contracts.Custom.Accounts.ApproveInvoicesRequest
                        {
                            InvoiceRequests = invoiceApproval
                            ,
                            IsPreCodingRequired = isPrecodeEnable,
                            AccCompanyApplicableRates = accCompanyApplicableRateRes
                        }, token);
                    }
                    catch (OperationCanceledException)
                    {
                        // On cancellation the busy flag is released and the dialog is left
                        // unchanged.
                        RemoveIsBusy();
                        return;
                    }
                    RemoveIsBusy();

                    // The labels switch before the result is checked. They only stay on screen
                    // when the dialog stays open.
                    CancelButtonText = "Close";
                    GridHeaderTitle = "Failed Validation Details";

                    // The summary appears only when at least one result is not approved. A null or
                    // empty result goes to the success branch and closes the dialog.
                    if (result != null && result.Any(x => !x.IsInvoiceApproved))
                    {
                        IsCheckBoxColumnVisible = false;
                        IsSummaryVisible = true;
                        var output = new List<Contracts.Custom.Accounts.InvoiceApprovalResult>();
                        // Approved rows are removed from the grid, and failed rows stay with their
                        // validation errors. The inner loop walks a ToList copy, so removing from
                        // the collection does not break it. Only results that match a row are
                        // counted.
                        foreach (var invoice in result)
                        {
                            foreach (var item in ApproveInvoicesCollection.ToList())
                            {
                                if (item.InvoiceHeaderId == invoice.InvoiceHeaderId)
                                {
                                    item.IsInvoiceApproved = invoice.IsInvoiceApproved;
                                    if (!invoice.IsInvoiceApproved)
                                    {
                                        item.Errors = invoice.ValidationErrors;
                                    }
                                    else
                                    {
                                        ApproveInvoicesCollection.Remove(item);
                                    }
                                    output.Add(invoice);
                                }
                            }
                        }
                        // For example, 5 matched results with 2 failures give Success 3, Failed 2
                        // and Total 5.
                        SuccessfullyPostedInvoicesCount = output.Count(x => x.IsInvoiceApproved);
                        FaildPostingInvoicesCount = output.Count(x => !x.IsInvoiceApproved);
                        TotalInvoicesCount = output.Count;
                        if (FaildPostingInvoicesCount > 0)
                        {
                            // The payload is a list holding one new row built with no callback.
                            // Listeners registered under the "Refresh Selected" token receive it.
                            RefreshNonPOInvoiceListByMessenger(new List<ApproveInvoiceViewModel>
                            {
                            new ApproveInvoiceViewModel(NavigationContext, null)
                            });
                        }
                    }
                    else
                    {
                        CloseAfterSave();
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Invoice approved successfully.");
                        RefreshNonPOInvoiceListByMessenger(new List<ApproveInvoiceViewModel>
                        {
                        new ApproveInvoiceViewModel(NavigationContext, null)
                        });
                        // Sent only on full success, with the value true under the
                        // "ApproveFromNonPO" token.
                        Messenger.Default.Send(true, "ApproveFromNonPO");
                    }
                }
            }
        }

        /// <summary>
        /// Sends the ids of all rows with the Matched status and the reason to
        /// MatchOrDeleteInvoice, the same endpoint delete uses. The reason box is hidden once
        /// validation passes.
        /// </summary>
        private async void MatchInvoices()
        {
            if (Validate())
            {
                IsMatchReasonVisible = false;
                var invoiceIds = new List<string>();
                invoiceIds = ApproveInvoicesCollection
                                        .Select(x => x.InvoiceHeaderId)
                                        .ToList();

                PFDeleteInvoiceRequest req = new PFDeleteInvoiceRequest();
                req.InvoiceIds = invoiceIds;
                req.RequestedStatus = InvoiceStatus.Matched;
                req.MatchReason = MatchReason;

                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                Contracts.Custom.Accounts.DeleteInvoiceResponse result = new Contracts.Custom.Accounts.DeleteInvoiceResponse();
                try
                {
                    AddIsBusy();
                    result = await VMService.DataService.AccountsServiceCoreAPI.MatchOrDeleteInvoice(req, token);
                }
                catch (OperationCanceledException)
                {
                }
                RemoveIsBusy();

                // The summary shows only when the response reports failure and lists failed ids.
                // Rows are not removed in this path.
                if (result != null && !result.IsSuccessullyDeleted)
                {
                    CancelButtonText = "Close";
                    GridHeaderTitle = "Failed Validation Details";
                    if (result != null && result.FailedInvoiceIds != null && result.FailedInvoiceIds.Any())
                    {
                        IsSummaryVisible = true;
                        var invoiceList = ApproveInvoicesCollection.ToList();
                        foreach (var invoiceId in result.FailedInvoiceIds)
                        {
                            foreach (var item in invoiceList)
                            {
                                if (item.InvoiceHeaderId == invoiceId)
                                {
                                    // Every failed row gets the same FailureReason from the
                                    // response.
                                    item.Errors = new List<string>() { result.FailureReason };
                                }
                            }
                        }
                        // Success is fixed at 0 and the total is the whole grid. For example, 4
                        // rows with 1 failed id give Success 0, Failed 1 and Total 4.
                        SuccessfullyPostedInvoicesCount = 0;
                        FaildPostingInvoicesCount = result.FailedInvoiceIds.Count();
                        TotalInvoicesCount = ApproveInvoicesCollection.Count();
                    }
                }
                else if (result != null && !string.IsNullOrWhiteSpace(result.FailureReason))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, string.Format("Invoices matched successfully. {0}", result.FailureReason));
                    RefreshNonPOInvoiceListByMessenger(new List<ApproveInvoiceViewModel>
                    {
                    new ApproveInvoiceViewModel(NavigationContext, null)
                    });
                    CloseAfterSave();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, string.Format("Invoices matched successfully. {0}", ""));
                    RefreshNonPOInvoiceListByMessenger(new List<ApproveInvoiceViewModel>
                    {
                    new ApproveInvoiceViewModel(NavigationContext, null)
                    });
                    CloseAfterSave();
                }
                // Raised after errors are set or rows change, so the grid binding picks up the new
                // state.
                RaisePropertyChanged(() => ApproveInvoicesCollection);
            }
        }

        /// <summary>
        /// Acts only on the selected rows and does nothing when none are selected.
        /// </summary>
        private async void DeleteInvoices()
        {
            if (ApproveInvoicesCollection != null && ApproveInvoicesCollection.Any() && ApproveInvoicesCollection.SelectedItems != null &&
                ApproveInvoicesCollection.SelectedItems.Any())
            {
                var invoiceIds = new List<string>();
                invoiceIds = ApproveInvoicesCollection.SelectedItems.Select(x => x.InvoiceHeaderId)
                                                    .ToList();

                PFDeleteInvoiceRequest req = new PFDeleteInvoiceRequest();
                req.InvoiceIds = invoiceIds;
                req.RequestedStatus = InvoiceStatus.Deleted;
                req.MatchReason = null;

                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                Contracts.Custom.Accounts.DeleteInvoiceResponse result = new Contracts.Custom.Accounts.DeleteInvoiceResponse();
                try
                {
                    AddIsBusy();
                    result = await VMService.DataService.AccountsServiceCoreAPI.MatchOrDeleteInvoice(req, token);
                }
                catch (OperationCanceledException)
                {
                    // The finally block still runs RemoveIsBusy before this return.
                    return;
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A null response skips the alert but still sends the refresh message and closes
                // the dialog.
                if (result != null)
                {
                    // The selected rows are copied first, because rows are removed from the
                    // collection below.
                    var dummyInvoiceList = ApproveInvoicesCollection.SelectedItems.ToList();
                    CancelButtonText = "Close";
                    GridHeaderTitle = "Failed Validation Details";
                    if (result != null && result.FailedInvoiceIds != null && result.FailedInvoiceIds.Any())
                    {
                        IsCheckBoxColumnVisible = false;
                        IsSummaryVisible = true;
                        foreach (var invoiceId in result.FailedInvoiceIds)
                        {
                            dummyInvoiceList.Where(x => x.InvoiceHeaderId == invoiceId)
                                            .ToList().ForEach(x => x.Errors = new List<string>() { result.FailureReason });
                        }
                        // Selected rows with no errors are taken as deleted and removed from the
                        // grid. Failed rows stay so their errors remain visible.
                        dummyInvoiceList.Where(x => x.Errors == null || (x.Errors != null && !x.Errors.Any()))
                                        .ToList().ForEach(x => ApproveInvoicesCollection.Remove(x));
                        FaildPostingInvoicesCount = result.FailedInvoiceIds.Count();
                        // The total counts the selected rows that were sent. For example, 6
                        // selected rows with 2 failed ids give Success 4.
                        TotalInvoicesCount = dummyInvoiceList.Count();
                        SuccessfullyPostedInvoicesCount = TotalInvoicesCount - FaildPostingInvoicesCount;
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Invoice(s) deleted successfully.");
                        RefreshNonPOInvoiceListByMessenger(new List<ApproveInvoiceViewModel>
                        {
                            new ApproveInvoiceViewModel(NavigationContext, null)
                        });
                        CloseAfterSave();
                    }
                }
                else
                {
                    RefreshNonPOInvoiceListByMessenger(new List<ApproveInvoiceViewModel>
                    {
                        new ApproveInvoiceViewModel(NavigationContext, null)
                    });
                    CloseAfterSave();
                }
                RaisePropertyChanged(() => ApproveInvoicesCollection);
            }
        }

        /// <summary>
        /// Only delete mode, where the checkbox column is visible, needs a selection. Once a delete
        /// fails, the column is hidden again and saving is always allowed.
        /// </summary>
        private bool CanSave()
        {
            return IsCheckBoxColumnVisible ?
                ApproveInvoicesCollection != null &&
                ApproveInvoicesCollection.SelectedItems != null &&
                ApproveInvoicesCollection.SelectedItems.Any() : true;
        }

        /// <summary>
        /// Closing is blocked while any AddIsBusy call is still unmatched.
        /// </summary>
        public override bool CanClose()
        {
            return base.CanClose() && !IsBusy;
        }

        public override void RaiseCommandChanges()
        {
            // The field is checked, not the property, so this call never creates the command.
            // After Cleanup it does nothing for the command.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Broadcasts the list under the "Refresh Selected" token for listeners elsewhere.
        /// </summary>
        private void RefreshNonPOInvoiceListByMessenger(List<ApproveInvoiceViewModel> failedInvoice)
        {
            Messenger.Default.Send<List<ApproveInvoiceViewModel>>(failedInvoice, "Refresh Selected");
        }

        /// <summary>
        /// Removes duplicate company ids before the call. It returns an empty list, never null,
        /// when there are no ids or the service returns null.
        /// </summary>
        private async Task<List<AccCompanyApplicableRateRes>> IsAccountingCompanyRateApplicable(List<string> coyIds, System.Threading.CancellationToken cancellationToken)
        {
            List<AccCompanyApplicableRateRes> result = null;
            if (coyIds != null && coyIds.Any())
            {
                result = await VMService.DataService.AccountsServiceCoreAPI.IsAccountingCompanyRateApplicable(coyIds.Distinct().ToList(), cancellationToken);
            }
            return result ?? new List<AccCompanyApplicableRateRes>();
        }

        /// <summary>
        /// Writes the field instead of the property, so no change notification is raised. On
        /// cancellation the earlier value stays.
        /// </summary>
        private async Task GetAuthorisationReasons(List<AuthorisationReasonsRequest> request)
        {
            AddIsBusy();
            try
            {
                _reasonCommentsList = await VMService.DataService.AccountsServiceCoreAPI.GetAuthorisationReasons(request, GetCurrentCancellationToken());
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
        /// The option list is reset to an empty list before the call, so a cancelled request leaves
        /// no options rather than old ones. It asks only for the NonPoInvoiceReason lookup code.
        /// </summary>
        public async Task IntialiseReasonDropdown()
        {
            _reasonList = new List<Contracts.Custom.Accounts.FNAttributeLookupCodeDetails>();
            var financeAttributeLookupCodes = new List<FinanceAttributeLookupCode> { FinanceAttributeLookupCode.NonPoInvoiceReason };
            if (financeAttributeLookupCodes != null)
            {
                AddIsBusy();
                try
                {
                    _reasonList = await VMService.DataService.AccountsServiceCoreAPI.GetFinanceAttributeByLookupCode(new Framework.Common.Model.Accounts.GetFinanceAttributeByLookupCodeRequest
                    {
                        LookupCodeList = financeAttributeLookupCodes
                    }, GetCurrentCancellationToken());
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
        /// The result starts as a new GlobalSettings, so the setting lookup below still runs after
        /// a cancellation.
        /// </summary>
        private async Task GetGlobalSettingsAsync()
        {
            GlobalSettings result = new GlobalSettings();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.GlobalSettingAPI.GetGlobalSetting(GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                // Convert.ToBoolean turns a null value into false and reads "true" or "false"
                // strings without regard to case.
                _nonPoInvoiceReasonEnabled = Convert.ToBoolean(result.GblSettings["GBL_FN_NonPoInvoiceReasonEnabled"]);
            }
        }

        /// <summary>
        /// The &amp;&amp; short-circuits: after the first row that fails, later rows and the base
        /// rules, including the match reason rule, are not evaluated. It needs the collection to be
        /// built.
        /// </summary>
        public override bool Validate()
        {
            var validate = true;
            foreach (var item in ApproveInvoicesCollection)
            {
                validate = validate && item.Validate();
            }

            validate = validate && base.Validate();
            return validate;

        }

        /// <summary>
        /// Items are cleaned before the collection itself, and the handler is detached before the
        /// reference is dropped. Dropping _saveCommand makes later RaiseCommandChanges calls skip
        /// it.
        /// </summary>
        public override void Cleanup()
        {
            if (ApproveInvoicesCollection != null)
            {
                ApproveInvoicesCollection.CleanupItems();
                ApproveInvoicesCollection.Cleanup();
                ApproveInvoicesCollection.OnSelectedItemsChanged -= RaiseCommandChanges;
                ApproveInvoicesCollection = null;
            }

            #region NonPO 

            if (_reasonCommentsList != null)
            {
                _reasonCommentsList.Clear();
                _reasonCommentsList = null;
            }

            if (_reasonList != null)
            {
                _reasonList.Clear();
                _reasonList = null;
            }

            #endregion

            _saveCommand = null;
            ClearIsDirty();
            base.Cleanup();
        }
    }
}
