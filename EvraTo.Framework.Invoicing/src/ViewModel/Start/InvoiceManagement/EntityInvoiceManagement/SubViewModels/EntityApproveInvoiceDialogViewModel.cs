/*
 * Shows a batch of non-PO invoices for one requested action (approve, match or delete), sends that
 * action to the accounts service and then either closes or lists the rows that failed. Refresh
 * reads the caller's parameter dictionary and fixes the mode. It sets the button text, titles and
 * checkbox column, and builds one row view model per invoice with every row selected. Save
 * branches on the same mode: approval may first ask about pre-coding or seafarer recoveries, match
 * runs only after validation, and delete always asks for confirmation. Each service call uses a
 * fresh cancellation token and the busy flag, then updates the counts and row errors or broadcasts
 * a refresh message. The grid can also be exported to an xlsx file.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Data;
using EvraTo.Contracts.Custom.Access;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.Model;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement.SubViewModels
{
    /// <summary>
    /// Holds one batch of invoices for a single action; the action chosen in Refresh decides which
    /// branch of Save runs for the lifetime of the dialog.
    /// </summary>
    public class EntityApproveInvoiceDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set only in Refresh; any status other than RequestedForApproval or RequestedForMatch is
        /// treated as a delete request by both Refresh and Save.
        /// </summary>
        InvoiceStatus _requestedInvoiceStatus;

        #region properties

        #region Data Properties

        private string _cancelButtonText;
        /// <summary>
        /// Starts as "Cancel" and becomes "Close" once a service call has produced a result, so the
        /// same button dismisses the failure summary.
        /// </summary>
        public string CancelButtonText
        {
            get
            {
                return _cancelButtonText;
            }

            set
            {
                base.Set(() => CancelButtonText, ref _cancelButtonText, value);
            }
        }

        private string _saveButtonText;
        /// <summary>
        /// Filled by Refresh with "Approve", "Match" or "Delete" to match the requested status.
        /// </summary>
        public string SaveButtonText
        {
            get
            {
                return _saveButtonText;
            }

            set
            {
                base.Set(() => SaveButtonText, ref _saveButtonText, value);
            }
        }

        /// <summary>
        /// Used to determine that required controls/regions are visible or not
        /// </summary>
        private bool _isSummaryVisible;
        /// <summary>
        /// False from the constructor; set to true only when a call reports failed invoices, at the
        /// same time the three counts are filled.
        /// </summary>
        public bool IsSummaryVisible
        {
            get
            {
                return _isSummaryVisible;
            }

            set
            {
                base.Set(() => IsSummaryVisible, ref _isSummaryVisible, value);
            }
        }

        /// <summary>
        /// Used to determine that required controls/regions are visible or not
        /// </summary>
        private bool _isMatchReasonVisible;
        /// <summary>
        /// True only in match mode; MatchInvoices hides it once validation passes, before the call
        /// is made, and it stays hidden even if the match fails.
        /// </summary>
        public bool IsMatchReasonVisible
        {
            get
            {
                return _isMatchReasonVisible;
            }

            set
            {
                base.Set(() => IsMatchReasonVisible, ref _isMatchReasonVisible, value);
            }
        }

        private string _matchReason;
        /// <summary>
        /// Besides storing the value, the setter re-evaluates command enablement and marks the
        /// dialog dirty, so each keystroke bound here refreshes the Save button.
        /// </summary>
        public string MatchReason
        {
            get
            {
                return _matchReason;
            }

            set
            {
                base.Set(() => MatchReason, ref _matchReason, value);
                this.RaiseCommandChanges();
                AddIsDirty();
            }
        }

        private int _totalInvoicesCount;
        /// <summary>
        /// The three counts are written only when a call reports failures, and approve, match and
        /// delete each compute them differently (see those methods).
        /// </summary>
        public int TotalInvoicesCount
        {
            get
            {
                return _totalInvoicesCount;
            }

            set
            {
                base.Set(() => TotalInvoicesCount, ref _totalInvoicesCount, value);
            }
        }

        private int _successfullyPostedInvoicesCount;
        public int SuccessfullyPostedInvoicesCount
        {
            get
            {
                return _successfullyPostedInvoicesCount;
            }

            set
            {
                base.Set(() => SuccessfullyPostedInvoicesCount, ref _successfullyPostedInvoicesCount, value);
            }
        }

        private int _faildPostingInvoicesCount;
        public int FaildPostingInvoicesCount
        {
            get
            {
                return _faildPostingInvoicesCount;
            }

            set
            {
                base.Set(() => FaildPostingInvoicesCount, ref _faildPostingInvoicesCount, value);
            }
        }

        private SpecialisedObservableCollection<EntityApproveInvoiceViewModel> _approveInvoicesCollection;
        /// <summary>
        /// Replaced in Refresh. Its selected items decide what approve and delete send, while match
        /// sends every row regardless of selection.
        /// </summary>
        public SpecialisedObservableCollection<EntityApproveInvoiceViewModel> ApproveInvoicesCollection
        {
            get
            {
                return _approveInvoicesCollection;
            }

            set
            {
                base.Set(() => ApproveInvoicesCollection, ref _approveInvoicesCollection, value);
            }
        }

        private EntityApproveInvoiceViewModel _selectedInvoice;
        public EntityApproveInvoiceViewModel SelectedInvoice
        {
            get
            {
                return _selectedInvoice;
            }

            set
            {
                base.Set(() => SelectedInvoice, ref _selectedInvoice, value);
            }
        }

        private bool _isSelectAll;
        public bool IsSelectAll
        {
            get
            {
                return _isSelectAll;
            }

            // Pushes the new value into every row without raising the per-row callback, then
            // re-evaluates the commands once. ApproveInvoicesCollection must already be set,
            // because the setter iterates it.
            set
            {
                base.Set(() => IsSelectAll, ref _isSelectAll, value);

                foreach (var item in ApproveInvoicesCollection)
                {
                    item.SelectInvoiceWithoutRaisingEvent(_isSelectAll);
                }

                this.RaiseCommandChanges();
            }
        }

        private string _gridHeaderTitle;
        public string GridHeaderTitle
        {
            get
            {
                return _gridHeaderTitle;
            }

            set
            {
                base.Set(() => GridHeaderTitle, ref _gridHeaderTitle, value);
            }
        }

        private bool _isCheckBoxColumnVisible;
        /// <summary>
        /// Also switches CanSave: with the column visible, Save needs at least one selected row;
        /// without it, Save is always enabled.
        /// </summary>
        public bool IsCheckBoxColumnVisible
        {
            get
            {
                return _isCheckBoxColumnVisible;
            }

            set
            {
                base.Set(() => IsCheckBoxColumnVisible, ref _isCheckBoxColumnVisible, value);
            }
        }

        #endregion

        #region Command Properties

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first read, so RaiseCommandChanges and Cleanup must cope with this
                // field still being null.
                return _saveCommand = _saveCommand ?? new RelayCommand(Save, this.CanSave);
            }
        }


        private RelayCommand<VGridView> _exportInvoiceApprovalCommand;
        public RelayCommand<VGridView> ExportInvoiceApprovalCommand
        {
            get
            {
                // Created lazily like SaveCommand; CanExport enables it only for a grid that has
                // at least one item.
                return _exportInvoiceApprovalCommand = _exportInvoiceApprovalCommand ?? new RelayCommand<VGridView>(ExportInvoice, CanExport);
            }
        }

        #endregion

        #endregion

        #region constructor

        /// <summary>
        /// Both titles passed to the base are placeholders, because Refresh sets Title again from
        /// the requested status. In the designer, random invoices fill the grid.
        /// </summary>
        public EntityApproveInvoiceDialogViewModel()
          : base("Invoice Approval Summary", "Invoice Approval Summary")
        {
            if (IsInDesignMode)
            {
                this.ApproveInvoicesCollection = new SpecialisedObservableCollection<EntityApproveInvoiceViewModel>(
                     Randomizer.GetEntityInvoicesToBeApproved(this.NavigationContext));
            }

            this.CancelButtonText = "Cancel";
            this.IsSummaryVisible = false;
            this.IsCheckBoxColumnVisible = false;
        }

        #endregion

        /// <summary>
        /// Read from the Refresh parameters and forwarded unchanged in every approval request; a
        /// null entry converts to 0.
        /// </summary>
        int _usersMaxLimitForAuthInvoice = 0;
        int _usersMaxLimitForAuthCreditNote = 0;

        #region Common Methods

        /// <summary>
        /// The parameter must be a Dictionary&lt;string, object&gt; holding the keys "Status",
        /// "usersMaxLimitForAuthInvoice", "usersMaxLimitForAuthCreditNote" and "Invoices". A
        /// missing key throws KeyNotFoundException. "Invoices" must be a
        /// List&lt;EntityNonPOInvoiceForApprovalViewModel&gt;, otherwise the as-cast yields null.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            var inputParam = parameter as Dictionary<string, object>;
            this._requestedInvoiceStatus = (InvoiceStatus)inputParam["Status"];
            _usersMaxLimitForAuthInvoice = Convert.ToInt32(inputParam["usersMaxLimitForAuthInvoice"]);
            _usersMaxLimitForAuthCreditNote = Convert.ToInt32(inputParam["usersMaxLimitForAuthCreditNote"]);
            var invoices = (inputParam["Invoices"]) as List<EntityNonPOInvoiceForApprovalViewModel>;

            // Approval and delete show the checkbox column so the user can narrow the batch. Match
            // hides it, so CanSave is always true and the whole list is matched.
            if (_requestedInvoiceStatus == InvoiceStatus.RequestedForApproval)
            {
                this.SaveButtonText = "Approve";
                this.Title = "Invoice Approval Summary";
                this.GridHeaderTitle = "Requested For Approval";
                this.IsCheckBoxColumnVisible = true;
            }
            else if (_requestedInvoiceStatus == InvoiceStatus.RequestedForMatch)
            {
                this.SaveButtonText = "Match";
                this.Title = "Invoice Match Summary";
                this.GridHeaderTitle = "Requested For Match";
                this.IsMatchReasonVisible = true;
                this.IsCheckBoxColumnVisible = false;

                // The rule is added only once, so calling Refresh again in match mode does not add
                // the MatchReason key a second time.
                this.AddValidationRulesForMatch();
            }
            else
            {
                this.SaveButtonText = "Delete";
                this.Title = "Invoice Delete Summary";
                this.GridHeaderTitle = "Requested For Delete";
                this.IsCheckBoxColumnVisible = true;
            }

            // Each row is built by CreateEntityApproveInvoiceViewModel, which passes in a callback
            // so that ticking a row re-evaluates the commands.
            this.ApproveInvoicesCollection = new SpecialisedObservableCollection<EntityApproveInvoiceViewModel>(invoices.Select(CreateEntityApproveInvoiceViewModel));
            // Any change to the selected items re-checks CanSave and CanExport; Cleanup removes
            // this handler.
            this.ApproveInvoicesCollection.OnSelectedItemsChanged += this.RaiseCommandChanges;

            // Marks a copy of all rows as selected, so the dialog opens with every invoice ticked
            // and Save enabled.
            this.ApproveInvoicesCollection.MarkSelectedItems(new System.Collections.ObjectModel.ObservableCollection<EntityApproveInvoiceViewModel>(this.ApproveInvoicesCollection.Select(x => x).ToList()));

            // Needed because the collection and the selection were just replaced, and CanSave
            // depends on both.
            this.SaveCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Registers a rule under the "MatchReason" key that returns the message for a null, empty
        /// or whitespace reason and null for any other text.
        /// </summary>
        private void AddValidationRulesForMatch()
        {
            #region VALIDATE MATCH REASON

            if (!this.ValidationRules.ContainsKey("MatchReason"))
                this.ValidationRules.Add("MatchReason", () =>
                {
                    if (string.IsNullOrWhiteSpace(this.MatchReason)) { return "Enter match reason"; }
                    return null;
                });

            #endregion
        }

        /// <summary>
        /// Copies the source fields into a row. Several are renamed: InvoiceVoucherNumber becomes
        /// VoucherNumber, SupplierName becomes Supplier, InvoiceAmount becomes Amount,
        /// InvoiceCurrency becomes Currency and InvoiceAuthorisationLevel becomes InvoiceAuthLevel.
        /// </summary>
        private EntityApproveInvoiceViewModel CreateEntityApproveInvoiceViewModel(EntityNonPOInvoiceForApprovalViewModel invoiceToBeApproved)
        {
            var invoiceViewModel = new EntityApproveInvoiceViewModel(this.NavigationContext, this.CheckForSelectedAll);

            invoiceViewModel.AccountingCompanyId = invoiceToBeApproved.AccountingCompanyId;
            invoiceViewModel.InvoiceHeaderId = invoiceToBeApproved.InvoiceHeaderId;
            invoiceViewModel.InvoiceNumber = invoiceToBeApproved.InvoiceNumber;
            invoiceViewModel.VoucherNumber = invoiceToBeApproved.InvoiceVoucherNumber;
            invoiceViewModel.Supplier = invoiceToBeApproved.SupplierName;
            invoiceViewModel.Amount = invoiceToBeApproved.InvoiceAmount;
            invoiceViewModel.Currency = invoiceToBeApproved.InvoiceCurrency;
            invoiceViewModel.ApprovalStatus = invoiceToBeApproved.ApprovalStatus;
            invoiceViewModel.InvoiceAuthLevel = invoiceToBeApproved.InvoiceAuthorisationLevel;
            invoiceViewModel.IsInvoiceLineConsumingRecovery = invoiceToBeApproved.IsInvoiceLineConsumingRecovery;
            invoiceViewModel.IsSeafarerRecoveryLinkedAndNotConsumed = invoiceToBeApproved.IsSeafarerRecoveryLinkedAndNotConsumed;

            return invoiceViewModel;
        }

        /// <summary>
        /// Given to every row as its change callback; it only re-evaluates the commands and does
        /// not update IsSelectAll.
        /// </summary>
        private void CheckForSelectedAll()
        {
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// The order of checks matters. In approval mode the pre-code prompt is tested first, so a
        /// batch that needs both that prompt and a seafarer warning shows only the pre-code prompt.
        /// </summary>
        private void Save()
        {
            if (this._requestedInvoiceStatus == InvoiceStatus.RequestedForApproval)
            {
                // Scans every row, not only the selected ones, for ApprovalStatus ReadyAndSelected
                // with InvoiceAuthLevel null or 0. Example: one such row among five makes the
                // prompt appear, and its Yes or No becomes the pre-coding flag.
                if (this.ApproveInvoicesCollection.Any(x => x.ApprovalStatus == InvoiceApprovalStatus.ReadyAndSelected && (x.InvoiceAuthLevel == null || x.InvoiceAuthLevel == 0)))
                {
                    this.VMService.DialogService.Confirm(
                       new Common.Model.DialogParameters()
                       {
                           CancelButtonContent = "No",
                           OkButtonContent = "Yes",
                           Content = "Some selected invoices are Master Coded.\nDo you want to pre-code all invoices?",
                           Closed = ApproveInvoiceDialogViewModel_Closed
                       });
                }
                else if (this.ApproveInvoicesCollection != null && this.ApproveInvoicesCollection.SelectedItems != null && this.ApproveInvoicesCollection.SelectedItemCount == 1 && this.ApproveInvoicesCollection.SelectedItems.Any(x => x.IsSeafarerRecoveryLinkedAndNotConsumed == true)) // If only one invoice selected and it's linked with seafarer recovery but not consumed
                {
                    // Reached when exactly one row is selected and it is linked with a seafarer
                    // recovery that is not yet consumed. Only Yes approves, without pre-coding; No
                    // or dismissing does nothing.
                    this.VMService.DialogService.Confirm(
                       new Common.Model.DialogParameters()
                       {
                           CancelButtonContent = "No",
                           OkButtonContent = "Yes",
                           Content = "The invoice that you want to approve is linked with seafarer recovery but not consumed. Are you sure you want to approve selected invoice?",
                           Closed = (response) => {
                               if (response.HasValue && response.Value)
                               {
                                   ApproveInvoices(false);
                               }
                           }
                       });
                }
                else if (this.ApproveInvoicesCollection != null && this.ApproveInvoicesCollection.SelectedItems != null && this.ApproveInvoicesCollection.SelectedItemCount > 1 && this.ApproveInvoicesCollection.SelectedItems.Any(x => x.IsSeafarerRecoveryLinkedAndNotConsumed == true)) // If multiple invoices selected and at least one of them are linked with seafarer recovery but not consumed
                {
                    // Same as the single-row case except for the wording, and used when two or
                    // more rows are selected and at least one has an unconsumed seafarer recovery.
                    this.VMService.DialogService.Confirm(
                       new Common.Model.DialogParameters()
                       {
                           CancelButtonContent = "No",
                           OkButtonContent = "Yes",
                           Content = "Some of the invoices that you want to approve is linked with seafarer recoveries but not consumed. Are you sure you want to approve selected invoice(s)?",
                           Closed = (response) => {
                               if (response.HasValue && response.Value)
                               {
                                   ApproveInvoices(false);
                               }
                           }
                       });
                }
                else
                {
                    // No prompt applies, so approval goes ahead directly with pre-coding off.
                    this.ApproveInvoices(false);
                }
            }
            else if (this._requestedInvoiceStatus == InvoiceStatus.RequestedForMatch)
            {
                // Match needs no confirmation; MatchInvoices validates the reason itself.
                this.MatchInvoices();
            }
            else
            {
                if (this.ApproveInvoicesCollection != null && this.ApproveInvoicesCollection.SelectedItems != null && this.ApproveInvoicesCollection.SelectedItemCount == 1 && this.ApproveInvoicesCollection.SelectedItems.Any(x => x.IsInvoiceLineConsumingRecovery == true)) // If only one invoice selected and it's linked with seafarer recovery
                {
                    // Delete always asks first. The wording depends on
                    // IsInvoiceLineConsumingRecovery, a different flag from the one the approval
                    // branch checks.
                    Common.Model.DialogParameters confirmationDialogParameters = new Common.Model.DialogParameters()
                    {
                        CancelButtonContent = "No",
                        OkButtonContent = "Yes",
                        Content = "The invoice that you want to delete is also linked with seafarer recovery. Are you sure you want to delete selected invoice?",
                        Closed = (response) =>
                        {
                            if (response.HasValue && response.Value)
                            {
                                DeleteInvoices();
                            }
                        }
                    };
                    this.VMService.DialogService.Confirm(confirmationDialogParameters);
                }
                else if (this.ApproveInvoicesCollection != null && this.ApproveInvoicesCollection.SelectedItems != null && this.ApproveInvoicesCollection.SelectedItemCount > 1 && this.ApproveInvoicesCollection.SelectedItems.Any(x => x.IsInvoiceLineConsumingRecovery == true)) // If multiple invoices selected and at least one of them are linked with seafarer recovery
                {
                    Common.Model.DialogParameters confirmationDialogParameters = new Common.Model.DialogParameters()
                    {
                        CancelButtonContent = "No",
                        OkButtonContent = "Yes",
                        Content = "Some of the invoices that you want to delete is linked with seafarer recovery. Are you sure you want to delete selected invoice(s)?",
                        Closed = (response) =>
                        {
                            if (response.HasValue && response.Value)
                            {
                                DeleteInvoices();
                            }
                        }
                    };

                    this.VMService.DialogService.Confirm(confirmationDialogParameters);
                }
                else
                {
                    // Also reached when nothing is selected, but the visible checkbox column keeps
                    // Save disabled in that state through CanSave.
                    Common.Model.DialogParameters confirmationDialogParameters = new Common.Model.DialogParameters()
                    {
                        CancelButtonContent = "No",
                        OkButtonContent = "Yes",
                        Content = "Are you sure you want to delete selected invoice(s)?",
                        Closed = (response) =>
                        {
                            if (response.HasValue && response.Value)
                            {
                                DeleteInvoices();
                            }
                        }
                    };

                    this.VMService.DialogService.Confirm(confirmationDialogParameters);
                }
            }
        }

        /// <summary>
        /// Yes (true) approves with pre-coding, No (false) approves without it, and a dialog closed
        /// with no choice (null) approves nothing.
        /// </summary>
        private void ApproveInvoiceDialogViewModel_Closed(bool? userChoice)
        {
            if (userChoice.HasValue)
                this.ApproveInvoices(userChoice.Value);
        }

        /// <summary>
        /// Sends one request entry per selected row, carrying its header id, approval status and
        /// authorisation level. The user's two limits are added to the request.
        /// </summary>
        private async void ApproveInvoices(bool isPrecodeEnable)
        {
            // Only checks that the collection has rows, not that any are selected; an empty
            // selection sends a request with no entries.
            if (this.ApproveInvoicesCollection != null && this.ApproveInvoicesCollection.Any())
            {
                var invoiceApproval = new List<InvoiceApprovalRequest>();

                invoiceApproval.AddRange(this.ApproveInvoicesCollection.SelectedItems.Select(x => new InvoiceApprovalRequest()
                {
                    InvoiceHeaderId = x.InvoiceHeaderId,
                    ApprovalStatus = x.ApprovalStatus,
                    AuthorisationLevel = x.InvoiceAuthLevel
                }));

                // The previous token is released before a new one is made, so each approval call
                // uses its own token.
                ReleaseCurrentCancelationToken();

                var token = CreateCurrentCancelationToken();

                // If the service returns null or an empty list, the check below fails and the
                // success path runs: the dialog closes and reports approval.
                var result = new List<InvoiceApprovalResult>();

                try
                {
                    // While busy, CanClose returns false, so the dialog cannot be closed during
                    // the call.
                    this.AddIsBusy();
                    result = await this.VMService.DataService.AccountsServiceCoreAPI.ApproveInvoicesEntity(new ApproveInvoicesRequest
                    {
                        InvoiceRequests = invoiceApproval,
                        IsPreCodingRequired = isPrecodeEnable,
                        UsersMaxLimitForAuthInvoice = _usersMaxLimitForAuthInvoice,
                        UsersMaxLimitForAuthCreditNote = _usersMaxLimitForAuthCreditNote
                    }, token);
                }
                catch (OperationCanceledException)
                {
                    // A cancelled call leaves the grid, buttons and counts unchanged.
                    this.RemoveIsBusy();
                    return;
                }

                // The busy flag is cleared whether the call completes or is cancelled. A cancelled
                // approval returns before this point.
                this.RemoveIsBusy();

                // Set even on full success, where the dialog closes straight afterwards.
                this.CancelButtonText = "Close";

                this.GridHeaderTitle = "Failed Validation Details";

                // Any single unapproved result switches the dialog into summary mode instead of
                // closing it.
                if (result != null && result.Any(x => !x.IsInvoiceApproved))
                {
                    this.IsCheckBoxColumnVisible = false;
                    this.IsSummaryVisible = true;
                    List<InvoiceApprovalResult> output = new List<InvoiceApprovalResult>();
                    // Results are matched to selected rows by InvoiceHeaderId. The inner loop
                    // walks a snapshot of the selection because approved rows are removed from the
                    // collection inside the loop. Only results that match a selected row reach
                    // output.
                    foreach (var invoice in result)
                    {
                        foreach (var item in this.ApproveInvoicesCollection.SelectedItems.ToList())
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
                                    // Approved rows leave the grid, so the summary lists only the
                                    // failures with their validation errors.
                                    this.ApproveInvoicesCollection.Remove(item);
                                }
                                output.Add(invoice);
                            }
                        }
                    }

                    // Example: five selected rows, three approved and two failed, give 3
                    // successful, 2 failed and a total of 5, and the grid keeps the two failed
                    // rows.
                    this.SuccessfullyPostedInvoicesCount = output.Count(x => x.IsInvoiceApproved == true);

                    this.FaildPostingInvoicesCount = output.Count(x => x.IsInvoiceApproved == false);

                    this.TotalInvoicesCount = output.Count;

                    // The failed count can be 0 here if no failed result matched a selected row.
                    // In that case no refresh message is sent.
                    if (this.FaildPostingInvoicesCount > 0)
                    {
                        // The message carries a list holding one newly built row with only the
                        // navigation context, not the failed rows themselves.
                        RefreshNonPOInvoiceListByMessenger(new List<EntityApproveInvoiceViewModel>() { new EntityApproveInvoiceViewModel(this.NavigationContext) });
                    }
                }
                else
                {
                    // Full success: the dialog closes first, then the alert shows. Listeners are
                    // refreshed, and a second message with the token "ApproveFromNonPO" is sent.
                    this.CloseAfterSave();
                    this.VMService.DialogService.AlertOnUI(MessageType.Success, "Invoice approved successfully.");

                    RefreshNonPOInvoiceListByMessenger(new List<EntityApproveInvoiceViewModel>() { new EntityApproveInvoiceViewModel(this.NavigationContext)});
                    Messenger.Default.Send<bool>(true, "ApproveFromNonPO");
                }
            }
        }

        /// <summary>
        /// Does nothing when Validate fails, which leaves the reason box visible so the user can
        /// fill it in. Otherwise every row's id is sent with the requested match status and the
        /// reason.
        /// </summary>
        private async void MatchInvoices()
        {
            if (Validate())
            {
                this.IsMatchReasonVisible = false;

                var invoiceIds = new List<string>();

                // Get the invoices from approve grid and get them specific Ids
                invoiceIds = this.ApproveInvoicesCollection.Select(x => x.InvoiceHeaderId).ToList();

                this.ReleaseCurrentCancelationToken();

                var token = this.CreateCurrentCancelationToken();

                // A cancelled call is swallowed below, so this initial object stays in result and
                // the outcome checks still run on it.
                var result = new DeleteInvoiceResponse();

                try
                {
                    this.AddIsBusy();
                    result = await this.VMService.DataService.AccountsServiceCoreAPI.EntityInvoiceMatchOrDelete(new EntityInvoiceMatchOrDeleteRequest
                    {
                        InvoiceIds = invoiceIds,
                        RequestedStatus = InvoiceStatus.RequestedForMatch,
                        MatchReason = this.MatchReason,
                    }, token);
                }
                catch (OperationCanceledException)
                {
                    // do nothing
                }

                // Runs after both completion and cancellation, because the catch above does not
                // return.
                this.RemoveIsBusy();

                // The match outcome comes in the same response type as delete, so
                // IsSuccessullyDeleted is what signals failure here. The summary appears only when
                // failed ids are listed.
                if (result != null && !result.IsSuccessullyDeleted)
                {
                    this.CancelButtonText = "Close";

                    this.GridHeaderTitle = "Failed Validation Details";

                    if (result != null && result.FailedInvoiceIds != null && result.FailedInvoiceIds.Any())
                    {
                        this.IsSummaryVisible = true;

                        var invoiceList = this.ApproveInvoicesCollection.ToList();

                        // set errors
                        foreach (var invoiceId in result.FailedInvoiceIds)
                        {
                            foreach (var item in invoiceList)
                            {
                                if (item.InvoiceHeaderId == invoiceId)
                                    item.Errors = new List<string> { result.FailureReason };
                            }
                        }

                        // Any failure counts the whole batch as unsuccessful. Example: four rows
                        // with one failed id give 0 successful, 1 failed and a total of 4, so the
                        // counts need not add up.
                        this.SuccessfullyPostedInvoicesCount = 0;

                        this.FaildPostingInvoicesCount = result.FailedInvoiceIds.Count();

                        this.TotalInvoicesCount = this.ApproveInvoicesCollection.Count();
                    }
                }
                else if (result != null && !string.IsNullOrWhiteSpace(result.FailureReason))
                {
                    // A success that still carries a FailureReason shows that text appended to the
                    // success message.
                    this.VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("Invoices matched successfully. {0}", result.FailureReason));

                    RefreshNonPOInvoiceListByMessenger(new List<EntityApproveInvoiceViewModel>() { new EntityApproveInvoiceViewModel(this.NavigationContext)});

                    this.CloseAfterSave();
                }
                else
                {
                    // Formatting with an empty string leaves the message ending in a trailing
                    // space.
                    this.VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("Invoices matched successfully. {0}", ""));

                    RefreshNonPOInvoiceListByMessenger(new List<EntityApproveInvoiceViewModel>() { new EntityApproveInvoiceViewModel(this.NavigationContext) });

                    this.CloseAfterSave();
                }

                // Makes bindings re-read the collection after the row errors have changed.
                this.RaisePropertyChanged(() => ApproveInvoicesCollection);
            }
        }

        /// <summary>
        /// Runs only with a non-empty collection and at least one selected row. It sends the
        /// selected ids with RequestedForDelete and no reason.
        /// </summary>
        private async void DeleteInvoices()
        {
            if (this.ApproveInvoicesCollection != null && this.ApproveInvoicesCollection.Any() && this.ApproveInvoicesCollection.SelectedItems != null && this.ApproveInvoicesCollection.SelectedItems.Any())
            {
                var invoiceIds = new List<string>();

                // Get the invoices from approve grid and get them specific Ids
                invoiceIds = this.ApproveInvoicesCollection.SelectedItems.Select(x => x.InvoiceHeaderId).ToList();

                this.ReleaseCurrentCancelationToken();

                var token = this.CreateCurrentCancelationToken();

                var result = new DeleteInvoiceResponse();

                // The finally block clears the busy flag on completion and also on cancellation,
                // since the return inside the catch still runs it.
                try
                {
                    this.AddIsBusy();
                    result = await this.VMService.DataService.AccountsServiceCoreAPI.EntityInvoiceMatchOrDelete(new EntityInvoiceMatchOrDeleteRequest
                    {
                        InvoiceIds = invoiceIds,
                        RequestedStatus = InvoiceStatus.RequestedForDelete,
                        MatchReason = null,
                    }, token);
                }
                catch (OperationCanceledException)
                {
                    return;
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                // A null response skips the summary and alert: listeners are refreshed and the
                // dialog closes.
                if (result != null)
                {
                    // A snapshot of the selection is taken because rows are removed from the
                    // collection below.
                    List<EntityApproveInvoiceViewModel> dummyInvoiceList = this.ApproveInvoicesCollection.SelectedItems.ToList();
                    this.CancelButtonText = "Close";

                    this.GridHeaderTitle = "Failed Validation Details";

                    if (result != null && result.FailedInvoiceIds != null && result.FailedInvoiceIds.Any())
                    {
                        this.IsCheckBoxColumnVisible = false;
                        this.IsSummaryVisible = true;

                        // set errors
                        foreach (var invoiceId in result.FailedInvoiceIds)
                        {
                            // Failed rows get the response's FailureReason as their only error.
                            dummyInvoiceList.Where(x => x.InvoiceHeaderId == invoiceId).ToList().ForEach(x => x.Errors = new List<string> { result.FailureReason });
                        }

                        // Every selected row without errors is treated as deleted and removed,
                        // leaving only the failed rows in the grid.
                        dummyInvoiceList.Where(x => x.Errors == null || (x.Errors != null && !x.Errors.Any())).ToList().ForEach(x => this.ApproveInvoicesCollection.Remove(x));

                        // Example: five selected rows and two failed ids give 2 failed, a total of
                        // 5 and 3 successful. The failed count is the number of returned ids, even
                        // if some match no row.
                        this.FaildPostingInvoicesCount = result.FailedInvoiceIds.Count();

                        this.TotalInvoicesCount = dummyInvoiceList.Count();

                        this.SuccessfullyPostedInvoicesCount = this.TotalInvoicesCount - this.FaildPostingInvoicesCount;
                    }
                    else
                    {
                        // No failed ids means full success: the alert shows, listeners are
                        // refreshed and the dialog closes.
                        this.VMService.DialogService.AlertOnUI(MessageType.Success, "Invoice(s) deleted successfully.");
                        RefreshNonPOInvoiceListByMessenger(new List<EntityApproveInvoiceViewModel>() { new EntityApproveInvoiceViewModel(this.NavigationContext) });
                        this.CloseAfterSave();
                    }

                }
                else
                {
                    RefreshNonPOInvoiceListByMessenger(new List<EntityApproveInvoiceViewModel>() { new EntityApproveInvoiceViewModel(this.NavigationContext) });
                    this.CloseAfterSave();
                }

                this.RaisePropertyChanged(() => ApproveInvoicesCollection);
            }
        }

        /// <summary>
        /// Requires a selection only while the checkbox column is visible, which covers approval,
        /// delete and the state before any summary.
        /// </summary>
        private bool CanSave()
        {
            if (IsCheckBoxColumnVisible)
                return this.ApproveInvoicesCollection != null && this.ApproveInvoicesCollection.SelectedItems != null && this.ApproveInvoicesCollection.SelectedItems.Any();

            return true;
        }

        public override bool CanClose()
        {
            // Keeps the dialog open while any service or export call holds the busy flag.
            return base.CanClose() && !IsBusy;
        }

        /// <summary>
        /// Only commands that have already been created are notified, because both command fields
        /// are created lazily and are null until first read.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
                _saveCommand.RaiseCanExecuteChanged();

            if (_exportInvoiceApprovalCommand != null)
            {
                _exportInvoiceApprovalCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Sent through the default Messenger with the token "Entity Refresh Selected", so only
        /// recipients registered with that token receive it.
        /// </summary>
        private void RefreshNonPOInvoiceListByMessenger(List<EntityApproveInvoiceViewModel> failedInvoice)
        {
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<List<EntityApproveInvoiceViewModel>>(failedInvoice, "Entity Refresh Selected");
        }
        #endregion

        #region ExportInvoiceApproving

        /// <summary>
        /// Export is enabled only when the grid has at least one item, for example while failed
        /// rows remain after a partial failure.
        /// </summary>
        private bool CanExport(VGridView dataGrid)
        {
            return dataGrid != null && dataGrid.Items != null && dataGrid.Items.Count > 0;
        }

        /// <summary>
        /// The header text is the same in every mode. Slashes and backslashes in the short date are
        /// replaced with dashes so the date can appear in a file name.
        /// </summary>
        private async void ExportInvoice(VGridView dataGrid)
        {
            string header = string.Format("Cost Approval (Non PO Invoice) Requested For Approval");
            string ExportFileName = $"{header} {DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")}";

            await Export(dataGrid, ExportFileName, header);
        }

        /// <summary>
        /// Writes the grid into an in-memory xlsx workbook, then passes the stream to the document
        /// download service under the file name plus the provider's first supported extension.
        /// </summary>
        private async System.Threading.Tasks.Task Export(VGridView dataGrid, string ExportFileName, string header)
        {
            var formatProvider = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.XlsxFormatProvider();

            var stream = new System.IO.MemoryStream();

            var workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, true, false);

            formatProvider.Export(workbook, stream);

            // Rewinds the stream after writing, so the download service reads the workbook from
            // its first byte.
            stream.Seek(0, System.IO.SeekOrigin.Begin);

            var response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            response.Identifier = ExportFileName + formatProvider.SupportedExtensions.First();
            this.AddIsBusy();
            var path = await this.VMService.DataService.DocumentService.ProcessDocumentDownload(response, new Common.ViewModel.ProgressIndicator(), new Common.Model.CustomQueueRequest()
            {
                HideDownloadedDocumentOnUI = false
            });
            this.RemoveIsBusy();

            // An empty or missing path means nothing was saved, so no alert appears and no file is
            // opened.
            if (!string.IsNullOrWhiteSpace(path))
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported successfully.");

                // Opens the saved file with the application the operating system associates with
                // it.
                System.Diagnostics.Process.Start(path);
            }
        }

        #endregion

        /// <summary>
        /// Cleans up the rows and unhooks the selection handler before dropping the collection. The
        /// command fields are cleared, so the next read of each command creates a new instance.
        /// </summary>
        public override void Cleanup()
        {
            if (this.ApproveInvoicesCollection != null)
            {
                this.ApproveInvoicesCollection.CleanupItems();
                this.ApproveInvoicesCollection.Cleanup();
                this.ApproveInvoicesCollection.OnSelectedItemsChanged -= this.RaiseCommandChanges;
                this.ApproveInvoicesCollection = null;
            }

            this._saveCommand = null;
            this._exportInvoiceApprovalCommand = null;
            this.ClearIsDirty();

            base.Cleanup();
        }
    }
}
