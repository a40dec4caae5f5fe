/*
 * Supplies paged search results of crews linked to expenses for a lookup control. The base lookup
 * calls GetItems with a paging request and the typed search text. The service is queried only for
 * a usable search term, and each returned record is wrapped in a view model inside a scroll item.
 * Otherwise, and when the call is cancelled or returns nothing, an empty result is returned. The
 * selection callback passed to the constructor is stored and released in Cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.CrewExpenses;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.CrewMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.View;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Lookups
{
    public class CrewExpenseLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<ExpenseLinkedCrewsResponseViewModel>>
    {
        #region Variables
        Action<BaseScrollItem<ExpenseLinkedCrewsResponseViewModel>>
            _selectionAction;
        #endregion

        #region Data Loaders

        protected override async Task<ScrollResult<List<BaseScrollItem<ExpenseLinkedCrewsResponseViewModel>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            // Both checks must pass before any call is made. "ab" returns the empty result at
            // once. "  a" passes, because Length counts the leading spaces.
            if (!string.IsNullOrWhiteSpace(searchText) && searchText.Length >= 3)
            {
                PagedResponse<List<ExpenseLinkedCrewsResponse>> response = null;

                // The busy counter is raised here and lowered in the finally block, so it stays
                // balanced even when the call throws.
                AddIsBusy();
                try
                {
                    // Overwrites whatever page size the caller put on the request, so every page
                    // asks the service for 500 records.
                    request.PageSize = 500;
                    response = await VMService.DataService
                                              .CrewExpensesService
                                              .GetExpenseLinkedCrewsPaged(request, new ExpenseLinkedCrewsRequest()
                                              {
                                                  SearchText = searchText,                                                   
                                              }, token);

                }
                catch (OperationCanceledException)
                { }

                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled call leaves response null, because the catch block swallows the
                // exception. A null response or a null Result falls through to the empty result
                // below.
                if (response != null && response.Result != null)
                {
                    // Each service record becomes one scroll item, and the navigation context is
                    // passed on to the wrapping view model.
                    var retValue = response.Result.Select(x => new BaseScrollItem<ExpenseLinkedCrewsResponseViewModel>(new ExpenseLinkedCrewsResponseViewModel(x,NavigationContext))).ToList();

                    // Paging figures are taken from the response rather than from the request, so
                    // the page size reported is whatever the service returned.
                    return new ScrollResult<List<BaseScrollItem<ExpenseLinkedCrewsResponseViewModel>>>(retValue, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
                }
            }

            return ScrollResult<List<BaseScrollItem<ExpenseLinkedCrewsResponseViewModel>>>.EmptyResult();
        }

        #endregion
        public CrewExpenseLookupControlViewModel(INavigationContext context, Action<BaseScrollItem<ExpenseLinkedCrewsResponseViewModel>> selectionAction)
            : base(context
                  ,null
                  , false)
        {
            AllowLookup = false;
            _selectionAction = selectionAction;
        }
        /// <summary>
        /// The callback reference is dropped before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectionAction != null)
            {
                _selectionAction = null;
            }
            base.Cleanup();
        }
    }
}
