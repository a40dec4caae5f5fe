/*
 * Loads the crew on board for a vessel page by page, wrapping each search result in a row view
 * model that receives the owner's change callback. GetItems sends the stored search filter to the
 * vessel crew service and changes fields on it before each call. SetParams changes the team fields
 * on that same filter and calls Refresh, so later pages are loaded with the new team settings.
 * Cleanup drops the filter before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.CrewOBTeamStructure;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data
{
    /// <summary>
    /// Pages through the crew on board for the job's vessel, optionally narrowed to one team.
    /// </summary>
    public class SelectCrewCollectionViewModel : BaseScrollCollection<OnboardCrewSearchResponseViewModel>
    {
        /// <summary>
        /// Each row gets this as its IsSelctionChanged callback, so a selection change in any row
        /// reaches whoever built the collection.
        /// </summary>
        private Action RaiseChanges;

        /// <summary>
        /// Set only in the constructor; nothing shown changes it later.
        /// </summary>
        private bool _isToBeRefeshed;

        /// <summary>
        /// GetItems and SetParams write to this filter directly, so their changes carry over to
        /// every later page request.
        /// </summary>
        private OnboardCrewSearchRequest _crewSearchFilter;

        public OnboardCrewSearchRequest CrewSearchFilter
        {
            get => _crewSearchFilter;
            set => Set(() => CrewSearchFilter, ref _crewSearchFilter, value);
        }

        private bool? _isCrewLookup;

        public bool? IsCrewLookup
        {
            get => _isCrewLookup;
            set => Set(() => IsCrewLookup, ref _isCrewLookup, value);
        }

        /// <summary>
        /// Passing isToBeRefresh false makes every page load come back empty.
        /// </summary>
        public SelectCrewCollectionViewModel(INavigationContext context, OnboardCrewSearchRequest crewFilter, List<JSACrewDetailViewModel> selectedCrewList, bool isToBeRefresh, Action raiseExternalChanges) : base(
            context, false)
        {
            AutoPage = true;
            CrewSearchFilter = crewFilter;
            _isToBeRefeshed = isToBeRefresh;
            RaiseChanges = raiseExternalChanges;
        }


        protected override async Task<ScrollResult<List<OnboardCrewSearchResponseViewModel>>> GetItems(
            PagedRequest request,
            CancellationToken token)
        {
            if (_isToBeRefeshed)
            {
                PagedResponse<List<OnboardCrewSearchResponse>> response = null;

                // Without a filter or a vessel id, no request is made and the empty result is
                // returned.
                if (CrewSearchFilter != null && !string.IsNullOrWhiteSpace(CrewSearchFilter.VesselId))
                {
                    // Pages of 500 are forced regardless of the caller's size, and the filter is
                    // altered in place to request temporary crew through the lookup mode.
                    request.PageSize = 500;
                    CrewSearchFilter.IsTempCrewRequired = true;
                    CrewSearchFilter.IsCrewLookup = true;
                    // A cancelled search is swallowed and leaves response null, so the method
                    // falls through to the empty result.
                    try
                    {
                        var pagedRequest = new CorePagedRequest<OnboardCrewSearchRequest>(request, CrewSearchFilter);
                        response = await VMService.DataService.VesselServiceCoreAPI.SearchVesselCrewPaged(
                            pagedRequest, token);
                    }
                    catch (OperationCanceledException) { }
                    // A null response or a null Result also ends in the empty result.
                    if (response != null && response.Result != null)
                    {
                        var baseScrollItemList = response.Result
                            .Select(x => new OnboardCrewSearchResponseViewModel(x, NavigationContext, false) { IsSelctionChanged = RaiseChanges })
                            .ToList();

                        // The paging figures are taken from the response, not the request, so the
                        // scroll state follows what the service actually returned.
                        return new ScrollResult<List<OnboardCrewSearchResponseViewModel>>(
                            baseScrollItemList,
                            response.TotalPages,
                            response.TotalRecords,
                            response.PageSize,
                            response.PageNumber);
                    }
                }
            }
            return ScrollResult<List<OnboardCrewSearchResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// A null team clears the team filter; advanced lookup is on only when a team is chosen and
        /// applicable. Changing the filter reloads the list.
        /// </summary>
        public void SetParams(VesselCrewTeamHierarchyResponse SelectedTeam, bool isTeamApplicable)
        {
            // With no filter, SetParams does nothing and the list is not refreshed.
            if (CrewSearchFilter != null)
            {
                CrewSearchFilter.CrewTeamHierarchyId = SelectedTeam?.CthId;
                // For example, a chosen team with isTeamApplicable false still sets the team id
                // but leaves advanced lookup off.
                CrewSearchFilter.IsCrewAdvancedLookup = SelectedTeam != null && isTeamApplicable ? true : false;
                this.Refresh();
            }
        }

        public override void Cleanup()
        {
            // Once the filter is cleared, any later page load returns the empty result, because
            // GetItems needs a filter.
            if (CrewSearchFilter != null)
            {
                CrewSearchFilter = null;
            }
            base.Cleanup();
        }
    }
}
