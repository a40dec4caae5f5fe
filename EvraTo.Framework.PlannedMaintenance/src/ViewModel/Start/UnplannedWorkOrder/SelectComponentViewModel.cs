/*
 * Lets the user pick a vessel component for an unplanned or defect work order. RefreshAsync reads
 * the navigation parameters, builds the component list and awaits a vessel attribute check that
 * decides which system-area tree variant to request. It then builds a single root node named after
 * the vessel and selects it. Selecting a node fires GetChildComponents, which refreshes the
 * component list and loads the tree under that node. SelectCommand sends the chosen component
 * through the MVVM Light messenger and closes the view.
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
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.UnplannedWorkOrder
{
    public class SelectComponentViewModel : BaseNavigationViewModel
    {
        #region Properties
        private String _vesselId;
        private String _vesselName;
        private Boolean _isDefectWorkOrder;
        private String _parentId;
        private String _hierarchyTemplateId;
        /// <summary>
        /// Starts false and is changed only by CheckNewSysteamAreaComponentTreeApplicable.
        /// GetChildComponents copies it into each tree search request, so it must be set before the
        /// root node is selected.
        /// </summary>
        private Boolean _useTreeWithComponentHierarchy = false;

        private string _moduleId;
        private ComponentDetailsScrollCollectionViewModel _componentDetailList;
        public ComponentDetailsScrollCollectionViewModel ComponentDetailList
        {
            get { return _componentDetailList; }
            set { base.Set(() => ComponentDetailList, ref _componentDetailList, value); }
        }
        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get { return _categoryComponent; }
            set { base.Set(() => CategoryComponent, ref _categoryComponent, value); }
        }

        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get { return _selectedCategoryComponent; }
            set
            {
                // Set returns true only when the value actually changes, so reselecting the same
                // node does not reload it. The load is started without awaiting, so its exceptions
                // are not observed here.
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    #pragma warning disable 4014
                    GetChildComponents();
                    #pragma warning restore
                }
            }
        }

        private SearchJobMapComponentResponseViewModel _selectedComponent;
        public SearchJobMapComponentResponseViewModel SelectedComponent
        {
            get { return _selectedComponent; }
            set
            {
                // CanSelect depends on this property, so the Select command's enabled state is
                // re-evaluated on every change.
                if (Set(() => SelectedComponent, ref _selectedComponent, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        #endregion

        #region Commands
        private RelayCommand _selectCommand;
        public RelayCommand SelectCommand
        {
            get
            {
                // Created lazily on first access. Cleanup clears the field, so a later access
                // builds a new command.
                return _selectCommand ?? (_selectCommand = new RelayCommand(SelectComponent, CanSelect));
            }
        }
        #endregion

        #region Constructors
        public SelectComponentViewModel()
            : base("Select Component", "Select Component")
        {
        }
        #endregion

        #region Methods
        public override async Task RefreshAsync(object parameter)
        {
            Dictionary<string, object> param = parameter as Dictionary<string, object>;

            if (param != null)
            {
                // The VesselId, VesselName, IsDefectWorkOrder and ParentId keys are required: the
                // indexer throws if one is missing, and the Boolean cast also throws on null. The
                // last two keys are optional and become null when absent. A null or non-dictionary
                // parameter keeps the previous field values.
                _vesselId = param["VesselId"] as String;
                _vesselName = param["VesselName"] as String;
                _isDefectWorkOrder = (Boolean)param["IsDefectWorkOrder"];
                _parentId = param["ParentId"] as String;
                _hierarchyTemplateId = param.ContainsKey("HierarchyTemplateId") ? Convert.ToString(param["HierarchyTemplateId"]) : null;
                _moduleId = param.ContainsKey("VlkIdModule") ? Convert.ToString(param["VlkIdModule"]) : null;
            }

            // Must exist before GetSystemAreaTree, because selecting the root node calls
            // RefreshComponentdetails on this list.
            ComponentDetailList = new ComponentDetailsScrollCollectionViewModel(this.NavigationContext, _vesselId, null, false);

            // Check for ConfigureParameter Component Tree  and need To show New System Area Tree Component Tree
            if (!String.IsNullOrWhiteSpace(_vesselId))
            {
                // The previous operation's token is released and a new one created. The check is
                // awaited so the tree flag is set before the root node is selected below.
                this.ReleaseCurrentCancelationToken();
                CancellationToken token = this.CreateCurrentCancelationToken();
                await CheckNewSysteamAreaComponentTreeApplicable(_vesselId, token);
            }
            // Runs even without a vessel id. The flag then keeps its earlier value, and
            // GetChildComponents skips the tree load.
            GetSystemAreaTree();
        }

        public override void RaiseCommandChanges()
        {
            // Checks the field rather than the property, so raising changes never creates the
            // command as a side effect.
            if (_selectCommand != null)
                SelectCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        private Boolean CanSelect()
        {
            return SelectedComponent != null;
        }

        private void SelectComponent()
        {
            if (SelectedComponent != null)
            {
                // An inactive component only shows a warning: nothing is sent and the view stays
                // open.
                if (SelectedComponent.IsActive)
                {
                    if (!_isDefectWorkOrder)
                    {
                        // _parentId is the messenger token, so only recipients registered with
                        // that same token receive the component. The defect path uses the fixed
                        // token instead.
                        Messenger.Default.Send(SelectedComponent, _parentId);
                    }
                    else
                    {
                        Messenger.Default.Send(SelectedComponent, "AddDefectWorkOrderToken");
                    }
                    CloseAfterSave();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Select an active component.");
                }
            }
        }

        private async Task GetChildComponents()
        {
            if (SelectedCategoryComponent != null)
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                // The component list is refreshed for the node's category, component and system
                // area regardless of whether a vessel id is known.
                ComponentDetailList.RefreshComponentdetails(SelectedCategoryComponent.CategoryId, SelectedCategoryComponent.ComponentId, SelectedCategoryComponent.SyaId, _moduleId);

                CancellationToken token = GetCurrentCancellationToken();

                SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest()
                {
                    VesselId = _vesselId,
                    ShowMasterTree = false,
                    RefreshTree = false,
                    HierarchyTemplateId = _hierarchyTemplateId,
                    UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                };


                try
                {
                    // The tree load needs a vessel id. The finally block decrements the busy
                    // counter even if the load fails or is cancelled.
                    if (!string.IsNullOrWhiteSpace(_vesselId))
                    {
                        await Task.WhenAll(new Task[] {
                            SelectedCategoryComponent.RefreshPMSComponentSystemAreaTree(searchRequest, token)
                        });
                    }
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        private void GetSystemAreaTree()
        {
            // Only the name is filled in. The root's category, component and system-area ids are
            // whatever an otherwise empty response yields.
            var categoryComponent = new ComponentCategoryTreeResponseViewModel(
                new ComponentCategoryTreeResponse() { Name = _vesselName }, NavigationContext);

            if (CategoryComponent == null)
            {
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
            }
            // Old nodes are cleaned up before removal, so the collection holds exactly one root.
            this.CategoryComponent.CleanupItems();
            this.CategoryComponent.Clear();
            this.CategoryComponent.Add(categoryComponent);

            // This is always a new instance, so the setter's change check passes and
            // GetChildComponents starts the load for the root.
            this.SelectedCategoryComponent = categoryComponent;
        }

        private async Task CheckNewSysteamAreaComponentTreeApplicable(String vesselId, CancellationToken token)
        {
            // Stays null when the vessel id is blank or the request is cancelled; cancellation is
            // swallowed below. Either case ends with the flag set to false.
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;
            AddIsBusy();
            try
            {
                if (!String.IsNullOrWhiteSpace(vesselId))
                {
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest()
                    {
                        VesselId = vesselId,
                        AttributeType = new List<VesselSpecificAttributeType> { VesselSpecificAttributeType.ConfigureComponentTreeFromParameterViewer }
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

            // Only the ConfigureComponentTreeFromParameterViewer attribute counts. For example, if
            // it is present with ValueBit true, the flag becomes true. If ValueBit is null, or the
            // attribute is missing, the flag becomes false.
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.ConfigureComponentTreeFromParameterViewer)))
            {
                VesselSpecificAttribute specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.ConfigureComponentTreeFromParameterViewer));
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

        public override void Cleanup()
        {
            if (_selectCommand != null)
                _selectCommand = null;

            // Each collection has its items cleaned up, then it is emptied, cleaned up itself and
            // dropped, in that order.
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

            // Goes through the setter, but GetChildComponents returns immediately for a null node,
            // so no load starts.
            if (SelectedCategoryComponent != null)
                SelectedCategoryComponent = null;

            base.Cleanup();
        }
        #endregion
    }
}
