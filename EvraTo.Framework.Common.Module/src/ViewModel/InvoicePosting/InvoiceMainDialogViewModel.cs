/*
 * Hosts the invoice details dialog, turning a navigation parameter into an invoice header and a
 * child detail view model. The parameter is either a JSON string with CoyId and VoucherNo, or a
 * dictionary with header ids and display flags. Only when both company id and voucher number are
 * present does it append the company to the title and ask the service whether that company is
 * inactive. It then builds InvoiceDialogDetailViewModel with these flags and refreshes it with the
 * header, and Cleanup disposes that child first.
 */
using System;
using System.Linq.Expressions;


using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;

using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.Accounts;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace EvraTo.Framework.Common.Module.ViewModel.InvoicePosting
{
    public class InvoiceMainDialogViewModel : BaseNavigationViewModel
    {
        #region Private Properties

        private InvoiceDialogDetailViewModel _invoiceDetailVM;
        /// <summary>
        /// Remembered from the parameter so the title callback can rebuild the title later; it
        /// stays null if parsing fails.
        /// </summary>
        private string _coyId;

        #endregion

        #region Public Properties

        public InvoiceDialogDetailViewModel InvoiceDetailVM
        {
            get { return _invoiceDetailVM; }
            set { Set(() => InvoiceDetailVM, ref _invoiceDetailVM, value); }
        }
        #endregion

        #region Initialization

        public InvoiceMainDialogViewModel()
            : base("Invoice Details", "Invoice Details", new ResourceIcon("CommonGeometry"))
        {
            // The designer gets a sample header; Refresh builds the detail view model for it but
            // skips loading data in design mode.
            if (IsInDesignMode)
            {
                Refresh(new InvoiceHeader { AccountingCompanyID = "TQAH", VoucherNumber = "2854768545" });
            }
        }

        #endregion

        #region RelayMethods

        protected override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                InvoiceHeader invoiceHeader = new InvoiceHeader();
                var showVChat = false;
                bool allowToCreateOrReplyToMemo = false;
                bool isPostFixture = false;
                bool showRecharge = false;
                AwaitingApprovalInvoiceTypeEnum? awaitingApprovalInvoiceType = null;
                // JSON parameters only identify the invoice and always turn the chat display on; a
                // malformed string or a missing key shows an alert and leaves the header empty, so
                // no detail view is built.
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
                else if(parameter is Dictionary<string, object>)
                {
                    // AccountingCompanyId, VoucherNo, InvoiceHeaderId, AllowToCreateOrReplyToMemo
                    // and IsForEntityAccountingCompany are read without a key check, so the
                    // dictionary indexer throws KeyNotFoundException if one is absent; ShowVchat,
                    // IsPostFixture and AwaitingApprovalInvoiceType are optional.
                    var dictionaryParams = parameter as Dictionary<string, object>;
                    invoiceHeader.AccountingCompanyID = (string)dictionaryParams["AccountingCompanyId"];
                    invoiceHeader.VoucherNumber = (string)dictionaryParams["VoucherNo"];
                    invoiceHeader.InvoiceHeaderId = (string)dictionaryParams["InvoiceHeaderId"];
                    allowToCreateOrReplyToMemo = (bool)dictionaryParams["AllowToCreateOrReplyToMemo"];
                    isPostFixture = false;
                    showVChat = dictionaryParams.ContainsKey("ShowVchat") ? (bool)dictionaryParams["ShowVchat"] : false;

                    if (dictionaryParams.ContainsKey("IsPostFixture"))
                    {
                        isPostFixture = (bool)dictionaryParams["IsPostFixture"];
                    }
                    showRecharge = (bool)dictionaryParams["IsForEntityAccountingCompany"];

                    if (dictionaryParams.ContainsKey("AwaitingApprovalInvoiceType"))
                    {
                        awaitingApprovalInvoiceType = (AwaitingApprovalInvoiceTypeEnum?)dictionaryParams["AwaitingApprovalInvoiceType"];
                    }

                    _coyId = (string)dictionaryParams["AccountingCompanyId"];
                }

                // With a blank company id or voucher number the title stays unchanged and any
                // existing detail view model is kept.
                if (!string.IsNullOrWhiteSpace(invoiceHeader.AccountingCompanyID) && !string.IsNullOrWhiteSpace(invoiceHeader.VoucherNumber))
                {
                    // For company TQAH the title becomes "Invoice Details - TQAH".
                    Title = $"{Title} - {invoiceHeader.AccountingCompanyID}";
                    var isAccountingCompanyInactive = await GetAccountCompanyAdditionalInfo(invoiceHeader.AccountingCompanyID);
                    // A null lookup result, as after cancellation, counts as an active company;
                    // ShowViewPayrollTitle is handed over as a callback so the child can reset
                    // this dialog's title.
                    InvoiceDetailVM = new InvoiceDialogDetailViewModel(NavigationContext, allowToCreateOrReplyToMemo, showRecharge, isAccountingCompanyInactive?.IsInactive ?? false,isPostFixture,showVChat, awaitingApprovalInvoiceType, ShowViewPayrollTitle);
                    if (!IsInDesignMode)
                    {
                        InvoiceDetailVM.Refresh(invoiceHeader);
                    }
                }
            }
            // Runs whether or not a parameter was given.
            base.Refresh(parameter);
        }

        /// <summary>
        /// Returns the accounting company's extra details, or null if the request is cancelled; it
        /// uses the current token rather than creating one, and the busy flag is always cleared in
        /// finally.
        /// </summary>
        public async System.Threading.Tasks.Task<AccountingCompanyDetail> GetAccountCompanyAdditionalInfo(string accountingCompanyId)
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            AddIsBusy();

            AccountingCompanyDetail newEntity = null;
            try
            {
                newEntity = await VMService.DataService.AccountsServiceCoreAPI.GetAccCompanyAdditionalInfo(accountingCompanyId,token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            return newEntity;
        }

        #endregion

        #region UtilityMethods

        /// <summary>
        /// Replaces the whole title, giving Constant.Details followed by " - " and the company id,
        /// or by an empty id if none was parsed.
        /// </summary>
        private void ShowViewPayrollTitle()
        {
            Title = $"{Constant.Details} - {_coyId ?? ""}";
        }

        #endregion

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
