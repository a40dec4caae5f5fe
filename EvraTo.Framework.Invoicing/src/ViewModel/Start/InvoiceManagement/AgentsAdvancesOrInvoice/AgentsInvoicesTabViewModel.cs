/*
 * Defines a tab labelled "AGENT INVOICES" that is filtered by vessel. The parameterless
 * constructor builds it on the design context instead of a supplied navigation context.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.AgentsAdvancesOrInvoice
{
    public class AgentsInvoicesTabViewModel : TabItemViewModel<VesselFilterItem>
    {
        public AgentsInvoicesTabViewModel(INavigationContext context) : base(context, "AGENT INVOICES", false)
        {
        }
        public AgentsInvoicesTabViewModel() : base(NavigationContext.DesignContext(), "AGENT INVOICES", false)
        {
        }
    }
}
