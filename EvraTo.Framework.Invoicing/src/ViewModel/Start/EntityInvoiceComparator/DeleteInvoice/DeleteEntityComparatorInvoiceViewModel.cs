/*
 * Deletes one comparator invoice from a dialog that requires a comment. Refresh takes a dictionary
 * that carries the invoice detail and a callback. The Delete command becomes enabled once the
 * comment has been edited after load, and it validates before calling DeleteInvoice. On a true
 * service result, DeleteInvoice saves an order memo and removes the linked document concurrently,
 * alerts, broadcasts an order-changed message and passes the invoice id to the callback; the
 * dialog closes whatever the outcome. The dialog can also open the related order or download the
 * invoice file, and while IsBusy is set the dialog cannot be closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.Custom.ExternalRequest;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.Module.ViewModel.EntityFilters;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing;
using EvraTo.Framework.Common.ModuleNavigation;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator.DeleteInvoice
{
    public class DeleteEntityComparatorInvoiceViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Built in Refresh from the passed detail; owned here and cleaned up in Cleanup.
        /// </summary>
        private EntityInvoiceComparatorDetailViewModel _selectedInvoiceForComparator;
        private string _comment;
        /// <summary>
        /// Supplied by the opener through "SaveAction"; it receives the EicId of the deleted
        /// invoice.
        /// </summary>
        private Action<string> _refreshComparatorList;
        /// <summary>
        /// Created for a download and dropped when it reports completion or when the download
        /// finishes.
        /// </summary>
        private ProgressIndicator _progress;
        private RelayCommand _navigateOrderCommand;
        private RelayCommand _downloadInvoiceCommand;
        private RelayCommand _deleteCommand;

        public EntityInvoiceComparatorDetailViewModel SelectedInvoiceForComparator
        {
            get => _selectedInvoiceForComparator;
            set => Set(() => SelectedInvoiceForComparator, ref _selectedInvoiceForComparator, value);
        }

        public string Comment
        {
            get => _comment;
            set
            {
                // Set returns true only on a real change; the comment counts as dirty only after
                // data has loaded, and the command is requeried without being created just for
                // that.
                if (Set(() => Comment, ref _comment, value))
                {
                    if (IsDataLoaded)
                        AddIsDirty();

                    if (_deleteCommand != null) DeleteCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public ProgressIndicator ProgressIndicator
        {
            get => _progress;
            set => Set(() => ProgressIndicator, ref _progress, value);
        }

        /// <summary>
        /// Commands are created on first access and cached; Cleanup nulls them, so a later access
        /// creates new ones.
        /// </summary>
        public RelayCommand NavigateOrderCommand => _navigateOrderCommand ?? (_navigateOrderCommand = new RelayCommand(NavigateOrder));

        public RelayCommand DownloadInvoiceCommand => _downloadInvoiceCommand ?? (_downloadInvoiceCommand = new RelayCommand(DownloadInvoice));

        public RelayCommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new RelayCommand(Delete, CanDelete));

        public DeleteEntityComparatorInvoiceViewModel() : base("Delete Invoice", "Delete Invoice", null)
        {
            AddValidationRules();
        }

        /// <summary>
        /// Reads the optional keys "SelectedInvoice" (an EntityInvoiceComparatorDetail) and
        /// "SaveAction" (an Action&lt;string&gt;); a missing key leaves that field unchanged and
        /// any other parameter type is ignored, but a value of the wrong type throws on the cast.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                if ((parameter as Dictionary<string, object>).ContainsKey("SelectedInvoice"))
                    SelectedInvoiceForComparator = new EntityInvoiceComparatorDetailViewModel((EntityInvoiceComparatorDetail)(parameter as Dictionary<string, object>)["SelectedInvoice"], NavigationContext);

                if ((parameter as Dictionary<string, object>).ContainsKey("SaveAction"))
                    _refreshComparatorList = (Action<string>)(parameter as Dictionary<string, object>)["SaveAction"];
            }
        }

        public override bool CanClose()
        {
            return !IsBusy;
        }

        private void NavigateOrder()
        {
            // Navigation needs both a company id and an order number; if either is null or empty,
            // nothing happens.
            if (SelectedInvoiceForComparator != null && !string.IsNullOrEmpty(SelectedInvoiceForComparator.AccountingCompanyId)
                && !string.IsNullOrEmpty(SelectedInvoiceForComparator.OrderNumber))
                VMService.ModuleNavigationService.Purchasing.NavigateEntityProcurementItemView(SelectedInvoiceForComparator.OrderNumber, SelectedInvoiceForComparator.AccountingCompanyId);
        }

        private void DownloadInvoice()
        {
            // Not awaited; DownloadInvoiceAsync catches its own errors and shows them as alerts.
            var task = DownloadInvoiceAsync();
        }

        private async System.Threading.Tasks.Task DownloadInvoiceAsync()
        {
            // A null id alerts at once; the token and busy bracket are set up only when there is
            // something to fetch.
            if (SelectedInvoiceForComparator != null && SelectedInvoiceForComparator.InvoiceDocumentId != null)
            {
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                CreateProgess();

                string path = "";
                AddIsBusy();
                try
                {
                    try
                    {
                        // An empty id skips the request and leaves path empty, which ends in the
                        // "Document not found." alert.
                        if (!String.IsNullOrEmpty(SelectedInvoiceForComparator.InvoiceDocumentId))
                        {
                            path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest { EttId = SelectedInvoiceForComparator.InvoiceDocumentId, EtxId = "GLAS00000153" }, null, GetCurrentCancellationToken());
                        }
                    }
                    catch (OperationCanceledException) { }

                    if (!String.IsNullOrWhiteSpace(path))
                    {
                        // Opens the downloaded file with the system's default handler for it.
                        System.Diagnostics.Process.Start(@path);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Document not found.");

                    }
                }
                catch (Exception ex)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
                }
                finally
                {
                    // Runs on success, failure and cancellation alike, so the busy count and
                    // progress indicator are always released.
                    RemoveIsBusy();
                    CleanupProgess();
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Document not found.");
            }
        }

        private void AddValidationRules()
        {
            // A null, empty or whitespace comment fails validation; an empty string from the rule
            // means the comment is valid.
            ValidationRules.Add(GetPropertyName(() => Comment), () =>
            {
                if (string.IsNullOrWhiteSpace(Comment))
                    return $"Comments is mandatory.";
                return string.Empty;
            });
        }

        private bool CanDelete()
        {
            // Enabled only once Comment has changed after load; Delete still validates before
            // deleting.
            return IsDirty;
        }

        private void Delete()
        {
            if (Validate() && SelectedInvoiceForComparator != null)
            {
                var task = DeleteInvoice();
            }
        }

        private void ConfirmDeleteInvoice(bool? confirm)
        {
            // Only an explicit true starts the delete; false or null does nothing.
            if (confirm==true)
            {
                var task = DeleteInvoice();
            }
        }

        private void CreateProgess()
        {
            // Created at most once; the completion handler releases it.
            if (ProgressIndicator == null)
            {
                ProgressIndicator = new ProgressIndicator();
                ProgressIndicator.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs e)
        {
            CleanupProgess();
        }

        private void CleanupProgess()
        {
            if (ProgressIndicator != null)
            {
                // Unsubscribes before dropping the reference so the handler does not keep this
                // view model alive.
                ProgressIndicator.ProgressComplete -= ProgressIndicatorOnProgressComplete;

                ProgressIndicator = null;
            }
        }

        private async System.Threading.Tasks.Task DeleteInvoice()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            // The memo is built before the service call, titled with the InvoiceDeleted
            // description, addressed to "System" and filed under the Memos category.
            EntityOrderNoteRequest memo = new EntityOrderNoteRequest();
            memo.AccountingCompanyId = SelectedInvoiceForComparator.AccountingCompanyId;
            memo.OrderNo = SelectedInvoiceForComparator.OrderNumber;
            memo.Message = Comment;
            memo.Title = OrderMemoTitle.InvoiceDeleted.GetDescription();
            memo.MemoTo = "System";
            memo.CategoryId = EntityOrderMemoType.Memos.GetKeyValue();

            // Stays null if the call throws or is cancelled, which skips all follow-up steps.
            UpdateResponse<bool> result = null;
            try
            {
                var request = new DeleteEntityComparatorInvoiceRequest { Comment = Comment, ComparatorInvoiceId = SelectedInvoiceForComparator.EicId };
                result = await VMService.DataService.AccountsServiceCoreAPI.DeleteEntityComparatorInvoice(request, cancelToken);
            }
            catch (OperationCanceledException) { }
            catch (Exception ex) { VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message); }

            // Dirty state is cleared on the view and on the navigation context whatever the
            // result.
            ClearIsDirty();

            if (NavigationContext != null) NavigationContext.ClearIsDirty();
            if (result != null && result.Result)
            {
                UpdateResponse<EntityOrderNoteResponse> responseMemo;
                try
                {
                    System.Threading.Tasks.Task<bool> deleteDocTask = null;
                    var request = new SaveEntityMemoOrderNoteRequest { Item = memo, RefetchAfterSave = true };
                    var saveMemoTask = VMService.DataService.PurchasingDataserviceAPI.SaveEntityMemoOrderNote(request, cancelToken);
                    // The document is deleted only when an id exists; WhenAll waits on the
                    // non-null tasks only, so a missing document task is skipped.
                    if (!String.IsNullOrWhiteSpace(SelectedInvoiceForComparator.InvoiceDocumentId))
                    {
                        deleteDocTask = VMService.DataService.SolmeLixDocumentServiceAPI.DeleteDocument(SelectedInvoiceForComparator.InvoiceDocumentId, cancelToken);
                    }

                    await System.Threading.Tasks.Task.WhenAll(new System.Threading.Tasks.Task[] { deleteDocTask, saveMemoTask }.Where(x => x != null));
                    bool? isDocDeleted = null;
                    // Results are read after WhenAll completes, so these reads do not block.
                    if (deleteDocTask != null)
                        isDocDeleted = deleteDocTask.Result;
                    if (saveMemoTask != null)
                        responseMemo = saveMemoTask.Result;

                }
                catch (OperationCanceledException) { }
                catch (Exception ex) { VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message); }
                // Follows the memo and document step whether or not it raised, because those
                // errors are caught above.
                VMService.DialogService.AlertOnUI(MessageType.Info, "Invoice deleted successfully.");

                // Announces an edit of the order so that listeners on the messenger can refresh
                // it; the sender id is the navigation context's ID, or empty when there is none.
                Messenger.Default.Send(new EntityChangedMessage<EntityOrderPreview>(new EntityOrderPreview() { AccountingCompanyId = SelectedInvoiceForComparator.AccountingCompanyId, OrderNumber = SelectedInvoiceForComparator.OrderNumber }, ChangeTypes.EditItem, NavigationContext != null ? NavigationContext.ID : string.Empty));

                //Refresh the Comparator list if it exitsts
                if (_refreshComparatorList != null)
                {
                    _refreshComparatorList(SelectedInvoiceForComparator.EicId);
                }
            }
           
            // Busy is removed and the dialog closes on both success and failure paths.
            RemoveIsBusy();
            CloseAfterSave();
        }

        /// <summary>
        /// Releases the invoice detail, drops the callback and commands so a later access rebuilds
        /// them, then runs the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedInvoiceForComparator != null)
            {
                _selectedInvoiceForComparator.Cleanup();
                _selectedInvoiceForComparator = null;
            }

            if (_refreshComparatorList != null)
            {
                _refreshComparatorList = null;
            }

            _deleteCommand = null;
            _downloadInvoiceCommand = null;
            _navigateOrderCommand = null;



            base.Cleanup();
        }
    }
}
