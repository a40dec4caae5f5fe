/*
 * Defines the Group & Schedule tab over SalesInvoiceSearchDetailViewModel, which only forwards its
 * navigation context and title to the base tab.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
    public class InvoiceOperationsGroupScheduleTabViewModel : TabItemViewModel<SalesInvoiceSearchDetailViewModel>
    {
        public InvoiceOperationsGroupScheduleTabViewModel(Common.Services.INavigationContext navigationContext)
            : base(navigationContext,"Group & Schedule",true,false)
        {
        }
    }
}
