/*
 * Defines the History tab over SalesInvoiceSearchDetailViewModel; its constructor just forwards
 * the navigation context and the History title to the base tab.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
    class InvoiceOperationsHistoryTabViewModel : TabItemViewModel<SalesInvoiceSearchDetailViewModel>
    {
        public InvoiceOperationsHistoryTabViewModel(Common.Services.INavigationContext context)
            : base(context,"History",true,false)
        {
        }
    }
}
