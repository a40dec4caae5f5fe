/*
 * Searches fixed asset projects for an accounting company and exposes the results as a paged,
 * scrollable collection of FixedAssetProjectLookupWrapper items. The constructor fixes the company
 * id and the initial search text. SearchText and ShortCode can be changed later and are read again
 * on each page request. Every request is sent as a full search with IsQuickSearch false. Selection
 * changes go to OnSelectedItemChange, which Cleanup clears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class FixedAssetProjectListLookupPreviewViewModel : BaseScrollCollection<FixedAssetProjectLookupWrapper>
    {

        public Action OnSelectedItemChange;

        private string _searchText;
        public string SearchText { get { return _searchText; } set { _searchText = value; } }
        private string _shortCode;
        public string ShortCode { get { return _shortCode; } set { _shortCode = value; } }

        private string _accountingCompanyId;
        /// <summary>
        /// Read-only after construction, so one instance always searches the same company.
        /// </summary>
        public string AccountingCompanyId { get { return _accountingCompanyId; } }
        public FixedAssetProjectListLookupPreviewViewModel(string searchText, string accountingCompanyId) : base(false)
        {
            _searchText = searchText;
            _accountingCompanyId = accountingCompanyId;
        }
        /// <summary>
        /// The service is called on every page request, with no check that the company id,
        /// SearchText or ShortCode is set.
        /// </summary>
        protected override async Task<ScrollResult<List<FixedAssetProjectLookupWrapper>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
        {
            try
            {
                var searchRequest = new FixedAssetProjectLookupSearchRequest()
                {
                    CoyId = this.AccountingCompanyId,
                    IsQuickSearch = false,
                    SearchText = this.SearchText,
                    ShortCode = this.ShortCode
                };
                var data = await VMService.DataService.AccountsServiceCoreAPI.SearchFixedAssetProjectPaged(new CorePagedRequest<FixedAssetProjectLookupSearchRequest>(request, searchRequest), token);
                // An empty Result list still comes back as a ScrollResult carrying the service's
                // totals, not as EmptyResult.
                if (data != null && data.Result != null)
                {
                    var fixedAssetProjectData = data.Result.Select(x => new FixedAssetProjectLookupWrapper(x)).ToList();
                    return new ScrollResult<List<FixedAssetProjectLookupWrapper>>(fixedAssetProjectData, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }
            catch (OperationCanceledException) { }
            // Reached when data or its Result is null, or when the request was cancelled.
            return ScrollResult<List<FixedAssetProjectLookupWrapper>>.EmptyResult();
        }
        protected override void OnSelectedItemChanged()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange();
            }
        }
        public override void Cleanup()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange = null;
            }
            base.Cleanup();
        }
    }
}
