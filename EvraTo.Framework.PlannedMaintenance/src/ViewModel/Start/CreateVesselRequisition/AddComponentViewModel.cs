/*
 * View model for a dialog where the user picks components of one vessel and adds them to a
 * service. RefreshAsync reads the navigation parameters, checks a vessel setting that decides
 * which tree shape to request, and then builds a tree root named after the vessel along with a
 * component list. Choosing a tree node refreshes the list for that node and loads its child nodes.
 * The add command merges the checked list items into SelectedComponentsDetail without repeating a
 * component id, fills in their last service dates, sends the result through the MvvmLight
 * messenger, and closes the dialog. The fields read by both commands are only set in RefreshAsync,
 * so it has to run first.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public class AddComponentViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Vessel context taken from the navigation parameters in RefreshAsync and reused by every
        /// later tree and service-date request.
        /// </summary>
        private string _vesselId;
        private string _vesselInventoryId;
        private string _vesselName;
        /// <summary>
        /// When true, the previously-serviced command stays disabled whatever the inventory id is.
        /// </summary>
        private bool _isNewService;
        private string _hierarchyTemplateId;
        /// <summary>
        /// Set by CheckNewSysteamAreaComponentTreeApplicable and sent with each tree search
        /// request; it defaults to false unless the vessel attribute says otherwise.
        /// </summary>
        private bool _useTreeWithComponentHierarchy;
        /// <summary>
        /// Optional module key; it stays null when the navigation parameters have no VlkIdModule
        /// entry, and it is passed to the component list refresh.
        /// </summary>
        private string _moduleId;
        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        private ComponentDetailsScrollCollectionViewModel _componentDetailList;
        /// <summary>
        /// Components gathered over one or more add actions; it persists between adds so that
        /// repeated adds only append ids that are new.
        /// </summary>
        private List<SearchJobMapComponentResponseViewModel> _selectedComponentsDetail;
        private RelayCommand _addComponentToServiceCommand;
        private RelayCommand _previouslyServicedCommand;

        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get { return _categoryComponent; }
            set { Set(() => CategoryComponent, ref _categoryComponent, value); }
        }

        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get { return _selectedCategoryComponent; }
            // The setter goes through Set, so GetChildComponents runs only when the node actually
            // changes; reselecting the same node does nothing.
            set
            {
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    GetChildComponents();
                }
            }
        }

        public ComponentDetailsScrollCollectionViewModel ComponentDetailList
        {
            get { return _componentDetailList; }
            set { Set(() => ComponentDetailList, ref _componentDetailList, value); }
        }

        public List<SearchJobMapComponentResponseViewModel> SelectedComponentsDetail
        {
            get { return _selectedComponentsDetail; }
            set { Set(() => SelectedComponentsDetail, ref _selectedComponentsDetail, value); }
        }

        /// <summary>
        /// Both commands are created lazily on first access and rebuilt the same way after Cleanup
        /// clears their fields.
        /// </summary>
        public RelayCommand AddComponentToServiceCommand => _addComponentToServiceCommand ?? (_addComponentToServiceCommand = new RelayCommand(AddComponentToService, CanAddComponentToService));
        public RelayCommand PreviouslyServicedCommand => _previouslyServicedCommand ?? (_previouslyServicedCommand = new RelayCommand(PreviouslyServiced, CanPreviouslyServiced));

        /// <summary>
        /// At design time no navigation happens, so sample data fills the tree and list for the
        /// designer instead.
        /// </summary>
        public AddComponentViewModel() : base(title: "Add  Component", description: "Add  Component", null)
        {
            if (IsInDesignMode)
            {
                LoadDummyData();
            }
        }

        /// <summary>
        /// Needs a non-empty inventory id and an existing service, because the previously-serviced
        /// view is opened by inventory id.
        /// </summary>
        private bool CanPreviouslyServiced() => !string.IsNullOrEmpty(_vesselInventoryId) && !_isNewService;

        private void PreviouslyServiced()
        {
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPreviouslyServicedView(this.NavigationContext, _vesselInventoryId);
        }
        /// <summary>
        /// Enabled only when at least one list item is checked. It is re-evaluated through
        /// RaiseCommandChanges, which the item PropertyChanged handlers attached in
        /// GetSystemAreaTree call.
        /// </summary>
        private bool CanAddComponentToService() => ComponentDetailList != null && ComponentDetailList.Any(x => x.IsSelected);

        private void AddComponentToService()
        {
            AddComponentFromSearch();
        }

        private void AddComponentFromSearch()
        {
            // Snapshot of the items checked at this moment, taken before they are merged into the
            // running selection.
            var newComponents = new SpecialisedObservableCollection<SearchJobMapComponentResponseViewModel>();

            newComponents
                .AddRange(ComponentDetailList
                            .Where(x => x.IsSelected)
                            .ToList());

            // The first add starts an empty selection list; later adds extend the same list.
            if (SelectedComponentsDetail == null)
            {
                SelectedComponentsDetail = new List<SearchJobMapComponentResponseViewModel>();
            }

            // Ids already chosen are collected first so the merge skips them. For example, with
            // existing ids {A, B} and checked ids {B, C}, only C is appended.
            var componentIds = SelectedComponentsDetail.Select(y => y.ComponentId).ToList();
            SelectedComponentsDetail.AddRange(newComponents.Where(x => !componentIds.Contains(x.ComponentId)).ToList());

            // Receives the whole accumulated list rather than only the new items, so service dates
            // are fetched again for every chosen component.
            GetUpdatedComponentList(SelectedComponentsDetail);
        }

        /// <summary>
        /// Asks the purchasing service for the last service date of each listed component, copies
        /// each returned date onto the matching entry, then publishes the list, shows a
        /// confirmation and closes the dialog.
        /// </summary>
        private async Task GetUpdatedComponentList(List<SearchJobMapComponentResponseViewModel> detail)
        {
            if (detail != null && detail.Any())
            {
                // Takes a fresh cancellation token for this lookup after releasing the current
                // one.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                AddIsBusy();
                List<SearchJobMapComponentResponse> mappedComponentList = null;
                // A cancelled request is swallowed, leaving mappedComponentList null, so no dates
                // are copied but the list is still sent and the dialog still closes.
                try
                {
                    var request = new GetServiceDateForComponentRequest
                    {
                        VesselInventoryId = _vesselInventoryId,
                        ComponentIds = detail.Select(x => x.ComponentId).ToList() 
                    };

                    mappedComponentList = await this.VMService.DataService.PurchasingDataserviceAPI.GetServiceDateForComponent(request, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    // The busy indicator is removed in finally, so it clears on success, on
                    // cancellation and on any other exception.
                    RemoveIsBusy();
                }

                if (mappedComponentList != null && mappedComponentList.Any())
                {
                    foreach (var item in mappedComponentList)
                    {
                        // Matches on ComponentId; each returned row overwrites LastServiceDate on
                        // the first entry with that id.
                        detail.FirstOrDefault(x => x.ComponentId == item.ComponentId).LastServiceDate = item.LastServiceDate;
                    }
                }
            }
            // Subscribers registered for this token receive the list; this runs even when the list
            // is empty and no lookup was made.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(detail, "Selected Component For Services");
            this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, "Component added successfully.");
            this.CloseAfterSave();
        }

        /// <summary>
        /// Fills the designer with three sample components, a criticality list and a tree with an
        /// ALL root over nine category nodes.
        /// </summary>
        private void LoadDummyData()
        {
            ComponentDetailList = new ComponentDetailsScrollCollectionViewModel(NavigationContext.DesignContext(), base.ID);
            this.ComponentDetailList.Add(new SearchJobMapComponentResponseViewModel(new SearchJobMapComponentResponse { ComponentId = "PT00101", ComponentName = "Free fall lifeboat davit", ComponentType = "HDF32 DAVIT", Position = "6509001500", Maker = "BADA HEAVY  INDUSTRIES Co.Ltd", SystemAreaName = "Davits & Davit Winches", WarrantyDate = DateTime.Now.AddYears(1) }, NavigationContext.DesignContext()));
            this.ComponentDetailList.Add(new SearchJobMapComponentResponseViewModel(new SearchJobMapComponentResponse { ComponentId = "PT10121", ComponentName = "LMR-03 LIFE & RESCUE BOAT DAVITS", ComponentType = "HDD32 DAVIT", Position = "6509001500", Maker = "HYUNDAI HEAVY IND CO", SystemAreaName = "Davits & Davit Winches", WarrantyDate = DateTime.Now.AddYears(1) }, NavigationContext.DesignContext()));
            this.ComponentDetailList.Add(new SearchJobMapComponentResponseViewModel(new SearchJobMapComponentResponse { ComponentId = "PT20101", ComponentName = "LIFE BOAT ENGINES", ComponentType = "HB29D1", Position = "6809001500", Maker = "HYUNDAI HEAVY IND CO", SystemAreaName = "Lifeboat Engines", ClassId = "LR" }, NavigationContext.DesignContext()));

            ComponentDetailList.ComponentName = "LIFE BOAT ENGINES";

            //Initialising criticality
            ComponentDetailList.Criticality = new SpecialisedObservableCollection<Criticality>(Enum.GetValues(typeof(Criticality)).OfType<Criticality>().ToList());

            if (ComponentDetailList.Criticality != null && ComponentDetailList.Criticality.Any())
            {
                // Defaults the selection to the first enum value so the designer shows a chosen
                // criticality.
                ComponentDetailList.SelectedCriticality = ComponentDetailList.Criticality.FirstOrDefault();
            }

            CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
            var categoryComponent = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name="ALL" }, NavigationContext.DesignContext());
            categoryComponent.ChildCategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
            categoryComponent.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name="PROPULSION PLANTS" }, NavigationContext.DesignContext()));
            categoryComponent.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name="ELECTRICAL POWER PLANTS" }, NavigationContext.DesignContext()));
            categoryComponent.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name="CARGO HANDLING EQUIPMENT" }, NavigationContext.DesignContext()));
            categoryComponent.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name="HULL, DECK, ACCOMMODATION & STRUCTURES" }, NavigationContext.DesignContext()));
            categoryComponent.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name="OPERATIONS PLANTS & MACHINERY" }, NavigationContext.DesignContext()));
            categoryComponent.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name="HANDLING & NAVIGATION" }, NavigationContext.DesignContext()));
            categoryComponent.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name="VESSEL SAFETY & MARPOL" }, NavigationContext.DesignContext()));
            categoryComponent.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name="CREW AND PASSENGER EQUIPMENT & FACILITIES" }, NavigationContext.DesignContext()));
            categoryComponent.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name="AUTOMATION, MONITORING & PROTECTION SYSTEMS" }, NavigationContext.DesignContext()));
            

            CategoryComponent.Add(categoryComponent);
        }

        /// <summary>
        /// Attached to each list item once the list finishes refreshing, so checking or unchecking
        /// an item updates whether the commands can run.
        /// </summary>
        private void SelectedComponentItems_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Refreshes the component list for the chosen node using its category, component and
        /// system-area ids. It then loads that node's child nodes, but only when a vessel id is
        /// known.
        /// </summary>
        private async Task GetChildComponents()
        {
            if (SelectedCategoryComponent != null)
            {
                ReleaseCurrentCancelationToken();
                // The list refresh runs before the vessel check, so the list updates even when the
                // tree part is skipped.
                ComponentDetailList.RefreshComponentdetails(categoryId: SelectedCategoryComponent.CategoryId, componentId: SelectedCategoryComponent.ComponentId, topSystemAreaId: SelectedCategoryComponent.SyaId, moduleId: this._moduleId);
                var token = GetCurrentCancellationToken();

                var searchRequest = new Common.Module.ViewModel.Data.SystemAreaTreeSearchRequest
                {
                    VesselId = _vesselId,
                    ShowMasterTree = false,
                    RefreshTree = false,
                    HierarchyTemplateId = _hierarchyTemplateId,
                    UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                };

                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // Task.WhenAll over a single task just waits for that one child-tree refresh
                    // to finish.
                    await Task.WhenAll(
                    this.SelectedCategoryComponent.RefreshInventoryComponentSystemAreaTree(searchRequest, token)
                    );
                }
            }
        }

        /// <summary>
        /// Rebuilds the tree from scratch with one root named after the vessel, creates the
        /// component list, and loads the root's children. The root is then marked as selected.
        /// </summary>
        private async Task GetSystemAreaTree()
        {
            AddIsBusy();
            try
            {
            var categoryComponent = new ComponentCategoryTreeResponseViewModel(
                new ComponentCategoryTreeResponse() { Name = _vesselName }, this.NavigationContext);
            if (CategoryComponent == null)
            {
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
            }
            // Old nodes are cleaned up before Clear so that a repeated refresh leaves a single
            // root.
            CategoryComponent.CleanupItems();
            CategoryComponent.Clear();
            CategoryComponent.Add(categoryComponent);

            ReleaseCurrentCancelationToken();
            var canceltoken = GetCurrentCancellationToken();



            // With no vessel id, neither the component list nor the root's children are loaded,
            // and the root stays empty.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                ComponentDetailList = new ComponentDetailsScrollCollectionViewModel(this.NavigationContext, _vesselId);
                // The handlers are attached after each list refresh, because the items only exist
                // once the refresh completes.
                ComponentDetailList.OnRefreshComplete += () =>
                        {
                            ComponentDetailList.ToList().ForEach(x => x.PropertyChanged += SelectedComponentItems_PropertyChanged);
                        };

                var searchRequest = new Common.Module.ViewModel.Data.SystemAreaTreeSearchRequest
                {
                    VesselId = _vesselId,
                    ShowMasterTree = false,
                    RefreshTree = false,
                    HierarchyTemplateId = _hierarchyTemplateId,
                    UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                };

                await categoryComponent.RefreshInventoryComponentSystemAreaTree(searchRequest, canceltoken);
            }
            // Writes the backing field rather than the property, so the setter's
            // GetChildComponents is not triggered for the root just loaded; RaisePropertyChanged
            // still updates the bound view.
            _selectedCategoryComponent = categoryComponent;
            RaisePropertyChanged(() => SelectedCategoryComponent);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Decides _useTreeWithComponentHierarchy from one vessel-specific attribute. It is the
        /// stored bit when the attribute is present with a value, and false when the attribute is
        /// absent, has no value, or the request is cancelled.
        /// </summary>
        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            List<Contracts.Custom.Common.VesselSpecificAttribute> vesselSpecificAttribute = null;

            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselSpecificAttribute = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(
                                                          new Common.Model.VesselDetails.GetVesselSpecificAttributesRequest
                                                          {
                                                              VesselId = vesselId,
                                                              AttributeType =  new List<DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType> {DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType.ShowHierarchyTemplateTreeInsteadOfFunctionalTree}
                                                          }
                                                          , token);

                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // Attributes are matched on their lookup code against the key for
            // ShowHierarchyTemplateTreeInsteadOfFunctionalTree.
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType.ShowHierarchyTemplateTreeInsteadOfFunctionalTree)))
            {
                var specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType.ShowHierarchyTemplateTreeInsteadOfFunctionalTree));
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
        /// VesselId, VesselInventoryId, VesselName and IsNewService are read with the dictionary
        /// indexer, so each key must be present, and IsNewService must hold a bool for the cast to
        /// succeed. If the parameter is not a dictionary, the values from the previous refresh are
        /// kept.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            if (parameter is Dictionary<string, object> param)
            {
                _vesselId = param["VesselId"] as string;
                _vesselInventoryId = param["VesselInventoryId"] as string;
                _vesselName = param["VesselName"] as string;
                _isNewService = (bool)param["IsNewService"];
                _moduleId = param.ContainsKey("VlkIdModule") ? Convert.ToString(param["VlkIdModule"]) : null;
            }

            ReleaseCurrentCancelationToken();
            var canceltoken = GetCurrentCancellationToken();
            // The attribute check must finish before the tree is built, because GetSystemAreaTree
            // puts _useTreeWithComponentHierarchy into its search request.
            await CheckNewSysteamAreaComponentTreeApplicable(_vesselId, canceltoken);

            await GetSystemAreaTree();
        }

        /// <summary>
        /// The add command is checked through its field, so it is not created here, while reading
        /// PreviouslyServicedCommand creates that command if it does not exist yet.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_addComponentToServiceCommand != null)
                _addComponentToServiceCommand.RaiseCanExecuteChanged();
            if (PreviouslyServicedCommand != null)
                PreviouslyServicedCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Item handlers are detached before the list is cleaned up and released, and the command
        /// fields are cleared so the next access builds new commands.
        /// </summary>
        public override void Cleanup()
        {
            if (CategoryComponent != null)
            {
                CategoryComponent.Cleanup();
                CategoryComponent = null;
            }
            if (SelectedCategoryComponent != null)
            {
                SelectedCategoryComponent.Cleanup();
                SelectedCategoryComponent = null;
            }
            if (ComponentDetailList != null)
            {
                ComponentDetailList.ToList().ForEach(x => x.PropertyChanged -= SelectedComponentItems_PropertyChanged);
                ComponentDetailList.Cleanup();
                ComponentDetailList = null;
            }

            if (SelectedComponentsDetail != null)
            {
                SelectedComponentsDetail.Clear();
                SelectedComponentsDetail = null;
            }

            _addComponentToServiceCommand = null;
            _previouslyServicedCommand = null;

            base.Cleanup();
        }
    }
}
