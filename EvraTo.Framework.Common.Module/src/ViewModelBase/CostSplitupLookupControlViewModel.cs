/*
 * Backs a lookup control that lists budget crew training cost items fetched from the accounts
 * service and reports the chosen item back to the caller. GetItems requests one page with the
 * search text, maps each returned lookup into a BudgetCrewItem wrapped in a scroll item, and
 * returns everything as a single scroll result. OnSelectedItemChanged passes each new selection to
 * the callback given at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CostSplitupLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<BudgetCrewItemViewModel>>
    {
        public Action<string> SearchTextChanged;
        private readonly Action<BaseScrollItem<BudgetCrewItemViewModel>> _selectionAction;
        private string _searchText = null;
        private bool _isTemplateIncluded = false;
        private string _accountId = null;
        private string _budgetOptionId = null;
        public CostSplitupLookupControlViewModel(string budgetOptionId, string accountId, INavigationContext context, Action<BaseScrollItem<BudgetCrewItemViewModel>> selectionAction) : base(context, selectionAction, false)
        {
            AllowLookup = true;
            _selectionAction = selectionAction;
            _accountId = accountId;
            _budgetOptionId = budgetOptionId;
        }

        /// <summary>
        /// Returns EmptyResult when the request is cancelled, the response is null, or it holds no
        /// lookups; otherwise every lookup becomes one scroll item.
        /// </summary>
        protected override async Task<ScrollResult<List<BaseScrollItem<BudgetCrewItemViewModel>>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, string searchText, System.Threading.CancellationToken token)
        {
            BankSearchRequest bankSearchRequest = new BankSearchRequest();
            bankSearchRequest.BankSearchText = searchText;
            // Paired with CreateCurrentCancelationToken below, so each call runs under the base
            // class's current token rather than the token parameter.
            ReleaseCurrentCancelationToken();
            List<Contracts.Custom.Budget.BudgetCrewItem> response = null;
            EvraTo.DataServices.Shared.PagedResponse<List<EvraTo.DataServices.Shared.Contracts.Common.Lookup>> costSplitUpListResponse = null;
            try
            {
                costSplitUpListResponse = await VMService.DataService.AccountsServiceCoreAPI.GetBudgetCrewTrainingCostItems(new Framework.Common.Model.Common.CorePagedRequest<Common.Model.Accounts.GetBudgetCrewTrainingCostItemsRequest>(request, new Common.Model.Accounts.GetBudgetCrewTrainingCostItemsRequest() { ViewId = null, SearchText = searchText }), CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
                // no-op
            }
            // Only Identifier and Description are carried over, as CtsId and CtsName.
            if (costSplitUpListResponse != null && costSplitUpListResponse.Result != null && costSplitUpListResponse.Result.Any())
                response = costSplitUpListResponse.Result.Select(r => new Contracts.Custom.Budget.BudgetCrewItem()
                {
                    CtsId = r.Identifier,
                    CtsName = r.Description
                }).ToList();

            if (response != null)
            {
                var baseScrollItemList = response.Select(x => new BaseScrollItem<BudgetCrewItemViewModel>(new BudgetCrewItemViewModel(x, NavigationContext))).ToList();
                // Both branches pass the same count, since the list is built one-to-one from
                // response; three lookups give a count of 3 either way.
                if (searchText != null)
                {
                    return new ScrollResult<List<BaseScrollItem<BudgetCrewItemViewModel>>>(baseScrollItemList, 1, baseScrollItemList.Count(), 1, 1);
                }
                return new ScrollResult<List<BaseScrollItem<BudgetCrewItemViewModel>>>(baseScrollItemList, 1, response.Count, 1, 1);
            }

            return ScrollResult<List<BaseScrollItem<BudgetCrewItemViewModel>>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            // Runs the caller's callback before the base handling, with SelectedItem as it stands,
            // which may be null.
            if (_selectionAction != null)
            {
                _selectionAction(SelectedItem);
            }
            base.OnSelectedItemChanged();
        }
    }
}
