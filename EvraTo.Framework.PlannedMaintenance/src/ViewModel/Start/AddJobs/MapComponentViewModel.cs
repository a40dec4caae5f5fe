/*
 * Drives a popup that shows a vessel's category and component tree beside a list of component
 * details. RefreshAsync reads a PMSNavigationParameter and rebuilds the tree under one root node
 * named after the vessel. It also reads a vessel attribute that decides whether tree requests ask
 * for the component hierarchy, and creates the detail list, which closes the popup once components
 * are added. After that, each change of SelectedCategoryComponent loads that node's subtree and
 * then refreshes the detail list for the node's ids. The origin module picks the tree loader:
 * Planned Maintenance and Vessel Logistics each have one, and any other origin loads no tree.
 */
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    /// <summary>
    /// Navigation state lives in private fields set by RefreshAsync, and GetChildComponents and the
    /// detail list read it on every later selection.
    /// </summary>
    public class MapComponentViewModel : BaseNavigationViewModel
    {
        private string _vesselId;
        private string _vesselName;
        private string _parentId;
        /// <summary>
        /// Already mapped component ids from the navigation parameter, passed on to the detail list
        /// constructor.
        /// </summary>
        private List<string> _componentIds;
        /// <summary>
        /// These four schedule flags are copied from the navigation parameter and passed unchanged
        /// to the detail list constructor.
        /// </summary>
        private bool _isRunningHours;
        private bool _isRevolutions;
        private bool _isEvents;
        private bool _isCalendar;
        /// <summary>
        /// Module key of the caller. It is compared with the Planned Maintenance and Vessel
        /// Logistics keys to pick the tree loader, and passed to every detail refresh.
        /// </summary>
        private string _popupOriginModule;
        /// <summary>
        /// Set by CheckNewSysteamAreaComponentTreeApplicable from the vessel attribute and copied
        /// into every SystemAreaTreeSearchRequest. It is false when the attribute is missing or has
        /// no value.
        /// </summary>
        private bool _useTreeWithComponentHierarchy;
        private ComponentDetailsScrollCollectionViewModel _componentDetailList;
        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;

        /// <summary>
        /// Components found for the selected category/component.
        /// </summary>
        public ComponentDetailsScrollCollectionViewModel ComponentDetailList
        {
            get => _componentDetailList;
            set => Set(() => ComponentDetailList, ref _componentDetailList, value);
        }

        /// <summary>
        /// Categories and comopnents tree
        /// </summary>
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get => _categoryComponent;
            set => Set(() => CategoryComponent, ref _categoryComponent, value);
        }

        /// <summary>
        /// Current selected category/component
        /// </summary>
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get => _selectedCategoryComponent;
            set
            {
                // Set returns true only when the value actually changes, so reselecting the same
                // node does not reload. The load starts without being awaited, so the setter
                // returns at once.
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    _ = GetChildComponents();
                }
            }
        }

        private bool _isJobDetails;

        /// <summary>
        /// Popup is calling Job details window
        /// </summary>
        public bool IsJobDetails
        {
            get => _isJobDetails;
            set
            {
                Set(() => IsJobDetails, ref _isJobDetails, value);
            }
        }

        /// <summary>
        /// Outside design mode the constructor leaves everything empty, and RefreshAsync fills the
        /// view model.
        /// </summary>
        public MapComponentViewModel()
   : base( "Map Component", "Map Component", null)
        {
            if (IsInDesignMode)
            {
                // Design-time sample of a root with two children and one detail row, so the
                // designer can render both the tree and the list.
                var navigationContext = NavigationContext.DesignContext();

                // Design Time View Dat
                this.CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(navigationContext)
                {
                    new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse
                    {
                        Name = "All"
                    }, NavigationContext)
                    {
                        ChildCategoryComponent =
                            new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(navigationContext)
                            {
                                new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse()
                                {
                                    Name = "Category",
                                    ComponentId = "GLAS000001"

                                }, navigationContext),
                                  new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse()
                                {
                                    Name = "Component",
                                    ComponentId = "GLAS000002"

                                }, navigationContext)
                                 }
                    }

                };

                IsJobDetails = true;

                this.ComponentDetailList = new ComponentDetailsScrollCollectionViewModel(navigationContext, "", null, "", null, false)
                {
                    new SearchJobMapComponentResponseViewModel(new SearchJobMapComponentResponse()
                    {
                        IsCritical = 1,
                        ComponentName = "Component1",
                        ComponentType = "type1",
                        Maker = "Maker1",
                        Position = "Piston 1",
                        ClassId = "ABS",
                        IsActive = true,
                    }, navigationContext)
                };
            }
        }

        private void Cancel()
        {
            // Closes only if CanClose allows it.
            if (CanClose())
            {
                Close();
            }
        }

        /// <summary>
        /// Get components to add in a component category/component
        /// </summary>
        private async Task GetChildComponents()
        {
            // Runs before the null check, so commands re-evaluate even when the selection is
            // cleared, as Cleanup does.
            RaiseCommandChanges();
            if (SelectedCategoryComponent != null)
            {
                // Each selection takes a fresh token after the current one is released.
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();
                // With a blank vessel id no subtree is loaded, but the detail list is still
                // refreshed for the node.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    #region RetriveSystemAreaTree

                    // Both branches send the same request and differ only in which loader on the
                    // node fills its children.
                    if (_popupOriginModule == EnumsHelper.GetKeyValue(VesselModules.PlannedMaintenance))
                    {
                        // Add new query for the View Model to ref new tree method
                        SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest
                        {
                            VesselId = _vesselId,
                            ShowMasterTree = false,
                            RefreshTree = false,
                            UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                        };
                        await SelectedCategoryComponent.RefreshPMSComponentSystemAreaTree(searchRequest, token);
                    }
                    else if (_popupOriginModule == EnumsHelper.GetKeyValue(VesselModules.VesselLogistics))
                    {
                        SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest
                        {
                            VesselId = _vesselId,
                            ShowMasterTree = false,
                            RefreshTree = false,
                            UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                        };
                        await SelectedCategoryComponent.RefreshInventoryComponentSystemAreaTree(searchRequest, token);
                    }

                    #endregion RetriveSystemAreaTree
                }

                // Runs after the subtree load has finished. It passes the node's category id,
                // component id and SyaId together with the origin module.
                ComponentDetailList.RefreshComponentdetails(SelectedCategoryComponent.CategoryId, SelectedCategoryComponent.ComponentId, SelectedCategoryComponent.SyaId, _popupOriginModule);
            }
        }

        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            // Stays null if the vessel id is blank or the request is cancelled, which leads to the
            // false default below.
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;
            // The busy indicator is removed in finally, so it is balanced even when the request is
            // cancelled or throws.
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    // Asks only for the UseNewPlannedMaintenanceSystemAreaTree attribute of this
                    // vessel.
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest
                    {
                        VesselId = vesselId,
                        AttributeType = new List<VesselSpecificAttributeType>() { VesselSpecificAttributeType.UseNewPlannedMaintenanceSystemAreaTree }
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

            // Example: a matching entry with ValueBit true sets the flag to true. A matching entry
            // with a null ValueBit, or no matching entry, sets it to false.
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.UseNewPlannedMaintenanceSystemAreaTree)))
            {
                VesselSpecificAttribute specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.UseNewPlannedMaintenanceSystemAreaTree));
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
        /// Does nothing unless the parameter is a PMSNavigationParameter. The vessel attribute is
        /// read before the detail list and tree requests are built, because the requests carry the
        /// flag. The root is then selected without triggering a reload.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            PMSNavigationParameter navigationParameter = parameter as PMSNavigationParameter;
            if (navigationParameter != null)
            {
                _vesselId = navigationParameter.VesselId;
               _vesselName = navigationParameter.VesselName;
              _parentId=  navigationParameter.ParentId;
              _componentIds=  navigationParameter.MappedComponentIds;
              _isCalendar=  navigationParameter.IsCalendar;
              _isEvents=  navigationParameter.IsEvents;
              _isRevolutions=  navigationParameter.IsRevolutions;
              _isRunningHours=  navigationParameter.IsRunningHours;

                IsJobDetails = navigationParameter.FromJobDetails;

                _popupOriginModule = navigationParameter.PopupOriginModuleId;

                // Paired with RemoveIsBusy at the end of this method.
                AddIsBusy();

                ComponentCategoryTreeResponseViewModel ParentCategoryComponent = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse
                {
                    Name = _vesselName,
                }, NavigationContext);

                // Cleanup sets the collection to null, so a refresh after Cleanup recreates it
                // here.
                if (this.CategoryComponent == null)
                {
                    CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                }

                // Old nodes are cleaned up before they are removed, and the new root then becomes
                // the only top-level node.
                CategoryComponent.CleanupItems();
                this.CategoryComponent.Clear();
                this.CategoryComponent.Add(ParentCategoryComponent);
                // One token covers both the attribute lookup and the root tree load.
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    await CheckNewSysteamAreaComponentTreeApplicable(_vesselId, token);

                    // Built only when the vessel id is not blank. Otherwise the previous list, or
                    // null, stays in place.
                    ComponentDetailList = new ComponentDetailsScrollCollectionViewModel(NavigationContext, _vesselId, _componentIds, _parentId, null, _isCalendar, _isRunningHours, _isRevolutions, _isEvents);
                    // Close is wired to the new detail list, so adding components ends the popup.
                    ComponentDetailList.OnComponentsAdded += Close;
                    if (_popupOriginModule == EnumsHelper.GetKeyValue(VesselModules.PlannedMaintenance))
                    {
                        SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest
                        {
                            VesselId = _vesselId,
                            ShowMasterTree = false,
                            RefreshTree = false,
                            UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                        };
                        await ParentCategoryComponent.RefreshPMSComponentSystemAreaTree(searchRequest, token);
                    }
                    else if (_popupOriginModule == EnumsHelper.GetKeyValue(VesselModules.VesselLogistics))
                    {
                        SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest
                        {
                            VesselId = _vesselId,
                            ShowMasterTree = false,
                            RefreshTree = false,
                            UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                        };
                        // The request carries UseTreeWithComponentHierarchy, so the vessel attribute
                        // reaches this refresh.
                        await ParentCategoryComponent.RefreshInventoryComponentSystemAreaTree(searchRequest, token);
                    }
                }

                // Writing the backing field skips the setter, which would call GetChildComponents
                // and load the root's subtree a second time. The change event is raised by hand so
                // the view still shows the selection.
                _selectedCategoryComponent = ParentCategoryComponent;
                RaisePropertyChanged(() => this.SelectedCategoryComponent);
                // Null category, component and SyaId values match the root node, which is built
                // with only a name. The null-conditional covers a blank vessel id, when no list
                // may exist.
                this.ComponentDetailList?.RefreshComponentdetails(null, null, null, _popupOriginModule);

                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Tears down the tree and then the selection, and finally defers to the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (CategoryComponent != null)
            {
                // The items are cleaned and removed first, and then the collection itself is
                // cleaned and dropped.
                CategoryComponent.CleanupItems();
                CategoryComponent.Clear();
                CategoryComponent.Cleanup();
                CategoryComponent = null;
            }

            if (SelectedCategoryComponent != null)
            {
                SelectedCategoryComponent.Cleanup();
                // Going through the setter raises the change and starts GetChildComponents, which
                // with a null selection only raises command changes.
                SelectedCategoryComponent = null;
            }

            base.Cleanup();
        }
    }
}
