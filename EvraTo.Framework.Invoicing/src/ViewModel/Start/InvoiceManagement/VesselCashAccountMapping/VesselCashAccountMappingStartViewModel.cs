/*
 * Builds the month-end account mapping screen as a list and detail pair over accounting company
 * wrappers. A VesselCashAccountMappingItemsViewModel fills the side list and a
 * VesselCashAccountMappingItemViewModel is the detail. Both receive this view's NavigationContext,
 * whose dirty flag the detail reads.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.VesselCashAccountMapping
{
    public class VesselCashAccountMappingStartViewModel : ListDetailViewModel<AccountingCompanyPreviewWrapperViewModel>
    {
        public VesselCashAccountMappingStartViewModel() : base("Month End Account Mapping", "Month End Account Mapping",
            new ResourceIcon("RequisitionGeometry")) { }

        protected override INavigationChild CreateDetail()
        {
            return new VesselCashAccountMappingItemViewModel(NavigationContext);
        }

        protected override INavigationChildCollection CreateSideList()
        {
            return new VesselCashAccountMappingItemsViewModel(NavigationContext, "Month End Account Mapping");
        }
    }
}
