/*
 * Hosts the invoice summary dialog and hands its opening arguments to the detail view model.
 * Refresh unpacks a dictionary holding the company id, the invoice id and the memo permission, and
 * appends the company id to the title. It then builds a new EntitySalesInvoiceMainDetailViewModel
 * with the permission and, outside design mode, refreshes it with a header holding the two ids.
 * Cleanup tears that view model down before the base cleanup.
 */
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.EntitySalesInvoiceViewDialog
{
    public class EntitySalesInvoiceMainDialogViewModel : BaseNavigationViewModel
    {
        private EntitySalesInvoiceMainDetailViewModel _invoiceDetailVM;
        public EntitySalesInvoiceMainDetailViewModel InvoiceDetailVM
        {
            get { return _invoiceDetailVM; }
            set
            {
                Set(() => InvoiceDetailVM, ref _invoiceDetailVM, value);
            }
        }

        public EntitySalesInvoiceMainDialogViewModel()
            : base("Invoice Summary", "Invoice Summary",
                  new ResourceIcon("SalesInvoicingGeometry"))
        {
            if (IsInDesignMode)
            {
                // The design-time call passes a header rather than a dictionary, so Refresh skips
                // its setup and only runs the base refresh.
                Refresh(new EntitySalesInvoiceHeader
                {
                    CoyId = "CAT"
                });
            }
        }

        protected override void Refresh(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                bool allowToCreateOrReplyToMemo = false;
                // All three keys must be present with values of the cast types. A missing key
                // throws KeyNotFoundException, and a null or non-bool permission value fails its
                // unboxing cast.
                var inputs = parameter as Dictionary<string, object>;
                // The header carries only CoyId and InvoiceId; every other field keeps its
                // default.
                var invHeader = new EntitySalesInvoiceHeader();
                invHeader.CoyId = (string)inputs["AccountingCompanyId"];
                invHeader.InvoiceId = (string)inputs["InvoiceId"];
                allowToCreateOrReplyToMemo = (bool)inputs["AllowToCreateOrReplyToMemo"];
                // Example: a title of Invoice Summary and company CAT give Invoice Summary - CAT.
                this.Title = string.Format("{0} - {1}", this.Title, invHeader.CoyId);
                InvoiceDetailVM = new EntitySalesInvoiceMainDetailViewModel(this.NavigationContext, allowToCreateOrReplyToMemo);
                if (!IsInDesignMode)
                {
                    InvoiceDetailVM.Refresh(invHeader);
                }
            }
            base.Refresh(parameter);
        }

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
