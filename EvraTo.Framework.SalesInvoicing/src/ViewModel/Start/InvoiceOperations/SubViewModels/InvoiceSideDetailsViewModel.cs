/*
 * Side panel listing the attachments of the selected sales invoice. Refresh builds a new
 * AttachmentListViewModel from that invoice's company id and invoice id, then starts loading it.
 * Reset and Cleanup both release the list through CleanupDocumentList.
 */
using CommonServiceLocator;
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.Attachment;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
    public class InvoiceSideDetailsViewModel : BaseDetailsViewModel<SalesInvoiceSearchDetailViewModel>
    {
        private AttachmentListViewModel _documentList;

        public AttachmentListViewModel DocumentList
        {
            get { return _documentList; }
            set { Set(() => DocumentList, ref _documentList, value); }
        }



        public InvoiceSideDetailsViewModel()
            : base(NavigationContext.DesignContext())
        {
        }

        public InvoiceSideDetailsViewModel(INavigationContext context, Boolean isDetailVisible)
            : base(context, "Show Attachments", "Hide Attachments")
        {
            // The caller sets the initial visibility; the base receives the show and hide
            // captions.
            IsVisible = isDetailVisible;
        }


        protected override async System.Threading.Tasks.Task Refresh(SalesInvoiceSearchDetailViewModel parameter, System.Threading.CancellationToken token)
        {
            // A null selection leaves the current list untouched.
            if (parameter != null)
            {
                DocumentList = new AttachmentListViewModel(NavigationContext, parameter.AccountingCompanyId, parameter.InvoiceId, null);
                // Loading starts only after the new list is assigned to DocumentList.
                DocumentList.Refresh();
            }
        }

        protected override void Reset()
        {
            CleanupDocumentList();

        }


        public override void Cleanup()
        {
            CleanupDocumentList();
            base.Cleanup();
        }

        private void CleanupDocumentList()
        {
            // Setting the list to null after Cleanup makes repeat calls from Reset and Cleanup do
            // nothing.
            if (DocumentList != null)
            {
                DocumentList.Cleanup();
                DocumentList = null;
            }
        }

    }
}
