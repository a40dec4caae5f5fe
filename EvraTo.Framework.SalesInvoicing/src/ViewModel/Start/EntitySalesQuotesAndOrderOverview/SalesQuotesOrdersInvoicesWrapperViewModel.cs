/*
 * Holds one quote-and-order status count item and one invoice status count item side by side, so a
 * view can bind to both through a single object. Each setter raises a change notification when the
 * value changes.
 */
using GalaSoft.MvvmLight;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesQuotesAndOrderOverview
{
    public class SalesQuotesOrdersInvoicesWrapperViewModel: ObservableObject
    {
        private SalesQuoteOrderStatusCountResponseViewModel _salesQuoteOrder;
        private SalesQuoteOrderInvStatusCountResponseViewModel _salesInvResponse;

        public SalesQuoteOrderStatusCountResponseViewModel SalesQuoteOrder
        {
            get { return _salesQuoteOrder; }
            set { Set(() => SalesQuoteOrder, ref _salesQuoteOrder, value); }
        }

        public SalesQuoteOrderInvStatusCountResponseViewModel SalesInvResponse
        {
            get { return _salesInvResponse; }
            set { Set(() => SalesInvResponse, ref _salesInvResponse, value); }
        }
    }
}
