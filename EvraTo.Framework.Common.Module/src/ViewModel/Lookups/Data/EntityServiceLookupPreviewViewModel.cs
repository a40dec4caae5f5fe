/*
 * Searches purchasing services for one accounting company by name and exposes the matching lines
 * as a paged, scrollable collection of EntityPartSearchResponseViewModel items.
 * AccountingCompanyId and SearchText must both be non-blank before a page is requested; otherwise
 * GetItems returns an empty result without calling the service. Each page request is sent to the
 * purchasing data service together with its paging details, and the service's paging totals are
 * passed through. In design mode the constructor adds two sample rows so a designer has something
 * to render.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    /// <summary>
    /// Service Search Lookup 
    /// <para>Company Specific Search</para>
    /// </summary>
    public class EntityServiceLookupPreviewViewModel : BaseScrollCollection<EntityPartSearchResponseViewModel>
    {
        private string _accountingCompanyId;
        public string AccountingCompanyId { get { return _accountingCompanyId; } set { _accountingCompanyId = value; } }

        private string _searchText;
        public string SearchText { get { return _searchText; } set { _searchText = value; } }

        public Action OnSelectedItemChange;

        /// <summary>
        /// Passes the context and false to the base. Sample rows are added only when IsInDesignMode
        /// is true, never at run time.
        /// </summary>
        public EntityServiceLookupPreviewViewModel(INavigationContext context)
            : base(context, false)
        {
            if (IsInDesignMode)
            {
                this.Add(new EntityPartSearchResponseViewModel(new EntityPartSearchResponse()
                {
                    PartName = "Service Line",
                    Component = new EntityOrderLineEquipmentDetail()
                    {
                        ComponentName = "Desktop",
                    }
                }, context));

                this.Add(new EntityPartSearchResponseViewModel(new EntityPartSearchResponse()
                {
                    PartName = "Service Line",
                    Component = new EntityOrderLineEquipmentDetail()
                    {
                        ComponentName = "Laptop",
                    }
                }, context));
            }
        }

        protected override async Task<ScrollResult<List<EntityPartSearchResponseViewModel>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
        {
            // Whitespace-only values count as missing, so a search text of spaces returns empty
            // and no query is made.
            if (!string.IsNullOrWhiteSpace(_accountingCompanyId) && !string.IsNullOrWhiteSpace(_searchText))
            {
                PagedResponse<List<EntityPartSearchResponse>> services = null;
                try
                {
                    // CoyId and ServiceName carry the company and the search text; the paging
                    // details from request are wrapped together with them in CorePagedRequest.
                    var serviceRequest = new GetEntityServicesByCoyRequest
                    {
                        CoyId = _accountingCompanyId,
                        ServiceName = _searchText
                    };

                    // No busy indicator is raised around this call.
                    services = await VMService.DataService.PurchasingDataserviceAPI.GetEntityServicesByCoyPaged(new CorePagedRequest<GetEntityServicesByCoyRequest>(request, serviceRequest), token);
                }
                catch (OperationCanceledException)
                {
                }
                
                // A cancelled call leaves services null and ends in the empty result; other
                // exceptions propagate to the caller.
                if (services != null && services.Result != null && services.Result.Any())
                {
                    var serviceList = services.Result.Select(x => new EntityPartSearchResponseViewModel(x, NavigationContext)).ToList();
                    return new ScrollResult<List<EntityPartSearchResponseViewModel>>(serviceList, services.TotalPages, services.TotalRecords, services.PageSize, services.PageNumber);
                }
            }
            return ScrollResult<List<EntityPartSearchResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Passes selection changes to the optional callback; nothing happens when it is null.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange();
            }
        }
    }
}
