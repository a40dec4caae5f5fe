/*
 * Runs a dialog for choosing a vessel's requisitions and linking them to a source record.
 * RefreshAsync reads the caller's parameters, reads a vessel attribute that sets the tree mode,
 * loads a category and component tree under one root node named after the vessel, selects that
 * root and then tries to walk the tree down to a passed category or component. Choosing a node
 * loads its children and reloads the requisition list with that node's filters. The link command
 * then takes one of three paths: check an ODS supply log mapping, save association mappings
 * through the API, or hand the chosen items back through a callback and the messenger. Most loads
 * release the current cancellation token and create a new one, so they share that token.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;
using GetComponentByVesIdAndNameRequest = EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance.GetComponentByVesIdAndNameRequest;

namespace EvraTo.Framework.Common.Module.ViewModel.LinkDialogs
{
    public partial class LinkVesselRequisitionDialogViewModel : BaseNavigationViewModel
    {
        #region Constructor
        /// <summary>
        /// Fills OrderTypeList with every PurchaseOrderType value in declaration order. In design
        /// mode it also adds one sample row so the designer has something to show.
        /// </summary>
        public LinkVesselRequisitionDialogViewModel() : base("Link Requisition", "Link Requisition", null)
        {
            OrderTypeList = new List<PurchaseOrderType>();
            foreach (PurchaseOrderType orderType in Enum.GetValues(typeof(PurchaseOrderType)))
            {
                 OrderTypeList.Add(orderType);
            }
            if (IsInDesignMode)
            {
                // The design-time list is built with a design context and no vessel, node,
                // linked-id or status filters.
                RequisitionList = new LinkRequisitionCollection(Services.Default.NavigationContext.DesignContext(), null, null, null, null, null);
                RequisitionList.Add(new PMSOrders.VesselOrderSearchResponseViewModel(new EvraTo.Framework.Common.Model.Marine.PMSOrders.VesselOrderSearchResponse(), Services.Default.NavigationContext.DesignContext())
                {
                    DepartmentName = "Elect."
                });
            }
        }
        #endregion Constructor

        #region properties
        private string _vesselId;
        private string _vesselName;
        /// <summary>
        /// Used as the messenger token: it gets "LinkRequisition" appended for the list of chosen
        /// items and is used as is for the success flag.
        /// </summary>
        private string _parentId;

        /// <summary>
        /// Called with true only after LinkRequisitionAsync gets a response from the save.
        /// </summary>
        public System.Action<bool> OnRequisitionMappingSaved; 
        /// <summary>
        /// Receives a materialized list of the chosen items that are not already linked, on the
        /// plain close path of LinkRequisition.
        /// </summary>
        public Action<object> OnOrdersSelected;

        /// <summary>
        /// Result of GetComponentHierarchy. Its ParentId, PgrId and TopSystemAreaId values are
        /// matched against child nodes to step toward the target component.
        /// </summary>
        private List<ComponentHierarchyResponse> _componentHierarchy;
        /// <summary>
        /// Target component while locating. It is cleared to null once the node with this
        /// ComponentId is reached.
        /// </summary>
        private string _selectedComponentId;
        private string _selectedSystemAreaId;
        /// <summary>
        /// Ancestors of _categoryId. They are sorted by descending Index before
        /// SetSelectedSystemAreaTree walks them.
        /// </summary>
        private List<SystemAreaHierarchyResponse> _systemAreaHierarchyList = null;
        private string _componentId = null;
        private string _categoryId = null;
        private List<string> _linkedRequisitions;
        private List<PurchaseOrderStatus> _filteredStatus;
        private string _selectedParentComponentId;
        /// <summary>
        /// True while the tree is being walked toward _selectedComponentId.
        /// SetSelectedCategoryComponentTree sets it back to false when the target is found or a
        /// match is rejected.
        /// </summary>
        private bool _isLocatingOrder;
        /// <summary>
        /// Node picked by the hierarchy fallback match. Its child-loaded handler is detached on the
        /// next step of the walk.
        /// </summary>
        private ComponentCategoryTreeResponseViewModel _previousSelectedCategoryComponent;
        private string _hierarchyTemplateId;
        /// <summary>
        /// Sent in every tree search request. CheckNewSysteamAreaComponentTreeApplicable overwrites
        /// it on each refresh.
        /// </summary>
        private bool _useTreeWithComponentHierarchy;
        /// <summary>
        /// Together with a non-null _sourceId, this makes the link command save the mappings itself
        /// instead of handing the items back.
        /// </summary>
        private bool _isFinalSave;
        /// <summary>
        /// Source record copied into every association that LinkRequisitionAsync saves. With the
        /// parameter object, it is built from LinkedModuleRequest.
        /// </summary>
        private VesModuleAssociationDetail _sourceId;
        private LinkedModuleDetailRequest _linkedModuleRequest;
        private bool _checkLinkExist;

        /// <summary>
        /// When true, the link command first asks the environmental service whether the chosen
        /// requisition is already mapped against an ODS supply log.
        /// </summary>
        public bool CheckLinkExist
        {
            get { return _checkLinkExist; }
            set { Set(() => CheckLinkExist, ref _checkLinkExist, value); }
        }

        private List<PurchaseOrderType> _orderTypeList;

        public List<PurchaseOrderType> OrderTypeList
        {
            get { return _orderTypeList; }
            set { Set(() => OrderTypeList, ref _orderTypeList, value); }
        }

        private PurchaseOrderType? _orderType;

        /// <summary>
        /// Copied to the list's PurchaseOrderType each time SetRequisitionListParameters runs.
        /// </summary>
        public PurchaseOrderType? OrderType
        {
            get { return _orderType; }
            set { Set(() => OrderType, ref _orderType, value); }
        }


        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        /// <summary>
        /// Holds the tree roots. AddAndRefreshCategoryComponent adds one node per refresh for a
        /// vessel with an id.
        /// </summary>
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get { return _categoryComponent; }
            set { Set(() => CategoryComponent, ref _categoryComponent, value); }
        }

        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        /// <summary>
        /// Only a real change reaches the inner block. A non-null node starts loading its children
        /// and then reloads the list, without waiting. The command state is checked again even when
        /// the new value is null.
        /// </summary>
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get { return _selectedCategoryComponent; }
            set
            {
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    if (SelectedCategoryComponent != null)
                    {
                        Task refreshTask = GetChildComponentsAndRefreshRequisitionList();
                    }
                    RaiseCommandChanges();
                }
            }
        }

        private LinkRequisitionCollection _requisitionList;
        /// <summary>
        /// Created once by InitialiseRequisitionList. Later node changes only reset its filters and
        /// refresh it.
        /// </summary>
        public LinkRequisitionCollection RequisitionList
        {
            get
            {
                return _requisitionList;
            }
            set
            {
                Set(() => RequisitionList, ref _requisitionList, value);
            }
        }

        private bool _isSingleSelect;
        public bool IsSingleSelect
        {
            get
            { return _isSingleSelect; }
            set
            { Set(() => IsSingleSelect, ref _isSingleSelect, value); }
        }
        #endregion properties

        #region Command
        private RelayCommand _linkRequisitionCommand;
        /// <summary>
        /// Created on first use. It is enabled only while CanLinkRequisition returns true.
        /// </summary>
        public RelayCommand LinkRequisitionCommand => _linkRequisitionCommand ?? (_linkRequisitionCommand = new RelayCommand(LinkRequisition, CanLinkRequisition));
        #endregion command

        #region Refresh
        /// <summary>
        /// The order matters. Parameters come first because every later step reads the vessel,
        /// component and category fields. The attribute check must finish before the tree is built,
        /// because it sets the tree mode that the tree requests carry.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            InitialiseCategeryComponent();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            await CheckNewSysteamAreaComponentTreeApplicable(_vesselId, token);
            await AddAndRefreshCategoryComponent(token);

            InitialiseRequisitionList();
           await SelectFirstCategoryAsync();
           
            // Locate to selected component.
            if (SelectedCategoryComponent != null)
            {
                // While a node is selected, the target is the component id the caller passed in.
                _selectedComponentId = _componentId;
            }
            // When only a category (PgrId) is passed, the tree is walked through its system area
            // ancestors instead of by component.
            if (!string.IsNullOrWhiteSpace(_categoryId) && string.IsNullOrWhiteSpace(_componentId))
            {
                await GetSelectedSystemAreaPathList();
            }
            // Starts locating by component without waiting, so RefreshAsync can return before the
            // walk ends.
            LocateOrder();
        }

        /// <summary>
        /// Writes the backing field instead of the property, so the setter's list reload does not
        /// run here. It raises the change by hand and loads only the children of the first root.
        /// Commands are checked again even when the tree is empty.
        /// </summary>
        private async Task SelectFirstCategoryAsync()
        {
            if (CategoryComponent != null && CategoryComponent.Any())
            {
                _selectedCategoryComponent = CategoryComponent.FirstOrDefault();
                _selectedCategoryComponent.IsSelected = true;
                _selectedSystemAreaId = _selectedCategoryComponent.SyaId;
                RaisePropertyChanged(() => SelectedCategoryComponent);
                await GetChildComponents();
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// With a blank vessel id nothing is added, so the tree stays empty and
        /// SelectFirstCategoryAsync selects nothing. Otherwise the new root asks for its own tree,
        /// using the same request settings that GetChildComponents uses.
        /// </summary>
        private async Task AddAndRefreshCategoryComponent(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                var categoryComponent = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse()
                {
                    Name = _vesselName,
                }, NavigationContext);
                CategoryComponent.Add(categoryComponent);
                var searchRequest = new SystemAreaTreeSearchRequest
                {
                    VesselId = _vesselId,
                    ShowMasterTree = false,
                    RefreshTree = false,
                    HierarchyTemplateId = _hierarchyTemplateId,
                    UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                };
                await categoryComponent.RefreshInventoryComponentSystemAreaTree(searchRequest, token);
            }
        }
        private void InitialiseCategeryComponent()
        {
            // Built only once. A later refresh keeps the existing collection.
            if (CategoryComponent == null)
            {
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Accepts two shapes, and any other object changes nothing. From a dictionary, a missing
        /// key gives null or false, and a list of the wrong type becomes null through "as". The
        /// CheckList, IsFinalSave and IsSingleSelect values must be boxed bools, because the direct
        /// cast throws otherwise. The dictionary sets _parentId and CheckLinkExist but no callbacks
        /// or OrderType. The parameter object sets the callbacks and OrderType but leaves _parentId
        /// and CheckLinkExist as they were.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> paramDic = parameter as Dictionary<string, object>;
                if (paramDic != null)
                {
                    _vesselId = paramDic.ContainsKey("VesselId") ? Convert.ToString(paramDic["VesselId"]) : null;
                    _parentId = paramDic.ContainsKey("ParentId") ? Convert.ToString(paramDic["ParentId"]) : null;
                    _vesselName = paramDic.ContainsKey("VesselName") ? Convert.ToString(paramDic["VesselName"]) : null;
                    _linkedRequisitions = paramDic.ContainsKey("LinkedRequisition") ? paramDic["LinkedRequisition"] as List<string> : null;
                    _filteredStatus = paramDic.ContainsKey("OrderStatusFilter") ? paramDic["OrderStatusFilter"] as List<PurchaseOrderStatus> : null;
                    CheckLinkExist = paramDic.ContainsKey("CheckList") ? (bool)paramDic["CheckList"] : false;
                    _sourceId = paramDic.ContainsKey("VesModuleAssociation") ? paramDic["VesModuleAssociation"] as VesModuleAssociationDetail : null;
                    _isFinalSave = paramDic.ContainsKey("IsFinalSave") ? (bool)paramDic["IsFinalSave"] : false;
                    IsSingleSelect = paramDic.ContainsKey("IsSingleSelect") ? (bool)paramDic["IsSingleSelect"] : false;
                    _componentId = paramDic.ContainsKey("ComponentId") ? Convert.ToString(paramDic["ComponentId"]) : null;
                    _categoryId = paramDic.ContainsKey("PgrId") ? Convert.ToString(paramDic["PgrId"]) : null;
                }
            }
            else if (parameter is LinkRequisitionParameter)
            {
                LinkRequisitionParameter requisitionParameter = parameter as LinkRequisitionParameter;
                if (requisitionParameter != null)
                {
                    _vesselId = requisitionParameter.VesselId;
                    _vesselName = requisitionParameter.VesselName;
                    _isFinalSave = requisitionParameter.IsFinalSave;
                    _linkedRequisitions = requisitionParameter.OrderIds;
                    _componentId = requisitionParameter.ComponentId;
                    _categoryId = requisitionParameter.PgrId;
                    _linkedModuleRequest = requisitionParameter.LinkedModuleRequest;
                    IsSingleSelect = requisitionParameter.IsSingleSelect;
                    OnRequisitionMappingSaved = requisitionParameter.OnRequisitionMappingSaved;
                    OnOrdersSelected = requisitionParameter.OnOrdersSelected;
                    OrderType = requisitionParameter.OrderType;
                    // Copies the request's RelatedToName into RelatedTo and its VesselId into
                    // VesId. Without a request, _sourceId keeps its earlier value.
                    if (_linkedModuleRequest != null)
                    {
                        _sourceId = new VesModuleAssociationDetail
                        {
                            AssociationTypeId = _linkedModuleRequest.AssociationTypeId,
                            RelatedTo = _linkedModuleRequest.RelatedToName,
                            SourceId = _linkedModuleRequest.SourceId,
                            SourceName = _linkedModuleRequest.SourceName,
                            VesId = _linkedModuleRequest.VesselId
                        };
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the vessel's component named "Class Survey". If found, its id becomes
        /// _componentId, so a later locate targets it. A cancelled or empty lookup leaves
        /// _componentId unchanged.
        /// </summary>
        public async Task GetComponentByVesIdAndName()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            ComponentDetail componentDetail = null;
            AddIsBusy();
            try
            {
                var request = new GetComponentByVesIdAndNameRequest
                {
                    VesselId = _vesselId,
                    ComponentName = "Class Survey"
                };
                componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentByVesIdAndName(request, token);
            }
            catch (OperationCanceledException)
            {
                //ignore
            }
            finally
            {
                RemoveIsBusy();
            }

            if (componentDetail != null)
                _componentId = componentDetail.ComponentId;
        }
        /// <summary>
        /// First tries a direct child with the target ComponentId. Failing that, it takes a child
        /// whose ComponentId is a ParentId, or whose CategoryId is a PgrId, in _componentHierarchy.
        /// This needs a selected node, and _componentHierarchy must be loaded when the fallback
        /// runs. On a match that is not the target, it subscribes itself to that child's load
        /// event, so it runs again one level deeper.
        /// </summary>
        private void SetSelectedCategoryComponetTree()
        {
            ComponentCategoryTreeResponseViewModel selectedCategory = null;
            if (!string.IsNullOrWhiteSpace(_selectedComponentId))
            {
                selectedCategory = SelectedCategoryComponent.ChildCategoryComponent.Where(x => x.ComponentId == _selectedComponentId).FirstOrDefault();
            }

            if (selectedCategory == null)
            {
                if (!string.IsNullOrWhiteSpace(_selectedComponentId))
                {
                    // Selected child category component.
                    selectedCategory = SelectedCategoryComponent.ChildCategoryComponent.Where(x => _componentHierarchy.Where(a => !string.IsNullOrWhiteSpace(a.ParentId)).Select(b => b.ParentId).ToList().Contains(x.ComponentId)
                    || _componentHierarchy.Where(z => !string.IsNullOrWhiteSpace(z.PgrId)).Select(y => y.PgrId).ToList().Contains(x.CategoryId)).FirstOrDefault();
                }
            }

            if (selectedCategory != null)
            {
                if (!string.IsNullOrWhiteSpace(selectedCategory.ComponentId) && selectedCategory.ComponentId.Equals(_selectedComponentId))
                {
                    // Stop locating to the component if found.
                    _selectedSystemAreaId = null;
                    _selectedComponentId = null;
                }
                else
                {
                    // Load the child if the child has not loaded, until locate to the component is done.
                    selectedCategory.OnChildCategoryComponentLoaded += SetSelectedCategoryComponetTree;
                }
                // Going through the property setter starts loading the matched node's children,
                // and that load fires the handler attached above.
                SelectedCategoryComponent = selectedCategory;
                SelectedCategoryComponent.IsSelected = true;
            }
        }
        #endregion Refresh

        #region link command
        /// <summary>
        /// Enabled only when at least one chosen item is not already linked. For example, two
        /// chosen items that are both already linked leave the command disabled.
        /// </summary>
        private bool CanLinkRequisition()
        {
            return RequisitionList != null && RequisitionList.SelectedItems != null && RequisitionList.SelectedItems.Any(x => !x.IsAlreadyLinked);
        }

        /// <summary>
        /// The three paths are exclusive, and CheckLinkExist wins over a final save. The async
        /// paths run without being awaited, so this method returns at once.
        /// </summary>
        private void LinkRequisition()
        {
            if (CheckLinkExist)
            { 
                Task checkTask = CheckLinkExistAsync();
            }
            else if (_isFinalSave && _sourceId != null)
            {
                Task linkTask = LinkRequisitionAsync();
            }
            else
            {
                #region Cocluding Changes 
                // The callback gets a materialized list. The messenger send filters the chosen
                // items again. If _parentId is null, the token becomes just "LinkRequisition",
                // because concatenating a null string yields the literal.
                var  saveList = RequisitionList.SelectedItems.Where(y => !y.IsAlreadyLinked); 
                if(OnOrdersSelected != null && saveList != null && saveList.Any())
                {
                    OnOrdersSelected.Invoke(saveList.ToList());
                }
                #endregion Concluding Changes
                Messenger.Default.Send(RequisitionList.SelectedItems.Where(y => !y.IsAlreadyLinked).Select(x => x).ToList(), _parentId + "LinkRequisition");
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Only the first chosen item that is not already linked is checked. With three such items,
        /// only the first one's CoyId, OrderNumber and VesselId are sent. A true answer shows an
        /// alert and keeps the dialog open. A cancelled call leaves the answer false, so the items
        /// are sent and the dialog closes.
        /// </summary>
        private async Task CheckLinkExistAsync()
        {
            if (RequisitionList.SelectedItems.Any(y => !y.IsAlreadyLinked))
            {
                AddIsBusy();
                bool response = false;
                var selectedItem = RequisitionList.SelectedItems.Where(y => !y.IsAlreadyLinked).FirstOrDefault();
                var request = new ODSSupplyPartItemRequest
                {
                    CoyId = selectedItem.CoyId,
                    OrderNumber = selectedItem.OrderNumber,
                    VesselId = selectedItem.VesselId,
                };
                try
                {
                    // Uses the token that is already current rather than creating a new one.
                    response = await VMService.DataService.VesselEnvManService.CheckRequisitionMappedAgainstODSSupplyLog(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                    //ignore
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (response)
                {
                    VMService.DialogService.Alert("Selected requisition is already linked with another event.");
                }
                else
                {
                    Messenger.Default.Send(RequisitionList.SelectedItems.Where(y => !y.IsAlreadyLinked).Select(x => x).ToList(), _parentId + "LinkRequisition");
                    CloseAfterSave();
                }
            }
            else
            {
                // No unlinked item is chosen here, so an empty list is sent before closing.
                Messenger.Default.Send(RequisitionList.SelectedItems.Where(y => !y.IsAlreadyLinked).Select(x => x).ToList(), _parentId + "LinkRequisition");
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Builds one association per chosen item that is not already linked. RelatedId is the
        /// order id and CoyId and OrderNo come from the item. The remaining values come from
        /// _sourceId and the vessel. With no such items nothing is saved and the dialog stays open.
        /// </summary>
        private async Task LinkRequisitionAsync()
        {
            VesselModuleAssociationRequest request = new VesselModuleAssociationRequest();
            request.SourcePkId = _sourceId?.SourceId;
            if (RequisitionList != null && RequisitionList.SelectedItems.Any(x => !x.IsAlreadyLinked))
            {
                request.ModuleAssociations = RequisitionList.SelectedItems.Where(y => !y.IsAlreadyLinked).Select(x => x).ToList().Select(detail => new EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail
                {
                    AssociationTypeId = _sourceId.AssociationTypeId,
                    RelatedTo = _sourceId.RelatedTo,
                    RelatedId = detail.OrdId,
                    SourceName = _sourceId.SourceName,
                    VesId = _vesselId,
                    SourceId = _sourceId.SourceId,
                    CoyId = detail.CoyId,
                    OrderNo = detail.OrderNumber
                }).ToList();
            }

            if (request.ModuleAssociations != null && request.ModuleAssociations.Any())
            {
                UpdateResponse<bool> response = null;
                AddIsBusy();
                try
                {
                    // A fresh token is created for the save. If the save is cancelled, the
                    // response stays null, no message is shown and the dialog stays open.
                    response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(request, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {
                    //ignore
                }
                finally
                {
                    RemoveIsBusy();
                }

                // Any non-null response counts as success, because its value is not read. The
                // success flag is sent with the plain _parentId token, not the token used for the
                // item list.
                if (response != null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Requisition linked successfully.");
                    Messenger.Default.Send(true, _parentId);
                    OnRequisitionMappingSaved?.Invoke(true);
                    CloseAfterSave();
                }
            }

        }
        #endregion link command

        #region Data
        /// <summary>
        /// Creates the requisition list on first use for the vessel, the selected node, the linked
        /// requisitions and the status filter; a later call keeps the list and its parameters are
        /// set again before each refresh.
        /// </summary>
        private void InitialiseRequisitionList()
        {
            if (RequisitionList == null)
            {
                RequisitionList = new LinkRequisitionCollection(NavigationContext, _selectedSystemAreaId, _selectedComponentId, _vesselId, _linkedRequisitions, _filteredStatus);
                // Re-checks the link command whenever the list's selection changes.
                RequisitionList.OnSelectedItemsChanged = RaiseCommandChanges;
            }
        }

        /// <summary>
        /// Copies the selected node's filters into the list, so a node must be selected. For
        /// example, a node with SyaId "A" and CategoryId "B" gives SystemAreaId null and
        /// TopSystemAreaId "A". A node with a blank SyaId and CategoryId "B" gives SystemAreaId "B"
        /// and a blank TopSystemAreaId.
        /// </summary>
        private void SetRequisitionListParameters()
        {
            if (_requisitionList != null)
            {
                RequisitionList.SystemAreaId = string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId) ? SelectedCategoryComponent.CategoryId : null; //Skip if disciplineSpecific category because it's generated systemAreaId
                RequisitionList.ComponentId = SelectedCategoryComponent.ComponentId;
                RequisitionList.LinkedRequisitions = _linkedRequisitions;
                RequisitionList.PurchaseOrderStatuses = _filteredStatus;
                RequisitionList.TopSystemAreaId = SelectedCategoryComponent.SyaId;
                RequisitionList.PurchaseOrderType = _orderType;
            }
        }

        private void RefreshRequisitionList()
        {
            // Does nothing until InitialiseRequisitionList has created the list.
            if (_requisitionList != null)
            {
                RequisitionList.Refresh();
            }
        }

        /// <summary>
        /// Loads the subtree of whichever node is selected, using the same request settings as the
        /// root. It does nothing without a selected node or a vessel id.
        /// </summary>
        private async Task GetChildComponents()
        {
            if (SelectedCategoryComponent != null && !string.IsNullOrWhiteSpace(_vesselId))
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                var searchRequest = new SystemAreaTreeSearchRequest
                {
                    VesselId = _vesselId,
                    ShowMasterTree = false,
                    RefreshTree = false,
                    HierarchyTemplateId = _hierarchyTemplateId,
                    UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                };
                await SelectedCategoryComponent.RefreshInventoryComponentSystemAreaTree(searchRequest, token);
            }
        }

        /// <summary>
        /// The filters must be set before Refresh, so the reload uses the node that was just
        /// selected. The list is created here if RefreshAsync has not created it yet.
        /// </summary>
        private async Task GetChildComponentsAndRefreshRequisitionList()
        {
            await GetChildComponents();

            InitialiseRequisitionList();

            SetRequisitionListParameters();
            base.AddIsBusy();
            RefreshRequisitionList();
        }

        /// <summary>
        /// Sets the target to the component id the caller passed and starts the hierarchy lookup
        /// without waiting.
        /// </summary>
        private void LocateOrder()
        {
            _selectedComponentId = _componentId;
            _isLocatingOrder = true;
            Task locateTask = GetComponentAreaHierarcyPath();
        }

        /// <summary>
        /// When not locating, it takes the target from the current node. That is the node's
        /// ComponentId or, for a node without one, its CategoryId as the system area and its
        /// ParentComponentId as the component. The service is called only while locating or when
        /// the node has no SyaId, and a component id must be present. _selectedParentComponentId is
        /// used when _selectedComponentId is blank.
        /// </summary>
        private async Task GetComponentAreaHierarcyPath() 
        {
            if (!_isLocatingOrder && SelectedCategoryComponent != null)
            {
                if (!string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId))
                {
                    _selectedComponentId = SelectedCategoryComponent.ComponentId;
                }
                else
                {
                    // Trace project root from child components.
                    _selectedSystemAreaId = SelectedCategoryComponent.CategoryId;
                    _selectedComponentId = SelectedCategoryComponent.ParentComponentId;
                }
            }

            if (_isLocatingOrder || (SelectedCategoryComponent != null && string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId)))
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                try
                {
                    // If no id is known, no request is made. A cancelled request leaves the
                    // earlier _componentHierarchy in place.
                    if ((_isLocatingOrder || !string.IsNullOrWhiteSpace(_selectedSystemAreaId))
                        && (!string.IsNullOrWhiteSpace(_selectedComponentId) || !string.IsNullOrWhiteSpace(_selectedParentComponentId)))
                    {
                        // Keep track of component hierarchy from selected component.
                        _componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest
                        {
                            VesselId = _vesselId,
                            ComponentId = string.IsNullOrWhiteSpace(_selectedComponentId) ? _selectedParentComponentId : _selectedComponentId,
                            SystemAreaId = _selectedSystemAreaId,
                        }, token);
                    }
                }
                catch (OperationCanceledException)
                {
                    //ignore
                }

                // Only a locate continues into the tree walk. Other calls just refresh
                // _componentHierarchy.
                if (_isLocatingOrder)
                {
                    SetSelectedCategoryComponentTree();
                }
            }
        }
        /// <summary>
        /// Loads the ancestors of the passed category and sorts them so that the entry with the
        /// highest Index is tried first. For example, indexes 0, 1 and 2 are walked in the order 2,
        /// 1, 0. A cancelled call keeps any earlier list.
        /// </summary>
        private async Task GetSelectedSystemAreaPathList()
        {
            // No need to get ancestor list of componentId when no projectId is passed.
            if (string.IsNullOrWhiteSpace(_categoryId) && !string.IsNullOrWhiteSpace(_componentId))
            {
                return;
            }

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                if (!string.IsNullOrWhiteSpace(_categoryId))
                {
                    _systemAreaHierarchyList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(_categoryId, token);
                }
            }
            catch (OperationCanceledException)
            {
                //ignore
            }
            finally
            {
                RemoveIsBusy();
            }

            if (_systemAreaHierarchyList != null && _systemAreaHierarchyList.Any())
            {
                // Sort the ancestor list in desceding order of index.
                _systemAreaHierarchyList = _systemAreaHierarchyList.OrderByDescending(x => x.Index).ToList();
            }

            await SetSelectedSystemAreaTree();
        }

        /// <summary>
        /// Walks one level per ancestor entry and writes the backing field directly, so the
        /// setter's reload does not run on each step. GetChildComponents reads that field through
        /// the property, so every pass loads the children of the node reached on the previous pass.
        /// A null entry ends the walk with no list refresh. An entry with no matching child leaves
        /// the node unchanged and moves on to the next entry.
        /// </summary>
        private async Task SetSelectedSystemAreaTree()
        {
            if (_systemAreaHierarchyList == null || !_systemAreaHierarchyList.Any())
            {
                return;
            }

            foreach (var item in _systemAreaHierarchyList)
            {
                // Force load category component root.
                await GetChildComponents();
                if (item == null)
                {
                    return;
                }
                else if (!string.IsNullOrWhiteSpace(item.TopSystemAreaId) && string.IsNullOrWhiteSpace(item.SystemAreaId)
                    && _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.SyaId == item.TopSystemAreaId))
                {
                    // Select the child component
                    _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.SyaId == item.TopSystemAreaId);
                }
                else if (!string.IsNullOrWhiteSpace(item.TopSystemAreaId) && !string.IsNullOrWhiteSpace(item.SystemAreaId) && _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.CategoryId == item.SystemAreaId))
                {
                    // Select the child category.
                    _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.CategoryId == item.SystemAreaId);
                }
            }

            if (_selectedCategoryComponent != null)
            {
                RaisePropertyChanged(() => SelectedCategoryComponent);
            }

            // One list reload for the node where the walk stopped.
            await GetChildComponentsAndRefreshRequisitionList();
            RaiseCommandChanges();
        }


        /// <summary>
        /// Each call goes down one level. It picks a direct child with the target ComponentId, or
        /// else a child whose SyaId, ComponentId or CategoryId matches a TopSystemAreaId, ParentId
        /// or PgrId in _componentHierarchy. When that child's children load, its event calls this
        /// method again. It does nothing until _componentHierarchy has entries.
        /// </summary>
        private void SetSelectedCategoryComponentTree()
        {
            bool selectedCatCompNotFound = false;
            // Start locating of the selected component.
            _isLocatingOrder = true;
            // Selected child component found if componentHierarchy is loaded.
            if (_componentHierarchy != null && _componentHierarchy.Any())
            {
                if (_previousSelectedCategoryComponent != null)
                {
                    // Removes the handler from the node matched on the previous step, so that
                    // node's later loads do not restart the walk.
                    _previousSelectedCategoryComponent.OnChildCategoryComponentLoaded -= SetSelectedCategoryComponentTree;
                }

                ComponentCategoryTreeResponseViewModel selectedCategory = null;
                selectedCategory = SelectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == _selectedComponentId);
                if (selectedCategory == null)
                {
                    // Find the child category tree component until locate the selected component found.
                    selectedCategory = SelectedCategoryComponent.ChildCategoryComponent.Where(x =>
                        _componentHierarchy.Where(a => !string.IsNullOrWhiteSpace(a.TopSystemAreaId)).Select(b => b.TopSystemAreaId).ToList().Contains(x.SyaId)
                        || _componentHierarchy.Where(a => !string.IsNullOrWhiteSpace(a.ParentId)).Select(b => b.ParentId).ToList().Contains(x.ComponentId)
                        || _componentHierarchy.Where(z => !string.IsNullOrWhiteSpace(z.PgrId)).Select(y => y.PgrId).ToList().Contains(x.CategoryId)).FirstOrDefault();

                    _previousSelectedCategoryComponent = selectedCategory;
                }

                if (selectedCategory != null)
                {
                    // An exact match ends the locate by clearing the target, the system area and
                    // the flag.
                    if (selectedCategory.ComponentId == _selectedComponentId)
                    {
                        // Stop locating to the component if found.
                        _selectedSystemAreaId = null;
                        _selectedComponentId = null;
                        _isLocatingOrder = false;
                    }
                    else if (!string.IsNullOrWhiteSpace(selectedCategory.ComponentId) && selectedCategory.ComponentId != _selectedComponentId && selectedCategory.CategoryId == _selectedSystemAreaId)
                    {
                        // The Component FP-1140 will be both componentId = FP-1140 and categoryId = FP-1140.01.09.02, causes the tree to show Components instead of Systemareas, thus it need to be rejected.
                        selectedCatCompNotFound = true;
                        _selectedSystemAreaId = null;
                        _selectedComponentId = null;
                        _isLocatingOrder = false;
                    }
                    else
                    {
                        // Load the child if the child has not loaded, until locate to the component is done.
                        selectedCategory.OnChildCategoryComponentLoaded += SetSelectedCategoryComponentTree;
                    }
                    if (!selectedCatCompNotFound)
                    {
                        SelectedCategoryComponent = selectedCategory;
                    }
                    // In the rejected case the current node is not replaced, and it is only marked
                    // selected.
                    SelectedCategoryComponent.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Asks for the vessel's ApplyNewSysteamAreaComponentTree attribute and uses the ValueBit
        /// of the first matching entry. The flag becomes false for a blank vessel id, a cancelled
        /// call, no matching entry or a null ValueBit. Because of this, any value set earlier
        /// through UseTreeWithComponentHierarchy is replaced on each refresh.
        /// </summary>
        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest
                    {
                        VesselId = vesselId,
                        AttributeType = new List<VesselSpecificAttributeType> { VesselSpecificAttributeType.ApplyNewSysteamAreaComponentTree }
                    }, token);
                }
            }
            catch (OperationCanceledException)
            {
                //ignore
            }
            finally
            {
                RemoveIsBusy();
            }

            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.ApplyNewSysteamAreaComponentTree.GetKeyValue()))
            {
                VesselSpecificAttribute specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.ApplyNewSysteamAreaComponentTree.GetKeyValue());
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
        #endregion Data

        #region method
        /// <summary>
        /// Re-checks the link command before the base class handles its own commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (LinkRequisitionCommand != null)
            {
                LinkRequisitionCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion method

        /// <summary>
        /// Unlike the Set-based properties, these setters always raise a change, even when the
        /// value is the same. ExtractParameters overwrites the vessel id whenever a parameter is
        /// passed.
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
        /// RefreshAsync and LocateOrder read this value as the component to locate.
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

        /// <summary>
        /// ExtractParameters never sets this value, so whatever is set before a refresh goes into
        /// every tree request.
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
        /// LinkRequisitionAsync reads this value when the final save path builds the associations.
        /// </summary>
        public VesModuleAssociationDetail SourceId
        {
            get { return _sourceId; }
            set
            {
                _sourceId = value;
                RaisePropertyChanged(() => SourceId);
            }
        }
    }
}
