/*
 * Provides a lookup control for related accounting companies. Typed text goes to GetItems, which
 * asks the finance service for a page of matches and wraps each match as a scroll item. Lookup
 * instead opens the full lookup screen, passing the same company id, exclude flag and selection
 * callback. The company id and exclude flag are fixed at construction, so every search from one
 * instance is limited in the same way.
 */
using System;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using System.Threading;
using System.Linq;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Finance;


namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
	/// <summary>
	/// The ViewModel for Related Accounting Company Lookup UserControl
	/// </summary>
	public class RelatedAccountingCompanyLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<RelatedAccountingCompanyLookupWrapper>>
	{
		#region Private Fields
		private string _selectedAccountingCompany;
		private bool _isExcludeSelectedAccountingCompany;
		#endregion

		#region Public Properties
		/// <summary>
		/// Set only by the constructor. It is sent as AccountingCompanyId on every search and is
		/// also passed to the full lookup screen.
		/// </summary>
		public string SelectedAccountingCompany
		{
			get { return _selectedAccountingCompany; }
			private set { Set(() => SelectedAccountingCompany, ref _selectedAccountingCompany, value); }
		}

		public bool IsExcludeSelectedAccountingCompany
		{
			get { return _isExcludeSelectedAccountingCompany; }
			private set { Set(() => IsExcludeSelectedAccountingCompany, ref _isExcludeSelectedAccountingCompany, value); }
		}
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="context"></param>
		/// <param name="selectedAccountingCompanyChanged"></param>
		/// <param name="selectedAccountingCompany"></param>
		/// <param name="isExcludeSelectedAccountingCompany"></param>
		public RelatedAccountingCompanyLookupControlViewModel(INavigationContext context, Action<BaseScrollItem<RelatedAccountingCompanyLookupWrapper>> selectedAccountingCompanyChanged, string selectedAccountingCompany, bool isExcludeSelectedAccountingCompany)
			: base(context, selectedAccountingCompanyChanged, false)
		{			
				SelectedAccountingCompany = selectedAccountingCompany;
				IsExcludeSelectedAccountingCompany = isExcludeSelectedAccountingCompany;

			AllowLookup = true;
			CanSelectSingleResultByDefault = false;
		}
		#endregion

		protected override void Lookup()
		{
			if (CanLookup())
			{
				// Passes the base class's SelectedItemChanged, so a pick made on the full screen
				// reaches the same callback that was given to the constructor.
				VMService.ModuleNavigationService.Common.NavigateRelatedAccountingCompanyLookup(NavigationContext, SelectedItemChanged, SelectedAccountingCompany, IsExcludeSelectedAccountingCompany);
			}
		}

		protected override async Task<ScrollResult<List<BaseScrollItem<RelatedAccountingCompanyLookupWrapper>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
		{
			// Blank text returns an empty result at once, without calling the service or touching
			// the busy state.
			if (string.IsNullOrWhiteSpace(searchText))
			{
				return ScrollResult<List<BaseScrollItem<RelatedAccountingCompanyLookupWrapper>>>.EmptyResult();
			}

			// The same text is sent both as the free search string and as the company id to search
			// for.
			var searchRequest = new RelatedAccountingCompanyRequest()
			{
				SearchString = searchText,
				SearchAccountingCompanyId=searchText,
				AccountingCompanyId = this.SelectedAccountingCompany,
				ExcludeSelectedAccountingCompany = this.IsExcludeSelectedAccountingCompany,

				PagedRequest = request
			};
			// The busy count rises only after the blank-text check. The finally block lowers it on
			// every path, including the return from inside the try.
			AddIsBusy();
			try
			{

				PagedResponse<List<RelatedAccountingCompanyResponse>> items = await VMService.DataService.SSFinanceAPI.GetRelatedAccountingCompanyDetails(searchRequest, token);

				// A null or empty reply falls through to the empty result at the end, as does
				// cancellation. Other exceptions propagate after the busy count is lowered.
				if (items != null && items.Result != null && items.Result.Any())
				{
					// Each response row is wrapped in a lookup wrapper built with this control's
					// navigation context, and then in a scroll item. The paging totals are copied
					// from the reply.
					PagedResponse<List<BaseScrollItem<RelatedAccountingCompanyLookupWrapper>>> data =
						new PagedResponse<List<BaseScrollItem<RelatedAccountingCompanyLookupWrapper>>>()
						{
							Result = items.Result.Select(x => new BaseScrollItem<RelatedAccountingCompanyLookupWrapper>(new RelatedAccountingCompanyLookupWrapper(x, NavigationContext, false))).ToList(),
							TotalPages = items.TotalPages,
							TotalRecords = items.TotalRecords,
							PageSize = items.PageSize
						};

					// PageNumber is read from the service reply, because the new wrapper
					// does not set it.
					return new ScrollResult<List<BaseScrollItem<RelatedAccountingCompanyLookupWrapper>>>(data.Result, data.TotalPages, data.TotalRecords, data.PageSize, items.PageNumber);
				}
			}
			catch (OperationCanceledException)
			{
				// no-op;
			}
			finally
			{
				RemoveIsBusy();
			}

			return ScrollResult<List<BaseScrollItem<RelatedAccountingCompanyLookupWrapper>>>.EmptyResult();
		}
	}
}
