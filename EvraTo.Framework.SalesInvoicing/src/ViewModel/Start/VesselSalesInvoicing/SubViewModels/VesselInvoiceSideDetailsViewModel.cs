/*
 * Side panel that shows the attachments of the invoice currently selected in a search, with "View
 * Attachments" and "Hide Attachments" labels for its toggle. Refresh builds a new document
 * collection for the invoice's accounting company and invoice id and loads it, while Reset and
 * Cleanup both release that collection through one shared helper. The parameterless constructor
 * uses a design-time navigation context.
 */
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing.SubViewModels
{
    /// <summary>
    /// Manages a central point ReWord Details/Attachments
    /// </summary>
    public class VesselInvoiceSideDetailsViewModel : BaseDetailsViewModel<SalesInvoiceSearchDetailViewModel>
    {

        #region Private Members
        private VesselSalesInvoicingDocumentCollectionViewModel _documentList;
        #endregion

        #region Public Members
        public VesselSalesInvoicingDocumentCollectionViewModel DocumentList
        {
            get { return _documentList; }
            set { Set(() => DocumentList, ref _documentList, value); }
        }
        #endregion



        public VesselInvoiceSideDetailsViewModel(): base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
        }

        public VesselInvoiceSideDetailsViewModel(INavigationContext context, bool isDetailVisible)
            : base(context, "View Attachments", "Hide Attachments")
        {
            IsVisible = isDetailVisible;
        }

        #region Protected Methods

        protected async override Task Refresh(SalesInvoiceSearchDetailViewModel parameter, CancellationToken token)
        {
            // A null selection leaves the current DocumentList unchanged.
            if(parameter != null)
            {
                DocumentList = new VesselSalesInvoicingDocumentCollectionViewModel(NavigationContext, parameter.AccountingCompanyId, parameter.InvoiceId, true);
                DocumentList.Refresh();
            }
        }
        #endregion

        protected override void Reset()
        {
            CleanupDocumentList();
        }

        #region Public Methods


        public override void Cleanup()
        {
            CleanupDocumentList();
            base.Cleanup();
        }

        #endregion


        #region Private Methods
        /// <summary>
        /// The list is cleaned up before the property is nulled, and the setter notifies the view
        /// that the panel is empty.
        /// </summary>
        private void CleanupDocumentList()
        {
            if (DocumentList != null)
            {
                DocumentList.Cleanup();
                DocumentList = null;
            }
        }
        #endregion

    }
}
