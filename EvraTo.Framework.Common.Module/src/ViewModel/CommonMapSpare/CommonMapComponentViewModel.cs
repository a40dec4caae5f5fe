/*
 * Loads a vessel's system-area and component tree and a scrollable list of component details for
 * mapping components, based on the parameter passed to RefreshAsync. RefreshAsync resets the
 * per-navigation fields, reads ids and flags from a string, string array or object array, and for
 * object arrays with more than five elements creates the detail list and starts a vessel-attribute
 * lookup. That lookup sets _useTreeWithComponentHierarchy, which is awaited before any
 * SystemAreaTreeSearchRequest is built, so every tree request carries the vessel's setting. The
 * tree is a single root node whose children come from RefreshPMSComponentSystemAreaTree, and
 * Cleanup releases the tree and the selected node.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using System.Linq;
using EvraTo.Contracts.Custom.Common;
using Newtonsoft.Json;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonMapSpare
{
    public partial class CommonMapComponentViewModel : BaseNavigationViewModel
    {
        #region Fields
        private string _vesselId;
        private string _vesselName;
        private string _parentId;
        /// <summary>
        /// Starts as an empty list, but RefreshAsync sets it to null and only an object-array
        /// parameter with a seventh element can assign it again.
        /// </summary>
        private List<string> _componentIds = new List<string>();
        private bool _isRunningHours = false;
        private bool _isRevolutions = false;
        private bool _isEvents = false;
        private bool _isCalendar = false;
        /// <summary>
        /// Set by CheckNewSysteamAreaComponentTreeApplicable and copied into each
        /// SystemAreaTreeSearchRequest built in this class.
        /// </summary>
        private bool _useTreeWithComponentHierarchy;
        /// <summary>
        /// When RefreshAsync gets a lone string, that string becomes both this id and the vessel
        /// id.
        /// </summary>
        private string _moduleId;

        private CommonComponentDetailsScrollCollectionViewModel _componentDetailList;

        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        private bool _isJobDetails;
        private bool _isForCriticalWidget;

        #endregion Fields

        #region Constructor

        public CommonMapComponentViewModel()
            : base("Map Component", "Map Component")
        {
            // Sample data is built only for the designer; at runtime the constructor leaves the
            // tree and detail list null until RefreshAsync or InitialiseAsync fills them.
            if (IsInDesignMode)
            {
                #region Test Data

                var designContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(designContext)
                    {
                                 new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse()
                                 {
                                     Name = "All",

                                 }, NavigationContext)
                                {
                                    ChildCategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(designContext)
                                    {
                                        new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse()
                                        {
                                            Name="Category"  ,
                                            ComponentId="GLAS000001",
                                        },designContext)
                                    ,
                                        new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse()
                                        {
                                            Name="Component"  ,
                                            ComponentId="GLAS000002",
                                        },designContext)
                                    }
                                }            
                    };

                IsJobDetails = true;

                #endregion Test Data

                ComponentDetailList = new CommonComponentDetailsScrollCollectionViewModel(designContext, "", null, "", null)
                {
                    new SearchJobMapComponentResponseViewModel(new SearchJobMapComponentResponse() { IsCritical = 1, ComponentName = "Component1", ComponentType = "type1", Maker = "Maker1", Position = "Piston 1", ClassId = "ABS", IsActive = true }, designContext)
                };
            }
        }

        #endregion Constructor

        #region Methods

        private void Cancel()
        {
            // The window closes only when CanClose allows it.
            if (CanClose())
            {
                Close();
            }
        }
        #endregion Methods

        #region Commands

        #endregion Commands

        #region Override Methods

        /// <summary>
        /// Precondition: ComponentDetailList must already exist, and at runtime only
        /// InitialiseAsync creates it, so this relies on an earlier object-array refresh. Nothing
        /// is loaded when no node is selected.
        /// </summary>
        private async Task GetChildComponents()
        {
            RaiseCommandChanges();

            if (SelectedCategoryComponent != null)
            {
                // The cancellation token is released before the detail list is refreshed and a new
                // token is taken for the tree request.
                ReleaseCurrentCancelationToken();
                // The detail list is filtered by the selected node's category, component and
                // system area, plus the module id from the last refresh.
                ComponentDetailList.RefreshComponentdetails(SelectedCategoryComponent.CategoryId, SelectedCategoryComponent.ComponentId, SelectedCategoryComponent.SyaId, _moduleId);

                var searchRequest = new SystemAreaTreeSearchRequest
                {
                    VesselId = _vesselId,
                    ShowMasterTree = false,
                    RefreshTree = false,
                    UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                };

                var token = GetCurrentCancellationToken();

                // The detail list is refreshed even when the vessel id is blank, but the node's
                // children are only loaded when it is set.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // Task.WhenAll over a single task finishes when that task does, so this
                    // behaves like awaiting the subtree load directly.
                    await Task.WhenAll(
                    SelectedCategoryComponent.RefreshPMSComponentSystemAreaTree(searchRequest, token));
                }
            }


        }

        /// <summary>
        /// Reads one vessel-specific attribute and turns it into _useTreeWithComponentHierarchy. A
        /// blank vessel id, a cancelled call, a missing attribute or an attribute with no ValueBit
        /// all leave the flag false.
        /// </summary>
        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;

            // The busy count is raised here and always lowered in finally, so an exception other
            // than cancellation still clears the busy state before it reaches the caller.
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest
                    {
                        VesselId = vesselId,
                        AttributeType = new List<VesselSpecificAttributeType> { VesselSpecificAttributeType.EnableComponentTreeInSysAreaTree },

                    }, token);

                }


            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Only the first attribute whose lookup code matches the requested type is used, so a
            // duplicate entry further down the list is ignored.
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.EnableComponentTreeInSysAreaTree)))
            {
                var specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.EnableComponentTreeInSysAreaTree));

                if (specificAttribute != null && specificAttribute.ValueBit.HasValue)
                {
                    // Example: a matching attribute with ValueBit true turns the hierarchy tree
                    // on; ValueBit false or null turns it off.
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
        /// Sets up the component list of the vessel for the job's intervals and loads the components
        /// under the system area and component passed in.
        /// </summary>
        private Task InitialiseAsync(string vesselId, string systemAreaId, string componentId)
        {
            // Each call creates a new collection view model and replaces the old one through the
            // property setter, so bindings see the change.
            ComponentDetailList = new CommonComponentDetailsScrollCollectionViewModel(NavigationContext, vesselId, _componentIds, _parentId, null, _isCalendar, _isRunningHours, _isRevolutions, _isEvents);
            ComponentDetailList.RefreshComponentdetails(null, componentId, systemAreaId, _moduleId);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Shows the vessel's system-area and component tree under one root node and loads the
        /// root's children.
        /// </summary>
        private async Task RefreshCommonSystemAreaComponentTree(SystemAreaTreeSearchRequest searchRequest, CancellationToken token)
        {
            if (CategoryComponent == null)
            {
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(NavigationContext);
            }

            var categoryComponent = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = _vesselName }, NavigationContext);
            CategoryComponent.Add(categoryComponent);
            // The root node loads its own children with the given request and token, so the vessel
            // id and hierarchy setting of the request decide what appears under it.
            await categoryComponent.RefreshPMSComponentSystemAreaTree(searchRequest, token);
        }

        #endregion Override Methods

        #region Async Methods

        /// <summary>
        /// Accepts three parameter forms; any other type, including null, leaves every id null, so
        /// no tree is loaded. Positions are parent id, module id, vessel id, system area id,
        /// component id, then object-array-only entries.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // Items are cleaned up before the collection is cleared so old nodes release their
            // resources before they are removed.
            CategoryComponent?.CleanupItems();
            CategoryComponent?.Clear();
            // Control returns to the caller for at least 10 milliseconds before the fields are
            // reset.
            await Task.Delay(10);
            IsJobDetails = true;
            _parentId = null;
            // Reset to null on every refresh, so a later InitialiseAsync without a new list gets
            // null component ids.
            _componentIds = null;
            _moduleId = null;
            // These two ids live only for this call and reach the detail list only through
            // InitialiseAsync.
            string _systemAreaId = null;
            string _componentId = null;
            _vesselId = null;
            var task1 = Task.CompletedTask;
            var task2 = Task.CompletedTask;
            var task3 = Task.CompletedTask;

            // A lone string is taken as the module id and also as the vessel id, with no parent.
            if (parameter is string)
            {
                _parentId = null;

                _moduleId = parameter as string;
                _vesselId = _moduleId;
            }
            // Blank entries at positions 0, 3 and 4 become null; positions 1 and 2 are copied as
            // given. Example: {"", "M1", "V1"} gives no parent, module M1 and vessel V1.
            if (parameter is string[])
            {
                var stringParameters = parameter as string[];
                if (stringParameters != null && stringParameters.Length > 0)
                {
                    if (string.IsNullOrWhiteSpace(stringParameters[0]))
                    {
                        _parentId = null;
                    }
                    else
                    {
                        _parentId = stringParameters[0];
                    }
                    if (stringParameters.Length > 1)
                    {
                        _moduleId = stringParameters[1];

                    }
                    if (stringParameters.Length > 2)
                    {
                        _vesselId = stringParameters[2];

                    }
                    if (stringParameters.Length > 3)
                    {
                        if (string.IsNullOrWhiteSpace(stringParameters[3]))
                        {
                            _systemAreaId = null;
                        }
                        else
                        {
                            _systemAreaId = stringParameters[3];
                        }

                    }
                    if (stringParameters.Length > 4)
                    {
                        if (string.IsNullOrWhiteSpace(stringParameters[4]))
                        {
                            _componentId = null;
                        }

                        else
                        {
                            _componentId = stringParameters[4];
                        }

                    }


                }
            }
            // Entries are read with as string, so a non-string value at positions 0 to 4 becomes
            // null instead of throwing.
            if (parameter is object[])
            {
                var objectParameters = parameter as object[];
                if (objectParameters != null && objectParameters.Length > 0)
                {
                    _parentId = objectParameters[0] as string;
                    if (objectParameters.Length > 1)
                    {
                        _moduleId = objectParameters[1] as string;

                    }
                    if (objectParameters.Length > 2)
                    {
                        _vesselId = objectParameters[2] as string;

                    }
                    if (objectParameters.Length > 3)
                    {
                        _systemAreaId = objectParameters[3] as string;

                    }
                    if (objectParameters.Length > 4)
                    {
                        _componentId = objectParameters[4] as string;

                    }
                    // Only the presence of a sixth element matters; its value is never read. The
                    // attribute lookup uses the vessel id as it is here, before the module-id
                    // fallback further down.
                    if (objectParameters.Length > 5)
                    {
                        task1 = CheckNewSysteamAreaComponentTreeApplicable(_vesselId, GetCurrentCancellationToken());
                        // InitialiseAsync finishes before this line returns, so the detail list is
                        // created with the component ids and flags held at this moment, before
                        // positions 6 to 10 are read.
                        var task = InitialiseAsync(_vesselId, _systemAreaId, _componentId);
                    }

                    if (objectParameters.Length > 6)
                    {
                        _componentIds = objectParameters[6] as List<string>;

                    }

                    if (objectParameters.Length > 7)
                    {
                        // The (bool) unboxing throws if the element is null or not a bool, and
                        // since this is outside the try block the exception reaches the caller.
                        _isRevolutions = (bool)objectParameters[7];
                    }
                    if (objectParameters.Length > 8)
                    {
                        _isRunningHours = (bool)objectParameters[8];
                    }
                    if (objectParameters.Length > 9)
                    {
                        _isEvents = (bool)objectParameters[9];
                    }
                    if (objectParameters.Length > 10)
                    {
                        _isCalendar = (bool)objectParameters[10];
                    }
                    if (objectParameters.Length > 11)
                    {
                        IsForCriticalWidget = (bool)objectParameters[11];
                    }


                }


            }

            // Example: object array {"P1", "M1", null, "SA1", "C1", x} leaves the vessel id null,
            // so the attribute lookup is skipped and the flag stays false; here the vessel id then
            // falls back to M1 and the tree loads for M1.
            if (!string.IsNullOrWhiteSpace(_vesselId) || !string.IsNullOrWhiteSpace(_moduleId))
            {
                try
                {
                    _vesselId = !string.IsNullOrWhiteSpace(_vesselId) ? _vesselId : _moduleId;
                    // Awaiting the lookup before building the request ensures
                    // UseTreeWithComponentHierarchy reflects the vessel's attribute; when no
                    // lookup was started this is an already completed task.
                    await task1;
                    var searchRequest = new SystemAreaTreeSearchRequest
                    {
                        VesselId = _vesselId,
                        ShowMasterTree = false,
                        RefreshTree = false,
                        UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                    };

                    var token = GetCurrentCancellationToken();

                    if (!string.IsNullOrWhiteSpace(_vesselId))
                    {
                        await RefreshCommonSystemAreaComponentTree(searchRequest, token);
                    }
                }
                catch (OperationCanceledException) { }
                catch (Exception exception)
                {
                    VMService.HandleException(exception, Modules.CRW, ExceptionSeverity.Low);


                }

            }
        }

        #endregion Async Methods

        #region Clean up

        /// <summary>
        /// Items are cleaned, the collection is emptied and cleaned, then the reference is dropped;
        /// the selected node is cleaned separately, and the base class is cleaned last.
        /// </summary>
        public override void Cleanup()
        {
            if (CategoryComponent != null)
            {
                CategoryComponent.CleanupItems();
                CategoryComponent.Clear();
                CategoryComponent.Cleanup();
                CategoryComponent = null;
            }
            if (SelectedCategoryComponent != null)
            {
                SelectedCategoryComponent.Cleanup();
                SelectedCategoryComponent = null;
            }
            base.Cleanup();

        }

        #endregion Clean up

        public string VesselId
        {
            get { return _vesselId; }
            // Raises PropertyChanged on every assignment, even when the value is unchanged.
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public bool UseTreeWithComponentHierarchy
        {
            get { return _useTreeWithComponentHierarchy; }
            set
            {
                _useTreeWithComponentHierarchy = value;
                RaisePropertyChanged(() => UseTreeWithComponentHierarchy);
            }
        }

        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get { return _categoryComponent; }
            set
            {
                _categoryComponent = value;
                RaisePropertyChanged(() => CategoryComponent);
            }
        }

        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get { return _selectedCategoryComponent; }
            set
            {
                _selectedCategoryComponent = value;
                RaisePropertyChanged(() => SelectedCategoryComponent);
            }
        }

        /// <summary>
        /// Gets or sets whether the components are mapped for the critical components widget.
        /// </summary>
        public bool IsForCriticalWidget
        {
            get { return _isForCriticalWidget; }
            // MvvmLight Set raises PropertyChanged only when the value actually changes.
            set { Set(() => IsForCriticalWidget, ref _isForCriticalWidget, value); }
        }

        public bool IsJobDetails
        {
            get { return _isJobDetails; }
            set
            {
                _isJobDetails = value;
                RaisePropertyChanged(() => IsJobDetails);
            }
        }

        public CommonComponentDetailsScrollCollectionViewModel ComponentDetailList
        {
            get { return _componentDetailList; }
            // Replaced on each InitialiseAsync call; Set notifies bindings only when a different
            // instance is assigned.
            set { Set(() => ComponentDetailList, ref _componentDetailList, value); }
        }
    }
}
