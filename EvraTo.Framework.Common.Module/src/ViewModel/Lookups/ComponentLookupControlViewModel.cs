/*
 * Backs a vessel component lookup control. It searches the chosen vessel's components page by
 * page, and the active filter decides whether the text is matched against component name, maker
 * reference or part name. Searches need a vessel id and at least two non-blank characters. Lookup
 * opens an advanced component lookup and passes it the vessel, the search options and a callback
 * that sets the selection here.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Model.Common;
using static EvraTo.Framework.Common.Module.ViewModel.Lookups.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class ComponentLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<ComponentDetail>>
    {
        #region Properties

        //By default we will be searching by ComponentName
        private ComponentFilter? _selectedFilter;

        /// <summary>
        /// Read-only from outside. In this class only the constructor assigns it, setting
        /// ComponentName.
        /// </summary>
        public ComponentFilter? SelectedFilter
        {
            get { return _selectedFilter; }
        }

        /// <summary>
        /// Required: a null or blank vessel id makes every search return an empty result.
        /// </summary>
        private string _vesselId;
        public string VesselId { get => _vesselId; set => _vesselId = value; }

        private bool _searchByComponentCode;
        /// <summary>
        /// With the ComponentName filter, setting this also sends the search text as ComponentCode
        /// alongside ComponentName.
        /// </summary>
        public bool SearchByComponentCode
        {
            get { return _searchByComponentCode; }
            set { Set(() => SearchByComponentCode, ref _searchByComponentCode, value); }
        }

        /// <summary>
        /// Not used in local searches. It is only passed on to the advanced lookup when Lookup
        /// navigates.
        /// </summary>
        private bool _enableSearchByTypeDropdown = true;
        public bool EnableSearchByTypeDropdown
        {
            get { return _enableSearchByTypeDropdown; }
            set { Set(() => EnableSearchByTypeDropdown, ref _enableSearchByTypeDropdown, value); }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Automatic selection of the first result is turned off for this lookup.
        /// </summary>
        public ComponentLookupControlViewModel(INavigationContext context, string vesselId, ComponentDetail componentDetails, System.Action<BaseScrollItem<ComponentDetail>> selectionAction)
        : base(context, selectionAction, false)
        {
            _vesselId = vesselId;
            AllowLookup = true;

            _selectedFilter = ComponentFilter.ComponentName;
        }

        #endregion Constructor

        protected override async Task<ScrollResult<List<BaseScrollItem<ComponentDetail>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            // The length check uses the trimmed text, but the untrimmed text is what gets sent.
            // For example, " a " trims to length 1 and returns empty, while " ab" passes and is
            // sent as " ab".
            if ((!string.IsNullOrEmpty(searchText) && searchText.Trim().Length >= 2) && _selectedFilter != null && !string.IsNullOrWhiteSpace(VesselId))
            {
                var currentComponentRequest = new SearchComponentRequest();
                currentComponentRequest.VesselId = VesselId;

                if (_selectedFilter != null)
                {
                    // Each filter fills only its own request field, so a single search matches
                    // against one criterion, plus the component code when SearchByComponentCode is
                    // set.
                    if (_selectedFilter == ComponentFilter.ComponentName)
                    {
                        currentComponentRequest.ComponentName = searchText ?? "";
                        if (SearchByComponentCode == true)
                        {
                            currentComponentRequest.ComponentCode = searchText;
                        }
                    }
                    if (_selectedFilter == ComponentFilter.PartMakerReference)
                    {
                        currentComponentRequest.MakerReferenceNumber = searchText ?? "";
                    }

                    if (_selectedFilter == ComponentFilter.PartName)
                    {
                        currentComponentRequest.PartName = searchText ?? "";
                    }
                }

                // The paging from the scroll control is combined with the component criteria into
                // one core request.
                var corePageRequest = new CorePagedRequest<SearchComponentRequest>(request, currentComponentRequest);
                var data = await VMService.DataService.VesselServiceCoreAPI.SearchVesselParticularPaged(corePageRequest, token);

                // A null response or a null Result falls through to the empty result.
                if (data != null && data.Result != null)
                {
                    var vms = data.Result.Select(x => new BaseScrollItem<ComponentDetail>(x))
                                        .ToList();
                    return new ScrollResult<List<BaseScrollItem<ComponentDetail>>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }

            }

            return ScrollResult<List<BaseScrollItem<ComponentDetail>>>.EmptyResult();
        }

        protected override void Lookup()
        {
            if (CanLookup())
            {
                // SelectedItemChanged is handed over as the callback, so a pick in the advanced
                // lookup updates this control's selection.
                var args = new
                Framework.Common.ModuleNavigation.Common.ComponentLookupNavigationParameter()
                {
                    VesselId = VesselId,
                    SearchByComponentCode = SearchByComponentCode,
                    EnableSearchByTypeDropdown = EnableSearchByTypeDropdown,
                    OnSelectedComponentChange = SelectedItemChanged
                };

                VMService.ModuleNavigationService.Common.NavigateToComponentAdvanceLookup(NavigationContext, args);
            }
        }

        /// <summary>
        /// A null pick from the advanced lookup leaves the current selection unchanged.
        /// </summary>
        private void SelectedItemChanged(ComponentDetail selectedComponent)
        {
            if (selectedComponent != null)
            {
                SelectedItem = new BaseScrollItem<ComponentDetail>(selectedComponent);
            }
        }
    }
}
