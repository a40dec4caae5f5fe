/*
 * Shows a vessel's system areas and components as a tree in a popup, lets the user pick a node,
 * and sends that choice back through the MvvmLight messenger. RefreshAsync reads its settings from
 * a parameter dictionary, sets the title, and builds one root node named after the vessel. It then
 * checks a vessel attribute that decides which tree layout to request, and loads the root's
 * children through a loader chosen by the origin module. It can then walk down to a known system
 * area, and it creates a component lookup. Selecting a node loads that node's children. Both walks
 * use the _selectedCategoryComponent field as a cursor and raise one property change at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Vessel
{
    public partial class SystemAreaComponentTreeViewModel : BaseNavigationViewModel
    {
        private string _vesselId;
        private string _vesselName;
        private string _systemAreaId;
        private bool _isChangingSystemArea;
        private bool _isComponentSelectionMandatory;
        /// <summary>
        /// Read from the optional "MessengerToken" key; the empty string is used when the key is
        /// absent.
        /// </summary>
        private string _messengerToken;
        /// <summary>
        /// Chooses which of the four tree loaders fills a node's children; when it is blank or
        /// matches none of the four module keys, no children are loaded.
        /// </summary>
        private string _popupOriginModule;
        /// <summary>
        /// When non-blank, Select uses it as the messenger token for the reply, in preference to
        /// "ChangedSystemArea".
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Read from the "HazOccId" key and sent back under the same key by Select.
        /// </summary>
        private string _imrId;
        /// <summary>
        /// Only when this is non-blank does GetSystemAreaHierarchy ask the service for a system
        /// area path.
        /// </summary>
        private string _pgrId;
        private bool _locateSystemArea;
        private string _hierarchyTemplateId;
        /// <summary>
        /// Set by CheckNewSysteamAreaComponentTreeApplicable before any children are loaded, and
        /// passed to every tree loader call.
        /// </summary>
        private bool _useTreeWithComponentHierarchy;
        /// <summary>
        /// The located component's path, sorted by Index descending; GetSelectedComponentPathList
        /// fills it and TraverseThroughComponentAreaList walks it.
        /// </summary>
        private List<ComponentHierarchyResponse> _componentHierarchy;
        /// <summary>
        /// Set from the lookup callback; GetSelectedComponentPathList does nothing while it is
        /// null.
        /// </summary>
        private string _componentId;

        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get => _categoryComponent;
            set
            {
                Set(nameof(CategoryComponent), ref _categoryComponent, value);
            }
        }

        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get => _selectedCategoryComponent;
            set
            {
                // Set returns true only when the value actually changed, so choosing the same node
                // again does not reload its children.
                if (Set(nameof(SelectedCategoryComponent), ref _selectedCategoryComponent, value))
                {
                    if (SelectedCategoryComponent != null)
                    {
                        // Writes the backing field directly, so no SystemAreaId change
                        // notification is raised here.
                        _systemAreaId = SelectedCategoryComponent.CategoryId;
                        #pragma warning disable 4014
                        // Not awaited: the setter returns before the children arrive, and
                        // GetChildComponents raises command changes again once they are loaded.
                        GetChildComponents();
                        #pragma warning restore 4014
                    }
                    // Runs for a null selection as well, so Select becomes disabled once nothing
                    // is selected.
                    RaiseCommandChanges();
                }
            }
        }

        
        private ComponentLookupControlViewModel _componentNameLookup;

        public ComponentLookupControlViewModel ComponentNameLookup
        {
            get => _componentNameLookup;
            set
            {
                Set(nameof(ComponentNameLookup), ref _componentNameLookup, value);
            }
        }
        
        private RelayCommand _selectCommand;
        
        /// <summary>
        /// Created on first access; CanSelect is re-evaluated whenever RaiseCommandChanges runs.
        /// </summary>
        public RelayCommand SelectCommand => _selectCommand ?? (_selectCommand = new RelayCommand(Select, CanSelect));
        
        private RelayCommand _locateComponentCommand;
        
        public RelayCommand LocateComponentCommand => _locateComponentCommand ?? (_locateComponentCommand = new RelayCommand(LocateComponent, CanLocateComponent));

        public SystemAreaComponentTreeViewModel() : base("", "", null)
        {
            // Sample nodes are added only for the designer; at runtime CategoryComponent stays
            // null until SetSystemAreaTree creates it.
            if (IsInDesignMode)
            {
                var itemOne = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name = "CHAMPION PRINCESS" }, NavigationContext);

                if (CategoryComponent == null)
                {
                    CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                }

                CategoryComponent.Add(itemOne);
                CategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name = "Main Engine" }, NavigationContext));
                CategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name = "Electrical Power Plants" }, NavigationContext));
            }
        }


        public override async Task RefreshAsync(object parameter)
        {
            // A null parameter leaves the view model untouched: no title, no tree and no lookup.
            if (parameter != null)
            {
                // When the parameter is not a dictionary, the fields keep their earlier values,
                // but the title and tree are still built from them.
                if (parameter is Dictionary<string, object> refreshParameter)
                {
                    // These five keys are read without ContainsKey, so each must be present; the
                    // two bool casts also need boxed bool values.
                    _vesselName = refreshParameter["VesselName"] as string;
                    _vesselId = refreshParameter["VesselId"] as string;
                    _isChangingSystemArea = (bool)refreshParameter["ChangeSystemArea"];
                    _isComponentSelectionMandatory = (bool)refreshParameter["ComponentSelectionMandatory"];
                    _messengerToken = refreshParameter.ContainsKey("MessengerToken") ? refreshParameter["MessengerToken"] as string : "";
                    _popupOriginModule = refreshParameter["SystemAreaOriginModule"] as string;
                    _parentId = refreshParameter.ContainsKey("ParentId") ? refreshParameter["ParentId"] as string : string.Empty;
                    _imrId = refreshParameter.ContainsKey("HazOccId") ? refreshParameter["HazOccId"] as string : string.Empty;
                    _pgrId = refreshParameter.ContainsKey("PgrId") ? refreshParameter["PgrId"] as string : string.Empty;
                    // Convert.ToBoolean also accepts strings such as "true", and a null value
                    // gives false.
                    _locateSystemArea = refreshParameter.ContainsKey("LocateSystemArea") ? Convert.ToBoolean(refreshParameter["LocateSystemArea"]) : false;
                    // Convert.ToString turns a present but null value into an empty string; an
                    // absent key gives null.
                    _hierarchyTemplateId = refreshParameter.ContainsKey("HierarchyTemplateId") ? Convert.ToString(refreshParameter["HierarchyTemplateId"]) : null;
                }

                if (_isChangingSystemArea)
                {
                    Title = _isComponentSelectionMandatory ? "Change Component" : "Change System Area / Component";
                    Description = _isComponentSelectionMandatory ? "Change Component" : "Change System Area / Component";
                }
                else
                {
                    Title = "Hierarchy Explorer";
                    Description = "Hierarchy Explorer";
                }

                // Must finish before the locate step, because the walk starts from the root that
                // this call adds and relies on _useTreeWithComponentHierarchy, which this call
                // sets.
                await SetSystemAreaTree();

                if (_locateSystemArea)
                {
                    await GetSystemAreaHierarchy();
                }
                
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // Created only when a vessel id is known; its callback feeds _componentId,
                    // which LocateComponent uses.
                    ComponentNameLookup = new ComponentLookupControlViewModel(NavigationContext, _vesselId, null, OnComponentNameChanged)
                    {
                        EnableSearchByTypeDropdown = false
                    };
                }
            }
        }

        
        public override void RaiseCommandChanges()
        {
            // The property getters create the commands on first access, so reading them here also
            // creates them.
            if (SelectCommand != null)
            {
                SelectCommand.RaiseCanExecuteChanged();
            }

            if (LocateComponentCommand != null)
            {
                LocateComponentCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        
        private void Select()
        {
            if (SelectedCategoryComponent != null)
            {
                // "ParentId" carries this view model's own ID, not _parentId; the receiver uses it
                // to identify the sender.
                var input = new Dictionary<string, object>
                {
                    {"ComponentSelectionMandatory", _isComponentSelectionMandatory},
                    {"ComponentTreeResponse", SelectedCategoryComponent},
                    {"HazOccId", _imrId}, {"ParentId", ID}
                };

                // A parent token takes priority. Without one, a message goes out only in change
                // mode; otherwise nothing is sent.
                if (!string.IsNullOrWhiteSpace(_parentId))
                {
                    Messenger.Default.Send(input, _parentId);
                }
                else if (_isChangingSystemArea)
                {
                    Messenger.Default.Send(input, "ChangedSystemArea");
                }
            }

            // Runs even when nothing is selected or no message was sent, so the popup always
            // closes.
            Close();
        }

        private bool CanSelect()
        {
            // In mandatory mode, only a node with a component id can be chosen.
            if (_isComponentSelectionMandatory)
            {
                return SelectedCategoryComponent != null && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId);
            }
            else
            {
                // Otherwise, a node needs a category id, and it may not have a non-blank ParentId
                // equal, after trimming, to its own CategoryId. For example, with CategoryId "A",
                // ParentId "A " is refused, while "B" or a null parent is allowed.
                return SelectedCategoryComponent != null &&
                       !string.IsNullOrWhiteSpace(SelectedCategoryComponent.CategoryId) &&
                       (!(string.IsNullOrWhiteSpace(SelectedCategoryComponent.ParentId) || SelectedCategoryComponent.ParentId.Trim().Equals(SelectedCategoryComponent.CategoryId)) || string.IsNullOrWhiteSpace(SelectedCategoryComponent.ParentId));
            }
        }


        /// <summary>
        /// Fills the children of the current selection. The traversal methods depend on this
        /// reading the cursor field, through the getter, after they move it.
        /// </summary>
        private async Task GetChildComponents()
        {
            if (SelectedCategoryComponent != null)
            {
                // Takes the current token rather than creating one, so the calls share whatever
                // token is active.
                var token = GetCurrentCancellationToken();

                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    if (!string.IsNullOrWhiteSpace(_popupOriginModule))
                    {
                        if (_popupOriginModule == EnumsHelper.GetKeyValue(VesselModules.Inspection))
                        {
                            await SelectedCategoryComponent.RefreshInspectionComponentSystemAreaTree(_vesselId, token, false, _useTreeWithComponentHierarchy);
                        }
                        else if (_popupOriginModule == EnumsHelper.GetKeyValue(VesselModules.HazardOccurrence))
                        {
                            await SelectedCategoryComponent.RefreshHazOccComponentSystemAreaTree(_vesselId, token, false, _useTreeWithComponentHierarchy);
                        }
                        else if (_popupOriginModule == EnumsHelper.GetKeyValue(VesselModules.PlannedMaintenance))
                        {
                            // The PMS and Defect loaders take a request object. Both set
                            // ShowMasterTree and RefreshTree to false and pass the template id and
                            // the layout flag.
                            var searchRequest = new SystemAreaTreeSearchRequest
                            {
                                VesselId = _vesselId,
                                ShowMasterTree = false,
                                RefreshTree = false,
                                HierarchyTemplateId = _hierarchyTemplateId,
                                UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                            };
                            
                            await SelectedCategoryComponent.RefreshPMSComponentSystemAreaTree(searchRequest, token);
                        }
                        else if (_popupOriginModule == EnumsHelper.GetKeyValue(VesselModules.Defect))
                        {
                            var searchRequest = new SystemAreaTreeSearchRequest
                            {
                                VesselId = _vesselId,
                                ShowMasterTree = false,
                                RefreshTree = false,
                                HierarchyTemplateId = _hierarchyTemplateId,
                                UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                            };

                            await SelectedCategoryComponent.RefreshDefectComponentSystemAreaTree(searchRequest, token);
                        }
                    }

                    // Runs once a vessel id is set, even when no loader matched, so the commands
                    // reflect the loaded children.
                    RaiseCommandChanges();
                }
            }
        }

        private async Task SetSystemAreaTree()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                // The root node has only a name, the vessel name, and no ids; the walks start from
                // it as the first element of CategoryComponent.
                var categoryComponent = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = _vesselName }, NavigationContext);

                if (CategoryComponent == null)
                {
                    CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(NavigationContext);
                }

                // Adds to the existing collection without clearing it.
                CategoryComponent.Add(categoryComponent);

                var token = GetCurrentCancellationToken();
                
                // Must come before the loader calls, which all pass
                // _useTreeWithComponentHierarchy.
                await CheckNewSysteamAreaComponentTreeApplicable(_vesselId, token);

                if (!string.IsNullOrWhiteSpace(_popupOriginModule))
                {
                    if (_popupOriginModule == EnumsHelper.GetKeyValue(VesselModules.Inspection))
                    {
                        await categoryComponent.RefreshInspectionComponentSystemAreaTree(_vesselId, token, false, _useTreeWithComponentHierarchy);
                    }
                    else if (_popupOriginModule == EnumsHelper.GetKeyValue(VesselModules.HazardOccurrence))
                    {
                        await categoryComponent.RefreshHazOccComponentSystemAreaTree(_vesselId, token, false, _useTreeWithComponentHierarchy);
                    }
                    else if (_popupOriginModule == EnumsHelper.GetKeyValue(VesselModules.PlannedMaintenance))
                    {
                        var searchRequest = new SystemAreaTreeSearchRequest
                        {
                            VesselId = _vesselId,
                            ShowMasterTree = false,
                            RefreshTree = false,
                            HierarchyTemplateId = _hierarchyTemplateId,
                            UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                        };
                            
                        await categoryComponent.RefreshPMSComponentSystemAreaTree(searchRequest, token);
                    }
                    else if (_popupOriginModule == EnumsHelper.GetKeyValue(VesselModules.Defect))
                    {
                        var searchRequest = new SystemAreaTreeSearchRequest
                        {
                            VesselId = _vesselId,
                            ShowMasterTree = false,
                            RefreshTree = false,
                            HierarchyTemplateId = _hierarchyTemplateId,
                            UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                        };

                        await categoryComponent.RefreshDefectComponentSystemAreaTree(searchRequest, token);
                    }
                }
            }
        }

        /// <summary>
        /// A cleared lookup sets _componentId to null, so a later locate request fetches no new
        /// path.
        /// </summary>
        private void OnComponentNameChanged(BaseScrollItem<ComponentDetail> selectedComponent)
        {
            _componentId = selectedComponent != null && selectedComponent.Entity != null ? selectedComponent.Entity.ComponentId : null;
            // Updates LocateComponentCommand, whose CanExecute reads the lookup's SelectedItem.
            RaiseCommandChanges();
        }

        private async Task GetSystemAreaHierarchy()
        {
            AddIsBusy();

            // A fresh cancellation token is created for this request.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            
            List<SystemAreaHierarchyResponse> areaPathList = null;

            // A cancelled request is swallowed and leaves areaPathList null, so no walk happens.
            try
            {
                if (!string.IsNullOrWhiteSpace(_pgrId))
                    areaPathList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(_pgrId, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            
            

            if (areaPathList != null && areaPathList.Any())
            {
                // Sorting by Index descending means the entry with the highest Index is matched
                // first, against the root's children. For example, indices 0, 1, 2 are walked in
                // the order 2, 1, 0.
                areaPathList = areaPathList.OrderByDescending(areaPath => areaPath.Index).ToList();

                await TraverseThroughSystemAreaList(areaPathList);
            }
        }

        /// <summary>
        /// Walks down from the root one level per entry. Each step loads the cursor's children,
        /// then moves to the matching child, and the walk stops at the first entry with no match.
        /// For example, [{Index 1, no SystemAreaId, TopSystemAreaId "T1"}, {Index 0, SystemAreaId
        /// "S2"}] moves from the root to the child whose SyaId is "T1", then to its child whose
        /// CategoryId is "S2".
        /// </summary>
        private async Task TraverseThroughSystemAreaList(List<SystemAreaHierarchyResponse> areaPathList)
        {
            if (areaPathList == null || !areaPathList.Any())
                return;

            // Moves the field, not the property, so the setter does not start an extra un-awaited
            // load and does not change _systemAreaId.
            _selectedCategoryComponent = CategoryComponent.FirstOrDefault();

            foreach (var areaPath in areaPathList)
            {
                await GetChildComponents();

                // Entries without a SystemAreaId are matched on SyaId against their
                // TopSystemAreaId.
                if (string.IsNullOrWhiteSpace(areaPath.SystemAreaId))
                {
                    var topAreaChild = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(child => child.SyaId == areaPath.TopSystemAreaId);
                    if (topAreaChild == null)
                    {
                        break;
                    }
                    _selectedCategoryComponent = topAreaChild;
                }
                else if (_selectedCategoryComponent.ChildCategoryComponent.Any(child => child.CategoryId == areaPath.SystemAreaId))
                {
                    _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(child => child.CategoryId == areaPath.SystemAreaId);
                }
                else if (!_selectedCategoryComponent.ChildCategoryComponent.Any(child => child.CategoryId == areaPath.SystemAreaId))
                {
                    break;
                }
            }

            // A single notification at the end makes the UI show only the final node.
            RaisePropertyChanged(() => SelectedCategoryComponent);
        }

        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;

            AddIsBusy();

            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    // Only the one attribute type is requested, and only when a vessel id is
                    // given.
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest
                    {
                        VesselId = vesselId,
                        AttributeType = new List<VesselSpecificAttributeType> { VesselSpecificAttributeType.PlannedMaintenance_NewSystemAreaComponentTreeApplicable }
                    }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The flag comes from the attribute's ValueBit. It is false when the attribute is
            // missing, its ValueBit is null, the request was cancelled, or no vessel id was given.
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.PlannedMaintenance_NewSystemAreaComponentTreeApplicable)))
            {
                var  specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.PlannedMaintenance_NewSystemAreaComponentTreeApplicable));
                
                if(specificAttribute != null && specificAttribute.ValueBit.HasValue)
                    _useTreeWithComponentHierarchy = specificAttribute.ValueBit.Value;
                else
                    _useTreeWithComponentHierarchy = false;
            }
            else
            {
                _useTreeWithComponentHierarchy = false;
            }
        }


        private bool CanLocateComponent()
        {
            // Reads the lookup's selection directly, while the locate step itself uses
            // _componentId from the callback.
            return ComponentNameLookup != null && ComponentNameLookup.SelectedItem != null && ComponentNameLookup.SelectedItem.Entity != null;
        }

        /// <summary>
        /// RelayCommand takes a void action, so this async void method wraps the Task-based work.
        /// </summary>
        private async void LocateComponent()
        {
            await LocateComponentAsync();
        }

        private async Task LocateComponentAsync()
        {
            // The path must be fetched before the walk; when nothing comes back,
            // _componentHierarchy is null and the walk returns at once.
            await GetSelectedComponentPathList();
            await TraverseThroughComponentAreaList();
        }

        private async Task GetSelectedComponentPathList()
        {
            // Returns without touching _componentHierarchy.
            if (_componentId == null) return;

            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            var componentHierarchy = new List<ComponentHierarchyResponse>();

            try
            {
                // SystemAreaId is sent as null, so the path is looked up by vessel and component
                // only.
                componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest 
                {
                    VesselId = _vesselId, 
                    ComponentId = _componentId,
                    SystemAreaId = null
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled request leaves the empty list, and an empty or null result clears
            // _componentHierarchy.
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                _componentHierarchy = componentHierarchy.OrderByDescending(areaPath => areaPath.Index).ToList();
            }
            else
            {
                _componentHierarchy = null;
            }
        }

        /// <summary>
        /// Walks the component path from the root. Unlike the system area walk, an entry with no
        /// matching child leaves the cursor where it is, and the next entry reloads that same
        /// node's children.
        /// </summary>
        private async Task TraverseThroughComponentAreaList()
        {
            if (_componentHierarchy == null || !_componentHierarchy.Any())
                return;

            _selectedCategoryComponent = CategoryComponent.FirstOrDefault();

            foreach (var item in _componentHierarchy)
            {
                await GetChildComponents();

                // A null entry ends the walk without raising the selection change.
                if (item == null)
                    return;

                // Entries with a TopSystemAreaId and no PgrId move to the child with that SyaId.
                // When no child matches, the entry falls through to the PtrId check below.
                if (!string.IsNullOrWhiteSpace(item.TopSystemAreaId) && string.IsNullOrWhiteSpace(item.PgrId) && _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.SyaId == item.TopSystemAreaId))
                {
                    _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.SyaId == item.TopSystemAreaId);    
                }
                else if (!string.IsNullOrWhiteSpace(item.PtrId))
                {
                    // PtrId is matched against the children's ComponentId.
                    if (_selectedCategoryComponent.ChildCategoryComponent.Any(x => x.ComponentId == item.PtrId))
                    {
                        _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == item.PtrId);    
                    }
                }
                else if (!string.IsNullOrWhiteSpace(item.ParentId) || !string.IsNullOrWhiteSpace(item.PgrId))
                {
                    // A matching PgrId category takes priority over a ParentId component. For
                    // example, {PgrId "G", ParentId "C1"} moves to category "G" when it exists,
                    // and otherwise to component "C1".
                    if (!string.IsNullOrWhiteSpace(item.PgrId) && _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.CategoryId == item.PgrId))
                    {
                        _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.CategoryId == item.PgrId);    
                    }
                    else if (!string.IsNullOrWhiteSpace(item.ParentId) && _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.ComponentId == item.ParentId))
                    {
                        _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == item.ParentId);   
                    }
                }
            }

            if (_selectedCategoryComponent != null)
            {
                RaisePropertyChanged(() => SelectedCategoryComponent);
            }
        }

        public override void Cleanup()
        {
            // Collection and selection are cleaned before the command fields are cleared.
            if (CategoryComponent != null)
            {
                CategoryComponent.Cleanup();
                CategoryComponent = null;
            }

            if (SelectedCategoryComponent != null)
            {
                SelectedCategoryComponent.Cleanup();
                // Goes through the setter: the value is null, so no load starts, but
                // RaiseCommandChanges still runs while the commands exist.
                SelectedCategoryComponent = null;
            }
            
            if (_selectCommand != null)
            {
                _selectCommand = null;
            }

            if (_locateComponentCommand != null)
            {
                _locateComponentCommand = null;
            }

            if (_componentNameLookup != null)
            {
                _componentNameLookup.Cleanup();
                _componentNameLookup = null;
            }

            if (_componentHierarchy != null)
            {
                _componentHierarchy = null;
            }

            base.Cleanup();
        }
        

        /// <summary>
        /// Setting this raises a change but does not rebuild the tree; RefreshAsync overwrites the
        /// field when it gets a dictionary.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// The SelectedCategoryComponent setter also writes this field, without raising this
        /// notification.
        /// </summary>
        public string SystemAreaId
        {
            get { return _systemAreaId; }
            set
            {
                _systemAreaId = value;
                RaisePropertyChanged(() => SystemAreaId);
            }
        }

        /// <summary>
        /// RefreshAsync overwrites it from the dictionary, with null when the key is absent.
        /// </summary>
        public string HierarchyTemplateId
        {
            get { return _hierarchyTemplateId; }
            set
            {
                _hierarchyTemplateId = value;
                RaisePropertyChanged(() => HierarchyTemplateId);
            }
        }

        /// <summary>
        /// CheckNewSysteamAreaComponentTreeApplicable overwrites this during SetSystemAreaTree, so
        /// a value set earlier does not survive a refresh.
        /// </summary>
        public bool UseTreeWithComponentHierarchy
        {
            get { return _useTreeWithComponentHierarchy; }
            set
            {
                _useTreeWithComponentHierarchy = value;
                RaisePropertyChanged(() => UseTreeWithComponentHierarchy);
            }
        }

        /// <summary>
        /// Shares its field with the lookup callback, but unlike OnComponentNameChanged, setting it
        /// does not re-evaluate the commands.
        /// </summary>
        public string ComponentId
        {
            get { return _componentId; }
            set
            {
                _componentId = value;
                RaisePropertyChanged(() => ComponentId);
            }
        }
    }
}
