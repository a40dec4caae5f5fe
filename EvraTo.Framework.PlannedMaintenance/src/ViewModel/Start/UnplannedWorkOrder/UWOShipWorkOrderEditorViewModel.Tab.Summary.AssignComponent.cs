/*
 * Shows a vessel's system-area and component tree and lets the user pick a component from it. The
 * tree load starts in the constructor and is not awaited. It places a single root node named after
 * the vessel into CategoryComponent and reads a vessel attribute that sets
 * _useTreeWithComponentHierarchy. It then creates ComponentDetailList, fills the root's children
 * and selects the root. Picking a tree node refreshes ComponentDetailList and expands that node's
 * inventory subtree. Picking a component raises RaiseCommandChanged, and SelectComponent sends it
 * through Messenger under "SelectComponentToken". Each load releases the current cancellation
 * token before it takes a new one.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.UnplannedWorkOrder
{
    public class AssignComponentViewModel : TabItemViewModel
    {
        /// <summary>
        /// Called with false when this tab is selected. The add-new tab passes true instead.
        /// </summary>
        public Action<bool> Selected;
        /// <summary>
        /// Called with the new component each time SelectedComponent actually changes.
        /// </summary>
        public Action<SearchJobMapComponentResponseViewModel> RaiseCommandChanged;

        private string _vesselId;
        private string _vesselName;
        private string _hierarchyTemplateId;

        /// <summary>
        /// Taken from the vessel's UseSystemAreaHierarchyForReportingSearch attribute. It is false
        /// when the attribute is missing, has no value or could not be read.
        /// </summary>
        private bool _useTreeWithComponentHierarchy;

        private ComponentDetailsScrollCollectionViewModel _componentDetailList;
        /// <summary>
        /// After each tree load this holds only the root node for the vessel.
        /// </summary>
        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        private SearchJobMapComponentResponseViewModel _selectedComponent;

        /// <summary>
        /// Gets or sets the component detail list.
        /// </summary>
        /// <value>
        /// The component detail list.
        /// </value>
        public ComponentDetailsScrollCollectionViewModel ComponentDetailList
        {
            get { return _componentDetailList; }
            set { Set(() => ComponentDetailList, ref _componentDetailList, value); }
        }

        /// <summary>
        /// Gets or sets the dashboard system area tree.
        /// </summary>
        /// <value>
        /// The dashboard system area tree.
        /// </value>
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get { return _categoryComponent; }
            set { Set(() => CategoryComponent, ref _categoryComponent, value); }
        }

        /// <summary>
        /// Gets or sets the selected dashboard system area tree.
        /// </summary>
        /// <value>
        /// The selected dashboard system area tree.
        /// </value>
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get { return _selectedCategoryComponent; }
            set
            {
                // Only a real change starts a reload. The task is stored in t and not awaited, so
                // the setter returns at once.
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    var t = GetChildComponents();
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected component.
        /// </summary>
        /// <value>
        /// The selected component.
        /// </value>
        public SearchJobMapComponentResponseViewModel SelectedComponent
        {
            get { return _selectedComponent; }
            set
            {
                // Setting the same component again raises nothing.
                if (Set(() => SelectedComponent, ref _selectedComponent, value))
                {
                    if (RaiseCommandChanged != null)
                    {
                        RaiseCommandChanged(SelectedComponent);
                    }
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AssignComponentViewModel"/> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        /// <param name="vesselId">The vesselid.</param>
        /// <param name="vesselName">The vessel name.</param>
        public AssignComponentViewModel(INavigationContext navigationContext, string vesselId, string vesselName)
            : base(navigationContext, "ASSIGN COMPONENT", true, true)
        {
            _vesselId = vesselId;
            _vesselName = vesselName;

            // Starts the tree load without awaiting it, so the constructor returns before the tree
            // is filled.
            GetSystemAreaTree();
        }

        /// <summary>
        /// Gets the child components.
        /// </summary>
        private async Task GetChildComponents()
        {
            if (SelectedCategoryComponent != null)
            {
                // The previous token is released before a new one is taken, so this load runs with
                // its own current token.
                ReleaseCurrentCancelationToken();
                // The details list is refreshed for the selected node's category, component and
                // system area, with the vessel module set to None.
                ComponentDetailList.RefreshComponentdetails(SelectedCategoryComponent.CategoryId, SelectedCategoryComponent.ComponentId, SelectedCategoryComponent.SyaId, EnumsHelper.GetKeyValue(VesselModules.None), null);

                var token = GetCurrentCancellationToken();

                var searchRequest = new SystemAreaTreeSearchRequest
                {
                    VesselId = _vesselId,
                    ShowMasterTree = false,
                    RefreshTree = false,
                    HierarchyTemplateId = _hierarchyTemplateId,
                    UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                };

                // The subtree is only expanded when a vessel id is set. The details refresh above
                // still runs.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    await Task.WhenAll(SelectedCategoryComponent.RefreshInventoryComponentSystemAreaTree(searchRequest, token));
                }
            }
        }

        /// <summary>
        /// Selects the component.
        /// </summary>
        public void SelectComponent()
        {
            if (SelectedComponent != null)
            {
                Messenger.Default.Send(SelectedComponent, "SelectComponentToken");
            }
        }

        /// <summary>
        /// Gets the system area component tree detail.
        /// </summary>
        /// <returns></returns>
        private async Task GetSystemAreaComponentTreeDetail()
        {
            // Busy state is added here and removed at the end, also when the tree load fails or is
            // cancelled.
            AddIsBusy();

            // The root node only carries the vessel name. Its children are filled in by
            // RefreshPMSComponentSystemAreaTree below.
            var rootComponent = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse()
            {
                Name = _vesselName,
            }, NavigationContext);

            // The collection is created on the first load. Later loads reuse it and empty it
            // first.
            if (CategoryComponent == null)
            {
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
            }

            CategoryComponent.CleanupItems();
            CategoryComponent.Clear();
            CategoryComponent.Add(rootComponent);
            ReleaseCurrentCancelationToken();

            CancellationToken cancelToken = GetCurrentCancellationToken();

            // This must finish before the request is built, because it sets
            // _useTreeWithComponentHierarchy and the request copies that flag.
            await CheckNewSysteamAreaComponentTreeApplicable(_vesselId, cancelToken);

            var searchRequest = new SystemAreaTreeSearchRequest
            {
                VesselId = _vesselId,
                ShowMasterTree = false,
                RefreshTree = false,
                UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
            };

            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // A new details list is created for each tree load, and only when a vessel id
                    // is present.
                    ComponentDetailList = new ComponentDetailsScrollCollectionViewModel(NavigationContext, _vesselId, null, false);
                    await Task.WhenAll(rootComponent.RefreshPMSComponentSystemAreaTree(searchRequest, cancelToken));
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Sets the backing field and raises the change by hand, so the root becomes
                // selected without the setter starting GetChildComponents. This runs even when the
                // load was cancelled.
                _selectedCategoryComponent = rootComponent;
                RaisePropertyChanged(() => SelectedCategoryComponent);

                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Gets the system area tree.
        /// </summary>
        private void GetSystemAreaTree()
        {
            var task = GetSystemAreaComponentTreeDetail();
        }

        /// <summary>
        /// Check New Sysatem area Component Tree Applicable
        /// </summary>
        /// <param name="vesselId"></param>
        /// <param name="token"></param>
        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            List<VesselSpecificAttribute> objVesselSpecificAttribute = null;
            // Paired with RemoveIsBusy in the finally block, so this busy marker is removed even
            // when the request is cancelled.
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    // If the call is cancelled, objVesselSpecificAttribute stays null, and the
                    // flag below falls back to false.
                    objVesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest()
                    {
                        VesselId = vesselId,
                        AttributeType = new System.Collections.Generic.List<VesselSpecificAttributeType>
                        {
                            VesselSpecificAttributeType.UseSystemAreaHierarchyForReportingSearch
                        }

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

            // Examples: the attribute is present with ValueBit true, giving true; it is present
            // with ValueBit null, giving false; it is absent, giving false.
            if (objVesselSpecificAttribute != null && objVesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.UseSystemAreaHierarchyForReportingSearch)))
            {
                var objValue = objVesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.UseSystemAreaHierarchyForReportingSearch));

                if (objValue != null && objValue.ValueBit.HasValue)
                {
                    _useTreeWithComponentHierarchy = objValue.ValueBit.Value;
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
        /// Called when [selected].
        /// </summary>
        protected override void OnSelected()
        {
            if (Selected != null)
            {
                Selected(false);
            }
            base.OnSelected();
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Each collection has its items cleaned up, is cleared, runs its own Cleanup and is
            // then released.
            if (ComponentDetailList != null)
            {
                ComponentDetailList.CleanupItems();
                ComponentDetailList.Clear();
                ComponentDetailList.Cleanup();
                ComponentDetailList = null;
            }

            if (CategoryComponent != null)
            {
                CategoryComponent.CleanupItems();
                CategoryComponent.Clear();
                CategoryComponent.Cleanup();
                CategoryComponent = null;
            }

            if (SelectedCategoryComponent != null)
            {
                // Goes through the setter. GetChildComponents returns at once for a null node, so
                // no reload happens.
                SelectedCategoryComponent = null;
            }

            if (Selected != null)
            {
                Selected = null;
            }

            // The callbacks are dropped so this tab no longer holds references to their owners.
            if (RaiseCommandChanged != null)
            {
                RaiseCommandChanged = null;
            }

            base.Cleanup();
        }
    }
}
