/*
 * Runs the approval, AP-enable, issue, email-attachment and disapproval commands for the selected
 * rows of the vessel sales invoice list, and cleans up cloud documents tied to deleted invoices.
 * Every command works from SalesInvoiceList.SelectedItems, and most Can methods also require
 * _parameterValue.Entity to exist and not be inactive. UpdateInvoiceAttribute is the shared path
 * for request-approval, approve and AP-enable: it sends the ids to the accounts service and turns
 * the returned failure map into alerts or a summary dialog. For deletion cleanup,
 * RemoveDocumentsOfDeletedInvoice reads _documentList, so it finds nothing unless
 * GetInvoiceDocuments has filled that list first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.Framework.Resource;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using CommonServiceLocator;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Extensions;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing
{
    public partial class VesselInvoiceOperationStartItemViewModel : DetailViewModel
    {
        #region Private Methods


        /// <summary>
        /// Stores in _documentList the Mapped sales-invoice documents whose matched identifier is
        /// in list and whose AttributeInt02 field equals _coy_Id. A null or empty list, or a null
        /// _coy_Id, leaves _documentList as it was.
        /// </summary>
        private async Task GetInvoiceDocuments(List<string> list, CancellationToken cancelToken)
        {
            if (list != null && list.Any())
            {
                var documentServiceAPI = ServiceLocator.Current.GetInstance<IViewModelService>().DataService.SolmeLixDocumentServiceAPI;
                if (_coy_Id != null)
                {

                    var request = new CloudDocumentSearchRequest
                    {
                        MatchedIdentifiers = list,
                        DocumentCategories = new List<DocumentCategory>() { DocumentCategory.SalesInvoices },
                        Status = CloudUploadStatus.Mapped,
                        FieldInfo = new FieldInfo(CloudDocumentFieldIndex.AttributeInt02),
                        FieldValue = _coy_Id
                    };
                    _documentList = await documentServiceAPI.CloudDocumentSearch(request, cancelToken);
                }

            }

        }


        /// <summary>
        /// Deletes the invoices currently selected in SalesInvoiceList and keeps the returned ids
        /// in _deletedInvoices, which RemoveDocumentsOfDeletedInvoice can then use.
        /// </summary>
        private async Task DeletedInvoiceAndLogs(List<string> list, CancellationToken cancelToken)
        {
            var serviceAPI = this.VMService.DataService.AccountsServiceCoreAPI;
            var request1 = new Common.Model.Finance.DeleteVesselSalesInvoiceRequest()
            {
                InvoiceIds = this.SalesInvoiceList.SelectedItems.Select(y => y.InvoiceId).ToList()
            };
            _deletedInvoices = await serviceAPI.DeleteVesselSalesInvoices(request1, cancelToken);
        }


        /// <summary>
        /// Gathers the CloudDocumentIdentifier of every _documentList entry whose MatchedId equals
        /// a deleted invoice id, then deletes those documents one at a time. For example, if the
        /// deleted ids are ["A"] and _documentList holds two documents matched to A and one to B,
        /// two delete calls are made. Nothing happens if either list is null or empty.
        /// </summary>
        private async Task RemoveDocumentsOfDeletedInvoice(List<string> deletedInvoices)
        {
            if (deletedInvoices != null && deletedInvoices.Any() && _documentList != null && _documentList.Any())
            {
                var documentIdsOfDeletedInvoices = new List<string>();
                deletedInvoices.ForEach(x =>
                {
                    documentIdsOfDeletedInvoices.AddRange(_documentList.Where(z => z.MatchedId == x).Select(z => z.CloudDocumentIdentifier));
                });

                if (documentIdsOfDeletedInvoices != null && documentIdsOfDeletedInvoices.Any())
                {
                    foreach (var x in documentIdsOfDeletedInvoices)
                    {
                        // A new token is created for each delete call, so every call gets its own
                        // token.
                        var cancelToken = this.CreateCurrentCancelationToken();
                        bool response = await this.VMService.DataService.SolmeLixDocumentServiceAPI.DeleteDocument(x, cancelToken);
                    }
                }
            }
        }


        /// <summary>
        /// True only with at least one selected row and an active parameter entity. CanApprove and
        /// CanIssue apply the same rule.
        /// </summary>
        private Boolean CanRequestApproval()
        {
            if (SalesInvoiceList != null && SalesInvoiceList.SelectedItemCount > 0 && _parameterValue != null 
                && _parameterValue.Entity != null && !_parameterValue.Entity.IsInactive)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Search runs only after the attribute update has finished, so the reloaded list shows the
        /// new status. The status summary dialog opens only when exactly one row is selected.
        /// </summary>
        private async void RequestApproval()
        {
            await UpdateInvoiceAttribute(TemporaryInvoiceHeaderAttribute.Requested);
            Search();
            if (SalesInvoiceList != null  && SalesInvoiceList.SelectedItemCount == 1)
            {
                VMService.ModuleNavigationService.SalesInvoicing.VesselNavigateStatusChangeSummaryDialogView(base.NavigationContext, SalesInvoiceList.SelectedItems.First());
            }
        }

        /// <summary>
        /// For CreateAPInvoice, only rows whose IsAccountingCompanyAPValid is true and whose
        /// IsCreateAPInvoice is false are sent. Every other action sends all selected ids.
        /// </summary>
        private async Task UpdateInvoiceAttribute(TemporaryInvoiceHeaderAttribute actionToPerform)
        {
            var invoicesTobeUpdate = SalesInvoiceList.SelectedItems.ToList();
            List<string> selectedInvoiceIds;
            if (actionToPerform == TemporaryInvoiceHeaderAttribute.CreateAPInvoice)
            {
                // The alert does not stop the call. For example, with rows whose validity is true,
                // null and false, the alert appears, and the first row is still sent if its
                // IsCreateAPInvoice is false.
                if (invoicesTobeUpdate.Any(x => !x.IsAccountingCompanyAPValid.HasValue || (x.IsAccountingCompanyAPValid.HasValue && !x.IsAccountingCompanyAPValid.Value)))
                {
                    VMService.DialogService.Alert("AP can be enabled for invoice(s) having 'Create AP Inovices' disabled only.");
                }
                selectedInvoiceIds = invoicesTobeUpdate.Where(invoice => invoice.IsAccountingCompanyAPValid.HasValue && invoice.IsAccountingCompanyAPValid.Value && !invoice.IsCreateAPInvoice).Select(invoice => invoice.InvoiceId).ToList();
            
            }
            else
                selectedInvoiceIds = invoicesTobeUpdate.Select(invoice => invoice.InvoiceId).ToList();

            // If no id qualifies, no request is sent and no message is shown.
            if (selectedInvoiceIds.Any())
            {
                base.ReleaseCurrentCancelationToken();
                var token = this.GetCurrentCancellationToken();

                Dictionary<string, List<string>> failedInvoice = null;
                // The busy indicator is removed in finally, so it is cleared even when the call is
                // cancelled or throws.
                base.AddIsBusy();
                try
                {
                    failedInvoice = await VMService.DataService.AccountsServiceCoreAPI.ChangeVesselSalesInvoiceAttribute(new Contracts.Custom.Accounts.ChangeAttributesForSalesRequest
                    {
                        InvoiceIds = selectedInvoiceIds,
                        UpdateToStatus = actionToPerform,
                        Comment = null

                    }, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    base.RemoveIsBusy();
                }
                // A cancelled call leaves failedInvoice null, so nothing is reported.
                if (failedInvoice != null)
                {
                    if (actionToPerform == TemporaryInvoiceHeaderAttribute.CreateAPInvoice)
                    {
                        // For AP-enable, each dictionary entry counts as one failure. The error
                        // appears only when every sent invoice failed. For example, with 3 sent, 3
                        // entries give "AP enable failed for 3 invoice(s)", and 1 entry gives the
                        // success message.
                        _failedInvoicesCount = failedInvoice.Count;
                        if(selectedInvoiceIds!=null&& _failedInvoicesCount == selectedInvoiceIds.Count)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, String.Format($"AP enable failed for {_failedInvoicesCount} invoice(s)."));

                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Info, String.Format($"AP enabled successfully."));
                        }

                    }
                    else if (failedInvoice.All(x => !x.Value.Any()))
                    {
                        // This branch is reached only when every entry has an empty list, which
                        // includes an empty dictionary. Approved is the only other action passed
                        // here, so the else branch reports approval.
                        if (actionToPerform == TemporaryInvoiceHeaderAttribute.Requested)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Info, String.Format($"Invoice(s) requested for approval successfully."));
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Info, String.Format($"Invoice(s) approved successfully."));
                        }
                    }
                    else
                    {
                        // If any invoice has failure messages, the whole map goes to the summary
                        // dialog instead of a single alert.
                        VMService.ModuleNavigationService.SalesInvoicing.NavigateStatusChangeSummaryDialogView(base.NavigationContext, failedInvoice, actionToPerform);
                    }
                }
            }
        }

        private Boolean CanApprove()
        {
            if (SalesInvoiceList != null && SalesInvoiceList.SelectedItemCount > 0 && _parameterValue != null
                && _parameterValue.Entity != null && !_parameterValue.Entity.IsInactive)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// ApproveInvoice runs only when the confirmation dialog closes with true. The dialog
        /// itself is shown only if CanApprove still holds.
        /// </summary>
        private void Approve()
        {
            DialogParameters param = new DialogParameters()
            {
                Content = "Are you sure you want to approve selected invoice(s) and/or credit note(s)?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = async (returnValue) =>
                {
                    // A null or false result from closing the dialog leaves everything unchanged.
                    if (Equals(returnValue, true))
                    {
                        await ApproveInvoice();
                    }
                },
            };
            if (CanApprove())
            {
                VMService.DialogService.Confirm(param);
            }
        }

        /// <summary>
        /// Waits for the approval update to finish, then searches again so the list shows the
        /// approved status.
        /// </summary>
        private async Task ApproveInvoice()
        {
            await UpdateInvoiceAttribute(TemporaryInvoiceHeaderAttribute.Approved);
            Search();
        }


        private Boolean CanIssue()
        {
            if (SalesInvoiceList != null && SalesInvoiceList.SelectedItemCount > 0 && _parameterValue != null
                && _parameterValue.Entity != null && !_parameterValue.Entity.IsInactive)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns true in every case, so this guard never disables printing.
        /// </summary>
        private Boolean CanPrintInvoice()
        {
           
                return true;
            
        }

        private void PrintInvoice()
        {
            
        }

        /// <summary>
        /// Exactly one row must be selected, because the memo dialog receives a single InvoiceId.
        /// </summary>
        private Boolean CanDisapproveInvoice()
        {
            if (SalesInvoiceList != null && SalesInvoiceList.SelectedItemCount == 1 && _parameterValue != null
                && _parameterValue.Entity != null && !_parameterValue.Entity.IsInactive)
            {
                return true;
            }
            return false;
        }
        

        private void DisapproveInvoice()
        {
            if (SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Any())
            {
                // The id is taken from the first selected row's Entity. IsRejectInvoice tells the
                // memo dialog to open in reject mode.
                Dictionary<string, object> param = new Dictionary<string, object>
                 {
                     { "InvoiceId", SalesInvoiceList.SelectedItems.Select(j=>j.Entity.InvoiceId).FirstOrDefault() },
                       { "IsRejectInvoice", true }

                 };
                VMService.ModuleNavigationService.SalesInvoicing.CreateVesselSalesMemoDialog(NavigationContext, param);
            }
        }

        /// <summary>
        /// Besides the usual guard, at least one selected row must carry a non-empty
        /// InvoiceDocumentId, which is what gets attached.
        /// </summary>
        private Boolean CanAttachToEmail()
        {
            if (SalesInvoiceList != null && SalesInvoiceList.SelectedItemCount > 0 && _parameterValue != null
                && _parameterValue.Entity != null && !_parameterValue.Entity.IsInactive 
                && SalesInvoiceList.SelectedItems != null 
                && SalesInvoiceList.SelectedItems.Any(x => !string.IsNullOrEmpty(x.InvoiceDocumentId)))
            {
                return true;
            }
            return false;
        }


        private void AttachToEmail()
        {
            if (SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Any() )
            {
                // Selected rows with no document id are skipped, not rejected.
                var documentIds = SalesInvoiceList.SelectedItems.Where(x => !string.IsNullOrEmpty(x.InvoiceDocumentId)).Select(y => y.InvoiceDocumentId).ToList();
                if ( documentIds!=null && documentIds.Any())
                {
                    var customers = SalesInvoiceList.SelectedItems.Where(x => !string.IsNullOrEmpty(x.CustomerId)).Select(y=>y.CustomerId).Distinct().ToList();
                    // customerId is set only when the selected rows that have a customer share one
                    // distinct id; otherwise it is empty. For example, C1, C1, C2 gives "", while
                    // C1, C1 and a blank row gives C1.
                    string customerId = customers.Count == 1 ? SalesInvoiceList.SelectedItems.Where(x => !string.IsNullOrEmpty(x.CustomerId)).Select(y => y.CustomerId).FirstOrDefault() : string.Empty;
                    VMService.ModuleNavigationService.SalesInvoicing.AttachToEmailDialogView(NavigationContext, documentIds,customerId, null);

                }
            }
        }

        /// <summary>
        /// Issuing goes through the same attach-to-email dialog as AttachToEmail, but it passes a
        /// batch request and no document ids.
        /// </summary>
        private void IssueInvoices()
        {
            if (SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Any())
            {
               
                // Same single-customer rule as AttachToEmail, and rows with an empty CustomerId
                // are ignored. Mixed customers, or no customer at all, produce an empty id and
                // abort with an alert.
                string customerId = SalesInvoiceList.SelectedItems.Where(x => !string.IsNullOrEmpty(x.CustomerId)).Select(y => y.CustomerId).Distinct().ToList().Count == 1 ? SalesInvoiceList.SelectedItems.Where(x => !string.IsNullOrEmpty(x.CustomerId)).Select(y => y.CustomerId).FirstOrDefault() : string.Empty;

                if (string.IsNullOrWhiteSpace(customerId))
                {
                    VMService.DialogService.Alert("Customers cannot be different while Issuing Invoice!");
                    return;
                }

                // AccountingCompanyId comes from the current search request, not from the selected
                // rows.
                var issueInvoiceRequest = new IssueSalesInvoiceBatchRequest()
                {
                    AccountingCompanyId = SalesInvoiceSearchRequest.AccountingCompanyId,
                    InvoiceIds = SalesInvoiceList.SelectedItems.Select(si => si.InvoiceId).ToList()
                };

                VMService.ModuleNavigationService.SalesInvoicing.AttachToEmailDialogView(NavigationContext, null,customerId, issueInvoiceRequest);
            }
        }

        #endregion
    }
}
