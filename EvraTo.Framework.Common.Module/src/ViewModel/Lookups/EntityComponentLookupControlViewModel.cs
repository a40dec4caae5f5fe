/*
 * Pages entity components for one accounting company from the purchasing data service into an
 * inline lookup. The constructor fixes the company id and sets the filter to component name; the
 * GetItems override then builds a search request from the text, wraps it with the incoming paging
 * details, awaits the service and maps each response row to a view model. Short text, a blank
 * company, cancellation or a null reply all end in the same empty scroll result, so the lookup
 * gets an empty page rather than an exception in those cases.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Model.Common;
using static EvraTo.Framework.Common.Module.ViewModel.Lookups.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    /// <summary>
    /// Inline lookup for entity components of one accounting company. The search text is matched
    /// against the field chosen in SelectedFilter, and SelectedFilter defaults to component name.
    /// </summary>
    public class EntityComponentLookupControlViewModel : BaseLookupViewModel<EntityComponentSearchResponseViewModel>
    {
        /// <summary>
        /// Assigned only in the constructor and exposed without a setter, so every search here
        /// matches against the component name field.
        /// </summary>
        private ComponentFilter? _selectedFilter;
        private string _accountingCompanyId;
        public ComponentFilter? SelectedFilter
        {
            get
            {
                return _selectedFilter;
            }
        }

        public string AccountingCompanyId
        {
            get
            {
                return _accountingCompanyId;
            }
        }

        /// <summary>
        /// The company id is stored unchecked; a null or blank id is not rejected here but makes
        /// every later GetItems call return the empty result.
        /// </summary>
        public EntityComponentLookupControlViewModel(INavigationContext context, string accountingCompanyId, Action<EntityComponentSearchResponseViewModel> selectionAction) : base(context, selectionAction, false)
        {
            _accountingCompanyId = accountingCompanyId;
            AllowLookup = true;
            _selectedFilter = ComponentFilter.ComponentName;
        }

        protected override async Task<ScrollResult<List<EntityComponentSearchResponseViewModel>>> GetItems(
        EvraTo.DataServices.Shared.Contracts.PagedRequest request,
        string searchText,
        System.Threading.CancellationToken token)
        {

            // The server is queried only for text of at least three characters after trimming, and
            // only with a company id. Example: "ab " trims to "ab", length 2, so the method
            // returns an empty result.
            if (!string.IsNullOrEmpty(searchText) && searchText.Trim().Length > 2 && SelectedFilter != null
                && !string.IsNullOrWhiteSpace(AccountingCompanyId))
            {
                // The company id goes on every request, so results are limited to that company.
                var currentComponentRequest = new EntityComponentSearchRequest();
                currentComponentRequest.AccountingCompanyId = AccountingCompanyId;
                // Exactly one request field gets the text. The untrimmed text is sent, even though
                // trimming was used only for the length check.
                if (SelectedFilter != null)
                {
                    // These are separate checks rather than else branches, but the filter holds
                    // one value, so at most one matches and the other text fields keep their
                    // defaults.
                    if (SelectedFilter == ComponentFilter.ComponentName)
                    {
                        currentComponentRequest.ComponentName = searchText ?? "";
                    }
                    if (SelectedFilter == ComponentFilter.PartMakerReference)
                    {
                        currentComponentRequest.MakerReferenceNumber = searchText ?? "";
                    }
                    if (SelectedFilter == ComponentFilter.PartName)
                    {
                        currentComponentRequest.PartName = searchText ?? "";
                    }
                }

                // Stays null when the call is cancelled, which sends control to the empty result
                // below instead of rethrowing.
                PagedResponse<List<EntityComponentSearchResponse>> response = null;
                try
                {
                    // Pairs the caller's paging request with the component criteria in one request
                    // object for the service.
                    var corePagedRequest = new CorePagedRequest<EntityComponentSearchRequest>(
                        request, currentComponentRequest);

                    response = await VMService.DataService.PurchasingDataserviceAPI.SearchEntityComponentPaged(corePagedRequest, token);
                }
                catch (OperationCanceledException)
                {
                }

                if (response != null && response.Result != null)
                {
                    // Each row is wrapped with this lookup's navigation context; the page totals
                    // are copied from the response unchanged.
                    var components = response.Result
                        .Select(x => new EntityComponentSearchResponseViewModel(x, NavigationContext, false))
                        .ToList();
                    return new ScrollResult<List<EntityComponentSearchResponseViewModel>>(
                        components,
                        response.TotalPages,
                        response.TotalRecords,
                        response.PageSize,
                        response.PageNumber);
                }
            }
            // Reached for text of two or fewer trimmed characters, a blank company id, a cancelled
            // call or a response with no result list.
            return ScrollResult<List<EntityComponentSearchResponseViewModel>>.EmptyResult();
        }
    }
}
