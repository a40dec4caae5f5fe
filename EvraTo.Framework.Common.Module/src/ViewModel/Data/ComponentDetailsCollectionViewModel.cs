/*
 * Pages the component search results for one vessel and marks which components are selected or may
 * be selected. RefreshComponentDetails stores the search criteria and restarts paging. The base
 * then calls GetItems for each page, which queries the vessel service, wraps each row, applies the
 * HDM-link and preselection rules, and hands the page to SetCurrentInstanceSelection. Each wrapped
 * row reports its own selection changes back through SelectionChanged. Cleanup detaches every
 * delegate and the stored criteria.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{

    /// <summary>
    /// ViewModel containing the details of components for a virtual master
    /// </summary>
    public class ComponentDetailsCollectionViewModel : BaseScrollCollection<HierarchyExplorerSearchResponseViewModel>
    {
        /// <summary>
        /// Public delegate fields that the owner assigns; Cleanup sets all three to null.
        /// </summary>
        public System.Action SelectedItemChanged;

        public System.Action<HierarchyExplorerSearchResponseViewModel> SelectionChanged;

        public System.Action<List<HierarchyExplorerSearchResponseViewModel>> SetCurrentInstanceSelection;

        private bool _isDisableComponent;

        /// <summary>
        /// Component ids to show as preselected; compared by exact string match against each row's
        /// ComponentId.
        /// </summary>
        private List<string> _selectedComponents;

        private string _vesselId;

        private HierarchyExplorerSearchRequest _searchRequest;

        private bool _isLinkedHDMComponentDisable;

        /// <summary>
        /// Sets AutoPage to true for this runtime constructor; the design-time constructor leaves
        /// it as the base sets it.
        /// </summary>
        public ComponentDetailsCollectionViewModel(INavigationContext navigationContext, string vesselId, List<string> selectedComponents, bool isDisableComponent, bool isLinkedHDMComponentDisable) : base(navigationContext)
        {
            this._vesselId = vesselId;
            this._selectedComponents = selectedComponents;
            this._isDisableComponent = isDisableComponent;
            this.AutoPage = true;
            this._isLinkedHDMComponentDisable = isLinkedHDMComponentDisable;
        }

        /// <summary>
        /// Design-time constructor: when IsInDesignMode is true it adds one hard-coded, preselected
        /// component, so a designer shows a sample row.
        /// </summary>
        public ComponentDetailsCollectionViewModel() : base(Services.Default.NavigationContext.DesignContext())
        {
            if(IsInDesignMode)
            {
                var designNavContext = Services.Default.NavigationContext.DesignContext();

                var component = new HierarchyExplorerSearchResponseViewModel(new HierarchyExplorerSearchResponse
                {
                    ComponentClassCode = "CAO234",
                    ComponentId = "S_ARTN007957",
                    ComponentName = "Main engine",
                    Designer = "Acme Designer Co. Op",
                    IsActive = true,
                    ComponentType="Acme Type Co. Op",
                    Maker = "Acme Maker Co. Op",
                    IsCritical = true,
                    Position = "Upper deck"
                },designNavContext);  

                component.IsComponentSelected = true;
                this.Add(component);
            }
        }

        /// <summary>
        /// Searches again from the first page with the given criteria.
        /// </summary>
        public void RefreshComponentDetails(HierarchyExplorerSearchRequest searchRequest)
        {
            // The criteria must be stored before Refresh, since GetItems reads _searchRequest when
            // the pages reload.
            this._searchRequest = searchRequest;
            this.Refresh();
        }

        /// <summary>
        /// Get items (Components) for a particular vessel
        /// </summary>
        protected override async Task<ScrollResult<List<HierarchyExplorerSearchResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // With a blank or whitespace vessel id no call is made and the page is empty. The id
            // here only gates the search; the query itself comes from _searchRequest, which may
            // still be null.
            if (!string.IsNullOrWhiteSpace(this._vesselId))
            {
                this.AddIsBusy();
                EvraTo.DataServices.Shared.PagedResponse<List<HierarchyExplorerSearchResponse>> result = null;
                // Busy is added before the call and removed in finally, so the count stays
                // balanced on success, cancellation or error; a cancellation leaves result null
                // and yields an empty page.
                try
                {
                    var corePgedRequest = new CorePagedRequest<HierarchyExplorerSearchRequest>(request, this._searchRequest);
                    result = await this.VMService.DataService.VesselServiceCoreAPI.SearchComponent(corePgedRequest, token);

                }
                catch (System.OperationCanceledException ex) { }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (result != null && result.Result != null)
                {
                    var data = result.Result.Select(x => new HierarchyExplorerSearchResponseViewModel(x,this.NavigationContext) { SelectionChanged = new System.Action<HierarchyExplorerSearchResponseViewModel>(this.RaiseSelectionChanged) }).ToList();

                    // Rows linked to an HDM component are made unselectable; IsHDMComponentLinked
                    // is compared with true, so only true counts.
                    if (this._isLinkedHDMComponentDisable)
                    {
                        data.Where(e => e.IsHDMComponentLinked == true).ToList().ForEach(x =>
                        {
                            x.IsComponentSelectable = false;
                        });
                    }

                    // Runs after the HDM step and overwrites it for preselected rows: both
                    // IsComponentSelected and IsComponentSelectable become !_isDisableComponent.
                    // With _isDisableComponent false, a preselected HDM-linked row ends up
                    // selected and selectable; with true, every preselected row is unselected and
                    // locked.
                    if (this._selectedComponents != null && this._selectedComponents.Any())
                    {
                        data.Where(y => this._selectedComponents.Contains(y.ComponentId)).ToList().ForEach(x =>
                        {                                                     
                            x.IsComponentSelected = x.IsComponentSelectable = !this._isDisableComponent;
                        });
                    }

                    // Receives the whole page list before it is returned, after the selection
                    // flags are set.
                    if (this.SetCurrentInstanceSelection != null)
                    {
                        SetCurrentInstanceSelection(data);
                    }

                    return new ScrollResult<List<HierarchyExplorerSearchResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }

            return ScrollResult<List<HierarchyExplorerSearchResponseViewModel>>.EmptyResult();
        }

        private void RaiseSelectionChanged(HierarchyExplorerSearchResponseViewModel component)
        {
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged(component);
            }
        }

        private void RaiseSelectedItemChanged()
        {
            if (this.SelectedItemChanged != null)
            {
                this.SelectedItemChanged();
            }
        }

        public override void Cleanup()
        {
            this._searchRequest = null;
            this.SelectedItemChanged = null;
            this.SelectionChanged = null;
            this.SetCurrentInstanceSelection = null;
            base.Cleanup();
        }

    }
}
