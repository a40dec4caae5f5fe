/*
 * Decides whether the delete and request-approval commands are enabled for the invoices selected
 * in SalesInvoiceList, and runs both commands through confirmation dialogs. Enablement and
 * execution both read module security keys, which differ for credit notes and ordinary invoices,
 * and the status of SalesInvoiceSearchRequest. When the selection mixes both types and the user
 * holds only one key, a dialog offers to narrow SelectedItems to the permitted type before the
 * normal confirmation. A confirmed delete goes to DeleteSelectedInvoices, which calls the accounts
 * service and re-runs Search on success. A confirmed approval request updates an invoice attribute
 * and then calls Search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations
{
    public partial class InvoiceOperationsStartItemViewModel : DetailViewModel
    {

        #region Fields

        #endregion


        #region Command Methods

        /// <summary>
        /// Enables deletion from the selection size and search status. For several selected items
        /// it returns true without checking a key, so permission filtering happens later in
        /// DeleteInvoice.
        /// </summary>
        private bool CanDeleteInvoice()
        {
            if (SalesInvoiceSearchRequest != null && SalesInvoiceList != null)
            {
                // In the deletion-request status, any non-empty selection is judged by a single
                // key, whatever mix of invoices and credit notes it holds.
                if ((SalesInvoiceSearchRequest.Status == DataServices.Shared.Enumerations.Accounts.SalesInvoiceStatus.DeletionRequest) && (SalesInvoiceList.SelectedItems != null) && (SalesInvoiceList.SelectedItems.Count > 0))
                {
                    //When user is inside the Deletion Request Search Tab
                    return VMService.ModuleService.GetSecurityKey("SalesInvoicing", "B763FB27-F2BD-43F1-BF10-052DDDE1602F").Permission;
                }
                else if ((SalesInvoiceList.SelectedItems != null) && (SalesInvoiceList.SelectedItems.Count == 1))
                {
                    // A single selected item is checked against the credit-note key or the invoice
                    // key, chosen by IsCreditInvoice.
                    if (SalesInvoiceList.SelectedItems.FirstOrDefault().IsCreditInvoice)
                    {
                        return VMService.ModuleService.GetSecurityKey("SalesInvoicing", "5F7F9B14-0372-4B18-9750-4710D0C93FBA").Permission;
                    }
                    else
                    {
                        return VMService.ModuleService.GetSecurityKey("SalesInvoicing", "06FE775D-942A-4EED-8A21-95872F88E9F6").Permission;
                    }
                }
                else if ((SalesInvoiceList.SelectedItems != null) && (SalesInvoiceList.SelectedItems.Count > 0))
                {
                    //If select more than one sales invoice
                    return true;
                }
            }
            // Reached when the request or the list is null, or when nothing is selected.
            return false;
        }

        /// <summary>
        /// This methods gives a confirmation dialog once the user selects the invoices which are to be deleted.
        /// </summary>
        private void DeleteInvoice()
        {
            // This dialog and the group dialog both end in DeleteSelectedInvoices on Yes; only the
            // wording differs.
            EvraTo.Framework.Common.Model.DialogParameters dialogParameters = new EvraTo.Framework.Common.Model.DialogParameters
            {
                Content = "Are you sure you want to delete selected invoice(s)?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = (returnValue) =>
                {
                    // The dialog reports its result as an object, so Equals compares it with a
                    // boxed true. Choosing No or closing the dialog leaves the selection
                    // untouched.
                    if (Equals(returnValue, true))
                    {
                        DeleteSelectedInvoices();
                    }
                }
            };

            EvraTo.Framework.Common.Model.DialogParameters dialogParametersForGoup = new EvraTo.Framework.Common.Model.DialogParameters
            {
                Content = "Some of selected invoice(s) are part of group. This action will delete any un-issued invoices which are part of the group. \nAre you sure you want to do this?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = (returnValue) =>
                {
                    if (Equals(returnValue, true))
                    {
                        DeleteSelectedInvoices();
                    }
                }
            };

            // The keys and type flags are read once here and captured by the closure of
            // dialogParameters1. They reflect the selection when the command ran, not when the
            // dialog closes.
            var creditNotePermission = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "5F7F9B14-0372-4B18-9750-4710D0C93FBA").Permission;
            var invoicePermission = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "06FE775D-942A-4EED-8A21-95872F88E9F6").Permission;
            var isAnyInvoice = SalesInvoiceList.SelectedItems.ToList().Any(x => !x.IsCreditInvoice);
            var isAnyCreditNote = SalesInvoiceList.SelectedItems.ToList().Any(x => x.IsCreditInvoice);
            EvraTo.Framework.Common.Model.DialogParameters dialogParameters1 = new EvraTo.Framework.Common.Model.DialogParameters
            {
                Content = "The selected items include both invoices and credit notes. You do not have the permission of deleting both. Do you want to delete only what you have permission for?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = (returnValue) =>
                {
                    if (Equals(returnValue, true))
                    {
                        List<SalesInvoiceSearchDetailViewModel> salesSelectedItemsList = null;

                        // Invoices take priority. With a mixed selection and the invoice key held,
                        // credit notes are dropped even if the credit-note key is also held.
                        if (isAnyInvoice && invoicePermission)
                        {
                            salesSelectedItemsList = SalesInvoiceList.SelectedItems.Where(x => !x.IsCreditInvoice).ToList();
                        }
                        else if (creditNotePermission && isAnyCreditNote)
                        {
                            salesSelectedItemsList = SalesInvoiceList.SelectedItems.Where(x => x.IsCreditInvoice).ToList();
                        }

                        // Neither type is both present and permitted, so nothing is narrowed and
                        // no delete follows.
                        if (salesSelectedItemsList == null)
                        {
                            return;
                        }

                        // The selection is replaced in place because DeleteSelectedInvoices reads
                        // SelectedItems, not this local list.
                        SalesInvoiceList.SelectedItems.Clear();

                        foreach (var item in salesSelectedItemsList) { SalesInvoiceList.SelectedItems.Add(item); }
                        SalesInvoiceList.MarkSelectedItems(SalesInvoiceList.SelectedItems);

                        // The group check runs on the narrowed selection, so it warns only when a
                        // kept item is multi-part.
                        if (SalesInvoiceList.SelectedItems.Where(x => x.IsMultiPartInvoice).Any())
                        {
                            //Confirm Group Delete
                            VMService.DialogService.Confirm(dialogParametersForGoup);
                        }
                        else
                        {
                            //Confirm normal delete
                            VMService.DialogService.Confirm(dialogParameters);
                        }

                    }
                }
            };

            // Because && binds tighter than ||, this is three alternatives: a non-empty selection
            // of one type whose key is held, a mixed selection with both keys held, or the
            // deletion-request status. The null and count checks guard only the first alternative.
            // Example: two invoices and one credit note, with only the invoice key held, fail all
            // three outside the deletion-request status and fall to the else branch.
            if ((SalesInvoiceList != null) && (SalesInvoiceList.SelectedItems != null) && (SalesInvoiceList.SelectedItems.Count > 0) && ((invoicePermission && isAnyInvoice) && (!isAnyCreditNote) || ((creditNotePermission && isAnyCreditNote) && (!isAnyInvoice))) || (creditNotePermission && isAnyCreditNote && invoicePermission && isAnyInvoice) || (SalesInvoiceSearchRequest.Status == DataServices.Shared.Enumerations.Accounts.SalesInvoiceStatus.DeletionRequest))
            {
                // Any multi-part item in the selection switches to the group warning.
                if (SalesInvoiceList.SelectedItems.Where(x => x.IsMultiPartInvoice).Any())
                {
                    //Confirm Group Delete
                    VMService.DialogService.Confirm(dialogParametersForGoup);
                }
                else
                {
                    //Confirm normal delete
                    VMService.DialogService.Confirm(dialogParameters);
                }
            }
            else if ((SalesInvoiceList != null) && (SalesInvoiceList.SelectedItems != null) && (SalesInvoiceList.SelectedItems.Count > 0))
            {
                // Reached for a non-empty selection the user cannot fully delete; the dialog
                // offers to keep only the permitted type.
                VMService.DialogService.Confirm(dialogParameters1);
            }
        }


        /// <summary>
        /// Sends the InvoiceId of every currently selected item in one call and treats an empty
        /// returned list as full success.
        /// </summary>
        public async void DeleteSelectedInvoices()
        {


            //To release the current cancel token. 
            ReleaseCurrentCancelationToken();
            // Releasing the previous token and creating a fresh one ties this call to the newest
            // operation.
            System.Threading.CancellationToken cancelToken = CreateCurrentCancelationToken();
            List<string> invoiceNotDeleted = null;
            // The busy counter is paired with RemoveIsBusy in finally, so it is released on
            // cancellation or on any exception.
            AddIsBusy();
            try
            {
                // If the call is cancelled, the exception is swallowed, invoiceNotDeleted stays
                // null and the error alert below is shown. Other exceptions propagate after
                // RemoveIsBusy runs.
                invoiceNotDeleted = await VMService.DataService.AccountsServiceCoreAPI.DeleteSalesInvoices(SalesInvoiceList.SelectedItems.Select(y => y.InvoiceId).ToList(), cancelToken);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // Only a non-null, empty list counts as success. Any entry means something was not
            // deleted, and the list is not refreshed in that case.
            if (invoiceNotDeleted != null && (!invoiceNotDeleted.Any()))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Invoice(s) deleted successfully.");
                // Refreshes the results so the deleted invoices drop out of the list.
                this.Search();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Invoice(s) not deleted.");
            }
        }

        /// <summary>
        /// Mirrors CanDeleteInvoice without the search-status case. One selected item is checked
        /// against the approval key for its type, several items return true and none returns false.
        /// </summary>
        private bool CanRequestApproval()
        {
            if ((SalesInvoiceList != null) && (SalesInvoiceList.SelectedItems != null) && (SalesInvoiceList.SelectedItems.Count == 1))
            {
                if (SalesInvoiceList != null && SalesInvoiceList.SelectedItems.FirstOrDefault().IsCreditInvoice)
                {
                    return VMService.ModuleService.GetSecurityKey("SalesInvoicing", "EB634213-8056-41FD-AF99-7A3C51553306").Permission;
                }
                else
                {
                    return VMService.ModuleService.GetSecurityKey("SalesInvoicing", "A7AFFE0F-634C-4704-866E-D1FE0EBF83C6").Permission;
                }
            }
            else if ((SalesInvoiceList != null) && (SalesInvoiceList.SelectedItems != null) && (SalesInvoiceList.SelectedItems.Count > 0))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Follows the same pattern as DeleteInvoice, but with approval keys, no group warning and
        /// no status-based alternative.
        /// </summary>
        private void RequestApproval()
        {
            // The wording switches to credit notes when the search is in the override-request
            // status; the action is the same either way.
            EvraTo.Framework.Common.Model.DialogParameters dialogParameters = new EvraTo.Framework.Common.Model.DialogParameters
            {
                Content = SalesInvoiceSearchRequest != null && SalesInvoiceSearchRequest.Status == DataServices.Shared.Enumerations.Accounts.SalesInvoiceStatus.OverrideRequest ? "Are you sure you want to send the selected credit note(s) for approval?" : "Are you sure you want to send the selected invoice(s) for approval?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",

                Closed = async (returnValue) =>
                {
                    // Awaits the attribute update before Search so the refreshed list shows the
                    // new attribute.
                    if (Equals(returnValue, true))
                    {
                        await UpdateInvoiceAttribute(DataServices.Shared.Enumerations.Accounts.TemporaryInvoiceHeaderAttribute.OverrideRequest);
                        Search();
                    }
                }
            };


            var creditNotePermission = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "EB634213-8056-41FD-AF99-7A3C51553306").Permission;
            var invoicePermission = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "A7AFFE0F-634C-4704-866E-D1FE0EBF83C6").Permission;
            var isAnyInvoice = SalesInvoiceList.SelectedItems.ToList().Any(x => !x.IsCreditInvoice);
            var isAnyCreditNote = SalesInvoiceList.SelectedItems.ToList().Any(x => x.IsCreditInvoice);
            EvraTo.Framework.Common.Model.DialogParameters dialogParameters1 = new EvraTo.Framework.Common.Model.DialogParameters
            {
                Content = "The selected items include both invoices and credit notes. You do not have the permission of requesting for approval for both the types. Do you want to request for what you have permission for?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = async (returnValue) =>
                {
                    if (Equals(returnValue, true))
                    {
                        List<SalesInvoiceSearchDetailViewModel> salesSelectedItemsList = null;

                        // Uses the same priority as deletion: invoices win over credit notes when
                        // both are present and the invoice key is held.
                        if (isAnyInvoice && invoicePermission)
                            salesSelectedItemsList = SalesInvoiceList.SelectedItems.Where(x => !x.IsCreditInvoice).ToList();
                        else if (creditNotePermission && isAnyCreditNote)
                            salesSelectedItemsList = SalesInvoiceList.SelectedItems.Where(x => x.IsCreditInvoice).ToList();

                        if (salesSelectedItemsList == null)
                            return;

                        SalesInvoiceList.SelectedItems.Clear();

                        foreach (var item in salesSelectedItemsList) { SalesInvoiceList.SelectedItems.Add(item); }
                        SalesInvoiceList.MarkSelectedItems(SalesInvoiceList.SelectedItems);

                        // Runs on the SelectedItems just narrowed above, with the override-request
                        // attribute.
                        await UpdateInvoiceAttribute(DataServices.Shared.Enumerations.Accounts.TemporaryInvoiceHeaderAttribute.OverrideRequest);
                        Search();
                    }
                }
            };

            // Uses the same grouping of conditions as in DeleteInvoice, minus the deletion-request
            // alternative.
            if ((SalesInvoiceList != null) && (SalesInvoiceList.SelectedItems != null) && (SalesInvoiceList.SelectedItems.Count > 0) && ((invoicePermission && isAnyInvoice) && (!isAnyCreditNote) || ((creditNotePermission && isAnyCreditNote) && (!isAnyInvoice))) || (creditNotePermission && isAnyCreditNote && invoicePermission && isAnyInvoice))
                VMService.DialogService.Confirm(dialogParameters);
            else
            {
                // Any case not matched above, such as a mixed selection with only one key held,
                // goes to the narrowing dialog.
                VMService.DialogService.Confirm(dialogParameters1);
            }


        }

        #endregion
    }
}
