using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations
{
    public partial class InvoiceOperationsStartItemViewModel
    {
        /// <summary>
        /// Approval needs at least one selected invoice.
        /// </summary>
        private bool CanApprove()
        {
            return SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Issuing needs at least one selected invoice.
        /// </summary>
        private bool CanIssue()
        {
            return SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Asks before approving the selected invoices; only an explicit Yes approves them, and the
        /// list is searched again afterwards.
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
                    if (Equals(returnValue, true))
                    {
                        await UpdateInvoiceAttribute(TemporaryInvoiceHeaderAttribute.Approved);
                        Search();
                    }
                }
            };
            if (CanApprove())
            {
                VMService.DialogService.Confirm(param);
            }
        }

        /// <summary>
        /// Sets the attribute on the selected invoices. The service returns the ids it could not
        /// update: none means success, any means the user is told how many failed.
        /// </summary>
        private async Task UpdateInvoiceAttribute(TemporaryInvoiceHeaderAttribute actionToPerform)
        {
            if (SalesInvoiceList == null || SalesInvoiceList.SelectedItems == null || !SalesInvoiceList.SelectedItems.Any())
            {
                return;
            }

            List<string> selectedInvoiceIds = SalesInvoiceList.SelectedItems.Select(invoice => invoice.InvoiceId).ToList();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            List<string> failedInvoices = null;
            AddIsBusy();
            try
            {
                failedInvoices = await VMService.DataService.AccountsServiceCoreAPI.ChangeSalesInvoiceAtrribute(new ChangeSalesInvoiceAtrributeRequest
                {
                    InvoiceIds = selectedInvoiceIds,
                    UpdateToStatus = actionToPerform,
                    Comment = null
                }, token);
            }
            catch (OperationCanceledException)
            {
                return;
            }
            finally
            {
                RemoveIsBusy();
            }

            if (failedInvoices == null)
            {
                return;
            }
            if (failedInvoices.Any())
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("Update failed for {0} invoice(s).", failedInvoices.Count));
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Invoice(s) updated successfully.");
            }
        }
    }
}
