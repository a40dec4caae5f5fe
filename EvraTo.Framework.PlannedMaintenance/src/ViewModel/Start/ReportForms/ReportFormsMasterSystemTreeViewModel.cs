/*
 * Lets the user pick a node in a vessel's system-area tree as the place to map a report form, then
 * opens the mapping form for that node's category and closes. RefreshAsync reads the vessel and
 * starting area from a parameter dictionary, reads a vessel attribute that picks the tree variant,
 * loads the root node and fetches the starting area's ancestor path.
 * SetSelectedCategoryComponentTree walks down that path by selecting matching nodes, whose child
 * loads fire the walk again. The _isInitialLoad and _isSelectionChanged flags, shared by these
 * steps, decide where the walk looks and when Select is enabled.
 */
using GalaSoft.MvvmLight.Command;

using System;
using System.Collections.Generic;
 
using System.Linq;
using System.Threading.Tasks;
using System.Threading;

using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.View;
using EvraTo.Framework.Common.ViewModel;
 

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportForms
{
    public class ReportFormsMasterSystemTreeViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set from the TopSystemAreaId parameter; when present, RefreshAsync selects the top-level
        /// node with this SyaId instead of walking the area path.
        /// </summary>
        private string _syaId;
        private string _systemAreaId;
        private string _previousSystemAreaId;


        private INavigationContext _parentNavigationContext;
        private string _vesselId;
        private string _parentId;
        /// <summary>
        /// Ancestor path of the starting area, ordered by descending Index; its trimmed
        /// SystemAreaIds are the targets SetSelectedCategoryComponentTree matches against node
        /// CategoryIds.
        /// </summary>
        private List<SystemAreaHierarchyResponseViewModel> _systemAreaHierarchyList = null;
        /// <summary>
        /// True from the start of RefreshAsync until the first pass of
        /// SetSelectedCategoryComponentTree ends; while true, selection changes do not count as
        /// user choices and the walk searches the top-level nodes instead of the selected node's
        /// children.
        /// </summary>
        private bool _isInitialLoad = false;
        private UserMenuItem _selectedVessel;
        private string _hierarchyTemplateId;
        /// <summary>
        /// Set by CheckNewSysteamAreaComponentTreeApplicable and copied into every tree search
        /// request.
        /// </summary>
        private bool _useTreeWithComponentHierarchy;
        /// <summary>
        /// Must be true for CanSelect to enable the Select command; set by selection changes made
        /// outside the initial load and by the TopSystemAreaId branch of RefreshAsync.
        /// </summary>
        private bool _isSelectionChanged = false;

        public List<SystemAreaHierarchyResponseViewModel> SystemAreaHierarchyList
        {
            get
            {
                return _systemAreaHierarchyList;
            }
            set
            {
                Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value);
            }
        }


        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get
            {
                return _categoryComponent;
            }
            set
            {
                Set(() => CategoryComponent, ref _categoryComponent, value);
            }
        }

        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get { return _selectedCategoryComponent; }
            set
            {
                // Set returns true only when the value changes, so reselecting the same node
                // neither marks a change nor reloads children. The child load is started without
                // being awaited, so the setter returns before the children arrive; setting null
                // also lands here, but GetChildComponents then does nothing.
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    if (!_isInitialLoad)
                    {
                        _isSelectionChanged = true;
                    }
                    var t = GetChildComponents();
                }
            }
        }
       
        public ReportFormsMasterSystemTreeViewModel()
            : base("Hierarchy Explorer", "Hierarchy Explorer", null)
        {
            // Only the designer gets sample data; at run time the collections stay null until
            // RefreshAsync fills them.
            if (IsInDesignMode)
            {
                var designContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(designContext);
                ComponentCategoryTreeResponseViewModel _categoryComponent = new ComponentCategoryTreeResponseViewModel(new Contracts.Custom.PlannedMaintenance.ComponentCategoryTreeResponse() { Name = "All" }, designContext)
                {
                    ChildCategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(designContext, new List<ComponentCategoryTreeResponseViewModel>()
                    {
                        new ComponentCategoryTreeResponseViewModel(new Contracts.Custom.PlannedMaintenance.ComponentCategoryTreeResponse(){ Name  = "Category1"},designContext),
                        new ComponentCategoryTreeResponseViewModel(new Contracts.Custom.PlannedMaintenance.ComponentCategoryTreeResponse(){ Name  = "Category2", ComponentId = "GLAS000001"},designContext),
           
                    })
                };
 

                CategoryComponent.Add(_categoryComponent);
                SystemAreaHierarchyList = new List<SystemAreaHierarchyResponseViewModel>()
                {
                    new SystemAreaHierarchyResponseViewModel(new Contracts.Custom.PlannedMaintenance.SystemAreaHierarchyResponse(){ SystemArea = "Main Engine"},designContext),
                    new SystemAreaHierarchyResponseViewModel(new Contracts.Custom.PlannedMaintenance.SystemAreaHierarchyResponse(){ SystemArea = "Cylinder Units" }, designContext),
                };


            }


        }

        private RelayCommand _selectCommand;
        public RelayCommand SelectCommand
        {
            get
            {
                // Created lazily on first access, so this getter never returns null.
                return (_selectCommand = _selectCommand ?? new RelayCommand(Select, CanSelect));
            }
        }
        /// <summary>
        /// Loads the children of whichever node is selected when it runs, using the vessel and tree
        /// settings captured by RefreshAsync; with no vessel id nothing is requested. Afterwards
        /// CanSelect is re-evaluated, since the selected node's data may have changed.
        /// </summary>
        async Task GetChildComponents()
        {
            if (SelectedCategoryComponent != null)
            {

                CancellationToken token = GetCurrentCancellationToken();

                SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest()
                {
                    VesselId = _vesselId,
                    ShowMasterTree = false,
                    RefreshTree = false,
                    HierarchyTemplateId = _hierarchyTemplateId,
                    UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                };
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // WhenAll over a single task just awaits it; cancellation comes through the
                    // token current at the time of the call.
                    await Task.WhenAll(SelectedCategoryComponent.RefreshPMSSystemAreaTree(searchRequest, token));

                    RaiseCommandChanges();
                }


            }
        }
      
        /// <summary>
        /// Advances the walk along the area path by one level per call.
        /// </summary>
        void SetSelectedCategoryComponentTree()
        {

            // The selected node, whose children have just loaded, takes part in the walk only once.
            if (SelectedCategoryComponent != null)
            {
                SelectedCategoryComponent.OnChildCategoryComponentLoaded -= SetSelectedCategoryComponentTree;
            }
            // With no area path nothing is selected and the walk ends, but the initial-load flag
            // is still cleared below.
            if (_systemAreaHierarchyList != null && _systemAreaHierarchyList.Any())
            {


                ComponentCategoryTreeResponseViewModel _selectedVirtualGroup = null;

                if (_isInitialLoad)
                {
                    // First pass: searches the top-level nodes for one whose CategoryId equals any
                    // trimmed, non-blank SystemAreaId of the path. Only the path side is trimmed,
                    // so a path id ' 42 ' matches a CategoryId '42', but a CategoryId '42 ' does
                    // not match it.
                    _selectedVirtualGroup = CategoryComponent.Where(x => _systemAreaHierarchyList.Where(z => !string.IsNullOrWhiteSpace(z.SystemAreaId)).Select(y => y.SystemAreaId.Trim()).ToList().Contains(x.CategoryId)).FirstOrDefault();

                }
                else
                {
                    // Later passes search only the children of the node just selected, so the walk
                    // follows one branch downward and the first match in child order wins.
                    _selectedVirtualGroup = SelectedCategoryComponent.ChildCategoryComponent.Where(x => _systemAreaHierarchyList.Where(z => !string.IsNullOrWhiteSpace(z.SystemAreaId)).Select(y => y.SystemAreaId.Trim()).ToList().Contains(x.CategoryId)).FirstOrDefault();

                }
                if (_selectedVirtualGroup != null)
                {
                    // The handler is attached before the selection, which starts this node's child
                    // load, so the next pass runs when this node reports its children loaded; a
                    // node with no matching child ends the walk.
                    _selectedVirtualGroup.OnChildCategoryComponentLoaded += SetSelectedCategoryComponentTree;
                    SelectedCategoryComponent = _selectedVirtualGroup;
                }

            }
            // Cleared after the first pass; because the selection above runs before this line, the
            // first selected node does not set _isSelectionChanged, while nodes selected by later
            // passes do.
            _isInitialLoad = false;
        }

 
        /// <summary>
        /// Enabled only after a counted selection change, and only for a node with at least one of
        /// ComponentId, CategoryId or ParentId, or with a SyaId. A node with a SyaId passes here
        /// but Select still rejects it with a message.
        /// </summary>
        private bool CanSelect()
        {
            return SelectedCategoryComponent != null && _isSelectionChanged && (!(string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId)
                        && string.IsNullOrWhiteSpace(SelectedCategoryComponent.CategoryId)
                        && string.IsNullOrWhiteSpace(SelectedCategoryComponent.ParentId)) || !string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId));
        }
        private void Select()
        {
            if (SelectedCategoryComponent == null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Please select category for report forms");
                return;
            }
            if(!string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Report form cannot be added to the top level.");
                return;
            }
            // && binds tighter than ||, so the node is rejected when CategoryId equals ParentId
            // after trimming (for example '7 ' and ' 7'), or when ParentId is blank whatever
            // CategoryId holds.
            if (!string.IsNullOrWhiteSpace(SelectedCategoryComponent.CategoryId) && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.ParentId)
                && SelectedCategoryComponent.CategoryId.Trim() == SelectedCategoryComponent.ParentId.Trim() || string.IsNullOrWhiteSpace(SelectedCategoryComponent.ParentId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Report form cannot be added to the top level.");
                return;
            }

            // Only CategoryId and the vessel id go to the mapping form, with the context taken
            // from the ParentNavigationContext parameter.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateReportFormMapForm(_parentNavigationContext, SelectedCategoryComponent.CategoryId, _vesselId);
           
            CloseAfterSave();

        }

        /// <summary>
        /// Sets _useTreeWithComponentHierarchy from the vessel's UseNewSystemAreaComponentTree
        /// attribute. A blank vessel id, a cancelled request or a missing attribute all leave it
        /// false; exceptions other than cancellation propagate after the busy count is released.
        /// </summary>
        async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId,  CancellationToken token)
        {
            List<Contracts.Custom.Common.VesselSpecificAttribute> vesselSpecificAttribute = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {

                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest() { VesselId = vesselId, AttributeType = new List<VesselSpecificAttributeType>() { VesselSpecificAttributeType.UseNewSystemAreaComponentTree } }, token);
                }

            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            // The first attribute whose lookup code matches the requested type decides the flag; a
            // null ValueBit counts as false.
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.UseNewSystemAreaComponentTree)))
            {


                var specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.UseNewSystemAreaComponentTree));
                if (specificAttribute != null && specificAttribute.ValueBit.HasValue)
                {
                    _useTreeWithComponentHierarchy = specificAttribute.ValueBit.Value;
                }
                else
                {
                    _useTreeWithComponentHierarchy = false;
                }
            }
            else
            {
                _useTreeWithComponentHierarchy = false;
            }

        }







        /// <summary>
        /// Reading SelectCommand creates it if needed, so the null check never skips the CanExecute
        /// refresh.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SelectCommand != null)
            {
                SelectCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Expects a Dictionary&lt;string, object&gt; with the keys SelectedVessel, ParentId,
        /// CategoryId, TopSystemAreaId and ParentNavigationContext; the indexer throws
        /// KeyNotFoundException when one is absent, while any other parameter type skips them all
        /// and keeps the previous values.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            _isInitialLoad = true;
            CancellationToken token = GetCurrentCancellationToken();

            Dictionary<string, object> param = parameter as Dictionary<string, object>;

            string vesselName = null;
            if (param != null)
            {

                _selectedVessel = param["SelectedVessel"] as UserMenuItem;
                // Convert.ToString turns a null value into an empty string, which the later
                // IsNullOrWhiteSpace checks treat as absent.
                _parentId = Convert.ToString(param["ParentId"]);
                _systemAreaId = Convert.ToString(param["CategoryId"]);
                _previousSystemAreaId = Convert.ToString(param["CategoryId"]);
                _syaId = Convert.ToString(param["TopSystemAreaId"]);
                _parentNavigationContext = (INavigationContext)param["ParentNavigationContext"];
                if (_selectedVessel != null)
                {
                    _vesselId = _selectedVessel.Identifier;
                    vesselName = _selectedVessel.DisplayText;


                }



            }

            AddIsBusy();
            try
            {

            // Runs first because the flag it sets goes into the search request built below.
            await CheckNewSysteamAreaComponentTreeApplicable(_vesselId, token);


            var _categoryComponent = new ComponentCategoryTreeResponseViewModel(new Contracts.Custom.PlannedMaintenance.ComponentCategoryTreeResponse() { Name = vesselName}, NavigationContext);
            // The root's children-loaded event drives the first walk step through
            // SetSelectedCategoryComponentTree.
            _categoryComponent.OnChildCategoryComponentLoaded += SetSelectedCategoryComponentTree;
            if (CategoryComponent == null)
            {
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
            }
            // With no starting area, or when the service returns null, SystemAreaHierarchyList
            // keeps its earlier contents and still steers the walk.
            if (!string.IsNullOrWhiteSpace(_systemAreaId))
            {

                List<Contracts.Custom.PlannedMaintenance.SystemAreaHierarchyResponse> areaPathList = new List<Contracts.Custom.PlannedMaintenance.SystemAreaHierarchyResponse>();
                areaPathList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(_systemAreaId, token);


                if (areaPathList != null)
                {

                    SystemAreaHierarchyList = new List<SystemAreaHierarchyResponseViewModel>(areaPathList.Select(x => new SystemAreaHierarchyResponseViewModel(x, NavigationContext)));
                    SystemAreaHierarchyList = SystemAreaHierarchyList.OrderByDescending(x => x.Index).ToList();


                }
            }


            // Old nodes are cleaned up before removal, leaving the new root as the only top-level
            // node.
            CategoryComponent.CleanupItems();
            CategoryComponent.Clear();
            CategoryComponent.Add(_categoryComponent);
            SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest()
            {
                VesselId = _vesselId,
                ShowMasterTree = false,
                RefreshTree = false,
                HierarchyTemplateId = _hierarchyTemplateId,
                UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
            };

            await Task.WhenAll(_categoryComponent.RefreshPMSSystemAreaTree(searchRequest, token));
            // With a TopSystemAreaId the matching top-level node is selected directly and counted
            // as a user selection; if none matches, null is selected. Otherwise the walk starts
            // from the top-level nodes.
            if (!string.IsNullOrWhiteSpace(_syaId))
            {
                 
                SelectedCategoryComponent  = CategoryComponent.FirstOrDefault(x => x.SyaId == _syaId);
                _isSelectionChanged = true; 
            }
            else
            {
                SetSelectedCategoryComponentTree();
            }

             
            }
            finally
            {
                RemoveIsBusy();
            }

        }



        /// <summary>
        /// Setting SelectedCategoryComponent to null goes through its setter, which starts
        /// GetChildComponents; that returns at once because nothing is selected.
        /// </summary>
        public override void Cleanup()
        {

            _selectCommand = null;
            if (this.SystemAreaHierarchyList != null)
            {
                this.SystemAreaHierarchyList.Clear();
                this.SystemAreaHierarchyList = null;
            }
            if (this.CategoryComponent != null)
            {
                this.CategoryComponent.Cleanup();
                this.CategoryComponent = null;
            }
            if (this.SelectedCategoryComponent != null)
            {
                this.SelectedCategoryComponent.Cleanup();
                this.SelectedCategoryComponent = null;
            }

            base.Cleanup();
        }
    }
}
