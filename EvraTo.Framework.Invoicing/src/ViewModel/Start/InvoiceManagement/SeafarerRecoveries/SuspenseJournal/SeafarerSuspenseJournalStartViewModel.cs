/*
 * Defines the suspense journal start screen, titled "Suspense Journal" with the journal icon, as a
 * list-detail pair. It supplies the side list that picks an entity or accounting company and the
 * detail view, and it passes its own navigation context to both.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.EntityFilters;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.SeafarerRecoveries.SuspenseJournal
{
    public class SeafarerSuspenseJournalStartViewModel : ListDetailViewModel<EntityCompanyFilterItem>
    {
        public SeafarerSuspenseJournalStartViewModel() : base("Suspense Journal", "Suspense Journal",
            new ResourceIcon("CreateJournalGeometry"))
        {
            
        }

        protected override INavigationChild CreateDetail()
        {
            // The detail view and the side list get the same navigation context.
            return new SeafarerSuspenseJournalDetailViewModel(NavigationContext);
        }

        protected override INavigationChildCollection CreateSideList()
        {
            return new SeafarerSuspenseJournalSideListViewModel(NavigationContext);
        }
    }
}
