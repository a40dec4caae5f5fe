/*
 * Side panel showing the attachments of a selected consolidated sales invoice. Each refresh with a
 * selection builds a new SalesInvDocumentCollectionConsolidatedViewModel for the invoice's
 * accounting company and invoice id, hands on the callback that refreshes the invoice list, and
 * loads it. Reset and Cleanup both dispose that collection.
 */
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicingConsolidated.SubViewModels
{
    public class InvoiceConsolidatedSideDetailsViewModel : BaseDetailsViewModel<SalesInvoiceSearchDetailViewModel>
    {
        #region Fields
        string _coyId;
        string _invoiceId;
        System.Action<string> _refreshInvListAction;
        #endregion

        #region Constructor
        /// <summary>
        /// The two strings are the labels passed to the base; isDetailVisible sets the initial
        /// visibility.
        /// </summary>
        public InvoiceConsolidatedSideDetailsViewModel(INavigationContext context, bool isDetailVisible, System.Action<string> refreshInvListAction)
            : base(context, "View Attachments", "Hide Attachments")
        {
            // Kept so it can be passed into each new document collection; Cleanup nulls it.
            _refreshInvListAction = refreshInvListAction;
            IsVisible = isDetailVisible;
        }
        #endregion

        #region Properties
        SalesInvDocumentCollectionConsolidatedViewModel _documentList;
        public SalesInvDocumentCollectionConsolidatedViewModel DocumentList
        {
            get
            {
                return _documentList;
            }
            set
            {
                Set(() => DocumentList, ref _documentList, value);
            }
        }
        #endregion

        #region Methods
        protected override async Task Refresh(SalesInvoiceSearchDetailViewModel parameter, CancellationToken token)
        {
            // A null selection leaves the current DocumentList in place.
            if (parameter != null)
            {
                _coyId = parameter.AccountingCompanyId;
                _invoiceId = parameter.InvoiceId;
                DocumentList = new SalesInvDocumentCollectionConsolidatedViewModel(NavigationContext,
                    _coyId, _invoiceId, _refreshInvListAction, true, false, null, null);
                DocumentList.Refresh();
            }
        }

        protected override void Reset()
        {
            CleanupDocumentList();
        }

        /// <summary>
        /// Calls the collection's own Cleanup before dropping it, and is shared by Reset and
        /// Cleanup so both release the collection the same way.
        /// </summary>
        void CleanupDocumentList()
        {
            if (DocumentList != null)
            {
                DocumentList.Cleanup();
                DocumentList = null;
            }
        }

        public override void Cleanup()
        {
            CleanupDocumentList();
            _refreshInvListAction = null;
            base.Cleanup();
        }
        #endregion
    }
}
