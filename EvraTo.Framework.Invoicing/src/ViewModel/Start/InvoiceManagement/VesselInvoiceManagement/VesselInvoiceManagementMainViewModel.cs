/*
 * Sets up a vessel cost approval list-detail screen, typed on VesselFilterItem, that builds its
 * side list and detail view models through the base class's factory overrides.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.VesselInvoiceManagement
{
    public class VesselInvoiceManagementMainViewModel : ListDetailViewModel<VesselFilterItem>
    {
        /// <summary>
        /// The same caption is passed for both text arguments, and the icon is looked up by its
        /// resource key.
        /// </summary>
        public VesselInvoiceManagementMainViewModel() : base("Vessel Cost Approval", "Vessel Cost Approval", new ResourceIcon("InvoiceManagementGeometry"))
        {
        }

        protected override Common.Module.Patterns.INavigationChildCollection CreateSideList()
        {

            // The side list and the detail are both given this view model's NavigationContext.
            return new VesselInvoiceManagementSideViewModel(NavigationContext);
        }

        protected override Common.Module.Patterns.INavigationChild CreateDetail()
        {
            return new VesselInvoiceManagementDetailViewModel(NavigationContext);
 
        }
    }
}
