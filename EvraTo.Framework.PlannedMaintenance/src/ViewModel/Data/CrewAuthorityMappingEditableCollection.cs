/*
 * Builds the list of onboard crew for one vessel and marks which crew already have a saved
 * authority mapping. RefreshItems fetches three data sets at the same time: work planning
 * locations, every page of the vessel crew search, and the saved mappings for the vessel and
 * _mlaId. SetCrewList then joins them. Each crew member with a saved mapping starts mapped and
 * selected, mapped crew sort first, and their stored locations are ticked. Selection changes on
 * the collection or on any item reach the onSelectedItemChange callback, and Cleanup releases that
 * callback and the cached lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media.Animation;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Crew;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class CrewAuthorityMappingEditableCollection : BaseEditableCollection<CertifiedCrewListResponseViewModel>
    {
        #region Delegates

        /// <summary>
        /// Called before the base handling on every selection change. Each item's
        /// OnIsSelectedItemChanged also routes here, and Cleanup clears it.
        /// </summary>
        public Action onSelectedItemChange;

        #endregion

        #region Private Fields

        /// <summary>
        /// Sent in both the crew search and the mapping request.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Sent in the mapping request and copied onto every crew row built in SetCrewList.
        /// </summary>
        private string _mlaId;
        /// <summary>
        /// Handed to every item view model as its source of locations.
        /// </summary>
        private List<WorkPlanningLocationDetail> _workPlanningLocations;
        /// <summary>
        /// Gathers the results of all crew search pages. It stays null if the first page returns
        /// nothing.
        /// </summary>
        private List<OnboardCrewSearchResponse> _onboardCrewSearchResponses;
        private List<CrewAuthorityMappingDetailResponse> _savedCrewAuthorityMappings;
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropdownWrapper<EvraTo.DataServices.Shared.Contracts.Common.Lookup>>> _locations;
        private bool _isSelected;

        #endregion

        #region Public Properties

        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropdownWrapper<EvraTo.DataServices.Shared.Contracts.Common.Lookup>>> Locations
        {
            get { return _locations; }
            set { Set(() => Locations, ref _locations, value); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(() => IsSelected, ref _isSelected, value); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Leaves _mlaId and the callback unset, so the mapping request goes out with a null MlaId
        /// and selection changes notify no one outside.
        /// </summary>
        public CrewAuthorityMappingEditableCollection(INavigationContext navigationContext, string vesselId) : base(navigationContext)
        {
            _vesselId = vesselId;
        }

        public CrewAuthorityMappingEditableCollection(INavigationContext navigationContext, string vesselId, string mlaId, Action OnSelectedItemChange) : base(navigationContext)
        {
            _vesselId = vesselId;
            _mlaId = mlaId;
            onSelectedItemChange = OnSelectedItemChange;
        }

        #endregion

        #region Override
        /// <summary>
        /// The three fetches run concurrently and each writes only its own field. SetCrewList runs
        /// after the busy state is removed, including after a cancellation, using whatever data
        /// arrived. Any exception other than cancellation leaves the method after finally, so
        /// SetCrewList does not run.
        /// </summary>
        public override async Task RefreshItems(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                await Task.WhenAll(GetLocations(token), GetCrewList(token), GetCrewAuthorityMappingDetail(token));
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            SetCrewList();
        }

        protected override void OnSelectedItemChanged()
        {
            onSelectedItemChange?.Invoke();
            base.OnSelectedItemChanged();
        }
        protected override void UpdateItem(CertifiedCrewListResponseViewModel item)
        {
            base.UpdateItem(item);
        }


        #endregion

        #region Private Methods

        #region Data

        /// <summary>
        /// Pages through the crew search 500 rows at a time. The page count comes from the first
        /// successful response. Example: with TotalPages 3, pages 1 to 3 are fetched, then
        /// PageNumber 4 ends the loop. A null response sets totalPages to 0, which also ends the
        /// loop. Cancellation is checked before each request.
        /// </summary>
        private async Task GetCrewList(CancellationToken token)
        {
            try
            {
                OnboardCrewSearchRequest request = new OnboardCrewSearchRequest() { VesselId = _vesselId, IsTempCrewRequired = true, DepartmentUsedInMarine = true, IsCrewLookup = true };
                // Reset so that a second refresh does not append to the rows of the first one.
                _onboardCrewSearchResponses = null;

                int? totalPages = null;

                PagedRequest pageRequest = new PagedRequest() { PageNumber = 1, PageSize = 500 };

                while ((totalPages == null || pageRequest.PageNumber <= totalPages) && !token.IsCancellationRequested)
                {
                    CorePagedRequest<OnboardCrewSearchRequest> corePagedRequest = new CorePagedRequest<OnboardCrewSearchRequest>(pageRequest, request);
                    PagedResponse<List<OnboardCrewSearchResponse>> result = await VMService.DataService.VesselServiceCoreAPI.SearchVesselCrewPaged(corePagedRequest, token);

                    if (result != null && result.Result != null)
                    {
                        if (_onboardCrewSearchResponses == null)
                        {
                            _onboardCrewSearchResponses = new List<OnboardCrewSearchResponse>();
                        }

                        _onboardCrewSearchResponses.AddRange(result.Result);

                        if (totalPages == null)
                        {
                            totalPages = result.TotalPages;
                            // Taken only once, from the first page, and kept on the request for
                            // the later pages.
                            pageRequest.TotalRecords = result.TotalRecords;
                        }
                    }
                    else
                    {
                        totalPages = 0;
                    }

                    pageRequest.PageNumber++;
                }
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// If this is cancelled, _savedCrewAuthorityMappings keeps whatever it held before the
        /// call.
        /// </summary>
        private async Task GetCrewAuthorityMappingDetail(CancellationToken token)
        {
            CrewAuthorityMappingDetailRequest request = new CrewAuthorityMappingDetailRequest() { MlaId = _mlaId, VesselId = _vesselId};
            try
            {
                _savedCrewAuthorityMappings = await VMService.DataService.SSWorkPlanningAPI.GetCrewAuthorityMappingDetail(request, token);
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Does nothing when the crew search returned no rows.
        /// </summary>
        private void SetCrewList()
        {
            if (_onboardCrewSearchResponses != null && _onboardCrewSearchResponses.Any())
            {
                // The rank fields are mapped crosswise: RankDescription takes RankShortCode, and
                // RankShortCode takes RankActualShortCode.
                var response = new List<CertifiedCrewListResponse>(_onboardCrewSearchResponses.Select(x => new CertifiedCrewListResponse
                {
                    CrewDueRelief = x.ServiceEndDate,
                    CrewSignOn = x.ServiceStartDate,
                    CrewFirstName = x.FirstName,
                    CrewLastName = x.LastName,
                    CrewMiddleName = x.MiddleName,
                    CrewId = x.CrewId,
                    CrewIdTemp = x.CrewTempId,
                    DepartmentName = x.DepartmentDescription,
                    DepartmentShortName = x.DepartmentShortCode,
                    RankId = x.RankId,
                    RankDescription = x.RankShortCode,
                    RankShortCode = x.RankActualShortCode,
                    MlaId = _mlaId
                }));

                if (_savedCrewAuthorityMappings != null && _savedCrewAuthorityMappings.Any())
                {
                    _savedCrewAuthorityMappings.ForEach(x =>
                    {
                        // A row matches when its non-blank CrewId or its non-blank CrewIdTemp
                        // equals the mapping's. The first match wins, and a mapping that matches
                        // no crew member is ignored.
                        var savedCrew = response.FirstOrDefault(r => (!string.IsNullOrWhiteSpace(r.CrewId) && string.Equals(r.CrewId, x.CrewId)) || !string.IsNullOrWhiteSpace(r.CrewIdTemp) && string.Equals(r.CrewIdTemp, x.CrewIdTemp));

                        if (savedCrew != null)
                        {
                            savedCrew.CamId = x.CamId;
                            savedCrew.IsMapped = true;
                            // Stored as one comma-joined string, so ["A","B"] becomes "A,B". An
                            // empty or null list becomes null.
                            savedCrew.LocationIds = x.LocationIds != null && x.LocationIds.Any() ? string.Join(",", x.LocationIds) : null;
                        }
                    });
                }

                // Ordering by !IsMapped puts false first, so mapped crew come before unmapped
                // crew, then the order is by first name and last name. Each item starts selected
                // only if it is mapped.
                AddRange(response.OrderBy(x => !x.IsMapped).ThenBy(x => x.CrewFirstName).ThenBy(x => x.CrewLastName).Select(x => new CertifiedCrewListResponseViewModel(x, NavigationContext, false, _workPlanningLocations)
                {
                    IsSelected = x.IsMapped,
                    OnIsSelectedItemChanged = OnSelectedItemChanged,
                    LocationIds = x.LocationIds
                }));

                List<string> selectedIds = new List<string>();

                // Right after AddRange, the selected and mapped items are exactly the crew that
                // have a saved mapping.
                foreach (CertifiedCrewListResponseViewModel crew in base.Items.Where(crew => crew.IsSelected && crew.IsMapped))
                {
                    if (crew.LocationIds != null)
                    {
                        // Splits the comma string built above back into ids. Each id must equal a
                        // location Identifier exactly to tick that location.
                        selectedIds = crew.LocationIds.Split(',').ToList();

                        foreach (MultiSelectDropdownItemViewModel<MultiSelectDropdownWrapper<EvraTo.DataServices.Shared.Contracts.Common.Lookup>> location in crew.LocationList)
                        {
                            foreach (string id in selectedIds)
                            {
                                if (location.Entity.Item.Identifier == id)
                                {
                                    location.Entity.IsSelected = true;
                                }
                            }

                        }
                    }

                    // Runs even when LocationIds is null and counts whatever is already ticked.
                    // Example: "A,B" with both locations present gives 2 in both properties.
                    crew.LocationList.SelectedItemCount = crew.SelectedLocationsCount = crew.LocationList.Count(x => x.Entity != null && x.Entity.IsSelected);
                }
            }
        }

        private async Task GetLocations(CancellationToken token)
        {
            // Set to an empty list before the call so that a cancelled request leaves an empty
            // list, not null, for the item view models.
            _workPlanningLocations = new List<WorkPlanningLocationDetail>();
            try
            {
                _workPlanningLocations = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningLocations(token);
            }
            catch( OperationCanceledException ) { }
        }
        #endregion

        #region IDisposable

        /// <summary>
        /// Drops the callback and empties and releases each cached collection before the base
        /// cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (onSelectedItemChange != null)
            {
                onSelectedItemChange = null;
            }

            if (_locations != null)
            {
                _locations.Cleanup();
                _locations = null;
            }

            if (_workPlanningLocations != null)
            {
                _workPlanningLocations.Clear();
                _workPlanningLocations = null;
            }
            if (_onboardCrewSearchResponses != null)
            {
                _onboardCrewSearchResponses.Clear();
                _onboardCrewSearchResponses = null;
            }

            if (_savedCrewAuthorityMappings != null)
            {
                _savedCrewAuthorityMappings.Clear();
                _savedCrewAuthorityMappings = null;
            }
            base.Cleanup();
        }
        #endregion

        #endregion
    }
}
