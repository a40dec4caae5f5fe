/*
 * Loads crew search results page by page for a preview list. Each page request is combined with
 * CrewSearchFilter, sent to the crewing service, and the results are wrapped as
 * CrewSearchResultViewModel items inside scroll items. Selection changes are passed on to the
 * OnSelectedItemChange callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Lookups.Data
{
    public class CrewLookupPreviewViewModel : BaseScrollCollection<BaseScrollItem<CrewSearchResultViewModel>>
    {
        /// <summary>
        /// The filter is sent with every page request, so replacing it changes what later pages
        /// return.
        /// </summary>
        private CrewSearchRequest _crewSearchFilter;
        public CrewSearchRequest CrewSearchFilter
        {
            get { return _crewSearchFilter; }
            set { Set(() => CrewSearchFilter, ref _crewSearchFilter, value); }
        }

        /// <summary>
        /// Public callback field; when null, selection changes raise nothing.
        /// </summary>
        public Action OnSelectedItemChange;
        public CrewLookupPreviewViewModel(CrewSearchRequest crewFilter)
            : base(false)
        {
            CrewSearchFilter = crewFilter;
        }
        protected override async Task<ScrollResult<List<BaseScrollItem<CrewSearchResultViewModel>>>> GetItems(PagedRequest request, System.Threading.CancellationToken token)
        {
            DataServices.Shared.PagedResponse<List<DataServices.Shared.Contracts.Crew.CrewSearchResult>> response = null;
            try
            {
               // A cancelled call is swallowed and leaves response null.
               response = await VMService.DataService.CrewingDataserviceAPI.SearchCrewWithPlanningPaged(new Common.Model.Common.CorePagedRequest<CrewSearchRequest>(request, this.CrewSearchFilter), token);
            }
            catch (OperationCanceledException)
            {
            }
            // A null response or result gives an empty page instead of an error.
            if (response != null && response.Result != null)
            {
                var baseScrollItemList = response.Result.Select(x => new BaseScrollItem<CrewSearchResultViewModel>(new CrewSearchResultViewModel(x, NavigationContext))).ToList();

                // Paging totals and position come straight from the service response.
                return new ScrollResult<List<BaseScrollItem<CrewSearchResultViewModel>>>(
                    baseScrollItemList,
                    response.TotalPages,
                    response.TotalRecords,
                    response.PageSize,
                    response.PageNumber);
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
            // Sets the backing field directly, so no change notification is raised during cleanup.
            this._crewSearchFilter = null;
            base.Cleanup();
        }
    }
}
