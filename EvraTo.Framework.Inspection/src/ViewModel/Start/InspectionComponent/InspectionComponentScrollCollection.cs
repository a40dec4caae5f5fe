/*
 * Supplies pages of inspection components for the selected sub section of a vessel's inspection
 * template. RefreshComponentDetails stores the search request and refreshes the collection.
 * GetItems then queries the vessel service with the paging request and wraps each result in an
 * item view model that receives the section's mapped component ids. Each item's selection is
 * passed on to the OnComponentSelectionChange callback. OnAllDataLoaded either marks the loaded
 * items with SetStartMarkDirty or updates the empty-list label to suit the selected section's
 * kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.InspectionComponent;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Inspection.ViewModel.Start.InspectionComponent
{
    public class InspectionComponentScrollCollection : BaseScrollCollection<InspectionComponentSearchResponseViewModel>
    {
        #region Fields
        /// <summary>
        /// This public callback is read at the moment of selection, so it can be set after the
        /// items exist; it is cleared in Cleanup.
        /// </summary>
        public Action<InspectionComponentSearchResponseViewModel> OnComponentSelectionChange;
        private InspectionComponentSearchRequest _searchRequest;
        private string _vesselId;
        private VesInspectionTemplateSectionViewModel _selectedSection;
        /// <summary>
        /// The initial text matches the top-level section case in OnAllDataLoaded.
        /// </summary>
        private string _noItemsLabelText = "Select sub section area to get component list.";
        #endregion Fields

        #region Properties
        public string VesselId
        {
            get
            {
                return _vesselId;
            }
            set
            {
                this.Set(() => this.VesselId, ref this._vesselId, value);
            }
        }
        public VesInspectionTemplateSectionViewModel SelectedSection
        {
            get
            {
                return _selectedSection;
            }
            set
            {
                this.Set(() => this.SelectedSection, ref this._selectedSection, value);
            }
        }

        /// <summary>
        /// Read-only; OnAllDataLoaded writes the field directly and raises the change notification
        /// itself.
        /// </summary>
        public string NoItemsLabelText
        {
            get
            {
                return _noItemsLabelText;
            }
        }
        #endregion Properties

        #region Constructor / Finaliser
        public InspectionComponentScrollCollection(INavigationContext navigationContext, string vesselId) : base(navigationContext, false)
        {
            AutoPage = true;
            // The id is stored in the field directly, so no property change is raised during
            // construction.
            _vesselId = vesselId;

        }
        public InspectionComponentScrollCollection() : base(false)
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion Constructor / Finaliser

        #region Methods
        /// <summary>
        /// The service call uses the current token created here, not the token argument. The search
        /// runs only when the request has a SectionId and the selected section is a sub section or
        /// hierarchy sub section. In any other case, or after cancellation, an empty result is
        /// returned.
        /// </summary>
        protected override async Task<ScrollResult<List<InspectionComponentSearchResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();
            PagedResponse<List<InspectionComponentSearchResponse>> components = null;

            try
            {
                if (_searchRequest != null && !string.IsNullOrWhiteSpace(_searchRequest.SectionId) && SelectedSection != null && (SelectedSection.IsHierrachySubSection || SelectedSection.IsSubSection))
                {
                    components = await VMService.DataService.VesselServiceCoreAPI.SearchInspectionComponent(new CorePagedRequest<InspectionComponentSearchRequest>(request, _searchRequest), cancellationToken);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (components != null && components.Result != null)
            {
                // Holds the ids of components already mapped to the section, or null when it has
                // none; each item view model receives this list.
                var componentIds = SelectedSection != null && SelectedSection.Entity != null && SelectedSection.Entity.MappedComponents != null && SelectedSection.Entity.MappedComponents.Any() ? SelectedSection.Entity.MappedComponents.Select(c => c.PtrId).ToList() : null;
                var componentList = components.Result.Select(x => new InspectionComponentSearchResponseViewModel(this.NavigationContext, x, false, componentIds)
                {
                    OnSelected = RaiseOnComponentSelectionChange
                }).ToList();
                // OrderByDescending is stable, so selected items move to the top of the page and
                // keep their relative order; for example [A, B*, C] becomes [B*, A, C]. The
                // ordering applies within this page only, and the paging totals are passed through
                // from the response.
                return new ScrollResult<List<InspectionComponentSearchResponseViewModel>>(componentList.OrderByDescending(x => x.IsSelected).ToList(), components.TotalPages, components.TotalRecords, components.PageSize, components.PageNumber);
            }
            return ScrollResult<List<InspectionComponentSearchResponseViewModel>>.EmptyResult();

        }

        /// <summary>
        /// The request is stored before the refresh so that the next GetItems searches with it.
        /// </summary>
        public void RefreshComponentDetails(InspectionComponentSearchRequest searchRequest)
        {
            _searchRequest = searchRequest;
            this.Refresh();
        }

        /// <summary>
        /// The callback is looked up on each call rather than captured when the items are created.
        /// </summary>
        private void RaiseOnComponentSelectionChange(InspectionComponentSearchResponseViewModel selectedComponent)
        {
            if (OnComponentSelectionChange != null)
            {
                OnComponentSelectionChange(selectedComponent);
            }
        }

        /// <summary>
        /// With items loaded, ToList takes a snapshot of Items before SetStartMarkDirty is called
        /// on each one. With no items, the label depends on the section: a top-level section asks
        /// the user to pick a sub section, and a sub section reports that nothing was found. With
        /// no section selected, nothing changes.
        /// </summary>
        public void OnAllDataLoaded()
        {
            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(x => x.SetStartMarkDirty());
            }
            else
            {
                if (SelectedSection != null)
                {
                    if (SelectedSection.IsSection)
                    {
                        _noItemsLabelText = "Select sub section area to get component list.";
                    }
                    else if (SelectedSection.IsSubSection || SelectedSection.IsHierrachySubSection)
                    {
                        _noItemsLabelText = "No items found.";
                    }
                    RaisePropertyChanged(() => NoItemsLabelText);
                }
            }
        }
        /// <summary>
        /// Dropping the callback stops items from reaching the former subscriber after teardown.
        /// </summary>
        public override void Cleanup()
        {
            OnComponentSelectionChange = null;
            base.Cleanup();
        }
        #endregion Methods
    }
}
