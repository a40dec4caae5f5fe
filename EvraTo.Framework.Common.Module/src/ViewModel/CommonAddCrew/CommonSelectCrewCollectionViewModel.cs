/*
 * Loads the onboard crew of one vessel into a scrolling, auto-paging list from which crew can be
 * picked. The search filter handed to the constructor is kept by reference and changed in place.
 * GetItems forces the lookup flags and page size before each call, and SetParams sets the team
 * before calling Refresh. Each row view model receives the outer callback so a row's selection
 * change can notify the owner. Without a filter that has a non-blank VesselId, or after Cleanup,
 * every load returns an empty result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Data;
using EvraTo.Contracts.Custom.CrewOBTeamStructure;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonAddCrew
{
    /// <summary>
    /// ‘CommonSelectCrewCollectionViewModel’.
    /// This Class is used to load the onboard crew that can be selected.
    /// </summary>
    public class CommonSelectCrewCollectionViewModel : BaseScrollCollection<OnboardCrewSearchResponseViewModel>
    {
        /// <summary>
        /// Delegate used for Selected Item Changed.
        /// </summary>
        private Action _raiseChanges;

        /// <summary>
        /// The crew search filter.
        /// </summary>
        private OnboardCrewSearchRequest _crewSearchFilter;


        /// <summary>
        /// Initializes a new instance of the <see cref="CommonSelectCrewCollectionViewModel"/> class.
        /// </summary>
        /// <param name="context">
        ///     The context.
        /// </param>
        public CommonSelectCrewCollectionViewModel(INavigationContext context, OnboardCrewSearchRequest crewFilter, Action raiseExternalChanges)
            : base(context, false)
        {
            this.AutoPage = true;
            // The caller's filter object itself is stored, so the changes made here are visible to
            // the caller.
            _crewSearchFilter = crewFilter;
            _raiseChanges = raiseExternalChanges;
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <param name="request">
        /// The request.
        /// </param>
        /// <param name="token">The token.</param>
        /// <returns>
        /// A Task.
        /// </returns>
        protected override async Task<ScrollResult<List<OnboardCrewSearchResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<OnboardCrewSearchResponse>> response = null;

            // Both a filter and a non-blank vessel id are required; otherwise no service call is
            // made and the empty result is returned.
            if (_crewSearchFilter != null && !string.IsNullOrWhiteSpace(_crewSearchFilter.VesselId))
            {
                // Written onto the incoming paged request itself, so every page asks for 500 rows
                // regardless of the size requested.
                request.PageSize = 500;
                // Both lookup flags are forced to true on every load, overriding whatever the
                // caller set.
                _crewSearchFilter.IsTempCrewRequired = true;
                _crewSearchFilter.IsCrewLookup = true;

                try
                {
                    var getRequest = new CorePagedRequest<OnboardCrewSearchRequest>(request, _crewSearchFilter);
                    // A cancelled call leaves response null and is swallowed, so it falls through
                    // to the empty result; other exceptions propagate.
                    response = await VMService.DataService.VesselServiceCoreAPI.SearchVesselCrewPaged(getRequest, token);
                }

                catch (OperationCanceledException)
                {
                }
                if (response != null && response.Result != null)
                {
                    // An empty Result list still reaches here and yields a zero-row result
                    // carrying the server's paging figures.
                    var result = response.Result.Select(x => new OnboardCrewSearchResponseViewModel(x, NavigationContext, false) { IsSelctionChanged = _raiseChanges }).ToList();
                    return new ScrollResult<List<OnboardCrewSearchResponseViewModel>>(result, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
                }
            }

            return ScrollResult<List<OnboardCrewSearchResponseViewModel>>.EmptyResult();
        }

        public void SetParams(VesselCrewTeamHierarchyResponse SelectedTeam, bool isTeamApplicable)
        {
            if (_crewSearchFilter != null)
            {
                // With no team, the hierarchy id becomes null and advanced lookup is turned off.
                // Advanced lookup is on only when a team is given and isTeamApplicable is true.
                _crewSearchFilter.CrewTeamHierarchyId = SelectedTeam?.CthId;
                _crewSearchFilter.IsCrewAdvancedLookup = SelectedTeam != null && isTeamApplicable;
                // Reloads the list with the updated filter; when the filter is null, nothing is
                // reloaded.
                this.Refresh();
            }
        }



        /// <summary>
        ///  Clean up
        /// </summary>
        public override void Cleanup()
        {

            if (_crewSearchFilter != null)
            {
                // Once the filter is gone, GetItems returns the empty result and SetParams does
                // nothing.
                _crewSearchFilter = null;
            }

            _raiseChanges = null;


            base.Cleanup();
        }
    }
}
