/*
 * Navigation detail tab whose detail pane is a new CreatePreviousYearJournalTabViewModel on the
 * tab's navigation context. In design mode, the constructor navigates to a design context so a
 * designer shows content.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.NavigationDetailView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.Ledger.ViewModel.Start.PreviousYearJournalLedger;

public class PreviousYearJournalLedgerTabViewModel : NavigationDetailViewModel
{
	public PreviousYearJournalLedgerTabViewModel()
		: base("Create Previous Year Journal Entry", "Create Previous Year Journal Entry", new ResourceIcon("CreateJournalGeometry"))
	{
		if (base.IsInDesignMode)
		{
			NavigateTo(new NavigationInfo(NavigationContext.DesignContext(), false), null);
		}
	}

	protected override INavigationChild CreateDetail()
	{
		// A new detail view model is created on each call, bound to the current navigation
		// context.
		return new CreatePreviousYearJournalTabViewModel(base.NavigationContext);
	}
}
