/*
 * Lists the accounting companies the user can open in the entity purchase ledger, searched by a
 * filter string. Refresh turns any parameter into a LedgerStartParameter and creates the filter
 * view model once. The filter's callback calls the base refresh, which in turn leads to GetItems.
 * GetItems matches the search string against both company id and name, wraps each hit, selects the
 * first one when nothing is selected, and returns everything as a single result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.ModuleNavigation.Ledger;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Data;

namespace EvraTo.Framework.Ledger.ViewModel.Start.PurchaseLedger.Entity
{
	public class EntityPurchaseLedgerItemsViewModel : SideListViewModel<AccountingCompanyLedgerViewModel>
	{
		private StartItemsFilterViewModel _sideListFilter;

		public StartItemsFilterViewModel SideListFilter
		{
			get
			{
				return _sideListFilter;
			}
			set
			{
				Set(() => SideListFilter, ref _sideListFilter, value);
			}
		}

		public EntityPurchaseLedgerItemsViewModel(INavigationContext context)
			: base(context, "Purchase Ledger Company List")
		{
		}

		public EntityPurchaseLedgerItemsViewModel()
			: this(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
		{
		}

		protected override async Task<ScrollResult<List<AccountingCompanyLedgerViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
		{
			// A missing or unfiltered parameter returns an empty result and leaves the current
			// selection untouched.
			if (parameter is LedgerStartParameter param && param.Filter != null)
			{
				List<AccountingCompanyPreview> pagedAccounts = null;
				try
				{
					// The same search string fills both the id and the name criteria.
					AccountingCompanySearchRequest model = new AccountingCompanySearchRequest
					{
						AccountingCompanyId = param.Filter.SearchString,
						AccountingCompanyName = param.Filter.SearchString
					};
					pagedAccounts = await base.VMService.DataService.AccountsServiceCoreAPI.GetEntityAccCompanyByUser(model, token);
				}
				catch (OperationCanceledException)
				{
				}
				// A cancelled call leaves pagedAccounts null, so it is handled like an empty
				// search and clears the selection.
				if (pagedAccounts != null && pagedAccounts.Any())
				{
					List<AccountingCompanyLedgerViewModel> items = (from x in pagedAccounts
						select new AccountingCompanyLedgerViewModel(x, base.NavigationContext)).ToList();
					// An existing selection is kept; only an empty selection is replaced by the
					// first match.
					if (base.SelectedItem == null)
					{
						base.SelectedItem = items.FirstOrDefault();
					}
					// The full list comes back in one result with no further paging.
					return new ScrollResult<List<AccountingCompanyLedgerViewModel>>(items, 1, 1, 1, 1);
				}
				// The selection is cleared and the change handler is called explicitly before the
				// empty result is returned.
				base.SelectedItem = null;
				OnSelectedItemChanged();
			}
			return ScrollResult<List<AccountingCompanyLedgerViewModel>>.EmptyResult();
		}

		public override void Refresh(object parameter)
		{
			// A null or other-typed parameter is replaced by a default LedgerStartParameter.
			if (!(parameter is LedgerStartParameter ledgerStartParameter))
			{
				ledgerStartParameter = new LedgerStartParameter();
			}
			if (SideListFilter == null)
			{
				// Created only on the first refresh; its callback goes straight to base.Refresh,
				// skipping this override, so filter changes neither rebuild nor re-refresh the
				// filter.
				SideListFilter = new StartItemsFilterViewModel(base.NavigationContext, ledgerStartParameter, delegate(LedgerStartParameter p)
				{
					base.Refresh(p);
				}, true);
			}
			SideListFilter.Refresh(ledgerStartParameter);
			base.Refresh(ledgerStartParameter);
		}

		public override void Cleanup()
		{
			if (_sideListFilter != null)
			{
				_sideListFilter.Cleanup();
				_sideListFilter = null;
			}
			base.Cleanup();
		}
	}
}
