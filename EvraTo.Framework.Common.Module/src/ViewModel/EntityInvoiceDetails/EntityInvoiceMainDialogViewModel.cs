/*
 * Opens the invoice details dialog from a loosely typed parameter. Refresh accepts either a JSON
 * string or a string-keyed dictionary and maps it onto an EntityInvoiceHeader. It also decides
 * whether the chat option is shown. Only when both company and voucher are present does it extend
 * the title, create an EntityInvoiceDetailViewModel and refresh it with the header. Cleanup tears
 * that child down before the base class.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using Newtonsoft.Json.Linq;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityInvoiceDetails
{
    public class EntityInvoiceMainDialogViewModel : BaseNavigationViewModel
    {
        private EntityInvoiceDetailViewModel _invoiceDetailVM;

        public EntityInvoiceDetailViewModel InvoiceDetailVM
        {
            get
            {
                return _invoiceDetailVM;
            }
            set
            {
                Set(() => InvoiceDetailVM, ref _invoiceDetailVM, value);
            }
        }

        public EntityInvoiceMainDialogViewModel()
            : base("Invoice Details", "Invoice Details",
                  new ResourceIcon("CommonGeometry"))
        {
            if (IsInDesignMode)
            {
                // An InvoiceHeader is neither a string nor a dictionary, so it passes through the
                // type checks below without filling the header.
                Refresh(new EvraTo.DataServices.Shared.Contracts.Accounts.InvoiceHeader()
                {
                    AccountingCompanyID = "TQAH"
                    ,VoucherNumber= "2854768545"
                });
            }
        }

        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                EntityInvoiceHeader invHdr = new EntityInvoiceHeader();
                bool showVChat = false;

                // The expected JSON shape is {"CoyId": ..., "VoucherNo": ...}. A missing property
                // makes the indexer return null, and ToString then throws, so the user sees the
                // alert and showVChat stays false. The chat option is switched on only for this
                // string form.
                if (parameter is string)
                {
                    try
                    {
                        JObject o = JObject.Parse((string)parameter);
                        invHdr.AccountingCompanyID = o["CoyId"].ToString();
                        invHdr.VoucherNumber = o["VoucherNo"].ToString();
                        showVChat = true;
                    }
                    catch (Exception)
                    {
                        VMService.DialogService.Alert("Unable to parse json object.");
                    }
                }
                else if (parameter is Dictionary<string, object>)
                {
                    // Missing keys leave the field null and showVChat false. The lookup is
                    // case-sensitive ("ShowVchat" with a lower-case c). A value of the wrong type
                    // makes the cast throw, and nothing here catches that.
                    Dictionary<string, object> extraInfo = parameter as Dictionary<string, object>;
                    invHdr.AccountingCompanyID = extraInfo.ContainsKey("AccountingCompanyId") ? (string)extraInfo["AccountingCompanyId"] : null;
                    invHdr.VoucherNumber = extraInfo.ContainsKey("VoucherNo") ? (string)extraInfo["VoucherNo"] : null;
                    invHdr.InvoiceHeaderId = extraInfo.ContainsKey("InvoiceHeaderId") ? (string)extraInfo["InvoiceHeaderId"] : null;
                    showVChat = extraInfo.ContainsKey("ShowVchat") ? (bool)extraInfo["ShowVchat"] : false;
                }



                // Blank or whitespace-only values count as missing. In that case no detail view is
                // created and the dialog stays empty.
                if (!string.IsNullOrWhiteSpace(invHdr.AccountingCompanyID)
                    && !string.IsNullOrWhiteSpace(invHdr.VoucherNumber))
                {
                    // For example, with company "ABC" the title "Invoice Details" becomes "Invoice
                    // Details - ABC".
                    Title = $"{Title} - {invHdr.AccountingCompanyID}";
                    InvoiceDetailVM =
                        new EntityInvoiceDetailViewModel(NavigationContext, showVChat);
                    // In design mode the child is created without loading data.
                    if (!IsInDesignMode)
                    {
                        InvoiceDetailVM.Refresh(invHdr);
                    }
                }
            }

            // The base refresh runs for every parameter, including null and unparsable ones.
            base.Refresh(parameter);
        }

        #region Cleanup Methods

        public override void Cleanup()
        {
            if (InvoiceDetailVM != null)
            {
                InvoiceDetailVM.Cleanup();
                InvoiceDetailVM = null;
            }
            base.Cleanup();
        }


        #endregion

    }


}
