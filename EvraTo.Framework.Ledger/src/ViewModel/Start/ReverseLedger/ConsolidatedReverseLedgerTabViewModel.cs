/*
 * Defines the tab for creating a reverse ledger entry, giving the base class its title, subtitle
 * and icon, and supplying a detail view model that shares the tab's navigation context.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.NavigationDetailView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Ledger.Model;

namespace EvraTo.Framework.Ledger.ViewModel.Start.ReverseLedger
{
    public class ConsolidatedReverseLedgerTabViewModel : NavigationDetailViewModel
    {
        public ConsolidatedReverseLedgerTabViewModel()
            : base("Create Reversal Entry", "Create New Reverse Ledger Entry", new ResourceIcon("ReversalJournalGeometry"))
        {
            // In design mode the constructor navigates at once with a design-time context.
            if (IsInDesignMode)
            {
                NavigateTo(new NavigationInfo(NavigationContext.DesignContext(), false), null);
            }
        }

        protected override INavigationChild CreateDetail()
        {
            // The detail receives the NavigationContext value current when this method runs.
            return new CreateConsolidatedReverseTabViewModel(NavigationContext);
        }
    }
}
