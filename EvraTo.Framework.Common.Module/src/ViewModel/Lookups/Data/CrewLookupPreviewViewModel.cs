/*
 * Supplies pages of crew search results for a scrolling lookup. It queries the crewing data
 * service with a stored CrewSearchRequest, which is merged into each paged request. Each returned
 * record is wrapped in a CrewSearchResultViewModel bound to the current NavigationContext, then in
 * a BaseScrollItem. The response's paging figures are copied into a ScrollResult. Selection
 * changes are forwarded to the OnSelectedItemChange callback, and Cleanup drops the filter and the
 * callback before running the base cleanup.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Crew;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class CrewLookupPreviewViewModel : BaseScrollCollection<BaseScrollItem<CrewSearchResultViewModel>>
    {
        #region Properties

        private CrewSearchRequest _crewSearchFilter;
        public CrewSearchRequest CrewSearchFilter => _crewSearchFilter;

        /// <summary>
        /// Optional callback raised from OnSelectedItemChanged; while it is null, selection changes
        /// trigger nothing here.
        /// </summary>
        public Action OnSelectedItemChange;
        #endregion

        #region Constructor

        /// <summary>
        /// The list searches the crew of the filter's vessel.
        /// </summary>
        public CrewLookupPreviewViewModel(CrewSearchRequest crewSearchFilter)
        {
            _crewSearchFilter = crewSearchFilter;
        }

        #endregion

        #region Method

        protected async override Task<ScrollResult<List<BaseScrollItem<CrewSearchResultViewModel>>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<CrewSearchResult>> response = null;

            // With no filter, or with a null, empty or whitespace VesselId, no request is made and
            // the empty result is returned.
            if (CrewSearchFilter != null && !String.IsNullOrWhiteSpace(CrewSearchFilter.VesselId))
            {
                try
                {
                    response = await VMService.DataService.CrewingDataserviceAPI.SearchCrewByVesselPaged(new CorePagedRequest<CrewSearchRequest>(request, CrewSearchFilter), token);
                }
                catch (OperationCanceledException) { }

                if (response != null && response.Result != null)
                {
                    List<BaseScrollItem<CrewSearchResultViewModel>> baseScrollItemList = response.Result.Select(x => new BaseScrollItem<CrewSearchResultViewModel>(new CrewSearchResultViewModel(x, NavigationContext))).ToList();

                    // Paging figures come straight from the service response, so a response whose
                    // Result is an empty list still produces a ScrollResult with no items.
                    return new ScrollResult<List<BaseScrollItem<CrewSearchResultViewModel>>>(
                        baseScrollItemList,
                        response.TotalPages,
                        response.TotalRecords,
                        response.PageSize,
                        response.PageNumber);
                }
            }

            return ScrollResult<List<BaseScrollItem<CrewSearchResultViewModel>>>.EmptyResult();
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
            _crewSearchFilter = null;

            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
