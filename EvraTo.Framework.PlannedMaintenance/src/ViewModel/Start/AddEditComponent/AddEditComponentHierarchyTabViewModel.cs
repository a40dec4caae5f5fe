/*
 * Shows where one component sits in the planned-maintenance hierarchy, using the component, vessel
 * and system area ids taken from a ComponentMainViewModel. Refresh first reads the vessel's
 * UseTreeWithComponentHierarchy attribute into a flag. It then asks the vessel service for the
 * component hierarchy and turns the entry matching the component into the single root of
 * CategoryComponent. Selecting that root refreshes the node's system-area tree with a request that
 * carries the flag and the hierarchy template id, and then reloads ComponentList with a component
 * search built from the selected node. The ids, the flag and the selection are shared fields, and
 * each step reads what the step before it stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Component;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent
{
    public class AddEditComponentHierarchyTabViewModel : TabItemViewModel<ComponentMainViewModel>
    {
        #region properties

        /// <summary>
        /// Starts true, so the system-area tree is shown open until something sets it otherwise.
        /// </summary>
        private bool _isSystemAreaTreeOpen = true;
        private string _componentId;
        private string _systemAreaId;
        private string _vesselId;
        /// <summary>
        /// Given once by the constructor and passed unchanged in every system-area tree request.
        /// </summary>
        private string _hierarchyTemplateId;
        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        private bool _isPassengerVessel;
        /// <summary>
        /// Stays false until CheckNewSysteamAreaComponentTreeApplicable reads the vessel attribute,
        /// and every outcome there other than a true ValueBit leaves it false.
        /// </summary>
        private bool _useTreeWithComponentHierarchy = false;

        public bool IsSystemAreaTreeOpen
        {
            get { return _isSystemAreaTreeOpen; }
            set
            {
                Set(() => IsSystemAreaTreeOpen, ref _isSystemAreaTreeOpen, value);
            }
        }
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get { return _categoryComponent; }
            set
            {
                Set(() => CategoryComponent, ref _categoryComponent, value);
            }
        }
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get { return _selectedCategoryComponent; }
            set
            {
                // Set reports whether the stored value changed, so assigning the instance already
                // selected does not reload the children.
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    OnSelectedCategoryComponentChanged();
                }
            }
        }
        public bool IsPassengerVessel
        {
            get { return _isPassengerVessel; }
            set
            {
                Set(() => IsPassengerVessel, ref _isPassengerVessel, value);
            }
        }

        private ComponentScrollCollectionViewModel _componentList;
        public ComponentScrollCollectionViewModel ComponentList
        {
            get { return _componentList; }
            set { Set(() => ComponentList, ref _componentList, value); }
        }

        #endregion

        #region commands

        private RelayCommand<string> _navigateToMakerDetailsCommand;

        public RelayCommand<string> NavigateToMakerDetailsCommand
        {
            // Created on first read and cached; Cleanup drops the cached instance.
            get { return _navigateToMakerDetailsCommand ?? (_navigateToMakerDetailsCommand = new RelayCommand<string>(NavigateToMakerDetails)); }
        }
        #endregion

        /// <summary>
        /// Only the hierarchy template id is fixed here; the component, vessel and system area ids
        /// arrive later through Refresh.
        /// </summary>
        public AddEditComponentHierarchyTabViewModel(INavigationContext navigationContext, string hierarchyTemplateId) : base(navigationContext, "COMPONENT HIERARCHY", true, false)
        {
            _hierarchyTemplateId = hierarchyTemplateId;
        }

        /// <summary>
        /// The attribute check runs before the top-node load, and neither is awaited by the caller.
        /// Loading the top node sets the selection, which reads _useTreeWithComponentHierarchy, so
        /// the flag is loaded first.
        /// </summary>
        public override void Refresh(ComponentMainViewModel parameter)
        {
            ExtractParameter(parameter);
            InitialiseComponentList();
            var tasks = LoadAttributeThenTopNode();
        }

        private async Task LoadAttributeThenTopNode()
        {
            await CheckNewSysteamAreaComponentTreeApplicable();
            await GetComponentHierarchyTopNode();
        }

        private void InitialiseComponentList()
        {
            // Created once and reused by later refreshes; only Cleanup sets it back to null.
            if (ComponentList == null)
            {
                ComponentList = new ComponentScrollCollectionViewModel(NavigationContext);
            }
        }

        private void ExtractParameter(ComponentMainViewModel parameter)
        {
            // A null parameter keeps the ids from the previous refresh.
            if (parameter != null)
            {
                _componentId = parameter.PtrId;
                _vesselId = parameter.VesId;
                _systemAreaId = parameter.PgrId;
            }
        }
        private async Task GetComponentHierarchyTopNode()
        {
            AddIsBusy();
            List<ComponentHierarchyResponse> componentHierarchy = null;
            try
            {
                // Without both a component id and a vessel id no request is made, the result stays
                // null and the existing tree is left as it was.
                if (!string.IsNullOrWhiteSpace(_componentId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest
                    {
                        VesselId = _vesselId,
                        ComponentId = _componentId,
                        SystemAreaId = _systemAreaId
                    }, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // The busy count is released whether the call completes, is cancelled or throws; a
                // cancelled call leaves componentHierarchy null, so no node is added.
                RemoveIsBusy();
            }
            // The response can hold several entries, and only the first whose PtrId equals the
            // requested id becomes the root; for example, entries P1 and C7 with _componentId C7
            // give root C7.
            if (componentHierarchy != null && componentHierarchy.Any(x=>x.PtrId == _componentId))
            {
                AddComponentNode(componentHierarchy.FirstOrDefault(x=>x.PtrId == _componentId));
            }
        }
        private void AddComponentNode(ComponentHierarchyResponse topComponent)
        {
            if (topComponent == null)
                return;

            // The property is set so a property-changed notification is raised for
            // CategoryComponent when it is first created here.
            if (_categoryComponent == null)
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(NavigationContext);

            _categoryComponent.Clear();

            // Maps response fields into the tree node: PgrId becomes CategoryId, PtrId becomes
            // ComponentId and TopSystemAreaId becomes SyaId.
            _categoryComponent.Add(
                new ComponentCategoryTreeResponseViewModel(
                    new ComponentCategoryTreeResponse
                    {
                        CategoryId = topComponent.PgrId,
                        ComponentId = topComponent.PtrId,
                        SyaId = topComponent.TopSystemAreaId,
                        ParentId = topComponent.ParentId,
                        Name = topComponent.Name
                    }, NavigationContext));

            // Always selects the first node, which is the only one added; on a repeated refresh
            // the earlier node is replaced and the new one is selected.
            SelectedCategoryComponent = _categoryComponent.FirstOrDefault();
        }
        private void OnSelectedCategoryComponentChanged()
        {
            // Not awaited, so the property setter returns before child loading ends.
            var tasks = GetChildComponents();
        }
        public async Task GetChildComponents()
        {
            // Returns at once when there is no selection.
            if (_selectedCategoryComponent == null)
                return;

            var systemAreaSearchRequest = GetSystemAreaTreeSearchRequest();
            // Null when no vessel id is known, and the component-list step below also needs a
            // vessel id, so nothing is loaded in that case.
            if (systemAreaSearchRequest != null)
            {
                AddIsBusy();
                await SelectedCategoryComponent.RefreshPMSComponentSystemAreaTree(systemAreaSearchRequest, GetCurrentCancellationToken());
                RemoveIsBusy();
            }

            if (_componentList != null && !string.IsNullOrWhiteSpace(_vesselId))
            {
                // Automatic paging is turned off for passenger vessels and on for all others.
                ComponentList.AutoPage = !_isPassengerVessel;
                ComponentList.VesselId = _vesselId;
                // The search is built from the node selected at this moment.
                ComponentList.RefreshComponentDetails(GetSearchRequestForComponent());
            }
        }
        private SystemAreaTreeSearchRequest GetSystemAreaTreeSearchRequest()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                // ShowMasterTree and RefreshTree are always false here, while the vessel attribute
                // flag and the template id vary.
                return new SystemAreaTreeSearchRequest()
                {
                    VesselId = _vesselId,
                    ShowMasterTree = false,
                    RefreshTree = false,
                    HierarchyTemplateId = _hierarchyTemplateId,
                    ModuleId = EnumsHelper.GetKeyValue(VesselModules.PMS),
                    UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                };
            }
            return null;
        }   
        private SearchComponentsRequest GetSearchRequestForComponent()
        {
            var request = new SearchComponentsRequest
            {
                VesselId = _vesselId
            };

            if (SelectedCategoryComponent != null)
            {
                // When the node has no SyaId, its CategoryId is sent as SyatemAreaId; otherwise
                // SyatemAreaId is null and SyaId travels only as TopSystemAreaId. For example,
                // SyaId empty with CategoryId G4 sends SyatemAreaId G4, while SyaId T2 sends
                // SyatemAreaId null and TopSystemAreaId T2.
                request.SyatemAreaId = string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId)
                ? SelectedCategoryComponent.CategoryId
                : null;
                request.ComponentId = SelectedCategoryComponent.ComponentId;
                request.TopSystemAreaId = SelectedCategoryComponent.SyaId;
                // A parent component id, when present, replaces the node's own ComponentId in the
                // search.
                if (!string.IsNullOrWhiteSpace(SelectedCategoryComponent.ParentComponentId))
                {
                    request.ComponentId = SelectedCategoryComponent.ParentComponentId;
                }
            }

            // The remaining filters are reset to fixed values on every call: the text filters are
            // null, full-text search is on for name and class code, and IsCritical, IsAssigned and
            // OnlyWithClassCode are -1.
            request.ComponentName = null;
            request.ClassCode = null;
            request.ModuleId = EnumsHelper.GetKeyValue(VesselModules.PMS);
            request.AlternativeType = null;
            request.EquipmentCategory = null;
            request.DesignerId = null;
            request.MakerId = null;
            request.ModelId = null;
            request.IsFullTextSearch = true;
            request.IsFullTextSearchForClassCode = true;
            request.IsCritical = -1;
            request.IsAssigned = -1;
            request.AlternativeNumber = null;
            request.OnlyWithClassCode = -1;
            request.IsHDMComponentLinked = false;
            request.ConditionId = null;

            return request;
        }
        private async Task CheckNewSysteamAreaComponentTreeApplicable()
        {
            List<EvraTo.Contracts.Custom.Common.VesselSpecificAttribute> vesselSpecificAttribute = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest()
                    {
                        VesselId = _vesselId,
                        AttributeType = new List<VesselSpecificAttributeType>() {
                            VesselSpecificAttributeType.UseTreeWithComponentHierarchy
                        }
                    }, GetCurrentCancellationToken());
                }

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The flag takes the ValueBit of the first attribute whose lookup code matches
            // UseTreeWithComponentHierarchy; no vessel id, a cancelled call, no match or a null
            // ValueBit all give false.
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.UseTreeWithComponentHierarchy)))
            {
                var specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.UseTreeWithComponentHierarchy));
                if (specificAttribute != null &&
                    specificAttribute.ValueBit != null)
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
        private void NavigateToMakerDetails(string makerId)
        {
            // The maker id from the command parameter is passed on unchanged.
            VMService.ModuleNavigationService.Common.NavigateToMakerDetailsView(NavigationContext, makerId);
        }
        public override void Cleanup()
        {
            if (ComponentList != null)
            {
                ComponentList.Cleanup();
                ComponentList = null;
            }
            if (SelectedCategoryComponent != null)
            {
                SelectedCategoryComponent.Cleanup();
                // Clearing the selection runs the change handler, and GetChildComponents then
                // returns at once because nothing is selected.
                SelectedCategoryComponent = null;
            }
            if (_navigateToMakerDetailsCommand != null)
            {
                _navigateToMakerDetailsCommand = null;
            }
            base.Cleanup();
        }
    }
}
