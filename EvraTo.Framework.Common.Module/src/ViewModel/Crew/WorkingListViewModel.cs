/*
 * Loads crew rows for a scrolling list from one of three sources, chosen in GetItems: the recent
 * list from the user-preference store, an operational list read from a JSON file in a shared
 * directory, or a paged server query for SelectedWorkingListType. The two local sources return
 * everything in one page and pass through GetUserRestrictedFilteredList. That method keeps the
 * whole list when the user's security key grants permission; otherwise it keeps only the crew ids
 * the server reports as unrestricted for the user's site. Each load reports its record count
 * through the owner's callback.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.ViewModel.Crew.UserPreference;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Model;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Crew
{
    public partial class WorkingListViewModel : BaseScrollCollection<BaseScrollItem<CrewWorkingList>>
    {
        /// <summary>
        /// Receives TotalRecords after a non-empty load and 0 after an empty one.
        /// </summary>
        public Action<int> UpdateListCountInCrewSearch;

        /// <summary>
        /// The owner passes the callback that receives the number of crew found on each load.
        /// </summary>
        /// <summary>
        /// Gets or sets the server working list to show; null for the recent or an operational list.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Crew.CrewWorkingListType? SelectedWorkingListType { get; set; }

        /// <summary>
        /// Gets or sets whether the list shown is an operational list read from its shared file.
        /// </summary>
        public bool IsTypeOperationalWL { get; set; }

        /// <summary>
        /// Gets or sets the name of the operational list's file, without ".json".
        /// </summary>
        public string OperationalWLFileName { get; set; }

        public WorkingListViewModel(INavigationContext navigationContext, Action<int> updateListCount)
            : base(navigationContext)
        {
            UpdateListCountInCrewSearch = updateListCount;
        }
        protected override async Task<ScrollResult<List<BaseScrollItem<CrewWorkingList>>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // A null type means the list is local, either the recent list or an operational file,
            // and is not a server list.
            bool isRecentOrOperationalWorklist = !SelectedWorkingListType.HasValue;

            PagedResponse<List<CrewWorkingList>> data;
            if (isRecentOrOperationalWorklist && !IsTypeOperationalWL)
            {
                // The recent entries carry TimeStamp into the rows; the operational branch below
                // does not copy it.
                List<CrewWorkingListUserPreferenceDetail> recentlist = UserPreferenceFactory.CrewWorkingList.GetObjectList();
                data = new PagedResponse<List<CrewWorkingList>>
                {
                    Result = new List<CrewWorkingList>()
                };
                data.Result.AddRange(recentlist.Select(res => new CrewWorkingList
                {
                    CrewId = res.CrewID,
                    CrewForeName = res.CrewForeName,
                    CrewSurName = res.CrewSurName,
                    PersonalCompanyNumber = res.PCN,
                    CrewNationalityId = res.Nationality,
                    CrewRank = res.Rank,
                    TimeStamp = res.TimeStamp
                }));

                //Apply restricted crew filter to recent list as it does not call the API
                data.Result = await GetUserRestrictedFilteredList(data.Result, token);
                // TotalRecords is the count after restriction filtering, and the paging fields are
                // not set, because the whole local list is returned at once.
                data.TotalRecords = data.Result.Count;
            }
            else if (isRecentOrOperationalWorklist && IsTypeOperationalWL && !string.IsNullOrWhiteSpace(OperationalWLFileName))
            {
                List<CrewWorkingListUserPreferenceDetail> dataObjects = null;

                string operationalListDirectoryPath = SharedFunctions.GetOperationalWorkingListDirectoryPath();
                string filePath = Path.Combine(operationalListDirectoryPath, OperationalWLFileName + ".json");
                // A missing file leaves dataObjects null, which yields an empty result and a count
                // of 0.
                if (File.Exists(filePath))
                {
                    string jsonData = File.ReadAllText(filePath);
                    // Unlike the missing-file case, a malformed file is not caught here, and the
                    // exception propagates out of GetItems.
                    dataObjects = JsonConvert.DeserializeObject<List<CrewWorkingListUserPreferenceDetail>>(jsonData);
                }

                data = new PagedResponse<List<CrewWorkingList>>
                {
                    Result = new List<CrewWorkingList>()
                };
                if (dataObjects != null && dataObjects.Any())
                {
                    data.Result.AddRange(dataObjects.Select(res => new CrewWorkingList
                    {
                        CrewId = res.CrewID,
                        CrewForeName = res.CrewForeName,
                        CrewSurName = res.CrewSurName,
                        PersonalCompanyNumber = res.PCN,
                        CrewNationalityId = res.Nationality,
                        CrewRank = res.Rank
                    }));
                }
                //Apply restricted crew filter to operational worklist as it does not call the API
                data.Result = await GetUserRestrictedFilteredList(data.Result, token);
                data.TotalRecords = data.Result.Count;
            }
            else
            {
                CrewSearchRequest searchRequest = new CrewSearchRequest
                {
                    CrewWorkingListType = SelectedWorkingListType
                };
                // Server results are not filtered again here, and they keep the server's paging
                // values for the scroll collection.
                data = await VMService.DataService.CrewingDataserviceAPI.GetCrewWorkingListPaged(new CorePagedRequest<CrewSearchRequest>(request, searchRequest), token);
            }
            // A null response, a null Result or an empty Result all report 0 and give EmptyResult.
            if (data != null && data.Result != null && data.Result.Any())
            {
                List<BaseScrollItem<CrewWorkingList>> items = data.Result.Select(x => new BaseScrollItem<CrewWorkingList>(x)).ToList();
                UpdateListCountInCrewSearch.Invoke(data.TotalRecords);
                return new ScrollResult<List<BaseScrollItem<CrewWorkingList>>>(items, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }
            else
            {
                UpdateListCountInCrewSearch.Invoke(0);
                return ScrollResult<List<BaseScrollItem<CrewWorkingList>>>.EmptyResult();
            }
        }

        private async Task<List<CrewWorkingList>> GetUserRestrictedFilteredList(List<CrewWorkingList> crewList, CancellationToken token)
        {
            List<CrewWorkingList> filteredList = new List<CrewWorkingList>();

            // When this permission is granted, the same list instance is returned unfiltered and
            // no server call is made.
            if (VMService.ModuleService.GetSecurityKey("Crew", "511C4A3D-00B2-4FCA-87CF-7B90AD6C2DB5").Permission)
            {
                return crewList;
            }

            User user = await GetCurrentUser(token);
            // An empty list or a missing user returns the empty filteredList, so every row is
            // hidden.
            if (crewList.Any() && user != null)
            {
                List<string> crewIds = crewList.Select(x => x.CrewId).ToList();
                var request = new UnrestrictedCrewDetailsRequest { CrewIds = crewIds, UserSiteId = user.SiteId };
                UnrestrictedCrewDetailsResponse response = null;
                try
                {
                    // The call uses GetCurrentCancellationToken() rather than the token parameter;
                    // a cancellation is caught and leaves response null, which gives an empty
                    // list.
                    var result = await VMService.DataService.CrewAPI.GetUnrestrictedCrewDetails(request, GetCurrentCancellationToken()).ConfigureAwait(false);
                    response = result ?? new UnrestrictedCrewDetailsResponse();
                }
                catch (OperationCanceledException) { }
                // For example, with crewList A, B, C and response ids A, C, the result is A, C in
                // crewList order. A null or empty id list hides every row.
                if (response != null && response.CrewIds != null && response.CrewIds.Any())
                {
                    filteredList.AddRange(crewList.Where(crew => response.CrewIds.Contains(crew.CrewId)));
                }
            }
            return filteredList;
        }

        private async Task<User> GetCurrentUser(CancellationToken token)
        {
            User user = null;
            try
            {
                // A cancelled lookup returns null, and the caller then hides the whole local list.
                user = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException) { }
            return user;
        }
    }
}
