/*
 * Supplies the entity cost approval screen as a list/detail pair: a non-PO invoice side list and
 * an invoice management detail view, both built on this screen's NavigationContext and filtered by
 * EntityCompanyFilterItem.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.EntityFilters;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement
{
    /// <summary>
    /// Main screen for entity cost approval, pairing a non-PO invoice side list with the entity
    /// invoice management detail view.
    /// </summary>
    public class EntityInvoiceManagementMainViewModel : ListDetailViewModel<EntityCompanyFilterItem>
    {
        /// <summary>
        /// The same text goes to the first two base arguments, with the icon named by a resource
        /// key.
        /// </summary>
        public EntityInvoiceManagementMainViewModel()
            : base("Entity Cost Approval", "Entity Cost Approval", new ResourceIcon("InvoiceManagementGeometry"))
        {
            
        }

        protected override Common.Module.Patterns.INavigationChildCollection CreateSideList()
        {
            // Each call builds a new side list instead of reusing an earlier one.
            return new EntityNonPOInvoiceSideViewModel(NavigationContext);
        }

        protected override Common.Module.Patterns.INavigationChild CreateDetail()
        {
            // Each call likewise builds a new detail view.
            return new EntityInvoiceManagementDetailViewModel(NavigationContext);
        }
    }
}
