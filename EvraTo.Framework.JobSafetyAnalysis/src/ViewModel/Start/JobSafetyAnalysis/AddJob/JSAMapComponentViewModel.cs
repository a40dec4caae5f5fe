/*
 * Drives a dialog where the user picks components from a vessel's category and system-area tree
 * and maps them to a job safety analysis. Refresh reads a parameter dictionary and checks a vessel
 * attribute that decides how the tree loads. It then builds one root node, starts loading that
 * node's children and creates the component detail list. When a system area is passed in, it
 * fetches that area's hierarchy and walks down the tree one level at a time. When the detail list
 * raises OnComponentsAdded, the selected components are sent over the messenger and the dialog
 * closes.
 */
using Unity;
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Messaging;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.AddJob
{
    public class JSAMapComponentViewModel : BaseNavigationViewModel
    {
        #region Data Members
        private string _selectedSystemAreaId;
        /// <summary>
        /// Category id of the category passed to Refresh; when it is not null, Refresh walks the
        /// tree down toward it.
        /// </summary>
        private string _systemAreaId;
        private ComponentCategoryTreeResponseViewModel _systemArea;
        /// <summary>
        /// When blank, Refresh creates no detail list and loads no tree children.
        /// </summary>
        private string _vesselId;
        private string _parentId;
        /// <summary>
        /// The parent id and the flags below go to the detail list constructor in Refresh, and
        /// Refresh sets only _isCalendar.
        /// </summary>
        private List<string> _componentIds;
        private bool _isRunningHours;
        private bool _isRevolutions;
        private bool _isEvents;
        private bool _isCalendar;
        private string _vesselName;
        private bool _isHierarchyListLoopThrough;
        /// <summary>
        /// Result of CheckNewSysteamAreaComponentTreeApplicable, passed to every
        /// RefreshJSAComponentSystemAreaTree call.
        /// </summary>
        private bool _useTreeWithComponentHierarchy;
        /// <summary>
        /// Taken from the optional "VlkIdModule" key and null when that key is absent; passed to
        /// every RefreshComponentdetails call.
        /// </summary>
        private string _moduleId;


        private ComponentDetailsScrollCollectionViewModel _componentDetailList;
        /// <summary>
        /// Refresh replaces this list whenever a vessel id is present and subscribes
        /// ComponentSelected to its OnComponentsAdded event.
        /// </summary>
        public ComponentDetailsScrollCollectionViewModel ComponentDetailList
        {
            get { return _componentDetailList; }
            set { Set(() => ComponentDetailList, ref _componentDetailList, value); }
        }

        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;

        /// <summary>
        /// After Refresh this holds exactly one root node.
        /// </summary>
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get { return _categoryComponent; }
            set { Set(() => CategoryComponent, ref _categoryComponent, value); }
        }

        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;

        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get { return _selectedCategoryComponent; }
            set
            {
                // Set returns true only when the value actually changes, so selecting the same
                // node again does not reload its children.
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {   
                    // GetChildComponents is not awaited, so the setter returns at that method's
                    // first await.
                    _ = GetChildComponents();
                }
            }
        }

        /// <summary>
        /// Stays null when the area id is blank or the hierarchy call returns null;
        /// SetSelectedCategoryComponetTree treats it as a set of ids to match at each level.
        /// </summary>
        private List<SystemAreaHierarchyResponseViewModel> _systemAreaHierarchyList = null;

        private bool _isJobDetails;

        public bool IsJobDetails
        {
            get { return _isJobDetails; }
            set { Set(() => IsJobDetails, ref _isJobDetails, value); }
        }


        #endregion Data Members

        #region Constructor
        public JSAMapComponentViewModel() : base("Map Component", "Map Component")
        {
            // The sample tree and list are built only for the designer; at runtime they come from
            // Refresh.
            if (IsInDesignMode)
            {
                var navigtionService = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                var mycategory = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse()
                {
                    Name = "All"
                }, NavigationContext);
                mycategory.ChildCategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                mycategory.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse()
                {
                    Name = "Category"
                }, NavigationContext));
                mycategory.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse()
                {
                    Name = "Component",
                    ComponentId = "GLAS000001"
                }, NavigationContext));
                CategoryComponent.Add(mycategory);
                IsJobDetails = true;
                ComponentDetailList = new ComponentDetailsScrollCollectionViewModel(navigtionService, "", null, "", null, false);
                ComponentDetailList.Add(new SearchJobMapComponentResponseViewModel(new SearchJobMapComponentResponse() { IsCritical=1, ComponentName = "Component1", ComponentType = "type1", Maker = "Maker1", Position="Piston 1" }, navigtionService));
            }
        }
        #endregion Constructor

        private void ComponentSelected()
        {
            // Builds a new collection with the same ID that holds only the checked items; for
            // example, three items with two checked produce a collection of two.
            ComponentDetailsScrollCollectionViewModel components = new ComponentDetailsScrollCollectionViewModel(NavigationContext, ComponentDetailList.ID);
            foreach (var component in ComponentDetailList)
            {
                if (component.IsSelected)
                {
                    components.Add(component);
                }
            }
            // Receivers must register for this collection type with the "ComponentMapped" token to
            // get the mapped components.
            Messenger.Default.Send(components, "ComponentMapped");
            CloseAfterSave();
        }

        #region Refresh

        private void Cancel()
        {
            // Closes only when CanClose allows it.
            if (CanClose())
            {
                Close();
            }
        }
        private async Task GetChildComponents()
        {
            // Raised first, so command states are refreshed even when the selection has been
            // cleared to null.
            RaiseCommandChanges();
            if (SelectedCategoryComponent != null)
            {

                // Releases the previous token and then takes a new one, which ties the upcoming
                // tree load to the new selection.
                ReleaseCurrentCancelationToken();
                // Filters the detail list by the selected node's category, component and
                // system-area ids.
                ComponentDetailList.RefreshComponentdetails(SelectedCategoryComponent.CategoryId, SelectedCategoryComponent.ComponentId, SelectedCategoryComponent.SyaId, _moduleId);

                var token = GetCurrentCancellationToken();
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // WhenAll over a single task behaves the same as awaiting that task directly.
                    await Task.WhenAll(
                        SelectedCategoryComponent.RefreshJSAComponentSystemAreaTree(_vesselId, token, false,_useTreeWithComponentHierarchy)
                        );
                }
            }
        }

        /// <summary>
        /// Sets _useTreeWithComponentHierarchy from the vessel's attributes. A blank vessel id or a
        /// cancelled call leaves the attribute list null, which makes the flag false.
        /// </summary>
        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(
                                                 new GetVesselSpecificAttributesRequest
                                                 {
                                                     VesselId = vesselId,
                                                     AttributeType = new List<VesselSpecificAttributeType> { VesselSpecificAttributeType.UseTreeWithComponentHierarchyInJSA }
                                                 }, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Placed in finally so the busy count set by AddIsBusy is undone even after
                // cancellation.
                RemoveIsBusy();
            }

            // The flag becomes true only when a matching attribute exists and its ValueBit is
            // true; a missing attribute or a null ValueBit gives false.
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x =>x.VlkIdLookupCode == EnumsHelper.GetKeyValue<VesselSpecificAttributeType>(VesselSpecificAttributeType.UseTreeWithComponentHierarchyInJSA)))
            {
                var specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue<VesselSpecificAttributeType>(VesselSpecificAttributeType.UseTreeWithComponentHierarchyInJSA));
                if (specificAttribute != null && specificAttribute.ValueBit.HasValue)
                {
                    this._useTreeWithComponentHierarchy = specificAttribute.ValueBit.Value;
                }
                else
                {
                    this._useTreeWithComponentHierarchy = false;
                }
            }
            else
            {
                this._useTreeWithComponentHierarchy = false;
            }
        }

        /// <summary>
        /// Does nothing unless the parameter is a Dictionary&lt;string, object&gt;. The keys
        /// VesselId, VesselName, ComponentIdListKey and ComponentCategory are read with the
        /// indexer, so a missing key throws, while VlkIdModule is optional.
        /// </summary>
        protected async override void Refresh(object parameter)
        {
            var param = parameter as Dictionary<string, object>;

            if (param != null)
            {
                _isCalendar = true;
                // Convert.ToString turns a null value into an empty string, which the later
                // IsNullOrWhiteSpace checks treat as no vessel.
                _vesselId = Convert.ToString(param["VesselId"]);
                _vesselName = Convert.ToString(param["VesselName"]);
                _componentIds = param["ComponentIdListKey"] as List<string>;
                _systemArea = param["ComponentCategory"] as ComponentCategoryTreeResponseViewModel;
                _systemAreaId = _systemArea?.CategoryId;
                _moduleId = param.ContainsKey("VlkIdModule") ? Convert.ToString(param["VlkIdModule"]) : null;

                // Releasing the token first ties the loads of this Refresh to a new token.
                ReleaseCurrentCancelationToken();
                var canceltoken = GetCurrentCancellationToken();

                await CheckNewSysteamAreaComponentTreeApplicable(_vesselId, canceltoken);

                AddIsBusy();
                try
                {

                // The root wraps the passed category's Entity in a new view model; without a
                // category, the root is a node named after the vessel with no ids.
                var categoryComponent = _systemArea != null ? new ComponentCategoryTreeResponseViewModel(
                        _systemArea.Entity, NavigationContext) : new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse()
                        {
                            Name = _vesselName
                        }, NavigationContext);

                if (CategoryComponent == null)
                {
                    CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                }
                // Items are cleaned up before Clear, because after Clear the collection no longer
                // holds them.
                CategoryComponent.CleanupItems();
                CategoryComponent.Clear();
                CategoryComponent.Add(categoryComponent);
                Task rootTreeLoad = null;
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {

                    ComponentDetailList = new ComponentDetailsScrollCollectionViewModel(NavigationContext, _vesselId, _componentIds, _parentId, isCalendar: _isCalendar, isRunningHours: _isRunningHours, isRevolutions: _isRevolutions, isEvents: _isEvents);
                    ComponentDetailList.OnComponentsAdded += ComponentSelected;
                    // Not awaited here; the root's children load alongside the hierarchy request
                    // and are awaited before SetSelectedCategoryComponetTree starts from them.
                    rootTreeLoad = categoryComponent.RefreshJSAComponentSystemAreaTree(_vesselId, canceltoken, false, _useTreeWithComponentHierarchy);
                }
                // Assigning the backing field skips the setter, so GetChildComponents does not run
                // for the root; the root's children come from rootTreeLoad instead.
                _selectedCategoryComponent = categoryComponent;
                RaisePropertyChanged(() => SelectedCategoryComponent);
                if (ComponentDetailList != null)
                {
                    // Null ids load the unfiltered component list for the root.
                    ComponentDetailList.RefreshComponentdetails(null, null, null, _moduleId);
                }
                if (CategoryComponent != null && CategoryComponent.Any())
                {
                    // The root is already stored in the field, so Set sees no change here and no
                    // second load starts.
                    SelectedCategoryComponent = CategoryComponent.FirstOrDefault();
                }
                if (_systemAreaId != null)
                {
                    if (SelectedCategoryComponent != null)
                    {
                        _selectedSystemAreaId = _systemAreaId;
                        SelectedCategoryComponent = CategoryComponent.FirstOrDefault();
                        SelectedCategoryComponent.IsSelected = true;
                    }
                    else
                    {
                        _selectedSystemAreaId = null;
                    }
                    var cancelToken = GetCurrentCancellationToken();
                    if (!string.IsNullOrWhiteSpace(_systemAreaId))
                    {
                        var areaPathList = new List<SystemAreaHierarchyResponse>();
                        // Returns the path of areas leading to the passed system area.
                        areaPathList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(_systemAreaId, cancelToken);
                        if (areaPathList != null)
                        {
                            _systemAreaHierarchyList = new List<SystemAreaHierarchyResponseViewModel>(areaPathList.Select(x => new SystemAreaHierarchyResponseViewModel(x, NavigationContext)));
                            // Matching later uses Contains, so this ordering does not change which
                            // child is picked.
                            _systemAreaHierarchyList = _systemAreaHierarchyList.OrderByDescending(x => x.Index).ToList();
                        }
                    }
                    if (rootTreeLoad != null)
                    {
                        // Awaited so the root's children exist before the walk looks for a
                        // matching child among them.
                        await rootTreeLoad;
                    }
                    SetSelectedCategoryComponetTree();
                }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Picks the first child of the current selection that is a category (blank ComponentId)
        /// and whose CategoryId is among the trimmed hierarchy ids. Subscribing before selecting
        /// means this method runs again once the child's own children load, one level deeper each
        /// time. For example, with the path A &gt; B &gt; C, it selects A, then B, then C, and
        /// stops when none of C's children match.
        /// </summary>
        private void SetSelectedCategoryComponetTree()
        {
            _isHierarchyListLoopThrough = true;
            ComponentCategoryTreeResponseViewModel matchedItem = null;
            if (!string.IsNullOrWhiteSpace(_systemAreaId) && _systemAreaHierarchyList != null)
            {
                matchedItem = SelectedCategoryComponent.ChildCategoryComponent.Where(
                    x => _systemAreaHierarchyList
                        .Where(z => !string.IsNullOrWhiteSpace(z.SystemAreaId)).Select(y => y.SystemAreaId.Trim()).ToList()
                        .Contains(x.CategoryId) && string.IsNullOrWhiteSpace(x.ComponentId))
                        .FirstOrDefault(); 
            }
            if (matchedItem != null)
            {
                matchedItem.OnChildCategoryComponentLoaded += SetSelectedCategoryComponetTree;
                // Going through the setter starts GetChildComponents, which loads the children
                // whose arrival raises OnChildCategoryComponentLoaded.
                SelectedCategoryComponent = matchedItem;
                SelectedCategoryComponent.IsSelected = true;
            }
            else
            {
                _isHierarchyListLoopThrough = false;
            }
        }

        #endregion

        public override void Cleanup()
        {
            if (CategoryComponent != null)
            {
                // Each item is cleaned up before the collection itself is cleared and cleaned up.
                CategoryComponent.CleanupItems();
                CategoryComponent.Clear();
                CategoryComponent.Cleanup();
                CategoryComponent = null;
            }
            if (SelectedCategoryComponent!=null)
            {
                SelectedCategoryComponent.Cleanup();
                // Setting the property to null goes through the setter, which calls
                // GetChildComponents; that call only raises command changes because the selection
                // is now null.
                SelectedCategoryComponent = null;
            }
            // The base cleanup runs last, after this class's own resources have been released.
            base.Cleanup();
        }
    }
}
