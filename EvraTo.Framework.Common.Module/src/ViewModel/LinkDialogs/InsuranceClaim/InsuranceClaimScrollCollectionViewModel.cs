/*
 * Shows a paged, scrollable list of insurance claims for one vessel, filtered by an editable
 * search request. The base class calls GetItems with paging details; it stamps the vessel id onto
 * the search request, fetches one page from the vessel service and wraps each claim in a row view
 * model. Claims whose ids were passed in as already linked are listed but cannot be selected.
 * Search and Clear both reload through Refresh, and selecting a row calls back into the owner so
 * it can re-check its own commands.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Insurance;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModel.LinkDialogs.InsuranceClaim
{
    public partial class InsuranceClaimScrollCollectionViewModel : BaseScrollCollection<LinkedInsuranceClaimResponseViewModel>
    {
        private string _vesselId;
        /// <summary>
        /// Ids of claims already linked; rows for these ids get selection disabled, and null leaves
        /// every row selectable.
        /// </summary>
        private List<string> _claimIds;
        /// <summary>
        /// Owner-supplied callback run whenever a row reports selection; may be null.
        /// </summary>
        private Action _raiseExternalCommandChanges;

        /// <summary>
        /// Filter sent with every page request; GetItems overwrites its VesselId each time, and a
        /// null request makes GetItems return an empty result without calling the service.
        /// </summary>
        private LinkedInsuranceClaimRequest _searchRequest;
        public LinkedInsuranceClaimRequest SearchRequest
        {
            get => _searchRequest;
            set => _searchRequest = value;
        }

        private List<InsuranceType> _claimTypesList;
        public List<InsuranceType> ClaimTypesList
        {
            get => _claimTypesList;
            set => _claimTypesList = value;
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearch));
            }
        }

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search));
            }
        }

        public InsuranceClaimScrollCollectionViewModel(INavigationContext context, string vesselId, List<string> claimIds, Action raiseCommandChanges) : base(context, false)
        {
            _vesselId = vesselId;
            _claimIds = claimIds;
            _raiseExternalCommandChanges = raiseCommandChanges;

            // Starts with an empty request, so the first load is filtered only by vessel.
            SearchRequest = new LinkedInsuranceClaimRequest();
        }

        protected override async Task<ScrollResult<List<LinkedInsuranceClaimResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Stays null when the call is cancelled, which falls through to the empty result
            // below.
            PagedResponse<List<LinkedInsuranceClaimResponse>> result = null;
            if (SearchRequest != null)
            {
                SearchRequest.VesselId = _vesselId;

                AddIsBusy();
                try
                {
                    // Combines the base class paging details with the current filter into one
                    // service request.
                    CorePagedRequest<LinkedInsuranceClaimRequest> pagedRequest = new CorePagedRequest<LinkedInsuranceClaimRequest>(request, SearchRequest);
                    result = await VMService.DataService.VesselServiceCoreAPI.GetLinkedInsuranceClaimsPaged(pagedRequest, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                if (result != null && result.Result != null)
                {
                    // Example: with _claimIds ["C1"], the row for C1 gets IsSelectionEnabled false
                    // and the row for C2 gets true.
                    List<LinkedInsuranceClaimResponseViewModel> data = result.Result.Select(x => new LinkedInsuranceClaimResponseViewModel(x, NavigationContext)
                    {
                        IsSelectionEnabled = _claimIds == null || !_claimIds.Contains(x.ClaimId),
                        OnIsSelected = OnSelected
                    }).ToList();

                    // Hands the server's paging numbers to the base class so it knows how many
                    // pages and records exist.
                    return new ScrollResult<List<LinkedInsuranceClaimResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }
            return ScrollResult<List<LinkedInsuranceClaimResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Reloads the claims from the first page with the current search request.
        /// </summary>
        private void Search()
        {
            Refresh();
        }

        /// <summary>
        /// Starts a new, empty search request and reloads the claims.
        /// </summary>
        private void ClearSearch()
        {
            // The request is replaced before Refresh so the reload runs with no filters; GetItems
            // restores VesselId.
            SearchRequest = new LinkedInsuranceClaimRequest();
            Refresh();
        }

        private void OnSelected()
        {
            if (_raiseExternalCommandChanges != null)
            {
                _raiseExternalCommandChanges();
            }
        }

        public override void Cleanup()
        {
            // Drops the lookup, request and commands before base cleanup; a later GetItems sees a
            // null SearchRequest and returns an empty result.
            if (_claimTypesList != null)
            {
                _claimTypesList.Clear();
                _claimTypesList = null;
            }

            _searchRequest = null;
            _searchCommand = null;
            _clearCommand = null;
            base.Cleanup();
        }
    }
}
