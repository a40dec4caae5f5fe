/*
 * Supplies pages of crew planning details that have assigned contracts, for a scrolling list. The
 * base collection calls GetItems for each page. The search criteria live in one request object,
 * created in the constructor and changed in place by SetRequest, so later page loads use the
 * newest criteria. The server is only queried when a pool id or a cell id is set; otherwise, after
 * cancellation, or when no rows come back, an empty result is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations.Crew;


namespace EvraTo.Framework.Common.Module.ViewModel.Crew
{
    public class AssignCrewContractCollectionViewModel : BaseScrollCollection<CrewPlanningDetailsViewModel>
    {
        /// <summary>
        /// One instance is reused for every page request.
        /// </summary>
        private CrewAssignedContractRequest _searchRequest;

        public AssignCrewContractCollectionViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
            InitialiseSearchRequest();
        }

        protected override async Task<ScrollResult<List<CrewPlanningDetailsViewModel>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
        {
            EvraTo.DataServices.Shared.PagedResponse<List<EvraTo.Contracts.Custom.Crew.CrewPlanningDetails>> crewPlanningData = null;

            AddIsBusy();
            try
            {
                // When both CrewPoolId and CMPCellId are blank, no call is made, crewPlanningData
                // stays null and the method returns EmptyResult.
                if (_searchRequest != null && (!string.IsNullOrWhiteSpace(_searchRequest.CrewPoolId) || !string.IsNullOrWhiteSpace(_searchRequest.CMPCellId)))
                {
                    // Combines the base class's paging request with the current search criteria.
                    crewPlanningData = await VMService.DataService.CrewingDataserviceAPI.GetAssignedContractsByPoolId(new CorePagedRequest<CrewAssignedContractRequest>(request, _searchRequest), token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (crewPlanningData != null && crewPlanningData.Result != null && crewPlanningData.Result.Any())
            {
                var assignedList = new List<CrewPlanningDetailsViewModel>();
                assignedList.AddRange(crewPlanningData.Result.Select(x => new CrewPlanningDetailsViewModel(x, NavigationContext)));
                 
                // Total pages, records, page size and page number are copied from the server
                // response.
                return new ScrollResult<List<CrewPlanningDetailsViewModel>>(assignedList
                    , crewPlanningData.TotalPages
                    , crewPlanningData.TotalRecords
                    , crewPlanningData.PageSize
                    , crewPlanningData.PageNumber);
            }
            else
            {
                return ScrollResult<List<CrewPlanningDetailsViewModel>>.EmptyResult();
            }
        }

        private void InitialiseSearchRequest()
        {
            if (_searchRequest == null)
            {
                _searchRequest = new CrewAssignedContractRequest();
            }
        }

        public void SetRequest(CrewPoolType crewPoolType, string planningId, string cmpId, bool isWageUnAssigned)
        {
            // Always true after the constructor. The values take effect on the next GetItems call.
            if(_searchRequest != null)
            {
                _searchRequest.PoolType = crewPoolType;
                _searchRequest.CrewPoolId = planningId;
                _searchRequest.CMPCellId = cmpId;
                _searchRequest.HasOnlyUnAssignedContracts = isWageUnAssigned;
            }
        }
    }
}
