/*
 * Handles the issue and document commands for the sales invoice start list. These cover issuing
 * the selected invoices and credit notes, sending them to an email-attachment dialog,
 * disapproving, downloading and previewing. Every command reads SalesInvoiceList.SelectedItems, so
 * the selection at the moment of the call decides what is acted on. The Can* methods gate commands
 * by selection size and by SalesInvoicing security keys from ModuleService. Issue confirms with
 * the user and may first narrow the selection to what the user may issue. It then calls
 * IssueExecute, which splits the selection between the email-attachment dialog and the batch issue
 * API.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.View;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.DialogContent.Finance;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;


namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations
{
    public partial class InvoiceOperationsStartItemViewModel : DetailViewModel
    {
        /// <summary>
        /// Picks one of two confirmation dialogs from the user's permissions and the mix of
        /// selected items. Either dialog reaches IssueExecute only when its Closed callback
        /// receives true, that is, when the user answers Yes.
        /// </summary>
        private void Issue()
        {
            DialogParameters notHavePermission = new()
            {
                Content = "Are you sure you want to issue selected invoice(s) and/or credit note(s)?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = (returnValue) =>
                {
                    if (object.Equals(returnValue, true))
                    {
                        IssueExecute();
                    }
                }
            };

            // The first key is paired with credit notes and the second with invoices, matching how
            // the checks below combine them with IsCreditInvoice.
            bool creditNotePermission = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "63ABF7BD-20F4-4187-A317-0A27DAA064B2").Permission;
            bool invoicePermission = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "00AA152F-44C8-4661-BC1D-636AF9822122").Permission;
            // These flags classify the selection: three invoices and one credit note make both
            // isAnyInvoice and isAnyCreditNote true.
            bool isAnyInvoice = SalesInvoiceList.SelectedItems.ToList().Any(x => x.IsCreditInvoice == false);
            bool isAnyCreditNote = SalesInvoiceList.SelectedItems.ToList().Any(x => x.IsCreditInvoice == true);

            DialogParameters notPermissionRd = new()
            {
                Content = "The selected items include both invoices and credit notes. You do not have the permission of issuing both. Do you want to issue only what you have permission for?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = (returnValue) =>
                {
                    if (object.Equals(returnValue, true))
                    {
                        List<SalesInvoiceSearchDetailViewModel> filteredInvoices = null;
                        // Invoices are tried first, so the selection is narrowed to one kind only.
                        // Example: with invoice permission only, and two invoices and one credit
                        // note selected, the two invoices are kept.
                        if (isAnyInvoice & invoicePermission)
                        {
                            filteredInvoices = SalesInvoiceList.SelectedItems.Where(x => x.IsCreditInvoice == false).ToList();
                        }
                        else if (creditNotePermission & isAnyCreditNote)
                        {
                            filteredInvoices = SalesInvoiceList.SelectedItems.Where(x => x.IsCreditInvoice == true).ToList();
                        }

                        // Null means the user may issue none of the selected kinds. The dialog
                        // then closes without issuing anything and without changing the selection.
                        if (filteredInvoices == null)
                        {
                            return;
                        }
                        
                        // clear first
                        SalesInvoiceList.SelectedItems.Clear();

                        // re-select
                        foreach (SalesInvoiceSearchDetailViewModel item in filteredInvoices)
                        {
                            SalesInvoiceList.SelectedItems.Add(item);
                        }
                        // After the collection is rebuilt it is passed to MarkSelectedItems.
                        // IssueExecute then works on the narrowed SelectedItems.
                        SalesInvoiceList.MarkSelectedItems(SalesInvoiceList.SelectedItems);

                        IssueExecute();
                    }
                }
            };

            // The plain confirmation is used in three cases: only invoices with invoice
            // permission, only credit notes with credit-note permission, or both kinds with both
            // permissions. Every other case goes to the narrowing dialog, including having no
            // permission for any selected kind.
            if (SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Count > 0 &&
                (
                    ((invoicePermission & isAnyInvoice) && !isAnyCreditNote) ||
                    ((creditNotePermission & isAnyCreditNote) && !isAnyInvoice))
                ||
                (creditNotePermission & isAnyCreditNote & invoicePermission & isAnyInvoice)
                )
            {
                VMService.DialogService.Confirm(notHavePermission);
            }
            else
            {
                VMService.DialogService.Confirm(notPermissionRd);
            }
        }

        /// <summary>
        /// Splits the selection by one rule. Items whose APEnable is not None and whose PONumber is
        /// blank go to the email-attachment dialog; all other items are issued through the batch
        /// API. Both steps run when both groups are present. Example: A has APEnable None, B has
        /// APEnable set and a blank PONumber, C has APEnable set and PONumber "123"; B goes to the
        /// dialog, while A and C are issued.
        /// </summary>
        private async void IssueExecute()
        {
            if (SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Any(x => x.APEnable != APEnableEnum.None && string.IsNullOrWhiteSpace(x.PONumber)))
            {
                // The boolean argument is true when the dialog-bound items belong to more than one
                // distinct CustomerId. The request carries only their InvoiceIds and the search's
                // AccountingCompanyId.
                VMService.ModuleNavigationService.SalesInvoicing.EntityAttachToEmailDialogView(NavigationContext, null,
                            SalesInvoiceList.SelectedItems
                                .Where(x => x.APEnable != APEnableEnum.None && string.IsNullOrWhiteSpace(x.PONumber))
                                .Select(x => x.CustomerId)
                                .Distinct()
                                .ToList()
                                .Count > 1,
                            new IssueSalesInvoiceBatchRequest
                            {
                                AccountingCompanyId = SalesInvoiceSearchRequest.AccountingCompanyId,
                                InvoiceIds = SalesInvoiceList.SelectedItems
                                            .Where(x => x.APEnable != APEnableEnum.None && string.IsNullOrWhiteSpace(x.PONumber))
                                            .Select(x => x.InvoiceId)
                                            .ToList()
                            }, false);
            }

            if (SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Any(x => x.APEnable == APEnableEnum.None || !string.IsNullOrWhiteSpace(x.PONumber)))
            {
                // The view model's current token is released before a new one is created, and the
                // new token is used for this call.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                IssueSalesInvoiceBatchRequest issueRequest = new()
                {
                    AccountingCompanyId = SalesInvoiceSearchRequest.AccountingCompanyId,
                    InvoiceIds = SalesInvoiceList.SelectedItems
                                .Where(x => x.APEnable == APEnableEnum.None || !string.IsNullOrWhiteSpace(x.PONumber))
                                .Select(x => x.InvoiceId)
                                .ToList(),
                };

                AddIsBusy();

                // Because result starts false, a cancelled call caught below shows the same
                // failure alert as a false return from the service.
                bool result = false;
                try
                {
                    result = await VMService.DataService.AccountsServiceCoreAPI.IssueSalesInvoiceBatch(issueRequest, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    // Placing RemoveIsBusy in finally balances the earlier AddIsBusy even when the
                    // service call throws.
                    RemoveIsBusy();
                }

                if (result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Sales invoice issue request successfully sent for processing.");
                    // After a successful send, the list is refreshed with the current Parameter.
                    Refresh(Parameter);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Fail, "Sales invoice issue request failed.");
                }
            }
        }

        private bool CanPrintInvoice()
        {
            return true;
        }

        private void PrintInvoice()
        {
        }

        /// <summary>
        /// Allowed only when exactly one item is selected. The security key that is checked depends
        /// on whether that item is a credit note.
        /// </summary>
        private bool CanDisapproveInvoice()
        {
            if (SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Count == 1)
            {
                return SalesInvoiceList.SelectedItems.FirstOrDefault().IsCreditInvoice
                    ? VMService.ModuleService.GetSecurityKey("SalesInvoicing", "805EA694-2D13-4D4B-A601-3FC02CC6DC86").Permission
                    : VMService.ModuleService.GetSecurityKey("SalesInvoicing", "39D4D053-2791-42A2-A2ED-40E4AF9B2F45").Permission;
            }
            else return false;
        }

        private void DisapproveInvoice()
        {
            // Uses the first selected InvoiceId, and CanDisapproveInvoice limits the selection to
            // one item.
            VMService.ModuleNavigationService.SalesInvoicing.CreateEntitySalesMemoDialog(NavigationContext,
                SalesInvoiceList.SelectedItems.Select(j => j.Entity.InvoiceId)
                                  .FirstOrDefault(), null, true);
        }

        private bool CanAttachToEmail()
        {
            if (SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && 1 <= SalesInvoiceList.SelectedItems.Count) return true;
            else return false;
        }

        /// <summary>
        /// Sends the stored documents of the selection to the email-attachment dialog. Items
        /// without an InvoiceDocumentId are skipped, and if none remain no dialog opens.
        /// </summary>
        private void AttachToEmail()
        {
            if (SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Any())
            {
                bool addNewDummy = false;

                // _attachToEmailCompanyIds is split on commas with no trimming. addNewDummy
                // becomes true when any selected SupplierCompanyId equals one of the entries
                // exactly; for example, "X,Y" matches a supplier of "Y".
                if (!string.IsNullOrWhiteSpace(_attachToEmailCompanyIds))
                {
                    var commaSeparatedCompanyIds = _attachToEmailCompanyIds.Split(',');
                    addNewDummy = commaSeparatedCompanyIds != null && commaSeparatedCompanyIds.Any() && SalesInvoiceList.SelectedItems.Any(x => commaSeparatedCompanyIds.Contains(x.SupplierCompanyId));
                }

                // When addNewDummy is set, all selected items must share one CustomerId. Otherwise
                // the user gets a failure alert and no dialog opens.
                if (addNewDummy && SalesInvoiceList.SelectedItems.Select(x => x.CustomerId).Distinct().Count() > 1)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Fail, "Cannot attach to email for different customers.");
                }
                else
                {
                    var invoiceDocumentIds = SalesInvoiceList.SelectedItems.Where(x => !string.IsNullOrEmpty(x.InvoiceDocumentId)).Select(y => y.InvoiceDocumentId).ToList();

                    if (invoiceDocumentIds != null && invoiceDocumentIds.Any())
                    {
                        // The multiple-customer flag is computed from the whole selection,
                        // including items that have no document.
                        VMService.ModuleNavigationService.SalesInvoicing.EntityAttachToEmailDialogView(NavigationContext, invoiceDocumentIds,
                            SalesInvoiceList.SelectedItems.Select(x => x.CustomerId).Distinct().ToList().Count > 1,
                            null, addNewDummy);
                    }
                }
            }
        }

        /// <summary>
        /// Acts only on a single selection. CanDownloadInvoiceDocument also requires that item's
        /// InvoiceDocumentId to be non-blank.
        /// </summary>
        private void DownloadInvoiceDocument()
        {
            if (SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Count == 1)
            {
                string docId = SalesInvoiceList.SelectedItems.First().InvoiceDocumentId;
                DownloadInvoiceIconDocument(docId);
            }
        }

        /// <summary>
        /// Downloads the document by ID and passes the returned path to Process.Start. After a
        /// cancellation the path stays null, so nothing is opened; the same happens when the
        /// service returns a blank path.
        /// </summary>
        private async void DownloadInvoiceIconDocument(string documentId)
        {
            AddIsBusy();
            // As in IssueExecute, the previous token is released before the new one is created for
            // this download.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            String path = null;
            try
            {
                path = await this.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest
                {
                    IndId = documentId
                }, null, cancelToken);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (!string.IsNullOrWhiteSpace(path))
            {
                Process.Start(path);
            }
        }

        private bool CanDownloadInvoiceDocument()
        {
            return (SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Count == 1 && !string.IsNullOrWhiteSpace(SalesInvoiceList.SelectedItems.First().InvoiceDocumentId));
        }

        /// <summary>
        /// When the first selected item has no BankId, the supplier company's unmasked bank details
        /// are fetched before previewing. A null or empty result shows an alert and stops the
        /// preview.
        /// </summary>
        private async void PreviewInvoiceDocument()
        {
            if (string.IsNullOrWhiteSpace(SalesInvoiceList.SelectedItems.First().Entity.BankId))
            {
                try
                {
                    EvraTo.Framework.Common.Model.Finance.GetCompanyBankDetailsRequest req = new EvraTo.Framework.Common.Model.Finance.GetCompanyBankDetailsRequest();
                    req.CompanyId = SalesInvoiceList.SelectedItems.First().Entity.SupplierCompanyId;
                    req.IsMaskDetails = false;

                    List<AccountingCompanyBankDetail> coa = await this.VMService.DataService.AccountsServiceCoreAPI.GetCompanyBankDetails(req, this.CreateCurrentCancelationToken());
                    if (coa == null || !coa.Any())
                    {
                        VMService.DialogService.Alert("No bank account information could be found for the issuing company.  This invoice should not be printed until the matter is corrected.");
                        return;
                    }
                }
                catch (OperationCanceledException) { }
            }

            // The label depends on the search request's Status, not on the item's status. Any
            // status other than Posted prints "Draft". Posted, or a null search request, asks
            // whether to view a certified copy.
            if (SalesInvoiceSearchRequest != null && SalesInvoiceSearchRequest.Status != SalesInvoiceStatus.Posted)
            {
                PrintReport("Draft");
            }
            else
            {
                DialogParameters dialogParameters = new DialogParameters()
                {
                    Content = "View as certified copy?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = (returnValue) =>
                    {
                        // A Yes answer prints "Certified Copy"; No or any other dialog result
                        // passes string.Empty.
                        if (object.Equals(returnValue, true))
                        {
                            PrintReport("Certified Copy");
                        }
                        else
                        {
                            PrintReport(string.Empty);
                        }
                    }
                };

                VMService.DialogService.Confirm(dialogParameters);
            }
        }

    }
}
