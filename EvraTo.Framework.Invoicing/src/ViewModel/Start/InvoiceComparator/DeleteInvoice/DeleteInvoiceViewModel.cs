/*
 * Drives a dialog that removes one invoice from the invoice comparator, takes a mandatory comment,
 * and lets the user open the invoice document or jump to its purchase order. Refresh receives the
 * selected invoice and a callback for the comparator list. Editing Comment marks the view dirty,
 * and only a dirty view enables DeleteCommand. Delete validates the comment, asks for confirmation
 * when the invoice is a final received invoice, then deletes it through the accounts service. Only
 * after a successful deletion does it save an order memo with the comment and remove the stored
 * document in parallel, broadcast a purchase order update and call the list callback.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.ViewModel.Data;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceComparator.DeleteInvoice
{
    internal class DeleteInvoiceViewModel : BaseNavigationViewModel
    {
        #region instancevariables

        /// <summary>
        /// Commands are created lazily on first access and nulled in Cleanup, so a later access
        /// would build a fresh instance.
        /// </summary>
        private RelayCommand _navigateOrderCommand;
        private RelayCommand _downloadInvoiceCommand;
        private RelayCommand _deleteCommand;
        /// <summary>
        /// Supplied by Refresh or by the design-mode constructor; every command reads its company,
        /// order, invoice and document ids from here.
        /// </summary>
        private InvoiceComparatorDetailViewModel _selectedInvoiceForComparator;
        private string _comment;
        /// <summary>
        /// Callback handed in by the opener through Refresh, invoked after a successful deletion so
        /// the comparator list can reload.
        /// </summary>
        private Action _refreshComparatorList;

        #endregion instancevariables

        #region commands

        public RelayCommand NavigateOrderCommand => _navigateOrderCommand ?? (_navigateOrderCommand = new RelayCommand(NavigateOrder));
        public RelayCommand DownloadInvoiceCommand => _downloadInvoiceCommand ?? (_downloadInvoiceCommand = new RelayCommand(DownloadInvoice));
        /// <summary>
        /// Only this command has a CanExecute check, tied to IsDirty through CanDelete.
        /// </summary>
        public RelayCommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new RelayCommand(Delete, CanDelete));
        public InvoiceComparatorDetailViewModel SelectedInvoiceForComparator
        {
            get => _selectedInvoiceForComparator;
            set => Set(() => SelectedInvoiceForComparator, ref _selectedInvoiceForComparator, value);
        }
        public string Comment
        {
            get => _comment;
            set
            {
                // Set returns true only when the value really changed, so retyping the same text
                // neither dirties the view nor re-queries the command.
                if (Set(() => Comment, ref _comment, value))
                {
                    // Edits count as dirty only once data has loaded, so values assigned during
                    // setup don't enable Delete.
                    if (IsDataLoaded)
                        AddIsDirty();
                    // CanDelete reads IsDirty, so the button state has to be re-evaluated after
                    // each change.
                    DeleteCommand.RaiseCanExecuteChanged();
                }
            }
        }

        #endregion commands

        #region overrideMethods
        public DeleteInvoiceViewModel()
                            : base("Delete Invoice", "Delete Invoice")
        {
            // Design-time sample data for the designer; at run time the invoice arrives through
            // Refresh.
            if (IsInDesignMode)
            {
                Comment = "Test comment";
                var invoiceEnquiryDetail = new InvoiceComparatorDetail
                {
                    AccountingCompanyId = "1234",
                    OrderNumber = "54987",
                    InvoiceNumber = "InvoiceNumber"
                };
                SelectedInvoiceForComparator = new InvoiceComparatorDetailViewModel(invoiceEnquiryDetail, NavigationContext.DesignContext(), "");
            }
            // Registered in both design and run time, so Validate in Delete always checks the
            // comment.
            AddValidationRules();
        }

        private void NavigateOrder()
        {
            // Navigation needs both the accounting company and the order number; with either empty
            // the command does nothing.
            if (SelectedInvoiceForComparator != null
                            && !string.IsNullOrEmpty(SelectedInvoiceForComparator.AccountingCompanyId)
                            && !string.IsNullOrEmpty(SelectedInvoiceForComparator.OrderNumber))
            {
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(SelectedInvoiceForComparator.OrderNumber, SelectedInvoiceForComparator.AccountingCompanyId);
            }
        }

        private void DownloadInvoice()
        {
            // Fire-and-forget so the synchronous RelayCommand can start the async download.
            _ = DownloadInvoiceAsync();
        }

        private async Task DownloadInvoiceAsync()
        {
            AddIsBusy();
            try
            {
            // Either the invoice document id or the ett id is enough for the document service;
            // with neither, the user gets an error alert instead.
            if (SelectedInvoiceForComparator != null
                && (!string.IsNullOrWhiteSpace(SelectedInvoiceForComparator.InvoiceDocumentId)
                        || !string.IsNullOrWhiteSpace(SelectedInvoiceForComparator.EttId)))
            {
                // Swaps the shared current cancellation token for a new one, so this download runs
                // on its own token.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                string path = "";
                try
                {
                    path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest()
                    {
                        EttId = SelectedInvoiceForComparator.EttId,
                        IndId = SelectedInvoiceForComparator.InvoiceDocumentId
                    }, null, cancelToken);
                }
                catch (OperationCanceledException) { }
                // A cancelled download leaves path empty, so nothing is opened.
                if (!string.IsNullOrWhiteSpace(path))
                {
                    // Hands the downloaded file path to the operating system shell, which opens it
                    // with its associated application.
                    Process.Start(path);
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Document not found.");
            }
            }
            finally
            {
                // Runs on every path, including the alert branch, so the busy count raised at the
                // start is always released.
                RemoveIsBusy();
            }
        }

        private void AddValidationRules()
        {
            ValidationRules.Add(nameof(Comment), () =>
            {
                // Whitespace-only text counts as missing; returning an empty string means the rule
                // passes.
                if (string.IsNullOrWhiteSpace(Comment))
                {
                    return "Comments is mandatory.";
                }

                return string.Empty;
            });
        }

        private bool CanDelete()
        {
            // Only a dirty view can delete; clearing the comment still leaves the view dirty, so
            // Delete re-checks the comment through Validate.
            return IsDirty;
        }

        private void Delete()
        {
            if (Validate() && SelectedInvoiceForComparator != null)
            {
                // Deleting a final received invoice affects accounts and accruals, so it needs
                // explicit confirmation; other statuses delete at once.
                if (SelectedInvoiceForComparator.StatusInComparator == InvoiceComparatorStatus.FinalInvoiceReceived)
                {
                    // The dialog calls ConfirmDeleteInvoice with the user's answer.
                    VMService.DialogService.Confirm("Are you sure you want to delete selected invoice from comparator and accounts?\nIf continued, accruals will be affected.", ConfirmDeleteInvoice);
                }
                else
                {
                    _ = DeleteInvoice();
                }
            }
        }

        private void ConfirmDeleteInvoice(bool? confirm)
        {
            // A null answer (dialog dismissed) or false cancels the deletion.
            if (confirm == true)
            {
                _ = DeleteInvoice();
            }
        }

        private async Task DeleteInvoice()
        {
            AddIsBusy();
            try
            {
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            // The memo is built before the deletion from the current comment and the selected
            // invoice's company and order, addressed to "System" as a system memo.
            Common.DataServiceContracts.Custom.Purchasing.OrderNoteDetails memo = new Common.DataServiceContracts.Custom.Purchasing.OrderNoteDetails();
            memo.CoyId = SelectedInvoiceForComparator.AccountingCompanyId;
            memo.OrdOrderNo = SelectedInvoiceForComparator.OrderNumber;
            memo.MorMessage = Comment;
            memo.MorTitle = OrderMemoTitle.DeleteInvoiceFromAccounts.GetDescription();
            memo.MorTo = "System";
            memo.OntId = OrderMemoType.System.GetKeyValue();
            memo.RefetchAfterSave = true;
            UpdateResponse<bool> result = null;
            try
            {
                result = await VMService.DataService.AccountsServiceCoreAPI.DeleteComparatorInvoice(SelectedInvoiceForComparator.InvoiceId, cancelToken);
            }
            catch (OperationCanceledException)
            { }
            // Dirty state is cleared whether or not the deletion succeeded, which also disables
            // DeleteCommand.
            ClearIsDirty();
            // A cancelled call leaves result null and a false Result means the service refused;
            // both skip every follow-up step.
            if (result != null && result.Result)
            {
                try
                {
                    // Memo save and document removal run concurrently on the same token; each
                    // catches its own cancellation and holds its own busy count.
                    await Task.WhenAll(SaveMemoOrderNoteAsync(memo, cancelToken),
                                       DeleteDocumentAsync(SelectedInvoiceForComparator.EttId, cancelToken));
                }
                catch (OperationCanceledException)
                { }
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Info, "Invoice deleted successfully.");
                // Tells other open views that this purchase order changed, tagged with this view's
                // navigation context id, or empty when there is none.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new EntityChangedMessage<EvraTo.DataServices.ShipSure.DAL.EntityClasses.PurchorderEntity>(new EvraTo.DataServices.ShipSure.DAL.EntityClasses.PurchorderEntity() { CoyId = SelectedInvoiceForComparator.AccountingCompanyId, OrdOrderNo = SelectedInvoiceForComparator.OrderNumber }, ChangeTypes.Updated, NavigationContext != null ? NavigationContext.ID : string.Empty));
                _refreshComparatorList?.Invoke();
            }
            }
            finally
            {
                RemoveIsBusy();
                // Runs in finally, so the view closes after any attempt, whether successful,
                // refused or cancelled.
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Saves the deletion memo against the purchase order; cancellation is swallowed so
        /// Task.WhenAll in DeleteInvoice does not see it.
        /// </summary>
        private async Task SaveMemoOrderNoteAsync(OrderNoteDetails memo, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                await VMService.DataService.PurchasingDataserviceAPI.SaveMemoOrderNote(memo, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task DeleteDocumentAsync(string ettid, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // The document is removed only when the invoice has an ett id; otherwise the task
                // just raises and releases the busy count.
                if (!string.IsNullOrWhiteSpace(ettid))
                    await VMService.DataService.SolmeLixDocumentServiceAPI.DeleteDocument(ettid, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        protected override void Refresh(object parameter)
        {
            // Expects a dictionary with the keys SelectedInvoiceDetail and Action; a null
            // parameter keeps the current invoice and callback.
            if (parameter != null)
            {
                Dictionary<string, object> input = parameter as Dictionary<string, object>;
                // Wraps the raw detail in a new view model bound to this view's navigation
                // context.
                SelectedInvoiceForComparator = new InvoiceComparatorDetailViewModel((InvoiceComparatorDetail)input["SelectedInvoiceDetail"], NavigationContext, "");
                _refreshComparatorList = (Action)input["Action"];
            }
            base.Refresh(parameter);
        }

        public override bool CanClose()
        {
            // Closing is refused while any download, deletion or memo call still holds the busy
            // count.
            return !IsBusy;
        }

        public override void Cleanup()
        {
            // The invoice view model is cleaned up before being released; the commands and the
            // callback are then dropped so the view keeps no references after closing.
            if (SelectedInvoiceForComparator != null)
            {
                SelectedInvoiceForComparator.Cleanup();
                SelectedInvoiceForComparator = null;
            }
            if (_navigateOrderCommand != null)
            {
                _navigateOrderCommand = null;
            }
            if (_downloadInvoiceCommand != null)
            {
                _downloadInvoiceCommand = null;
            }
            if (_deleteCommand != null)
            {
                _deleteCommand = null;
            }
            if (_refreshComparatorList != null)
            {
                _refreshComparatorList = null;
            }
            base.Cleanup();
        }
        #endregion overrideMethods
    }
}
