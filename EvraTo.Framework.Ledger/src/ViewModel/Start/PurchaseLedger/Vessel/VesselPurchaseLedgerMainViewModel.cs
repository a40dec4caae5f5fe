/*
 * Defines the vessel purchase ledger enquiry screen, with its title and ledger icon. It pairs the
 * vessel side list with the vessel detail view, and both are built on this screen's navigation
 * context.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Ledger.ViewModel.Start.PurchaseLedger.Vessel;

namespace EvraTo.Framework.Ledger.ViewModel.Start.PurchaseLedger.Vessel
{
	public class VesselPurchaseLedgerMainViewModel : ListDetailViewModel<VesselFilterItem>
	{
		public VesselPurchaseLedgerMainViewModel()
			: base("Purchase Ledger Enquiry", "Purchase Ledger Enquiry", new ResourceIcon("LedgerGeometry"))
		{
		}

		protected override INavigationChildCollection CreateSideList()
		{
			return new VesselPurchaseLedgerItemsViewModel(base.NavigationContext);
		}

		protected override INavigationChild CreateDetail()
		{
			return new VesselPurchaseLedgerItemViewModel(base.NavigationContext);
		}
	}
}
