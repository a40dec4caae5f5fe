/*
 * Opens an invoice detail dialog from one of two parameter forms: a JSON string, or a dictionary
 * of named values. Refresh copies the accounting company and voucher number into an InvoiceHeader.
 * Only when both are present does it look up extra company information and build a child
 * VesselConsARInvoiceDetailViewModel. That child receives the company's inactive flag and the chat
 * and memo options, and is refreshed with the header. Cleanup tears the child down before the base
 * cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.CommandWpf;
using Newtonsoft.Json.Linq;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using System;
using EvraTo.Framework.Common.Module.View.VesselConsolidatedInvoiceDetail;
using EvraTo.Contracts.Custom.Accounts;
using System.Collections.Generic;
using EvraTo.Contracts;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselConsolidatedInvoiceDetail
{
    public class VesselConsARInvoiceMainDialogViewModel : BaseNavigationViewModel
    {
        private VesselConsARInvoiceDetailViewModel _invoiceDetailVM;
        public VesselConsARInvoiceDetailViewModel InvoiceDetailVM
        {
            get => _invoiceDetailVM;
            set => Set(() => InvoiceDetailVM, ref _invoiceDetailVM, value);
        }

        /// <summary>
        /// Set from whichever parameter form Refresh receives, and read by ShowViewPayrollTitle to
        /// build a title.
        /// </summary>
        private string _coyId;

        public VesselConsARInvoiceMainDialogViewModel() : base("Invoice Details", "Invoice Details", new ResourceIcon("CommonGeometry"))
        {
            if (IsInDesignMode)
            {
                Refresh(new InvoiceHeader() { AccountingCompanyID = "TQAH", VoucherNumber = "2854768545" });
            }
        } 

        
        /// <summary>
        /// Because this is async void, the caller gets control back at the first await. On the
        /// valid path, base.Refresh runs only after the company lookup finishes and the child view
        /// model exists.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                var invoiceHeader = new InvoiceHeader();
                bool showVChat = false;
                bool allowToCreateOrReplyToMemo = false;

                // The string must be JSON with CoyId and VoucherNo. For
                // {"CoyId":"A1","VoucherNo":"V9"} the header becomes A1/V9 with chat shown and
                // memos disallowed. Invalid JSON or a missing key (null ToString) lands in the
                // catch and shows an alert. The check below then skips building the detail view.
                if (parameter is string)
                {
                    try
                    {
                        var json = JObject.Parse((string)parameter);
                        invoiceHeader.AccountingCompanyID = json["CoyId"].ToString();
                        invoiceHeader.VoucherNumber = json["VoucherNo"].ToString();
                        showVChat = true;
                        _coyId = json["CoyId"].ToString();
                    }
                    catch (Exception)
                    {
                        VMService.DialogService.Alert("Unable to parse json object.");
                    }
                }
                else if (parameter is Dictionary<string, object>)
                {
                    var dict = parameter as Dictionary<string, object>;
                    invoiceHeader.AccountingCompanyID = (string)dict["AccountingCompanyId"];
                    invoiceHeader.VoucherNumber = (string)dict["VoucherNo"];
                    invoiceHeader.InvoiceHeaderId = (string)dict["InvoiceHeaderId"];
                    allowToCreateOrReplyToMemo = (bool)dict["AllowToCreateOrReplyToMemo"];
                    showVChat = dict.ContainsKey("ShowVchat") ? (bool)dict["ShowVchat"] : false;
                    _coyId = (string)dict["AccountingCompanyId"];
                }

                // A blank company or voucher leaves InvoiceDetailVM untouched, and only
                // base.Refresh sees the parameter.
                if (!string.IsNullOrWhiteSpace(invoiceHeader.AccountingCompanyID) && !string.IsNullOrWhiteSpace(invoiceHeader.VoucherNumber))
                {
                    // Appends to the current Title, so "Invoice Details" becomes "Invoice Details
                    // - A1". Each successful call appends again.
                    Title = string.Format("{0} - {1}", Title, invoiceHeader.AccountingCompanyID);
                    var result = await GetAccountCompanyAdditionalInfo(invoiceHeader.AccountingCompanyID);
                    // A null lookup result, from cancellation or no data, counts as an active
                    // company.
                    InvoiceDetailVM = new VesselConsARInvoiceDetailViewModel(NavigationContext, allowToCreateOrReplyToMemo, result?.IsInactive ?? false, showVChat);
                    InvoiceDetailVM.Refresh(invoiceHeader);
                }
            }
            base.Refresh(parameter);
        }

        /// <summary>
        /// Releases the previous cancellation token before taking the current one. Cancellation
        /// yields null. Any other exception propagates to the caller after the busy count is
        /// lowered in finally.
        /// </summary>
        public async Task<AccountingCompanyDetail> GetAccountCompanyAdditionalInfo(string accountingCompanyId)
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            AddIsBusy();
            AccountingCompanyDetail newEntity = null;

            try
            {
                newEntity = await VMService.DataService.AccountsServiceCoreAPI.GetAccCompanyAdditionalInfo(accountingCompanyId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            return newEntity;
        }

        private void ShowViewPayrollTitle()
        {
            Title = string.Format("{0} - {1}", Constant.Details, _coyId ?? "");
        }

        /// <summary>
        /// The child is cleaned up first, then cleared so the dialog no longer references it.
        /// </summary>
        public override void Cleanup()
        {
            if (InvoiceDetailVM != null)
            {
                InvoiceDetailVM.Cleanup();
                InvoiceDetailVM = null;
            }
            base.Cleanup();
        }
    }
}
