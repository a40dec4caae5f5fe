/*
 * Supplies crew members on board a vessel as a collection that pages automatically while the list
 * is scrolled. For each page the base class requests, GetItems builds a crew lookup request from
 * the current VesselId, IncludeTempCrew and TransactionDate. It wraps that request with the paging
 * details, calls the vessel crew search service, and maps each result to a view model. A cancelled
 * call, a null response or a null result yields an empty page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.DataServiceContracts.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HazOcs.ViewModel.Data.Start.Accident
{
    /// <summary>
    /// The filter properties are read each time a page is requested, so changing them affects later
    /// pages only.
    /// </summary>
    public class OnboardCrewScrollCollectionViewModel : BaseScrollCollection<OnboardCrewSearchResponseViewModel>
    {
        #region Private Values
        private string _vesselId;
        private bool _includeTempCrew;
        private bool _requiredRefresh;
        private DateTime? _transactionDate;
        #endregion

        #region Public Properties

        public string VesselId
        {
            get
            {
                return _vesselId;
            }
            set
            {
                Set(() => VesselId, ref _vesselId, value);
            }
        }

        public bool IncludeTempCrew
        {
            get
            {
                return _includeTempCrew;
            }
            set
            {
                Set(() => IncludeTempCrew, ref _includeTempCrew, value);
            }
        }

        public bool RequiredRefresh
        {
            get
            {
                return _requiredRefresh;
            }
            set
            {
                Set(() => RequiredRefresh, ref _requiredRefresh, value);
            }
        }

        public DateTime? TransactionDate
        {
            get
            {
                return _transactionDate;
            }
            set
            {
                Set(() => TransactionDate, ref _transactionDate, value);
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="OnboardCrewScrollCollectionViewModel"/> class.
        /// </summary>
        /// <param name="context"></param>
        public OnboardCrewScrollCollectionViewModel(INavigationContext context, bool includeTempCrew) : base(context)
        {
            // Temporary crew inclusion is fixed by the caller at construction, but it can be
            // changed later through the property.
            IncludeTempCrew = includeTempCrew;
            // AutoPage makes the base class fetch further pages as needed, each through GetItems.
            AutoPage = true;
            RequiredRefresh = true;
        }

        #endregion

        #region Service Calls

        /// <summary>
        /// Always sends a simple lookup, never an advanced one, filtered by vessel, temporary crew
        /// and transaction date.
        /// </summary>
        protected override async Task<ScrollResult<List<OnboardCrewSearchResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            var crewSearchRequest = new OnboardCrewSearchRequest
            {
                IsCrewLookup = true,
                IsCrewAdvancedLookup = false,
                VesselId = VesselId,
                IsTempCrewRequired = IncludeTempCrew,
                TransactionDate = TransactionDate
            };


            PagedResponse<List<OnboardCrewSearchResponse>> response = null;

            AddIsBusy();

            try
            {
                // Combines the base class's page request with the crew filter into one service
                // request.
                var corePagedRequest = new CorePagedRequest<OnboardCrewSearchRequest>(request, crewSearchRequest);


                response = await VMService.DataService.VesselServiceCoreAPI.SearchVesselCrewPaged(corePagedRequest, token);
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            finally
            {
                RemoveIsBusy();
            }

            // Both a null response and a null Result fall through to the empty result below.
            if (response != null && response.Result != null)
            {
                var crewList = response.Result.Select(x => new OnboardCrewSearchResponseViewModel(x, NavigationContext)).ToList();
                // The paging totals from the response are handed back so the base class can tell
                // whether more pages exist.
                return new ScrollResult<List<OnboardCrewSearchResponseViewModel>>(crewList, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
            }

            return ScrollResult<List<OnboardCrewSearchResponseViewModel>>.EmptyResult();
        }


        #endregion
    }
}
