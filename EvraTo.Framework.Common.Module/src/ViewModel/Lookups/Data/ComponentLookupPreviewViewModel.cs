/*
 * Runs a server-side paged search for a vessel's components. SelectedFilter decides which request
 * field receives SearchText. When no vessel id is set, the service is not called and an empty page
 * is returned. Service results are wrapped as scroll items, and the paging figures are copied from
 * the response. Selection changes are forwarded to an optional callback, and Cleanup detaches that
 * callback and clears the filter.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class ComponentLookupPreviewViewModel : BaseScrollCollection<BaseScrollItem<ComponentDetail>>
    {
        #region Fields
        /// <summary>
        /// Optional callback invoked from OnSelectedItemChanged; Cleanup sets it to null.
        /// </summary>
        public Action OnSelectedItemChange;

        #endregion

        #region Properties
        private string _searchText;

        public string SearchText
        {
            get { return _searchText; }
            set { _searchText = value; }
        }

        /// <summary>
        /// When null or an unhandled value, no search field is filled and the request filters by
        /// vessel id alone.
        /// </summary>
        private Enumerations.ComponentFilter? _selectedFilter;

        public Enumerations.ComponentFilter? SelectedFilter
        {
            get { return _selectedFilter; }
            set { _selectedFilter = value; }
        }
        private string _vesselId;

        public string VesselId
        {
            get { return _vesselId; }
            private set { _vesselId = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Uses the parameterless base constructor and only stores the criteria; nothing is fetched
        /// here.
        /// </summary>
        public ComponentLookupPreviewViewModel(string searchText, Enumerations.ComponentFilter? selectedFilter, string vesselId) : base()
        {
            SearchText = searchText;
            SelectedFilter = selectedFilter;
            VesselId = vesselId;
        }

        /// <summary>
        /// Design-time constructor; it calls Refresh only when IsInDesignMode is true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public ComponentLookupPreviewViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                Refresh();
            }
        }
        #endregion

        #region Overrides

        protected async override Task<ScrollResult<List<BaseScrollItem<ComponentDetail>>>> GetItems(PagedRequest request, CancellationToken cancellationToken)
        {
            SearchComponentRequest searchComponentRequest = new SearchComponentRequest();

            // Set before the check below, but the request is only sent when VesselId is non-blank.
            searchComponentRequest.VesselId = VesselId;

            if (!string.IsNullOrWhiteSpace(VesselId))
            {
                // Only one of the three fields is filled per request. ComponentName with text
                // "pump" sets ComponentName to "pump" and leaves MakerReferenceNumber and PartName
                // unset.
                switch (SelectedFilter)
                {
                    case Enumerations.ComponentFilter.ComponentName:
                        // A null SearchText is sent as "" rather than null, here and in the two
                        // cases below.
                        searchComponentRequest.ComponentName = SearchText ?? "";
                        break;
                    case Enumerations.ComponentFilter.PartMakerReference:
                        searchComponentRequest.MakerReferenceNumber = SearchText ?? "";
                        break;
                    case Enumerations.ComponentFilter.PartName:
                        searchComponentRequest.PartName = SearchText ?? "";
                        break;
                    default:
                        break;

                }

                // Pairs the scroll paging request with the search criteria so the service can
                // return the requested page.
                var corePageRequest = new CorePagedRequest<SearchComponentRequest>(request, searchComponentRequest);
                var data = await VMService.DataService.VesselServiceCoreAPI.SearchVesselParticularPaged(corePageRequest, cancellationToken);

                // A null response or null Result yields an empty page instead of an exception.
                if (data != null && data.Result != null)
                {
                    var vms = data.Result.Select(x => new BaseScrollItem<ComponentDetail>(x)).ToList();
                    return new ScrollResult<List<BaseScrollItem<ComponentDetail>>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }

                return ScrollResult<List<BaseScrollItem<ComponentDetail>>>.EmptyResult();
            }

            return ScrollResult<List<BaseScrollItem<ComponentDetail>>>.EmptyResult();
        }
        /// <summary>
        /// Forwards base selection-change notifications to the optional callback.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange();
            }
        }

        /// <summary>
        /// Drops the callback and filter so the collection no longer references the caller before
        /// the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange = null;
            }
            if (SelectedFilter != null)
            {
                SelectedFilter = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
