/*
 * Drives a screen where the user picks one maintenance history entry for a vessel and hands it
 * back to a parent screen. RefreshAsync reads the navigation parameter, builds the three
 * work-order-type filters and the default date range, then GetVesselDataAsync loads the vessel
 * header, job types and a tree-mode attribute in parallel. When no component id was passed, it
 * builds a one-node tree root named after the vessel; selecting that root starts
 * GetChildComponents, which refreshes the tree and lists history. When a component id was passed,
 * it loads that component's detail instead. Search rebuilds the request from the filter properties
 * through GetWorkHistoryRequest, and Link sends the selected row over the messenger and closes.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ModuleNavigation.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.LinkWorkOrderHistory
{
    public partial class LinkWorkOrderHistoryNavigationViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Hierarchy template read from the vessel attributes by GetVesselSpecificAttributes and
        /// placed in the tree search request built by GetChildComponents.
        /// </summary>
        string _hierarchyTemplateId = null;
        /// <summary>
        /// Vessel identifier used to build the vessel menu item for the navigation commands and to
        /// look up vessel attributes; set in RefreshAsync and set again on the tree path of
        /// GetVesselDataAsync.
        /// </summary>
        string _vesselId = null;
        /// <summary>
        /// Component passed in the navigation parameter; a non-blank value hides the system area
        /// tree and makes GetVesselDataAsync load this component's detail instead.
        /// </summary>
        string _componentId = null;
        private bool _isSystemAreaTreeOpen = true;

        #region Constructor
        /// <summary>
        /// Passes the screen title, caption and icon to the base navigation view model; the
        /// design-mode branch does nothing.
        /// </summary>
        public LinkWorkOrderHistoryNavigationViewModel() : base("Link Maintenance History", "Link Maintenance History", new ResourceIcon("WorkHistoryGeometry"))
        {
            if (IsInDesignMode)
            {

            }
        }
        #endregion

        #region Binding Fields
        /// <summary>
        /// Kept from RefreshAsync; Link and GetWorkHistoryRequest read it, so they rely on
        /// RefreshAsync having received a CommonViewNavigationParameter.
        /// </summary>
        private CommonViewNavigationParameter _param;
        /// <summary>
        /// Filled by CheckNewSysteamAreaComponentTreeApplicable and passed into the tree search
        /// request; it stays false unless the vessel attribute carries a bit value.
        /// </summary>
        private bool _useTreeWithComponentHierarchy = false;

        string _jobName = string.Empty;
        public string JobName
        {
            get => _jobName;
            // Filter commands are re-evaluated on every assignment, even when the value did not
            // change.
            set { Set(() => JobName, ref _jobName, value); RaiseFilterCommands(); }
        }
        private List<Lookup> _jobTypeList = null;

        public List<Lookup> JobTypeList
        {
            get => _jobTypeList;
            set => Set(() => JobTypeList, ref _jobTypeList, value);
        }
        private Lookup _selectedJobType = null;

        public Lookup SelectedJobType
        {
            get => _selectedJobType;
            set
            {
                Set(() => SelectedJobType, ref _selectedJobType, value);
                RaiseFilterCommands();
            }
        }
        private Lookup _selectedWO = null;

        public Lookup SelectedWO
        {
            get => _selectedWO;
            set
            {
                Set(() => SelectedWO, ref _selectedWO, value);
            }
        }
        private UserMenuItem _selectedVessel = null;
        public UserMenuItem SelectedVessel
        {
            get => _selectedVessel;
            set
            {
                // Set returns true only when the reference changes, so commands are re-evaluated
                // only then.
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        VesselHeaderDetailViewModel _vesselHeaderDetail = null;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        CommonWorkHistoryScrollCollectionViewModel _workHistoryList = null;
        public CommonWorkHistoryScrollCollectionViewModel WorkHistoryList
        {
            get => _workHistoryList;
            set => Set(() => WorkHistoryList, ref _workHistoryList, value);
        }

        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent = null;
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get => _categoryComponent;
            set => Set(() => CategoryComponent, ref _categoryComponent, value);
        }
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent = null;
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get => _selectedCategoryComponent;
            set
            {
                // Reselecting the same node does not reload. GetChildComponents is started without
                // being awaited, so the setter returns at once while the tree and listing load.
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    _ = GetChildComponents();
                }
            }
        }
        public bool IsSystemAreaTreeOpen
        {
            get => _isSystemAreaTreeOpen;
            set
            {
                Set(() => IsSystemAreaTreeOpen, ref _isSystemAreaTreeOpen, value);
            }
        }
        DateTime? _fromDate = null;
        public DateTime? FromDate
        {
            get => _fromDate;
            set
            {
                // FromDate is nullable; Clear sets it to null, which disables Search through
                // CanSearch.
                Set(() => FromDate, ref _fromDate, value);
                RaiseFilterCommands();
            }
        }
        DateTime? _toDate = null;
        public DateTime? ToDate
        {
            get => _toDate;
            set
            {
                Set(() => ToDate, ref _toDate, value);
                RaiseFilterCommands();
            }
        }
        bool _showOnlyApplicableForODS = false;
        public bool ShowOnlyApplicableForODS
        {
            get => _showOnlyApplicableForODS;
            set
            {
                Set(() => ShowOnlyApplicableForODS, ref _showOnlyApplicableForODS, value);
                RaiseFilterCommands();
            }
        }
        bool _isSystemAreaTreeVisible = false;
        /// <summary>
        /// Decided in RefreshAsync: true only when no component id was given. It chooses between
        /// the tree path and the component path in GetVesselDataAsync.
        /// </summary>
        public bool IsSystemAreaTreeVisible
        {
            get => _isSystemAreaTreeVisible;
            set => Set(() => IsSystemAreaTreeVisible, ref _isSystemAreaTreeVisible, value);
        }
        ComponentMainViewModel _componentDetails = null;
        public ComponentMainViewModel ComponentDetails
        {
            get => _componentDetails;
            set => Set(() => ComponentDetails, ref _componentDetails, value);
        }

        /// <summary>
        /// Holds the three work-order-type entries built in RefreshAsync; the selected entries
        /// become WorkOrderTypes in the history request.
        /// </summary>
        SpecialisedObservableCollection<LookupViewModel> _woTypeList = null;
        public SpecialisedObservableCollection<LookupViewModel> WOTypeList
        {
            get => _woTypeList;
            set => Set(() => WOTypeList, ref _woTypeList, value);
        }
        #endregion

        #region Commands
        private RelayCommand<WorkHistoryResponseViewModel> _navigateDoneDateCommand;
        /// <summary>
        /// The command is created on first access and reused after that.
        /// </summary>
        public RelayCommand<WorkHistoryResponseViewModel> NavigateDoneDateCommand { get => _navigateDoneDateCommand ?? (_navigateDoneDateCommand = new RelayCommand<WorkHistoryResponseViewModel>(NavigateDoneDate)); }

        /// <summary>
        /// Opens the work history detail for a row, passing a vessel menu item built from _vesselId
        /// and the row's work order, history, task, component and job ids. A null row is ignored.
        /// </summary>
        void NavigateDoneDate(WorkHistoryResponseViewModel MaintenanceHistoryDetail)
        {
            if (MaintenanceHistoryDetail is not null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkHistoryDetail(NavigationContext, new UserMenuItem { UserMenuItemType = UserMenuItemType.Vessel, Identifier = _vesselId }, MaintenanceHistoryDetail.WorkOrderId,
                            MaintenanceHistoryDetail.WorkOrderHistoryId, MaintenanceHistoryDetail.ScheduleTaskId, MaintenanceHistoryDetail.ComponentId, MaintenanceHistoryDetail.JobId, false, null, false, false);
            }
        }
        private RelayCommand<WorkHistoryResponseViewModel> _navigateToJobViewCommand;
        public RelayCommand<WorkHistoryResponseViewModel> NavigateToJobViewCommand { get => _navigateToJobViewCommand ?? (_navigateToJobViewCommand = new RelayCommand<WorkHistoryResponseViewModel>(NavigateToJobView)); }

        void NavigateToJobView(WorkHistoryResponseViewModel MaintenanceHistoryDetail)
        {
            if (MaintenanceHistoryDetail is not null)
            {
                // Opens the work order with this view as its parent, so the work order screen
                // knows where it came from.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrder(new PMSNavigationParameter
                {
                    WorkOrderId = MaintenanceHistoryDetail.WorkOrderId,
                    ScheduleTaskId = MaintenanceHistoryDetail.ScheduleTaskId,
                    ComponentId = MaintenanceHistoryDetail.ComponentId,
                    ParentId = ID,
                    ShowBlueRibbonActions = true,
                    SelectedVessel = new UserMenuItem { UserMenuItemType = UserMenuItemType.Vessel, Identifier = _vesselId }
                });
            }
        }
        private RelayCommand _clearCommand;
        /// <summary>
        /// Clear, Link and Search are created with can-execute predicates, and their enabled state
        /// is refreshed through RaiseFilterCommands and RaiseCommandChanges.
        /// </summary>
        public RelayCommand ClearCommand { get => _clearCommand ?? (_clearCommand = new RelayCommand(Clear, CanClear)); }
        private RelayCommand _linkCommand;
        public RelayCommand LinkCommand { get => _linkCommand ?? (_linkCommand = new RelayCommand(Link, CanLink)); }
        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand { get => _searchCommand ?? (_searchCommand = new RelayCommand(SearchEvent, CanSearch)); }
        private RelayCommand _navigateComponentDetailCommand;
        public RelayCommand NavigateComponentDetailCommand { get => _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail)); }
        private RelayCommand _refreshMaintenanceHistoryCommand;
        public RelayCommand RefreshMaintenanceHistoryCommand { get => _refreshMaintenanceHistoryCommand ?? (_refreshMaintenanceHistoryCommand = new RelayCommand(Refresh, CanRefresh)); }

        public override async Task RefreshAsync(object parameter)
        {
            // A parameter of any other type leaves _param null and skips all filter setup below.
            _param = parameter as CommonViewNavigationParameter;
            if (_param is not null)
            {
                var workOrderTypeList = new SpecialisedObservableCollection<LookupViewModel>(NavigationContext);
                // Each entry's Identifier is the key value of a WorkOrderHistoryType member, and
                // that value is what GetWorkHistoryRequest sends as a work order type.
                workOrderTypeList.Add(new LookupViewModel(new Lookup { Identifier = EnumsHelper.GetKeyValue(WorkOrderHistoryType.HistorySujib), Description = EnumsHelper.GetDescription(WorkOrderHistoryType.HistorySujib) }, NavigationContext, OnSelectionChange));
                workOrderTypeList.Add(new LookupViewModel(new Lookup { Identifier = EnumsHelper.GetKeyValue(WorkOrderHistoryType.History), Description = EnumsHelper.GetDescription(WorkOrderHistoryType.History) }, NavigationContext, OnSelectionChange));
                workOrderTypeList.Add(new LookupViewModel(new Lookup { Identifier = EnumsHelper.GetKeyValue(WorkOrderHistoryType.HistoryManual), Description = EnumsHelper.GetDescription(WorkOrderHistoryType.HistoryManual) }, NavigationContext, OnSelectionChange));

                WOTypeList = workOrderTypeList;

                SelectedVessel = _param.SelectedVessel;

                _vesselId = SelectedVessel?.Identifier;

                // Only year, month and day are copied, so a value carrying a time of 14:30 becomes
                // midnight of the same day. With no value, the start date defaults to today.
                FromDate = new DateTime?(_param.FromDate.HasValue ? new DateTime(_param.FromDate.Value.Year, _param.FromDate.Value.Month, _param.FromDate.Value.Day) : DateTime.Today.Date);
                // The default end date is six months after FromDate, so this line must run after
                // FromDate is set on the previous line.
                ToDate = new DateTime?(_param.ToDate.HasValue ? new DateTime(_param.ToDate.Value.Year, _param.ToDate.Value.Month, _param.ToDate.Value.Day) : FromDate.Value.AddMonths(6));
                _componentId = _param.ComponentId;
                // A null, empty or whitespace-only component id shows the tree.
                IsSystemAreaTreeVisible = string.IsNullOrWhiteSpace(_componentId);
            }

            // Completes once the header, job types, tree attribute and either the tree root or the
            // component detail are done. The listing started by selecting the tree root keeps
            // running after this returns.
            await Task.WhenAll(new Task[] { GetVesselDataAsync(_param) });

        }

        void OnSelectionChange(LookupViewModel detail)
        {
            // Recounts the checked entries on every change, so SelectedItemCount always matches
            // the IsSelected flags.
            WOTypeList.SelectedItemCount = WOTypeList.Count(x => x.IsSelected);
            RaiseFilterCommands();
        }

        void RaiseFilterCommands()
        {
            SearchCommand?.RaiseCanExecuteChanged();
            ClearCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Resets every filter without reloading the list. Clearing both dates also disables Search
        /// until new dates are entered.
        /// </summary>
        void Clear()
        {
            FromDate = null;
            ToDate = null;
            JobName = null;
            // Works on a copy of the entries so each IsSelected flag can be reset.
            WOTypeList.ToList().ForEach(x => x.IsSelected = false);
            SelectedJobType = null;
            ShowOnlyApplicableForODS = false;
        }

        /// <summary>
        /// Lists the work history again for the filters on screen.
        /// </summary>
        async void SearchEvent()
        {
            // The busy counter is lowered in finally, even when the listing throws.
            // RaiseCommandChanges then re-evaluates Refresh, which depends on IsBusy, and Link,
            // which depends on the new list's selection.
            AddIsBusy();
            try
            {
                await GetWorkHistoryListing();
            }
            finally
            {
                RemoveIsBusy();
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Both dates are required; GetWorkHistoryRequest would otherwise fill the missing ones
        /// with defaults.
        /// </summary>
        bool CanSearch() => FromDate.HasValue && ToDate.HasValue;
        /// <summary>
        /// True when any filter holds a value. WOTypeList is null-checked because the command can
        /// be queried before RefreshAsync builds the list.
        /// </summary>
        bool CanClear() => FromDate.HasValue || ToDate.HasValue || (WOTypeList is not null && WOTypeList.Any(x => x.IsSelected)) || SelectedJobType is not null || ShowOnlyApplicableForODS || !string.IsNullOrWhiteSpace(JobName);

        public override void RaiseCommandChanges()
        {
            RefreshMaintenanceHistoryCommand?.RaiseCanExecuteChanged();
            SearchCommand?.RaiseCanExecuteChanged();
            LinkCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Does nothing unless a component id was passed and a vessel is selected.
        /// </summary>
        private void NavigateComponentDetail()
        {
            if (!string.IsNullOrWhiteSpace(_componentId) && _selectedVessel is not null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, _componentId, null, _selectedVessel, null, true, false, false, null, false);
            }
        }

        private bool CanRefresh()
        {
            // Disables Refresh while any busy work is counted.
            return !IsBusy;
        }


        private bool CanLink()
        {
            // Link needs a loaded list with a selected row.
            return WorkHistoryList is not null && WorkHistoryList.SelectedItem is not null;
        }

        private void Link()
        {
            if (_param.IsFinalSave)
            {
            }
            else
            {
                // The token is the parent id followed by "LinkWO", so a parent id of "P1" gives
                // "P1LinkWO". Only recipients registered under that token receive the one-item
                // list before the screen closes.
                Messenger.Default.Send(new List<WorkHistoryResponseViewModel>() { WorkHistoryList.SelectedItem }, $"{_param.ParentId}LinkWO");
                CloseAfterSave();
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Refreshes the selected node's tree, then lists history scoped to that node. It does
        /// nothing when there is no selected node or no vessel.
        /// </summary>
        async Task GetChildComponents()
        {
            if (SelectedCategoryComponent is not null)
            {
                // Releases the current cancellation token before reading the one passed to the
                // tree refresh.
                ReleaseCurrentCancelationToken();
                CancellationToken _cancelToken = GetCurrentCancellationToken();
                if (SelectedVessel is not null)
                {
                    AddIsBusy();
                    var searchRequest = new SystemAreaTreeSearchRequest
                    {
                        VesselId = SelectedVessel.Identifier,
                        ShowMasterTree = false,
                        RefreshTree = false,
                        HierarchyTemplateId = _hierarchyTemplateId,
                        UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                    };

                    try
                    {
                        // The tree refresh must finish first, because GetWorkHistoryListing scopes
                        // its request by SelectedCategoryComponent.
                        await Task.WhenAll(new Task[] { SelectedCategoryComponent.RefreshPMSComponentSystemAreaTree(searchRequest, _cancelToken) });

                        await GetWorkHistoryListing();
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        // RemoveIsBusy is in a finally block, so the busy counter is lowered even
                        // when the tree refresh or the listing fails or is cancelled.
                        RemoveIsBusy();
                    }
                }
            }
        }

        /// <summary>
        /// Loads the vessel data, then follows the tree path or the component path.
        /// </summary>
        async Task GetVesselDataAsync(CommonViewNavigationParameter parameter)
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            // Header, job types and the tree-mode attribute load in parallel. The job type and
            // attribute calls share the new token, while the header refresh takes no token.
            await Task.WhenAll(new Task[] { GetVesselHeaderDetail(parameter.SelectedVessel.Identifier),
                GetJobTypeList(token),CheckNewSysteamAreaComponentTreeApplicable(parameter.SelectedVessel.Identifier, token) });

            RemoveIsBusy();

            // The tree root needs the vessel name from the header, so a missing header detail
            // falls through to the component path even when the tree is visible.
            if (VesselHeaderDetail is not null && VesselHeaderDetail.VesselDetail is not null && IsSystemAreaTreeVisible)
            {
                _vesselId = SelectedVessel.Identifier;
                await GetVesselSpecificAttributes(GetCurrentCancellationToken());
                var categoryComponent = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse
                { Name = VesselHeaderDetail.VesselDetail.Name }, NavigationContext, false);

                if (CategoryComponent is null)
                {
                    CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                }
                    
                // Old nodes are cleaned up before removal, then replaced by a single root for the
                // vessel.
                CategoryComponent.CleanupItems();
                CategoryComponent.Clear();
                CategoryComponent.Add(categoryComponent);
                
                // Assigning the selection runs the SelectedCategoryComponent setter, which starts
                // the tree refresh and listing.
                SelectedCategoryComponent = CategoryComponent.FirstOrDefault();
            }
            else
            {
                await GetComponentDetails(_componentId);
            }
        }

        /// <summary>
        /// Always leaves ComponentDetails non-null. A blank id, a cancelled call or a null result
        /// gives an empty ComponentMainViewModel, and GetWorkHistoryRequest reads its PtrId and
        /// PtrParentId.
        /// </summary>
        private async Task GetComponentDetails(string componentId)
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            ComponentMain componentDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentDetailForEdit(componentId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (componentDetail is not null)
            {
                ComponentDetails = new ComponentMainViewModel(componentDetail, NavigationContext, false);
            }
            else
            {
                ComponentDetails = new ComponentMainViewModel(NavigationContext, false);
            }
        }

        /// <summary>
        /// Loads the job types for the filter drop-down. On cancellation JobTypeList keeps its
        /// previous value.
        /// </summary>
        async Task GetJobTypeList(CancellationToken cancelToken)
        {
            AddIsBusy();
            try
            {
                IVesselServiceCoreAPI coreService = VMService.DataService.VesselServiceCoreAPI;
                JobTypeList = await coreService.GetJobType(null, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        async Task GetWorkHistoryListing()
        {
            // Takes no cancellation token, and any exception other than the null check reaches the
            // caller: SearchEvent or GetChildComponents.
            var workHistory = await VMService.DataService.VesselServiceCoreAPI.LinkedWorkHistoryListing(GetWorkHistoryRequest());
            if (workHistory is not null && workHistory.Any())
            {
                // Replaces the previous list rather than updating it. The row view model also gets
                // the selected vessel.
                WorkHistoryList = new CommonWorkHistoryScrollCollectionViewModel(workHistory, NavigationContext, () =>
                {
                }) { SelectedVessel = SelectedVessel };
            }
            else
            {
                // With no results, an empty list is shown carrying a single invalid-result entry
                // whose description explains that no job history was found.
                WorkHistoryList = new CommonWorkHistoryScrollCollectionViewModel(NavigationContext, () => { });
                var invalidResultEntityUIData = new InvalidResultEntityComponentUIData(new InvalidResultEntityComponentUIDataModel(Guid.NewGuid().ToString())
                { Description = EvraTo_Maintenance_Resource.ValidationDescriptionInvalidResultJobHistory });
                WorkHistoryList.InvalidResultEntityView.InvalidResultEntities.Add(invalidResultEntityUIData);
            }
        }

        /// <summary>
        /// Builds the history request from the filters and the scope. A selected tree node takes
        /// precedence over ComponentDetails; with neither, the request has no component scope.
        /// </summary>
        WorkHistoryRequest GetWorkHistoryRequest()
        {
            WorkHistoryRequest request = new WorkHistoryRequest()
            {
                VesselId = _param.SelectedVessel.Identifier,
                FromDate = FromDate.HasValue ? new DateTime(FromDate.Value.Year, FromDate.Value.Month, FromDate.Value.Day) : DateTime.Today.Date,
                Criticality = null,
                JobName = JobName,
                DepartmentIds = null,
                JobTypeIds = SelectedJobType is not null ? new List<string>() { SelectedJobType.Identifier } : null,
                WorkOrderTypes = WOTypeList.Any(x => x.IsSelected) ?
                WOTypeList.Where(x => x.IsSelected).Select(y => y.Identifier).ToList() : null,
                ReschedueTypeIds = null,
                IsShowOnlyODSWO = ShowOnlyApplicableForODS
            };
            // Set after the initializer because the default end date is six months after
            // request.FromDate.
            request.ToDate = ToDate.HasValue ? new DateTime(ToDate.Value.Year, ToDate.Value.Month, ToDate.Value.Day) : request.FromDate.Value.AddMonths(6);
            if (SelectedCategoryComponent is not null)
            {
                // A node with a system area id sends only TopSystemAreaId. A node with a component
                // id sends that id as both ComponentId and ParentComponentId. Otherwise the node's
                // category is sent, with its parent component as both ids.
                if (!string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId))
                {
                    request.TopSystemAreaId = SelectedCategoryComponent.SyaId;
                }
                else if (!string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId))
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
            else if (ComponentDetails is not null)
            {
                request.ComponentId = ComponentDetails.PtrId;
                request.ParentComponentId = ComponentDetails.PtrParentId;
            }
            return request;
        }

        /// <summary>
        /// Reorders the loaded rows in place with the latest WOClosedDate first, by copying them,
        /// clearing the list and adding them back.
        /// </summary>
        void WorkOrderHistoryRefreshComplete()
        {
            if (WorkHistoryList is not null && WorkHistoryList.Any())
            {
                var updatedList = WorkHistoryList.OrderByDescending(x => x.WOClosedDate).ToList();
                WorkHistoryList.Clear();
                WorkHistoryList.AddRange(updatedList);
            }
        }

        /// <summary>
        /// Creates the header view model once and reuses it afterwards.
        /// </summary>
        async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail is null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            // Assigning the id each time makes RefreshDetail fetch for the current vessel.
            VesselHeaderDetail.VesselId = vesselId; // forced refresh, incase details sent back are different

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
            // Fills in the vessel's display text from the header only when it is blank, so a
            // caption already passed in is kept.
            if (SelectedVessel is not null && string.IsNullOrWhiteSpace(SelectedVessel.DisplayText) && VesselHeaderDetail is not null && VesselHeaderDetail.VesselDetail is not null)
            {
                SelectedVessel.DisplayText = VesselHeaderDetail.VesselDetail.Name;
            }
        }

        /// <summary>
        /// Requests only the HierarchyTemplate attribute for _vesselId. A blank id or a cancelled
        /// call leaves the result null, which clears _hierarchyTemplateId.
        /// </summary>
        private async Task GetVesselSpecificAttributes(CancellationToken token)
        {
            AddIsBusy();
            List<VesselSpecificAttribute> vesselSpecificAttributes = null;
            List<VesselSpecificAttributeType> vesselSpecificAttributeTypes = new List<VesselSpecificAttributeType>();
            vesselSpecificAttributeTypes.Add(VesselSpecificAttributeType.HierarchyTemplate);
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselSpecificAttributes = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest { VesselId = _vesselId, AttributeType = vesselSpecificAttributeTypes }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // If attributes come back but none matches, or the match has no detail,
            // _hierarchyTemplateId keeps its previous value.
            if (vesselSpecificAttributes is not null && vesselSpecificAttributes.Any())
            {
                VesselSpecificAttribute vesselAttributeHierarchyTemplateDetail =
                    vesselSpecificAttributes.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.HierarchyTemplate));
                if (vesselAttributeHierarchyTemplateDetail is not null && vesselAttributeHierarchyTemplateDetail.AttributeDetail is not null)
                {
                    _hierarchyTemplateId = vesselAttributeHierarchyTemplateDetail.AttributeDetail.AttributeValue;
                }
            }
            else
            {
                _hierarchyTemplateId = null;
            }
        }

        /// <summary>
        /// Sets _useTreeWithComponentHierarchy from the vessel's UseTreeWithComponentHierarchy
        /// attribute. It is true only when a matching attribute has a bit value of true; a blank
        /// id, cancellation or no match gives false.
        /// </summary>
        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;
            AddIsBusy();
            try
            {
                if(!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest 
                    { VesselId = vesselId, AttributeType = new List<VesselSpecificAttributeType>() { VesselSpecificAttributeType.UseTreeWithComponentHierarchy } }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (vesselSpecificAttribute is not null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.UseTreeWithComponentHierarchy)))
            {
                VesselSpecificAttribute specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode ==
                                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.UseTreeWithComponentHierarchy));
                
                if(specificAttribute is not null && specificAttribute.ValueBit.HasValue)
                {
                    // Writes the field directly, so no property-changed notification is raised for
                    // UseTreeWithComponentHierarchy on this path.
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

        #endregion

        /// <summary>
        /// Exposes the same field that CheckNewSysteamAreaComponentTreeApplicable fills. The setter
        /// raises a change notification on every assignment, even when the value is unchanged.
        /// </summary>
        public bool UseTreeWithComponentHierarchy
        {
            get { return _useTreeWithComponentHierarchy; }
            set
            {
                _useTreeWithComponentHierarchy = value;
                RaisePropertyChanged(() => UseTreeWithComponentHierarchy);
            }
        }
    }
}
