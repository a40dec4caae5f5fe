/*
 * Drives a dialog where the user picks components from a vessel's system-area/category tree.
 * RefreshAsync unpacks the navigation parameters and places a single root node named after the
 * vessel. It reads a vessel attribute that chooses the tree mode, builds the scrolling component
 * list, and then loads the tree and an unfiltered list. Selecting a tree node refreshes the list
 * with that node's ids and reloads the node's subtree with a fresh cancellation token. The list's
 * OnComponentsAdded event closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Resource.Service;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob
{
    public class MapComponentDialogViewModel : BaseNavigationViewModel
    {
        [SuppressMessage("Usage", "PreferCountCheck", Justification = "Count is not supported by the data base")]
        [SuppressMessage("Major Code Smell", "S1066:Mergeable \"if\" statements should be combined", Justification = "It Matches with design")]

        #region Fields

        private string _vesselId;
        /// <summary>
        /// Used only as the name of the root tree node.
        /// </summary>
        private string _vesselName;
        private string _parentId;
        /// <summary>
        /// The component ids and the schedule flags below are copied from the navigation parameter.
        /// They are only passed on to the MapComponentScrollCollectionViewModel constructor.
        /// </summary>
        private List<string> _componentIds;
        private bool _isRunningHours;
        private bool _isRevolutions;
        private bool _isEvents;
        private bool _isCalendar;
        private bool _isStandingWO;
        /// <summary>
        /// Set per vessel by CheckNewSysteamAreaComponentTreeApplicable and copied into every
        /// SystemAreaTreeSearchRequest. It stays false unless the vessel attribute says true.
        /// </summary>
        private bool _useTreeWithComponentHierarchy;
        /// <summary>
        /// Null when the parameter has no VlkIdModule entry. Passed to every details refresh as the
        /// module filter.
        /// </summary>
        private string _moduleId;
        private MapComponentScrollCollectionViewModel _componentDetailList;
        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        private bool _isJobDetails;

        #endregion Fields

        #region Properties
        //Filtered Component category details
        public MapComponentScrollCollectionViewModel ComponentDetailList
        {
            get => _componentDetailList;
            set => Set(() => ComponentDetailList, ref _componentDetailList, value);
        }

        // Component category tree
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get => _categoryComponent;
            set => Set(() => CategoryComponent, ref _categoryComponent, value);
        }

        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get => _selectedCategoryComponent;
            set
            {
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    // The task is discarded, so the setter returns at once while the list and
                    // subtree load in the background.
                    _ = GetChildComponents();
                }
            }
        }

        public bool IsJobDetails
        {
            get => _isJobDetails;
            set => Set(() => IsJobDetails, ref _isJobDetails, value);
        }

        #endregion Properties

        public MapComponentDialogViewModel() : base("Map Component", "Map Component")
        {
            if (IsInDesignMode)
            {
                var navigationContext = Framework.Common.Services.Default.NavigationContext.DesignContext();

                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                // Design-time sample tree: an "All" root holding one category node and one
                // component node.
                var category = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name = "All" }, this.NavigationContext);
                category.ChildCategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                category.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name = "Category" }, this.NavigationContext));
                category.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name = "Component", ComponentId = "GLAS000001" }, this.NavigationContext));
                CategoryComponent.Add(category);
                IsJobDetails = true;

                ComponentDetailList = new MapComponentScrollCollectionViewModel(navigationContext, "", null, "", null, false);
                ComponentDetailList.Add(new SearchJobMapComponentResponseViewModel(new SearchJobMapComponentResponse() { IsCritical = 1, ComponentName = "Component1", ComponentType = "type1", Maker = "Maker1", Position = "Piston 1", ClassId="ABS" }, navigationContext));
            }
        }

        #region Operations

        private void Cancel()
        {
            // The dialog closes only if CanClose allows it.
            if (CanClose())
            {
                Close();
            }
        }

        private async Task GetChildComponents()
        {
            // Runs before the null check, so command state is also updated when the selection is
            // cleared.
            RaiseCommandChanges();

            if (SelectedCategoryComponent != null)
            {
                // The current token is released before the list refresh, and a new token is taken
                // for this node's subtree load.
                ReleaseCurrentCancelationToken();
               // The list is refreshed even without a vessel id. Only the subtree reload below
               // needs a vessel id.
               ComponentDetailList.RefreshComponentdetails(SelectedCategoryComponent.CategoryId, SelectedCategoryComponent.ComponentId, SelectedCategoryComponent.SyaId, _moduleId);

                var searchRequest = new SystemAreaTreeSearchRequest { VesselId = _vesselId, ShowMasterTree = false, RefreshTree = false, UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy };
                var token = GetCurrentCancellationToken();

                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    await Task.WhenAll(SelectedCategoryComponent.RefreshPMSComponentSystemAreaTree(searchRequest, token));
                }
            }
        }

        //code added for checking the R2-Id861-Attribute-147  
        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            // Stays null when the vessel id is blank or the lookup is cancelled, which leads to
            // the false branch below.
            List<Contracts.Custom.Common.VesselSpecificAttribute> vesselSpecificAttribute = null;
            // The busy count is raised here and dropped in finally. A cancellation is swallowed,
            // but any other exception leaves the method after RemoveIsBusy.
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new Framework.Common.Model.VesselDetails.GetVesselSpecificAttributesRequest()
                    {
                        VesselId = vesselId,
                        AttributeType = new List<VesselSpecificAttributeType>() { VesselSpecificAttributeType.NewPlannedMaintenanceSystemAreaComponentTree }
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

            // The flag is true only when the attribute is found with a non-null ValueBit that is
            // true. For example, a found attribute with ValueBit null gives false, and so does an
            // empty list.
            if (vesselSpecificAttribute != null &&
              vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.NewPlannedMaintenanceSystemAreaComponentTree.GetKeyValue()))
            {
                var specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.NewPlannedMaintenanceSystemAreaComponentTree.GetKeyValue());
                if (specificAttribute != null && specificAttribute.ValueBit != null)
                {
                    _useTreeWithComponentHierarchy = (bool)specificAttribute.ValueBit;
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
        public override async Task RefreshAsync(object parameter)
        {
            // Keys are read with the indexer, so any missing key except VlkIdModule throws. The
            // (bool) casts also throw on a null or non-bool value. IsStandingWO goes through
            // Convert.ToBoolean, which turns null into false.
            if (parameter is Dictionary<string, object> jobParameters)
            {
                _vesselId = Convert.ToString(jobParameters["VesselId"]);
                _vesselName = Convert.ToString(jobParameters["VesselName"]);
                _parentId = Convert.ToString(jobParameters["ParentId"]);
                _componentIds = (List<string>)jobParameters["ComponentIdListKey"];
                _isCalendar = (bool)jobParameters["IsCalendarKey"];
                _isEvents = (bool)jobParameters["IsEventsKey"];
                _isRevolutions = (bool)jobParameters["IsRevolutionsKey"];
                _isRunningHours = (bool)jobParameters["IsRunningHoursKey"];
                _isStandingWO = Convert.ToBoolean(jobParameters["IsStandingWO"]);
                IsJobDetails = (bool)jobParameters["IsJobDetailsKey"];
                _moduleId = jobParameters.ContainsKey("VlkIdModule") ?
                    Convert.ToString(jobParameters["VlkIdModule"]) : null;

                AddIsBusy();
                try
                {

                // The vessel-named root is the only top-level node, and the tree is loaded beneath
                // it.
                var componentCategoryTreeResponse = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name = _vesselName }, NavigationContext);

                if (CategoryComponent == null)
                {
                    CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                }

                // Old nodes are cleaned up before they are removed, so a repeated refresh starts
                // from a single fresh root.
                CategoryComponent.CleanupItems();
                CategoryComponent.Clear();
                CategoryComponent.Add(componentCategoryTreeResponse);

                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // Awaited before the search request is built, so the request carries this
                    // vessel's tree mode.
                    await CheckNewSysteamAreaComponentTreeApplicable(_vesselId, token);
                }

                ComponentDetailList = new MapComponentScrollCollectionViewModel(NavigationContext, _vesselId, _componentIds, _parentId, null, _isCalendar, _isRunningHours, _isRevolutions, _isEvents, _isStandingWO);
                // Each refresh creates a new list and hooks it up here, so adding components from
                // the list closes the dialog.
                ComponentDetailList.OnComponentsAdded += Close;
                var searchRequest = new SystemAreaTreeSearchRequest { VesselId = _vesselId, ShowMasterTree = false, RefreshTree = false, UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy };

                await Task.WhenAll(componentCategoryTreeResponse.RefreshPMSComponentSystemAreaTree(searchRequest, token));

                // The backing field is set directly to skip the setter, which would start
                // GetChildComponents and a second load. RaisePropertyChanged still updates the
                // binding.
                _selectedCategoryComponent = componentCategoryTreeResponse;

                RaisePropertyChanged(() => SelectedCategoryComponent);

                // Null category, component and sya ids load the list without a tree filter.
                ComponentDetailList.RefreshComponentdetails(null, null, null, _moduleId);
                }
                finally
                {
                    // Runs even if the tree load throws, so the busy indicator is always cleared.
                    RemoveIsBusy();
                }
            }
        }

        public override void Cleanup()
        {
            if (CategoryComponent != null)
            {
                CategoryComponent.CleanupItems();
                CategoryComponent.Clear();
                CategoryComponent.Cleanup();
                CategoryComponent = null;
            }

            // Setting null goes through the setter, which starts GetChildComponents. That only
            // updates commands, because the selection is now null.
            if (SelectedCategoryComponent != null)
            {
                SelectedCategoryComponent.Cleanup();
                SelectedCategoryComponent = null;
            }
            base.Cleanup();
        }

        #endregion Operations
    }
}
