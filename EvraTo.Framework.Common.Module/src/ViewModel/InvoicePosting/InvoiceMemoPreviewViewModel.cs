/*
 * Wraps an InvoiceMemoResponse for preview; it passes the navigation context and the response
 * straight to BaseAddEditViewModel and adds nothing of its own.
 */
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.Common.Module.ViewModel.InvoicePosting
{
    public class InvoiceMemoPreviewViewModel : EvraTo.Framework.Common.Module.ViewModel.BaseAddEditViewModel<InvoiceMemoResponse>
    {
        public InvoiceMemoPreviewViewModel(INavigationContext navigationContext,InvoiceMemoResponse response) : base(navigationContext, response) { }
    }
}
