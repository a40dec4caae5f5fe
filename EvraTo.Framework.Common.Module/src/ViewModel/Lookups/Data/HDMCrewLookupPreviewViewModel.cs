/*
 * Pages through the onboard crew of a vessel for a lookup, sending a stored
 * OnboardCrewSearchRequest through the vessel core service. The constructor passes the navigation
 * context and false to the base class and turns AutoPage on. Each record becomes an
 * OnboardCrewSearchResponseViewModel, created with NavigationContext and false, and is then
 * wrapped in a BaseScrollItem. The response's paging figures are copied into the ScrollResult.
 * Selection changes go to OnSelectedItemChange. Cleanup clears the filter and the callback before
 * the base cleanup.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;

using EvraTo.DataServices.Shared;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class HDMCrewLookupPreviewViewModel : BaseScrollCollection<BaseScrollItem<OnboardCrewSearchResponseViewModel>>
    {
        #region Properties

        private OnboardCrewSearchRequest _crewSearchFilter;
        public OnboardCrewSearchRequest CrewSearchFilter
        {
            get { return _crewSearchFilter; }
            // Private setter: outside code cannot replace the filter after construction, and
            // Cleanup clears the backing field directly.
            private set { _crewSearchFilter = value; }
        }
        public Action OnSelectedItemChange;
        #endregion

        #region Constructor

        public HDMCrewLookupPreviewViewModel(INavigationContext context, OnboardCrewSearchRequest crewFilter) : base(context, false)
        {
            this.CrewSearchFilter = crewFilter;
            AutoPage = true;
        }
        #endregion

        #region Method

        protected async override Task<ScrollResult<List<BaseScrollItem<OnboardCrewSearchResponseViewModel>>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<OnboardCrewSearchResponse>> response = null;

            // A missing filter or a blank VesselId returns the empty result without calling the
            // service.
            if (CrewSearchFilter != null && !String.IsNullOrWhiteSpace(CrewSearchFilter.VesselId))
            {
                try
                {
                    CorePagedRequest<OnboardCrewSearchRequest> corePagedRequest =
                        new CorePagedRequest<OnboardCrewSearchRequest>(request, CrewSearchFilter);
                    response = await VMService.DataService.VesselServiceCoreAPI.SearchVesselCrewPaged(corePagedRequest, token);
                }
                catch (OperationCanceledException) { }

                if (response != null && response.Result != null)
                {
                    // Each record gets its own view model bound to the same NavigationContext, so
                    // a page of 20 records creates 20 OnboardCrewSearchResponseViewModel
                    // instances.
                    List<BaseScrollItem<OnboardCrewSearchResponseViewModel>> baseScrollItemList =
                        response.Result.Select(x => new BaseScrollItem<OnboardCrewSearchResponseViewModel>(new OnboardCrewSearchResponseViewModel(x, NavigationContext, false))).ToList();

                    return new ScrollResult<List<BaseScrollItem<OnboardCrewSearchResponseViewModel>>>(
                        baseScrollItemList,
                        response.TotalPages,
                        response.TotalRecords,
                        response.PageSize,
                        response.PageNumber);
                }
            }

            return ScrollResult<List<BaseScrollItem<OnboardCrewSearchResponseViewModel>>>.EmptyResult();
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
