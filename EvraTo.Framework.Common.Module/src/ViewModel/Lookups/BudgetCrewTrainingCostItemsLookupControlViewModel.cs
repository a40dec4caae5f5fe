/*
 * Backs a paged lookup of budget crew training cost items for one account. Each request clears the
 * current list and asks the accounts service using the account id and the search text, and
 * matching rows become LookupViewModel items. When nothing matches but text was typed, that text
 * is offered as a single free-text entry whose Lookup carries only a Description. Selection
 * changes go through OnSelectedItemChanged, which calls _selectionAction if it is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class BudgetCrewTrainingCostItemsLookupControlViewModel : BaseLookupViewModel<LookupViewModel>
    {
        #region Fields

        /// <summary>
        /// Checked for null before use in OnSelectedItemChanged.
        /// </summary>
        private Action<LookupViewModel> _selectionAction;
        /// <summary>
        /// Sent as ViewId on every cost item request.
        /// </summary>
        private string _accountId;

        #endregion

        public BudgetCrewTrainingCostItemsLookupControlViewModel(INavigationContext context, string accountId, Action<LookupViewModel> selectionAction) : base(context, selectionAction, false)
        {
            AllowLookup = true;
            this._accountId = accountId;
            CanSelectSingleResultByDefault = false;
        }

        protected override async Task<ScrollResult<List<LookupViewModel>>> GetItems(PagedRequest request, string searchText, System.Threading.CancellationToken token)
        {
            // ClearList runs before every service call, whatever page is requested.
            ClearList();
            PagedResponse<List<Lookup>> response = null;

            try
            {
                // Cancellation leaves response null, which falls through to the free-text or empty
                // result.
                response = await VMService.DataService.AccountsServiceCoreAPI.GetBudgetCrewTrainingCostItems(new CorePagedRequest<GetBudgetCrewTrainingCostItemsRequest>(request, new GetBudgetCrewTrainingCostItemsRequest { ViewId = this._accountId, SearchText = searchText }), CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException ex)
            {
                
            }

            if (response != null && response.Result != null && response.Result.Any())
            {
                return new ScrollResult<List<LookupViewModel>>(response.Result.Select(x => new LookupViewModel(x, NavigationContext)).ToList(), response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
            }
            else if (!string.IsNullOrWhiteSpace(searchText))
            {
                // Typed text with no match comes back as one entry whose Description is that text,
                // reported as page 1 of 1 with one record and page size 1. For example, typing
                // "Safety course" with no hits yields that single entry.
                return new ScrollResult<List<LookupViewModel>>
                (
                    new List<LookupViewModel>
                    {
                        new LookupViewModel(new Lookup
                                            {
                                                Description = searchText
                                            }, NavigationContext)
                    }
                    , 1
                    , 1 
                    , 1
                    , 1
                );

            }

            // Reached only when the search text is blank and the service returned no rows.
            return ScrollResult<List<LookupViewModel>>.EmptyResult();
        }

        /// <summary>
        /// OnSelectedItemChanged
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            // When an action is set, it receives SelectedItem before the base class handles the
            // change.
            if (_selectionAction != null)
            {
                _selectionAction(this.SelectedItem);
            }

            base.OnSelectedItemChanged();
        }
    }    
}
