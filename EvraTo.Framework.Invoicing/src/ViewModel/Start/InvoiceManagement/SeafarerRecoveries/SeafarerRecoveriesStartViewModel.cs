/*
 * Builds the seafarer recoveries screen as a list and detail pattern over EntityCompanyFilterItem.
 * The base class takes the title texts and icon, and the two factory overrides supply the side
 * panel and detail view models, both built on this view model's NavigationContext.
 */
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.EntityFilters;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.SeafarerRecoveries
{
    public class SeafarerRecoveriesStartViewModel : Common.Module.Patterns.ListDetailView.ListDetailViewModel<EntityCompanyFilterItem>
    {
        /// <summary>
        /// Passes the same text for both string arguments, plus an icon resource key.
        /// </summary>
        public SeafarerRecoveriesStartViewModel() : base("Seafarer Recovery Details",
                                                "Seafarer Recovery Details",
                                                   new ResourceIcon("JuniorOfficerGeometry"))
        {

        }

        protected override INavigationChild CreateDetail()
        {
            return new SeafarerRecoveriesDetailViewModel(NavigationContext);
        }

        protected override INavigationChildCollection CreateSideList()
        {
            return new SeafarerRecoveriesSideViewModel(NavigationContext);
        }
    }
}
