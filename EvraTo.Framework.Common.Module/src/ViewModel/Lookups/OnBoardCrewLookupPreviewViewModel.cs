/*
 * Shows, page by page, the onboard crew that match a fixed search filter, for use in the advanced
 * crew lookup. A search runs only when the filter has a vessel id. Without one, or on cancellation
 * or a null result, an empty result is returned. Selection changes are reported through a
 * parameterless callback, and Cleanup drops the filter and the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class OnBoardCrewLookupPreviewViewModel : BaseScrollCollection<BaseScrollItem<OnboardCrewSearchResponseViewModel>>
    {
        #region Fields

        /// <summary>
        /// Used as given, not copied, so changes the owner makes after construction affect later
        /// pages.
        /// </summary>
        private OnboardCrewSearchRequest _crewSearchFilter;

        #endregion

        #region Properties

        public OnboardCrewSearchRequest CrewSearchFilter { get => _crewSearchFilter; }
        /// <summary>
        /// Called with no arguments on every selection change; subscribers read the selection from
        /// this view model.
        /// </summary>
        public Action OnSelectedItemChange;

        #endregion

        #region Constructors

        public OnBoardCrewLookupPreviewViewModel(OnboardCrewSearchRequest crewFilter) : base(false)
        {
            _crewSearchFilter = crewFilter;
            AutoPage = true;
        }
        #endregion

        #region  Methods
        protected override async Task<ScrollResult<List<BaseScrollItem<OnboardCrewSearchResponseViewModel>>>> GetItems(
            PagedRequest request,
            CancellationToken token)
        {
            PagedResponse<List<OnboardCrewSearchResponse>> response = null;
            // Without a vessel id no service call is made and the list stays empty.
            if (CrewSearchFilter != null && !String.IsNullOrWhiteSpace(CrewSearchFilter.VesselId))
            {
                // Only cancellation is caught here; other exceptions from the search reach the
                // base class.
                try
                {
                    var corePagedRequest = new Framework.Common.Model.Common.CorePagedRequest<OnboardCrewSearchRequest>(request, CrewSearchFilter);
                    response = await VMService.DataService.VesselServiceCoreAPI.SearchVesselCrewPaged(corePagedRequest, token);
                }
                catch (OperationCanceledException) //if it is cancelled
                {
                }
                if (response != null && response.Result != null)
                {
                    // Each row is wrapped in a view model that carries this collection's
                    // navigation context.
                    var baseScrollItemList = response.Result.Select(x => new BaseScrollItem<OnboardCrewSearchResponseViewModel>(new OnboardCrewSearchResponseViewModel(x, NavigationContext))).ToList();
                    return new ScrollResult<List<BaseScrollItem<OnboardCrewSearchResponseViewModel>>>(baseScrollItemList, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
                }
            }
            return ScrollResult<List<BaseScrollItem<OnboardCrewSearchResponseViewModel>>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            OnSelectedItemChange?.Invoke();
        }

        public override void Cleanup()
        {
            // Once this is set to null, the guard above makes later page loads return empty.
            _crewSearchFilter = null;
            if (OnSelectedItemChange != null)
                OnSelectedItemChange = null;
            base.Cleanup();
        }
        #endregion
    }
}
