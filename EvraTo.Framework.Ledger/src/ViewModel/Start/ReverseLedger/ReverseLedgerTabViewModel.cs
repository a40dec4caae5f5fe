/*
 * Defines the reversal entry screen as a navigation-detail view. Its only detail is a
 * CreateReverseTabViewModel built on the inherited NavigationContext.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.NavigationDetailView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.Ledger.ViewModel.Start.ReverseLedger
{
    public class ReverseLedgerTabViewModel : NavigationDetailViewModel
    {
        public ReverseLedgerTabViewModel() : base("Create Reversal Entry", "Create New Reverse Ledger Entry",
            new ResourceIcon("ReversalJournalGeometry"))
        {
            // Only in design mode, the screen navigates once with a design context and a null
            // parameter. This lets the detail be produced without a live navigation.
            if (IsInDesignMode) NavigateTo(
                new NavigationInfo(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false),
                null);
        }

        protected override INavigationChild CreateDetail()
        {
            return new CreateReverseTabViewModel(NavigationContext);
        }
    }
}
