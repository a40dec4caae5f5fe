/*
 * Lets the user pick a component from a vessel's system-area tree and then opens the
 * inventory-update screen for it. RefreshAsync takes the vessel, parent id and module id from a
 * navigation dictionary, asks the vessel service which tree mode applies, then builds one root
 * node named after the vessel and loads the tree beneath it. Choosing a tree node loads that
 * node's children and refreshes the component detail list for it; choosing a component enables
 * SelectCommand, which navigates with the component's ids. Each load releases the shared current
 * cancellation token before taking a fresh one. The instance closes itself when a bool message
 * arrives on its own ID, and Cleanup tears down the lists, selections and command.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.InventoryUpdateByComponent
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;

    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Contracts.Custom.Common;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Module.ViewModel;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs;
    using EvraTo.Framework.Common.Model.VesselDetails;

    /// <summary>
    /// InventoryUpdateSelectComponentViewModel
    /// </summary>
    public class InventoryUpdateSelectComponentViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Vessel
        /// </summary>
        private UserMenuItem _selectedVessel;

        /// <summary>
        /// Property for parentId for treeselect
        /// </summary>
        private string _parentId;

        /// <summary>
        /// Property for hierarchyTemplateId for treeselect
        /// </summary>
        private string _hierarchyTemplateId;

        /// <summary>
        /// Property for UseTreeWithComponentHierarchy for treeselect
        /// </summary>
        private bool _useTreeWithComponentHierarchy;

        /// <summary>
        /// Module id used when refreshing the component details
        /// </summary>
        private string _moduleId;

        /// <summary>
        /// Maintain Component Details List
        /// </summary>
        private ComponentDetailsScrollCollectionViewModel _componentDetailList;

        /// <summary>
        /// Maintain category for component list
        /// </summary>
        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;

        /// <summary>
        /// Maintain category for component list
        /// </summary>
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;

        /// <summary>
        /// Search Job Map Component Response
        /// </summary>
        private SearchJobMapComponentResponseViewModel _selectedComponent;

        /// <summary>
        /// Select
        /// </summary>
        private RelayCommand _selectCommand;

        /// <summary>
        /// Gets or sets the ComponentDetailList
        /// </summary>
        public ComponentDetailsScrollCollectionViewModel ComponentDetailList
        {
            get
            {
                return _componentDetailList;
            }

            set
            {
                Set(() => ComponentDetailList, ref _componentDetailList, value);
            }
        }

        /// <summary>
        /// Gets or sets the category for component List
        /// </summary>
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

        /// <summary>
        /// Gets or sets the SelectedCategoryComponent
        /// </summary>
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get
            {
                return _selectedCategoryComponent;
            }

            set
            {               
                    // Set returns true only when the reference actually changes, so picking the
                    // node that is already selected does not reload it.
                    if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                    {
                        // A property setter cannot await, so the child load starts and this setter
                        // returns without waiting for it.
                        _ = GetChildComponents();
                    }                                
            }
        }

        /// <summary>
        /// Gets or sets the SelectedComponent
        /// </summary>
        public SearchJobMapComponentResponseViewModel SelectedComponent
        {
            get
            {
                return _selectedComponent;
            }

            set
            {
                // CanSelect depends only on SelectedComponent, so each change here makes the view
                // re-query whether Select is enabled.
                if (Set(() => SelectedComponent, ref _selectedComponent, value))
                {
                    this.RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InventoryUpdateSelectComponentViewModel"/> class.
        /// </summary>
        public InventoryUpdateSelectComponentViewModel()
            : base("Select Component", "Select Component", null)
        {
            // The token is this instance's ID, the same value SelectComponent hands to the next
            // screen. Any bool message on that token closes this view, because the handler ignores
            // the value.
            Messenger.Default.Register<bool>(this, ID, result =>
            {
                this.CloseAfterSave();
            });

            // In the designer no services or navigation parameters exist. This branch builds a
            // fixed sample tree instead: a vessel root with one category child and one component
            // child.
            if (this.IsInDesignMode)
            {
                var navigationContextservice = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                this._selectedVessel = new UserMenuItem { DisplayText = "ABIELLE" };

                this.CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();

                var categoryComponent = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = this._selectedVessel.DisplayText }, navigationContextservice);
                categoryComponent.ChildCategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();

                categoryComponent.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = "Category" }, navigationContextservice));
                categoryComponent.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = "Component", ComponentId = "GLAS000001" }, navigationContextservice));
                this.CategoryComponent.Add(categoryComponent);
            }
        }

        /// <summary>
        /// Select
        /// </summary>
        public RelayCommand SelectCommand
        {
            get
            {
                // The command is created on first read and then reused. Its enablement comes from
                // CanSelect.
                return this._selectCommand
                       ?? (this._selectCommand = new RelayCommand(
                                      this.SelectComponent,
                                      this.CanSelect));
            }
        }

        /// <summary>
        /// Update ViewModel with the requested parameters
        /// </summary>
        /// <param name="parameter">parameter</param>
        public override async Task RefreshAsync(object parameter)
        {
            // If the parameter is not a dictionary, the previous vessel, parent and module values
            // are kept. A missing key sets its field to null. A vessel entry that is not a
            // UserMenuItem also becomes null through the as cast.
            if (parameter is Dictionary<string, object> param)
            {
                this._selectedVessel = param.ContainsKey("SelectedVesselKey") ? param["SelectedVesselKey"] as UserMenuItem : null;
                this._parentId = param.ContainsKey("ParentId") ? Convert.ToString(param["ParentId"]) : null;
                this._moduleId = param.ContainsKey("VlkIdModule") ? Convert.ToString(param["VlkIdModule"]) : null;
            }

            // The tree-mode lookup runs first because GetSystemAreaTree copies
            // _useTreeWithComponentHierarchy into its search request. Without a vessel identifier,
            // the flag keeps its earlier value.
            if (this._selectedVessel != null && !string.IsNullOrWhiteSpace(this._selectedVessel.Identifier))
            {
                this.ReleaseCurrentCancelationToken();
                var canceltoken = this.GetCurrentCancellationToken();
                await this.CheckNewSysteamAreaComponentTreeApplicable(this._selectedVessel.Identifier, canceltoken);
            }

            // This runs even when the vessel has no identifier, so _selectedVessel must be
            // non-null by now: GetSystemAreaTree reads its DisplayText unconditionally.
            await this.GetSystemAreaTree();
        }

        /// <summary>
        /// Raise Command Changes
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Reading SelectCommand creates the command if it does not exist yet, so the view
            // always gets a CanExecute re-check here.
            if (this.SelectCommand != null)
            {
                this.SelectCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Get System Area Tree
        /// </summary>
        /// <returns>object of type task</returns>
        private async Task GetSystemAreaTree()
        {
            // The busy counter is raised here and lowered in the finally block, so it stays
            // balanced even when the tree request throws.
            this.AddIsBusy();
            try
            {
            // The root is a synthetic node that carries only the vessel's display name.
            // RefreshInventoryComponentSystemAreaTree fills in the real categories and components
            // under it.
            var categoryComponent = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = this._selectedVessel.DisplayText }, this.NavigationContext);
            if (this.CategoryComponent == null)
            {
                this.CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
            }

            // Old nodes get CleanupItems before Clear removes them, so they release their own
            // resources. Afterwards the collection holds only the new root.
            this.CategoryComponent.CleanupItems();
            this.CategoryComponent.Clear();
            this.CategoryComponent.Add(categoryComponent);

            this.ReleaseCurrentCancelationToken();
            var canceltoken = this.GetCurrentCancellationToken();
            // With a blank identifier the tree stays a lone root, and ComponentDetailList is
            // neither created nor replaced.
            if (!string.IsNullOrWhiteSpace(this._selectedVessel.Identifier))
            {
                // Neither the master tree nor a forced refresh is requested. The hierarchy mode
                // comes from the flag set by CheckNewSysteamAreaComponentTreeApplicable.
                var searchRequest = new SystemAreaTreeSearchRequest
                {
                    VesselId = this._selectedVessel.Identifier,
                    ShowMasterTree = false,
                    RefreshTree = false,
                    HierarchyTemplateId = this._hierarchyTemplateId,
                    UseTreeWithComponentHierarchy = this._useTreeWithComponentHierarchy,
                };

                // A fresh detail list is made for each tree load and bound to this vessel.
                // GetChildComponents later refreshes it for whichever node is selected.
                this.ComponentDetailList = new ComponentDetailsScrollCollectionViewModel(this.NavigationContext, this._selectedVessel.Identifier, null, false);
                await categoryComponent.RefreshInventoryComponentSystemAreaTree(searchRequest, canceltoken);
            }

            // The backing field is written directly, bypassing the setter, so no child load starts
            // for the root. RaisePropertyChanged then still shows the root as selected in the
            // view.
            this._selectedCategoryComponent = categoryComponent;

            this.RaisePropertyChanged(() => this.SelectedCategoryComponent);
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Refreshes the detail list with the selected node's category, component and system-area
        /// ids plus the module id. It then loads that node's children using the same search
        /// settings as the root load. The new token is taken only after the detail refresh has been
        /// started.
        /// </summary>
        private async Task GetChildComponents()
        {
            if (this.SelectedCategoryComponent != null)
            {
                this.ReleaseCurrentCancelationToken();
                this.ComponentDetailList.RefreshComponentdetails(this.SelectedCategoryComponent.CategoryId, this.SelectedCategoryComponent.ComponentId, this.SelectedCategoryComponent.SyaId, this._moduleId, null);
                var token = this.GetCurrentCancellationToken();

                // The request mirrors the one in GetSystemAreaTree, so child nodes follow the same
                // tree mode and template as the root.
                if (!string.IsNullOrWhiteSpace(this._selectedVessel.Identifier))
                {
                    var searchRequest = new SystemAreaTreeSearchRequest
                    {
                        VesselId = this._selectedVessel.Identifier,
                        ShowMasterTree = false,
                        RefreshTree = false,
                        HierarchyTemplateId = this._hierarchyTemplateId,
                        UseTreeWithComponentHierarchy = this._useTreeWithComponentHierarchy,
                    };
                    //// Refresh the area based on the vessel
                    await Task.WhenAll(this.SelectedCategoryComponent.RefreshInventoryComponentSystemAreaTree(searchRequest, token));
                }

            }
        }

        /// <summary>
        /// Select
        /// </summary>
        public void SelectComponent()
        {
            // Reads SelectedComponent without a null check; going through the command, CanSelect
            // keeps it non-null. The ID passed along is the same token the constructor listens on
            // for the close message.
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateInventoryUpdateByComponent(this._selectedVessel, this.SelectedComponent.ComponentId, this.SelectedComponent.SystemAreaId, this.ID, true, this.SelectedComponent.ParentComponentId);
        }

        /// <summary>
        /// Determine if the Select command can execute.
        /// </summary>
        /// <returns> True if the select command can execute, false otherwise. </returns>
        private bool CanSelect()
        {
            return this.SelectedComponent != null;
        }

        /// <summary>
        ///Check has New SysteamArea Component Tree Applicable
        /// </summary>
        /// <param name="vesselId">vessel Id</param>
        /// <param name="token">Cancellation Token</param>
        /// <returns>Task</returns>
        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            // The list stays null when the identifier is blank or the request is cancelled,
            // because the catch swallows OperationCanceledException. A null list falls through to
            // the final else, which turns the component-hierarchy tree off.
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;
            this.AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    // Only the single NewSysteamAreaComponentTreeApplicable attribute type is
                    // requested for this vessel.
                    vesselSpecificAttribute = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest { VesselId = vesselId, AttributeType = new List<VesselSpecificAttributeType> { VesselSpecificAttributeType.NewSysteamAreaComponentTreeApplicable } }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Worked cases: a matching attribute with ValueBit true turns the hierarchy tree on. A
            // match with ValueBit false or null, or no match at all, sets the flag to false.
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.NewSysteamAreaComponentTreeApplicable)))
            {
                var specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.NewSysteamAreaComponentTreeApplicable));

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
        /// Cleanup method to unsubscribe any events or messages.
        /// </summary>
        public override void Cleanup()
        {
            // Each part is tested through its backing field and then cleared through its property,
            // so PropertyChanged is raised for each one as it is set to null.
            if (this._componentDetailList != null)
            {
                this.ComponentDetailList.Reset();
                this.ComponentDetailList.Cleanup();
                this.ComponentDetailList = null;
            }

            if (this._categoryComponent != null)
            {
                // The collection is reset and then cleaned up before the reference is dropped.
                this.CategoryComponent.Reset();
                this.CategoryComponent.Cleanup();
                this.CategoryComponent = null;
            }

            if (this._selectedCategoryComponent != null)
            {
                this.SelectedCategoryComponent.Cleanup();
                // Going through the setter starts GetChildComponents. That call returns at once
                // because SelectedCategoryComponent is now null.
                this.SelectedCategoryComponent = null;
            }

            if (this._selectedComponent != null)
            {
                this.SelectedComponent.Cleanup();
                // The setter calls RaiseCommandChanges while _selectCommand is still set, so the
                // command is re-evaluated to disabled before it is dropped below.
                this.SelectedComponent = null;
            }

            if (this._selectCommand != null)
            {
                // Once the field is null, a later read of SelectCommand creates a new command.
                this._selectCommand = null;
            }

            base.Cleanup();
        }
    }
}
