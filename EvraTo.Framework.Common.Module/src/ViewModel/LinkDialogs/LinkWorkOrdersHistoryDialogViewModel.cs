/*
 * Drives a dialog in which the user picks one work order history record for a vessel and links it.
 * RefreshAsync sets a date window ending today, reads the vessel, callback and already-linked ids
 * from the navigation parameter, and seeds the tree with one root node named after the vessel.
 * Each change of selected tree node loads that node's children and system area path in parallel,
 * then runs a search. A search builds a request from the filters and the selected node and
 * replaces the result list, flagging rows that are already linked. Linking either passes the
 * chosen entity to the caller's callback and closes, or, in final-save mode, posts an association
 * mapping to the service.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.LinkDialogs
{
    public partial class LinkWorkOrdersHistoryDialogViewModel : BaseNavigationViewModel
    {
        #region Properties

        /// <summary>
        /// Callback taken from the navigation parameter; in non-final-save mode it receives the
        /// selected history entity before the dialog closes. Cleanup drops it.
        /// </summary>
        private Action<object> _onDataSaveAction = null;

        /// <summary>
        /// Backed by _isMultiSelect, which starts true and is assigned nowhere else in this class;
        /// ExtractParameters still raises a change for it so bindings re-read it.
        /// </summary>
        public bool IsMultiSelect { get { return _isMultiSelect; } }

        /// <summary>
        /// _vesselId is set from the navigation parameter or the VesselId property; _vesselName
        /// becomes the label of the root tree node.
        /// </summary>
        private string _vesselId, _parentId, _vesselName;
        private string _statusId, _componentId;
        /// <summary>
        /// Forwarded as UseTreeWithComponentHierarchy in every child-load request built by
        /// GetChildComponents.
        /// </summary>
        private bool _useTreeWithComponentHierarchy;
        /// <summary>
        /// Target ids read by SetSelectedCategoryComponetTree while it walks down the tree; the
        /// component and system area targets are cleared once the target component node is reached.
        /// </summary>
        private string _selectedSystemAreaId;
        private string _systemAreaId;
        private string _selectedComponentId;
        /// <summary>
        /// _isFinalSave picks between saving through the service and handing the entity back to the
        /// callback.
        /// </summary>
        private bool _isFinalSave, _isMultiSelect = true;
        /// <summary>
        /// Ids of histories already linked; result rows whose WorkOrderHistoryId matches one are
        /// flagged IsAlreadyMapped and cannot be linked.
        /// </summary>
        private List<string> _existingIds;
        private List<ComponentHierarchyResponse> _componentHierarchy;
        /// <summary>
        /// Filled by GetSystemAreaPath in descending Index order, and set to null when the service
        /// returns no path.
        /// </summary>
        private List<SystemAreaHierarchyResponseViewModel> _systemAreaHierarchyList;
        /// <summary>
        /// True while SetSelectedCategoryComponetTree is still stepping toward its target node,
        /// false once it stops.
        /// </summary>
        private bool _isHierarchyListLoopThrough;
        /// <summary>
        /// Source of the association written by LinkWorkOrderHistoryAsync; while it is null no
        /// association is built and nothing is saved.
        /// </summary>
        private VesModuleAssociationDetail _sourceAssociationDetails = null;

        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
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

        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get { return _selectedCategoryComponent; }
            set
            {
                // Set returns true only when the value actually changes, so reselecting the same
                // node does not reload; the load-and-search task is started without being awaited.
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    if (SelectedCategoryComponent != null)
                    {
                        Task searchTask = GetChildComponentsAndSearch();
                    }
                }
            }
        }

        private SpecialisedObservableCollection<WorkOrderHistoryResponseViewModel> _workOrderHistoryList;
        public SpecialisedObservableCollection<WorkOrderHistoryResponseViewModel> WorkOrderHistoryList
        {
            get
            {
                return _workOrderHistoryList;
            }
            set
            {
                Set(() => WorkOrderHistoryList, ref _workOrderHistoryList, value);
            }
        }

        private WorkOrderHistoryResponseViewModel _selectedWorkOrderHistory;
        public WorkOrderHistoryResponseViewModel SelectedWorkOrderHistory
        {
            get { return _selectedWorkOrderHistory; }
            set
            {
                // The link command's enablement depends on the selection, so it is re-evaluated
                // here.
                if (Set(() => SelectedWorkOrderHistory, ref _selectedWorkOrderHistory, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private string _systemAreaPath;
        public string SystemAreaPath
        {
            get
            {
                return _systemAreaPath;
            }
            set
            {
                Set(() => SystemAreaPath, ref _systemAreaPath, value);
            }
        }

        private DateTime? _fromDate = null;
        public DateTime? FromDate
        {
            get
            {
                return _fromDate;
            }
            set
            {
                Set(() => FromDate, ref _fromDate, value);
            }
        }
        private DateTime? _toDate = null;
        public DateTime? ToDate
        {
            get
            {
                return _toDate;
            }
            set
            {
                Set(() => ToDate, ref _toDate, value);
            }
        }

        private string _searchComponentName = null;
        public string SearchComponentName
        {
            get
            {
                return _searchComponentName;
            }
            set
            {
                Set(() => SearchComponentName, ref _searchComponentName, value);
            }
        }

        private string _searchJobName = null;
        public string SearchJobName
        {
            get
            {
                return _searchJobName;
            }
            set
            {
                Set(() => SearchJobName, ref _searchJobName, value);
            }
        }

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                // Commands are created on first read and cached; Cleanup drops the cached search
                // and clear commands.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search));
            }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(Clear));
            }
        }

        private RelayCommand _linkWorkOrderHistoryCommand;
        public RelayCommand LinkWorkOrderHistoryCommand
        {
            get
            {
                // CanLinkWorkOrderHistory decides whether the link button is enabled.
                return _linkWorkOrderHistoryCommand ?? (_linkWorkOrderHistoryCommand = new RelayCommand(LinkWorkOrderHistory, CanLinkWorkOrderHistory));
            }
        }
        #endregion

        #region Constructor
        public LinkWorkOrdersHistoryDialogViewModel()
            : base("Link Work Orders History", "Link Work Orders History", null)
        {
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Order matters: dates and parameters must be in place before InitialiseCategoryComponent,
        /// because selecting the root node there immediately starts a child load and search that
        /// read the dates and vessel id.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            SetDefaultDatetime();

            ExtractParameters(parameter);

            InitialiseCategoryComponent();

            RaiseCommandChanges();
        }

        public override void RaiseCommandChanges()
        {
            // The command is created lazily, so if nothing has read it yet there is no binding to
            // notify.
            if (_linkWorkOrderHistoryCommand != null)
            {
                _linkWorkOrderHistoryCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        #region Private  Methods
        private void SetDefaultDatetime()
        {

            // Fields are written directly and the changes raised afterwards. Example: today 15
            // March gives a window of 16 February to 15 March, both at midnight; on 31 March,
            // AddMonths(-1) clamps to the end of February and adding a day gives 1 March in a
            // non-leap year.
            _toDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);

            _fromDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            _fromDate = _fromDate.Value.AddMonths(-1).AddDays(1);

            RaisePropertyChanged(() => this.FromDate);
            RaisePropertyChanged(() => this.ToDate);
        }



        private void ExtractParameters(Object parameter)
        {
            // Any other parameter type leaves the previous vessel, callback and id values
            // unchanged.
            if (parameter is CommonViewNavigationParameter)
            {
                CommonViewNavigationParameter inputParams = parameter as CommonViewNavigationParameter;
                _vesselId = inputParams.VesselId;
                _vesselName = inputParams.VesselName;
                _isFinalSave = inputParams.IsFinalSave;
                _existingIds = inputParams.ExistingIds;
                _onDataSaveAction = inputParams.OnDataSaveAction;
                RaisePropertyChanged(() => this.IsMultiSelect);
            }
        }

        private void InitialiseCategoryComponent()
        {
            // The root is built from a response carrying only the vessel name, so the first search
            // is not narrowed by a system area or component from the node itself.
            ComponentCategoryTreeResponseViewModel rootComponent = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse
            {
                Name = _vesselName
            }, base.NavigationContext);
            if (CategoryComponent == null)
            {
                this.CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
            }
            // Existing nodes are cleaned up before they are removed, so a repeated refresh starts
            // again from a single root.
            this.CategoryComponent.CleanupItems();
            this.CategoryComponent.Clear();
            this.CategoryComponent.Add(rootComponent);

            // A new root instance is created each time, so the setter sees a change and starts the
            // child load and search.
            SelectedCategoryComponent = this.CategoryComponent.FirstOrDefault();
        }

        /// <summary>
        /// Walks one level down per call toward _selectedComponentId or _systemAreaId, choosing a
        /// child of the current node and then re-subscribing itself to that child's
        /// OnChildCategoryComponentLoaded so the next level is chosen after the child's children
        /// arrive.
        /// </summary>
        private void SetSelectedCategoryComponetTree()
        {
            _isHierarchyListLoopThrough = true;
            ComponentCategoryTreeResponseViewModel selectedItem = null;
            if (!string.IsNullOrWhiteSpace(_selectedComponentId))
            {
                // First preference: a direct child whose component id is the target component.
                selectedItem = this.SelectedCategoryComponent.ChildCategoryComponent.Where(x => x.ComponentId == _selectedComponentId)
                                                            .FirstOrDefault();
            }

            if (selectedItem == null)
            {
                if (!string.IsNullOrWhiteSpace(_selectedComponentId) && _componentHierarchy != null)
                {
                    // Otherwise a child that lies on the way to the target: its component id is a
                    // ParentId in the component hierarchy, or its category id is one of the
                    // hierarchy's PgrIds.
                    selectedItem = this.SelectedCategoryComponent.ChildCategoryComponent.Where(x => _componentHierarchy.Where(a => !string.IsNullOrWhiteSpace(a.ParentId))
                                        .Select(b => b.ParentId).Contains(x.ComponentId)
                    || _componentHierarchy.Where(z => !string.IsNullOrWhiteSpace(z.PgrId))
                                        .Select(y => y.PgrId).Contains(x.CategoryId)).FirstOrDefault();
                }
                else if (!string.IsNullOrWhiteSpace(_systemAreaId) && this.SelectedCategoryComponent != null && this.SelectedCategoryComponent.ChildCategoryComponent != null
                    && _systemAreaHierarchyList != null && this.SelectedCategoryComponent.ChildCategoryComponent.Any(x => _systemAreaHierarchyList.Any(z => !string.IsNullOrWhiteSpace(z.SystemAreaId))))
                {
                    // Without a component target, pick an area-only child (no component id) whose
                    // category id equals one of the trimmed system area ids in the hierarchy list.
                    selectedItem = this.SelectedCategoryComponent.ChildCategoryComponent.Where(x => _systemAreaHierarchyList.Where(z => !string.IsNullOrWhiteSpace(z.SystemAreaId))
                                        .Select(y => y.SystemAreaId.Trim()).Contains(x.CategoryId) && string.IsNullOrWhiteSpace(x.ComponentId)
                    ).FirstOrDefault();
                }
            }

            if (selectedItem != null)
            {
                // Reaching the target component ends the walk and clears the targets; any other
                // match keeps the walk going through the child-loaded event.
                if (!string.IsNullOrWhiteSpace(selectedItem.ComponentId) && selectedItem.ComponentId.Equals(_selectedComponentId))
                {
                    _isHierarchyListLoopThrough = false;
                    _selectedSystemAreaId = null;
                    _selectedComponentId = null;
                }
                else
                {
                    selectedItem.OnChildCategoryComponentLoaded += SetSelectedCategoryComponetTree;
                }
                // Assigning the node runs the setter, which starts loading its children and
                // searching.
                SelectedCategoryComponent = selectedItem;
                SelectedCategoryComponent.IsSelected = true;
            }
            else
            {
                // No matching child at this level, so the walk stops here.
                _isHierarchyListLoopThrough = false;
            }

        }

        private async Task GetChildComponentsAndSearch()
        {
            // Search runs only after both child loads finish; if GetChildComponents throws, Search
            // is not reached.
            await GetChildComponents();

            Search();
        }

        private async Task GetChildComponents()
        {
            if (SelectedCategoryComponent != null)
            {
                SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest();
                searchRequest.VesselId = _vesselId;
                searchRequest.ShowMasterTree = false;
                searchRequest.RefreshTree = false;
                searchRequest.UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy;
                CancellationToken token = base.GetCurrentCancellationToken();
                // Without a vessel id neither the children nor the area path are loaded, yet the
                // caller still searches afterwards.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // The tree refresh and the path lookup share one cancellation token and run
                    // concurrently.
                    var tasks = new[]
{
                        SelectedCategoryComponent.RefreshPMSComponentSystemAreaTree(searchRequest, token),
                        GetSystemAreaPath(SelectedCategoryComponent.CategoryId, token)
                     };

                    await Task.WhenAll(tasks);

                }

            }
        }

        private async Task GetSystemAreaPath(string componentCategoryId, CancellationToken cancelToken)
        {
            List<SystemAreaHierarchyResponse> areaPathList = new List<SystemAreaHierarchyResponse>();
            try
            {
                if (!string.IsNullOrWhiteSpace(componentCategoryId))
                {
                    // A cancelled lookup is swallowed, leaving the list empty so the fallback
                    // branch below sets the path.
                    areaPathList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(componentCategoryId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                //do nothing
            }
            if (areaPathList != null && areaPathList.Any())
            {
                // The hierarchy and the path string both use descending Index order. Example:
                // areas with Index 2 "Engine", 1 "Aux" and 0 "Pump" give the path "Engine > Aux >
                // Pump".
                _systemAreaHierarchyList = new List<SystemAreaHierarchyResponseViewModel>(areaPathList.Select(x => new SystemAreaHierarchyResponseViewModel(x, base.NavigationContext)));
                _systemAreaHierarchyList = _systemAreaHierarchyList.OrderByDescending(x => x.Index).ToList();
                string _systemAreaPathAppending = "";
                if (areaPathList != null && areaPathList.Any())
                {
                    _systemAreaPathAppending = string.Join(" > ", ((areaPathList.OrderByDescending(x => x.Index)).Select(y => y.SystemArea)).ToList());
                }
                SystemAreaPath = _systemAreaPathAppending;
            }
            else
            {
                _systemAreaHierarchyList = null;
                // With no hierarchy, a system area node (SyaId set) shows its own name as the
                // path; any other node shows an empty path.
                SystemAreaPath = !string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId) ? SelectedCategoryComponent.Name : "";
            }
        }

        private void Clear()
        {
            // Restores the default dates and empties both name filters, but does not start a new
            // search.
            SetDefaultDatetime();
            SearchComponentName = string.Empty;
            SearchJobName = string.Empty;

        }

        private bool CanLinkWorkOrderHistory()
        {
            // Enabled only with a non-empty result list and a selected row that is not already
            // linked.
            return WorkOrderHistoryList != null && WorkOrderHistoryList.Any() && _selectedWorkOrderHistory != null && !_selectedWorkOrderHistory.IsAlreadyMapped;
        }

        private void LinkWorkOrderHistory()
        {
            // Final-save mode saves through the service; otherwise the dialog closes even when no
            // callback was supplied.
            if (_isFinalSave)
            {
                Task saveTask = LinkWorkOrderHistoryAsync();
            }
            else if (_selectedWorkOrderHistory != null)
            {
                if (_onDataSaveAction != null)
                {
                    _onDataSaveAction(_selectedWorkOrderHistory.Entity);
                }

                base.CloseAfterSave();
            }
        }

        private async Task LinkWorkOrderHistoryAsync()
        {
            VesselModuleAssociationRequest request = new VesselModuleAssociationRequest();
            // SourcePkId stays null when there are no source association details.
            request.SourcePkId = _sourceAssociationDetails != null ? _sourceAssociationDetails.SourceId : null;
            // The association list is built only when results, a selection and source details all
            // exist.
            if (WorkOrderHistoryList != null && _selectedWorkOrderHistory != null && _sourceAssociationDetails != null)
            {
                request.ModuleAssociations = new List<VesModuleAssociationDetail>
                {
                    new VesModuleAssociationDetail
                    {
                        AssociationTypeId = _sourceAssociationDetails.AssociationTypeId,
                        RelatedTo = _sourceAssociationDetails.RelatedTo,
                        SourceName = _sourceAssociationDetails.SourceName,
                        VesId = _vesselId,
                        SourceId = _sourceAssociationDetails.SourceId
                    }
                };
            }
            // Without associations the method returns quietly: no busy indicator, no message, no
            // close.
            if (request.ModuleAssociations != null && request.ModuleAssociations.Any())
            {
                EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool> response = null;

                // Busy is paired with RemoveIsBusy in finally, so it is released on success,
                // cancellation or error.
                base.AddIsBusy();
                try
                {
                    response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(request, base.GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    base.RemoveIsBusy();
                }

                // A null response, as after cancellation, leaves the dialog open with no message.
                if (response != null)
                {
                    base.VMService.DialogService.AlertOnUI(MessageType.Information, "Work order linked successfully.");
                    base.CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// Loads the work order history for the selected node and filters; not awaited, the load
        /// reports its own busy state.
        /// </summary>
        private void Search()
        {
            _ = GetWorkOrderHistory();
        }

        private void ResetWorkOrderList()
        {
            if (_workOrderHistoryList != null)
            {
                // Old rows are reset before the new request so stale results are not shown while
                // loading.
                this._workOrderHistoryList.Reset();
            }
        }

        private async Task GetWorkOrderHistory()
        {
            ResetWorkOrderList();
            // The current token is released and a new one created, so this request runs under its
            // own token.
            base.ReleaseCurrentCancelationToken();
            CancellationToken token = base.CreateCurrentCancelationToken();
            WorkOrderHistoryRequest request = GetWorkOrderHistoryRequest();
            List<WorkOrderHistoryResponse> workOrders = new List<WorkOrderHistoryResponse>();

            base.AddIsBusy();
            try
            {
                workOrders = await VMService.DataService.VesselPMSService.GetVesselWorkOrderHistory(request, token);
            }
            catch (OperationCanceledException)
            {
                //do nothing
            }
            finally
            {
                base.RemoveIsBusy();
            }

            // An empty or cancelled result leaves the reset list in place instead of replacing it,
            // so the link command stays disabled.
            if (workOrders != null && workOrders.Any())
            {
                WorkOrderHistoryList = new SpecialisedObservableCollection<WorkOrderHistoryResponseViewModel>(base.NavigationContext, workOrders.Select(wo => new WorkOrderHistoryResponseViewModel(wo, base.NavigationContext)
                {
                    IsAlreadyMapped = _existingIds != null && _existingIds.Any(wohId => wohId == wo.WorkOrderHistoryId)
                }));
            }
        }

        /// <summary>
        /// Combines the text and date filters with a fixed set of three status ids, then narrows by
        /// the selected node's kind.
        /// </summary>
        private WorkOrderHistoryRequest GetWorkOrderHistoryRequest()
        {
            WorkOrderHistoryRequest request = new WorkOrderHistoryRequest
            {
                VesselId = _vesselId,
                ComponentName = _searchComponentName,
                JobName = _searchJobName,
                FromDate = _fromDate,
                ToDate = _toDate,
                StatusIds = new List<string> { "GLAS00000005", "GLAS00000004", "GLAS00000003" }
            };
            if (SelectedCategoryComponent != null)
            {
                // Precedence: a system area node sets only TopSystemAreaId; a component node sets
                // both ComponentId and ParentComponentId to its own id; otherwise the node's
                // category and its parent component id are used.
                if (!string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId))
                {
                    request.TopSystemAreaId = SelectedCategoryComponent.SyaId;
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId))
                    {
                        request.ComponentId = SelectedCategoryComponent.ComponentId;
                        request.ParentComponentId = SelectedCategoryComponent.ComponentId;
                    }
                    else
                    {
                        request.CategoryId = SelectedCategoryComponent.CategoryId;
                        request.ParentComponentId = SelectedCategoryComponent.ParentComponentId;
                        request.ComponentId = SelectedCategoryComponent.ParentComponentId;
                    }
                }
            }
            return request;
        }

        /// <summary>
        /// Releases the commands, both collections, the selected node and the callback before the
        /// base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_searchCommand != null)
            {
                _searchCommand = null;
            }

            if (_clearCommand != null)
            {
                _clearCommand = null;
            }

            if (_categoryComponent != null)
            {
                _categoryComponent.Cleanup();
                _categoryComponent = null;
            }

            if (_selectedCategoryComponent != null)
            {
                _selectedCategoryComponent.Cleanup();
                _selectedCategoryComponent = null;
            }
            if (_workOrderHistoryList != null)
            {
                _workOrderHistoryList.Cleanup();
                _workOrderHistoryList = null;
            }
            if (_onDataSaveAction != null)
            {
                _onDataSaveAction = null;
            }

            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// The setter has no equality check, so every assignment raises a change notification.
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
    }
}
