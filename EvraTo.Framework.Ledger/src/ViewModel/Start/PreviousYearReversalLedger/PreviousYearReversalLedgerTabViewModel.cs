/*
 * Hosts the previous-year reversal entry screen as a navigation tab: the base class gets its
 * title, caption and icon, and builds the detail view from the tab's navigation context.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.NavigationDetailView;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.Ledger.ViewModel.Start.PreviousYearReversalLedger
{
    public class PreviousYearReversalLedgerTabViewModel : NavigationDetailViewModel
    {
        #region Constructors

        public PreviousYearReversalLedgerTabViewModel() : base("Create Previous Year Reversal Entry", "Create Previous Year Reversal Entry", new ResourceIcon("ReversalJournalGeometry"))
        {
            // Self-navigation happens only in design mode, using a design-time context.
            if (this.IsInDesignMode)
            {
                this.NavigateTo(new NavigationInfo(NavigationContext.DesignContext(), false), null);
            }
        }

        #endregion
        #region Base Overrides

        /// <summary>
        /// The new detail receives this tab's current NavigationContext when it is created.
        /// </summary>
        protected override INavigationChild CreateDetail()
        {
            return new CreatePreviousYearReversalTabViewModel(this.NavigationContext);
        }

        #endregion
    }
}
