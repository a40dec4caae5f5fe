using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public partial class SalesInvoiceHeaderWrapperViewModel : InvoiceHeaderTemporaryMainViewModel
    {
    }
}
