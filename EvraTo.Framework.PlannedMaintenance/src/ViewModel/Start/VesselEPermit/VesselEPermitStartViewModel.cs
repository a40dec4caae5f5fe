/*
 * Drives a vessel e-permit start screen: for the chosen vessel it loads a tree of permit groups
 * under a locally built "All E-Permits" root, a vessel header, status counts, and a permit list
 * filtered by the selected group and the side status filter. RefreshAsync turns the navigation
 * parameter into _parameter and _vesselId. RefreshDataAsync then rebuilds the root and runs three
 * loads at once under one cancellation token. Selecting a node records its name and EpmParentId
 * and recreates the permit list with a new request. Search and clear search rebuild the root's
 * children from the cached server hierarchy with no new call. Side-filter apply, legend clicks and
 * the "RefreshVesselEPermit" message all lead back into these same refresh paths.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.VesselEPermit;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using MaintenanceAttributeLookup = EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.VesselEPermit
{
    public class VesselEPermitStartViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Identifier of the current vessel, copied from SelectedVessel in ExtractParameters; the
        /// statistics, list and add-permit requests read this copy rather than the menu item.
        /// </summary>
        private string _vesselId;
        private bool _isTemplateTreeOpen = true;
        /// <summary>
        /// Last hierarchy list returned by the server for the vessel; Search and ClearSearch
        /// rebuild the tree from this cache without calling the service again.
        /// </summary>
        private List<VesselEPermitHierarchyResponse> _localHierarchies;
        /// <summary>
        /// Current start parameter; filter, legend and node selection handlers mutate it (MenuItem,
        /// StatusIds, EpmParentId), and it is also passed to SetURL and back into RefreshAsync.
        /// </summary>
        private PlannedMaintenanceStartParameter _parameter;
        /// <summary>
        /// Name of the last selected hierarchy node, used after a reload to reselect the node with
        /// the same EpmParentName among the freshly created node objects.
        /// </summary>
        private string _previousSelectedPermitHierarchy;
        private VesselEPermitTrackerDetailsViewModel _sideDetails;
        private VesselEPermitSideFilterViewModel _sideListFilter;
        private UserMenuItem _selectedVessel;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private SpecialisedObservableCollection<VesselEPermitHierarchyResponseViewModel> _vesselEPermitHierarchyList;
        private VesselEPermitHierarchyResponseViewModel _selectedVesselHierarchy;
        private VesselEPermitResponseCollectionViewModel _vesselEPermitList;
        private string _searchText;
        private VesselEPermitLegendsResponseViewModel _epermitStatisticDetails;
        private bool _isAllEpermitSelected;
        private bool _isEnablePermitWithCOWSections;

        #region ViewModel Properties

        public VesselEPermitTrackerDetailsViewModel SideDetails
        {
            get
            { return _sideDetails; }

            set
            {
                Set<VesselEPermitTrackerDetailsViewModel>(() => SideDetails, ref _sideDetails, value);
            }
        }

        public bool IsTemplateTreeOpen
        {
            get
            {
                return _isTemplateTreeOpen;
            }
            set
            {
                Set(() => IsTemplateTreeOpen, ref _isTemplateTreeOpen, value);
            }
        }

        public VesselEPermitSideFilterViewModel SideListFilter
        {
            get
            { return _sideListFilter; }

            set
            {
                Set<VesselEPermitSideFilterViewModel>(() => SideListFilter, ref _sideListFilter, value);
            }
        }

        public UserMenuItem SelectedVessel
        {
            get
            { return _selectedVessel; }

            set
            {
                // Set returns true only when the value actually changed, so the command
                // re-evaluation runs only on a real vessel change.
                if (Set<UserMenuItem>(() => SelectedVessel, ref _selectedVessel, value))
                {
                    OnSelectedVesselChanged();
                }
            }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            { return _vesselHeaderDetail; }

            set
            {
                Set<VesselHeaderDetailViewModel>(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        public SpecialisedObservableCollection<VesselEPermitHierarchyResponseViewModel> VesselEPermitHierarchyList
        {
            get
            { return _vesselEPermitHierarchyList; }

            set
            {
                Set<SpecialisedObservableCollection<VesselEPermitHierarchyResponseViewModel>>(() => VesselEPermitHierarchyList, ref _vesselEPermitHierarchyList, value);
            }
        }

        public VesselEPermitHierarchyResponseViewModel SelectedVesselHierarchy
        {
            get
            { return _selectedVesselHierarchy; }

            set
            {
                if (Set<VesselEPermitHierarchyResponseViewModel>(() => SelectedVesselHierarchy, ref _selectedVesselHierarchy, value))
                {
                    // IsAllEpermitSelected has no setter and is computed from the selection, so
                    // its change has to be raised by hand here.
                    RaisePropertyChanged(() => IsAllEpermitSelected);
                    // Starts the same handler the collection's selection event uses, which records
                    // the node and rebuilds the permit list.
                    OnSelectedVesselHierarchyChanged();
                }
            }
        }

        public VesselEPermitResponseCollectionViewModel VesselEPermitList
        {
            get
            { return _vesselEPermitList; }

            set
            {
                Set<VesselEPermitResponseCollectionViewModel>(() => VesselEPermitList, ref _vesselEPermitList, value);
            }
        }

        public string SearchText
        {
            get
            { return _searchText; }

            set
            {
                // A changed search text enables or disables the search and clear commands through
                // RaiseCommandChanges.
                if (Set<string>(() => SearchText, ref _searchText, value))
                {
                    OnSearchTextChanged();
                }
            }
        }

        public VesselEPermitLegendsResponseViewModel EpermitStatisticDetails
        {
            get
            { return _epermitStatisticDetails; }

            set
            {
                Set<VesselEPermitLegendsResponseViewModel>(() => EpermitStatisticDetails, ref _epermitStatisticDetails, value);
            }
        }

        public bool IsAllEpermitSelected
        {
            get
            {
                // True when the selected node carries the fixed root label given in AddTopNode; a
                // null selection gives false.
                return _isAllEpermitSelected = _selectedVesselHierarchy != null && _selectedVesselHierarchy.EpmParentName == "All E-Permits";

            }
        }

        public bool IsEnablePermitWithCOWSections
        {
            get
            { return _isEnablePermitWithCOWSections; }

            set
            {
                Set<bool>(() => IsEnablePermitWithCOWSections, ref _isEnablePermitWithCOWSections, value);
            }
        }
        #endregion

        #region Commands

        #region AddEpermitCommand
        /// <summary>
        /// The command is created on first access and cached; CanAddEpermit decides whether it can
        /// run.
        /// </summary>
        private RelayCommand _addEpermitCommand = null;
        public RelayCommand AddEpermitCommand
        {
            get
            {
                return _addEpermitCommand ?? (_addEpermitCommand = new RelayCommand(AddEpermit, CanAddEpermit));
            }
        }
        #endregion

        #region SearchCommand
        private RelayCommand _searchCommand = null;
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }
        #endregion

        #region ClearSearchCommand
        private RelayCommand _clearSearchCommand = null;
        public RelayCommand ClearSearchCommand
        {
            get
            {
                return _clearSearchCommand ?? (_clearSearchCommand = new RelayCommand(ClearSearch, CanClearSearch));
            }
        }
        #endregion

        #region RefreshCommand
        private RelayCommand _refreshCommand = null;
        public RelayCommand RefreshCommand
        {
            get
            {
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshData, CanRefreshData));
            }
        }
        #endregion

        #endregion

        public VesselEPermitStartViewModel()
            : base("Vessel E-Permit", "Vessel E-Permit", new ResourceIcon("NotesGeometry"))
        {
            // Listens for a bool broadcast under the "RefreshVesselEPermit" token; Cleanup removes
            // this registration with the same token and handler.
            Messenger.Default.Register<bool>(this, "RefreshVesselEPermit", OnRefreshVesselEPermit);

            // The designer gets empty collections and fixed sample counts, because there is no
            // navigation context or data service at design time.
            if (IsInDesignMode)
            {
                var context = NavigationContext.DesignContext();

                VesselEPermitList = new VesselEPermitResponseCollectionViewModel(context);

                VesselEPermitHierarchyList = new SpecialisedObservableCollection<VesselEPermitHierarchyResponseViewModel>(context);

                InitialiseEpermitStatistic();
            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            // The COW sections flag is false when global settings are absent.
            IsEnablePermitWithCOWSections = base.VMService.ModuleService.GlobalSettings != null && base.VMService.ModuleService.GlobalSettings.EnablePermitWithCOWSections;

            // A string parameter is parsed into a PlannedMaintenanceStartParameter. If the result
            // is not of that type, the 'as' cast leaves parameter null.
            if (parameter != null && parameter is string stringParameter)
            {
                parameter = ContextDataHelper.GetAllSourceParameters(new PlannedMaintenanceStartParameter(), stringParameter) as PlannedMaintenanceStartParameter;
            }

            // In vessel view any incoming parameter, including one re-sent by ApplyFilterAction,
            // is replaced by one naming only the current vessel. Its vessel choice and StatusIds
            // are dropped there, although RefreshVesselEPermitList still reads statuses from the
            // side filter.
            if (IsVesselView)
                parameter = new PlannedMaintenanceStartParameter
                {
                    MenuItem = new UserMenuItem
                    {
                        Identifier = VMService.ModuleService.VesselDetails.VesselId
                    }
                };

            // Must run before the data load, because it sets SelectedVessel and _vesselId, which
            // every request built below depends on.
            ExtractParameters(parameter);

            // Remove
            CleanupSideDetails();
            // Add side Details
            InitialiseSideDetails();

            // Awaited so that callers of RefreshAsync resume only after the hierarchy, header and
            // statistics loads have finished.
            await RefreshDataAsync();
        }

        protected override void Initialise()
        {
            // The side filter is created once; its vessel picker is shown only when the screen is
            // not bound to a single vessel.
            InitialiseSideListFilter();
            if (_sideListFilter != null)
            {
                SideListFilter.IsVesselsOpen = !IsVesselView;
            }
        }

        public override void RaiseCommandChanges()
        {

            // Only commands already created are re-evaluated; a null field means nothing is bound
            // to that command yet.
            if (_searchCommand != null) { _searchCommand.RaiseCanExecuteChanged(); }
            if (_clearSearchCommand != null) { _clearSearchCommand.RaiseCanExecuteChanged(); }
            if (_refreshCommand != null) { _refreshCommand.RaiseCanExecuteChanged(); }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Called after all loads finish; it expands the root only when at least one child group
        /// exists, so an empty tree stays collapsed.
        /// </summary>
        private void ExpandTopNode()
        {
            if (_vesselEPermitHierarchyList != null)
            {
                var topNode = _vesselEPermitHierarchyList.FirstOrDefault();
                if (topNode != null && topNode.Children != null && topNode.Children.Any())
                {
                    topNode.IsNodeExpanded = true;
                }
            }
        }

        /// <summary>
        /// Loads the per-status legend counts for the vessel. Failures and a blank vessel id both
        /// leave the response null, and then an empty legends view model is shown. The busy counter
        /// is raised here and always lowered in the finally block.
        /// </summary>
        private async Task GetEpermitStatistics(CancellationToken token)
        {
            base.AddIsBusy();

            var request = new VesselEPermitLegendsRequest()
            {
                VesselId = _vesselId != null ? _vesselId : null,
            };
            VesselEPermitLegendsResponse epermitStatisticsResponse = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    epermitStatisticsResponse = await VMService.DataService.SSMarineAPI.GetVesselEPermitLegends(request, token);
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                base.RemoveIsBusy();
            }

            if (epermitStatisticsResponse != null)
            {
                // Legend entries call GetStatusFilter with their status, which lets a click on a
                // count filter the permit list.
                EpermitStatisticDetails = new VesselEPermitLegendsResponseViewModel(epermitStatisticsResponse, NavigationContext, false)
                {
                    ApplyStatusFilterAction = GetStatusFilter
                };
            }
            else
            {
                EpermitStatisticDetails = new VesselEPermitLegendsResponseViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Handles a legend click. It clears the search, makes the clicked status the only checked
        /// side-filter status and records it in _parameter. It then makes sure the permit list is
        /// rebuilt exactly once: selecting the root fires the selection handler, which refreshes
        /// the list, and if the root is already selected the list is refreshed directly. When the
        /// side filter is null the status is not applied.
        /// </summary>
        private void GetStatusFilter(string status)
        {
            // Set the filter
            if(_parameter == null) _parameter = new PlannedMaintenanceStartParameter();
            SearchText = null;
            if (_sideListFilter != null)
            {
                _sideListFilter.SetStatusFilter(new List<string>() { status });
                _parameter.StatusIds = new List<string>() { status };
            }

            if (VesselEPermitHierarchyList != null && VesselEPermitHierarchyList.Any() && SelectedVesselHierarchy != VesselEPermitHierarchyList.FirstOrDefault())
            {
                // Select the top node
                SelectedVesselHierarchy = VesselEPermitHierarchyList.FirstOrDefault();
            }
            else
            {
                // Refresh list
                RefreshVesselEPermitList();
            }
        }

        /// <summary>
        /// Sample counts shown only in design mode.
        /// </summary>
        private void InitialiseEpermitStatistic()
        {
            EpermitStatisticDetails = new VesselEPermitLegendsResponseViewModel();
            EpermitStatisticDetails.PlannedCount = 10;
            EpermitStatisticDetails.AwaitingMasterCount = 5;
            EpermitStatisticDetails.AwaitingOfficeCount = 3;
            EpermitStatisticDetails.AwaitingClosureCount = 1;
        }

        private void OnSelectedVesselHierarchyChanged()
        {
            OnSelectedItemChanged(_selectedVesselHierarchy);
        }

        private void OnSearchTextChanged()
        {
            RaiseCommandChanges();
        }

        private void OnSelectedVesselChanged()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// A false message is ignored; true reloads both the statistics and the permit list.
        /// </summary>
        private void OnRefreshVesselEPermit(bool isRefresh)
        {
            if (isRefresh)
                OnPermitCollectionUpdated();
        }

        /// <summary>
        /// Anything that is not a PlannedMaintenanceStartParameter gives a null _parameter. In that
        /// case SelectedVessel keeps its previous value, and _vesselId is still refreshed from it.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            _parameter = parameter != null && parameter is PlannedMaintenanceStartParameter ? parameter as PlannedMaintenanceStartParameter : null;
            if (_parameter != null)
            {
                SelectedVessel = _parameter.MenuItem;
                // Update url
                SetURL();
            }

            _vesselId = SelectedVessel != null ? SelectedVessel.Identifier : null;
        }

        /// <summary>
        /// Fetches the group list for the selected vessel and hangs it under the root node. A
        /// missing vessel yields no request, and a failed call is ignored; in both cases the tree
        /// keeps only the root. After a load, the selection is restored by name: first the root,
        /// then a child with the same name, otherwise the first child, or null when there are none.
        /// For example, if "Hot Work" was selected before and the reloaded children contain "Hot
        /// Work", that new child object is selected.
        /// </summary>
        private async Task GetVesselEPermitHierarchyDetails(CancellationToken token)
        {
            // The cache is dropped before the call, so a failed call leaves _localHierarchies null
            // and a later Search finds nothing to filter.
            CleanupLocalHierarchies();
            base.AddIsBusy();
            var request = GetVesselEPermitHierarchyRequest();
            try
            {
                if (request != null)
                {
                    _localHierarchies = await base.VMService.DataService.VesselJSAService.GetVesselEPermitHierarchy(request, token);
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                base.RemoveIsBusy();
            }

            if (_localHierarchies != null && VesselEPermitHierarchyList != null)
            {
                var topNode = VesselEPermitHierarchyList.FirstOrDefault();
                if (topNode != null)
                {
                    // New node objects are built each time, so the selection below is an actual
                    // change and triggers a permit list refresh.
                    topNode.Children = new SpecialisedObservableCollection<VesselEPermitHierarchyResponseViewModel>(NavigationContext, _localHierarchies.Select(x => new VesselEPermitHierarchyResponseViewModel(x, NavigationContext)));
                    if (topNode.EpmParentName == _previousSelectedPermitHierarchy)
                    {
                        SelectedVesselHierarchy = topNode;
                    }
                    else if (topNode.Children != null && topNode.Children.Any(x => x.EpmParentName == _previousSelectedPermitHierarchy))
                    {
                        SelectedVesselHierarchy = topNode.Children.FirstOrDefault(x => x.EpmParentName == _previousSelectedPermitHierarchy);
                    }
                    else
                    {
                        SelectedVesselHierarchy = topNode.Children.FirstOrDefault();
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when no vessel or a blank identifier is selected; the caller treats null as
        /// "do not call the service".
        /// </summary>
        private VesselEPermitHierarchyRequest GetVesselEPermitHierarchyRequest()
        {
            if (_selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.Identifier))
            {
                return new VesselEPermitHierarchyRequest()
                {
                    VesselId = _selectedVessel.Identifier
                };
            }
            return null;
        }

        /// <summary>
        /// Builds the single locally made root node. Its initializer sets only the name and the
        /// vessel id, so selecting it leaves EpmParentId at whatever the response type defaults to.
        /// </summary>
        private void AddTopNode()
        {
            InitialiseVesselEPermitHierarchyList();

            if (VesselEPermitHierarchyList != null)
            {
                VesselEPermitHierarchyList.Add(new VesselEPermitHierarchyResponseViewModel(new VesselEPermitHierarchyResponse
                {
                    EpmParentName = "All E-Permits",
                    VesselId = SelectedVessel != null ? SelectedVessel.Identifier : null
                }, NavigationContext)
                {
                    IsTopNode = true
                });
            }
        }

        /// <summary>
        /// The collection is created only when the property is null. RefreshDataAsync nulls the
        /// field first, so each full refresh gets a new collection with a fresh subscription to its
        /// selection event.
        /// </summary>
        private void InitialiseVesselEPermitHierarchyList()
        {
            if (VesselEPermitHierarchyList == null)
            {
                VesselEPermitHierarchyList = new SpecialisedObservableCollection<VesselEPermitHierarchyResponseViewModel>(NavigationContext);
                VesselEPermitHierarchyList.OnSelectedItemChanged += OnSelectedItemChanged;
            }
        }

        /// <summary>
        /// Reached both from the collection's selection event and from the SelectedVesselHierarchy
        /// setter. A null node still rebuilds the list, using the last EpmParentId kept in
        /// _parameter.
        /// </summary>
        private void OnSelectedItemChanged(VesselEPermitHierarchyResponseViewModel selectedNode)
        {
            if (selectedNode != null)
            {
                _previousSelectedPermitHierarchy = selectedNode.EpmParentName;
                if (_parameter != null)
                    _parameter.EpmParentId = selectedNode.EpmParentId;

            }
            RefreshVesselEPermitList();
        }

        /// <summary>
        /// Creates the list view model only when none exists. Its refresh callback leads back to
        /// OnPermitCollectionUpdated, and its selection callback broadcasts the chosen permit.
        /// </summary>
        private void InitialiseVesselEPermitList()
        {
            if (_vesselEPermitList == null)
            {
                VesselEPermitList = new VesselEPermitResponseCollectionViewModel(NavigationContext)
                {
                    OnRefreshAction = OnPermitCollectionUpdated,
                    OnSelectedItemChangedAction = OnSelectedEPermitChanged
                };
            }
        }

        /// <summary>
        /// Cancels whatever load is running under the current token and starts a new statistics
        /// load without awaiting it, then rebuilds the permit list.
        /// </summary>
        private void OnPermitCollectionUpdated()
        {
            // on refresh
            base.ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            var task = GetEpermitStatistics(token);
            RefreshVesselEPermitList();
        }


        /// <summary>
        /// The request is built from the current vessel, the selected group's EpmParentId and the
        /// checked statuses before the old list is disposed; a brand new list view model then
        /// receives it and loads.
        /// </summary>
        private void RefreshVesselEPermitList()
        {
            var request = new VesselEPermitRequest
            {
                VesselId = _vesselId,
                EpmParentId = _parameter != null ? _parameter.EpmParentId : null,
                StatusIds = SetStatusIds()
            };

            CleanUpAndInitialiseVesselEpermitList();

            if (_vesselEPermitList != null)
            {
                _vesselEPermitList.SetParameters(request);
                _vesselEPermitList.Refresh();
            }
        }

        private void OnSelectedEPermitChanged(VesselEPermitResponseViewModel selectedItem)
        {
            // Broadcasts the selected permit with this screen's navigation context id, so that
            // listeners can tell which screen sent the selection.
            Messenger.Default.Send<SelectionMessage<VesselEPermitResponseViewModel>>(new SelectionMessage<VesselEPermitResponseViewModel>(selectedItem, NavigationContext?.ID, null));
        }

        private void InitialiseSideListFilter()
        {
            if (_sideListFilter == null)
            {
                // ApplyFilterAction is handed to the filter and runs when the user applies the
                // side filter.
                SideListFilter = new VesselEPermitSideFilterViewModel(NavigationContext, ApplyFilterAction);
            }
        }

        /// <summary>
        /// Clears the search, copies the filter's vessel and statuses into _parameter and reruns
        /// RefreshAsync without awaiting it. A changed vessel therefore reloads the whole screen.
        /// </summary>
        private void ApplyFilterAction()
        {
            // Apply filter action
            if (_parameter == null)
                _parameter = new PlannedMaintenanceStartParameter();

            SearchText = null;
            if (_sideListFilter != null)
            {
                _parameter.MenuItem = _sideListFilter.SelectedVesselFilter;
                _parameter.StatusIds = SetStatusIds();
                var runHandler = RefreshAsync(_parameter);
            }
        }

        /// <summary>
        /// Reads the side filter entry whose label matches Constant.StatusFilterName and returns
        /// the AttributeIds of its checked items only when some, but not all, are checked. With 4
        /// items and 2 checked it returns 2 ids. With all 4 checked it returns null, meaning no
        /// status restriction. With none checked it returns an empty list. The items are expected
        /// to be MenuItemCheckbox&lt;MaintenanceAttributeLookup&gt;.
        /// </summary>
        private List<string> SetStatusIds()
        {
            if (_sideListFilter != null && _sideListFilter.Filters != null && _sideListFilter.Filters.Any(x => x is MenuItemMultiSelection && ((MenuItemMultiSelection)x).Label == Constant.StatusFilterName))
            {
                var statusList = (MenuItemMultiSelection)_sideListFilter.Filters.FirstOrDefault(x => x is MenuItemMultiSelection && ((MenuItemMultiSelection)x).Label == Constant.StatusFilterName);
                if (statusList != null && statusList.Items != null && statusList.Items.Any())
                {
                    if (statusList.Items.Count() != statusList.Items.Count(x => x.IsChecked))
                    {
                        return statusList.Items.Where(x => x.IsChecked).Select(y => ((MenuItemCheckbox<MaintenanceAttributeLookup>)y).Entity.AttributeId).ToList();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Registers the page title and navigation details (module, view, current parameter). The
        /// title uses the vessel's DisplayText, which GetVesselHeaderDetail overwrites with the
        /// vessel name.
        /// </summary>
        private void SetURL()
        {
            if (_parameter == null) return;

            SetURL(new PageSourceParameters
            {
                Title = $"Vessel E-Permits - {_selectedVessel?.DisplayText}",
                NavigationDetails = new PageSourceNavigationDetails
                {
                    ModuleName = "PlannedMaintenance",
                    ViewName = "VesselEPermitStartView",
                    Param = _parameter
                }
            });
        }

        /// <summary>
        /// Reuses one header view model across refreshes and only changes its vessel id before
        /// reloading it. The vessel name it returns becomes the menu item's DisplayText, or an
        /// empty string when no detail came back.
        /// </summary>
        private async Task GetVesselHeaderDetail(CancellationToken token)
        {
            if (_selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.Identifier))
            {
                if (VesselHeaderDetail == null)
                {
                    VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
                }

                VesselHeaderDetail.VesselId = _selectedVessel.Identifier;

                base.AddIsBusy();
                await VesselHeaderDetail.RefreshDetail();
                base.RemoveIsBusy();

                _selectedVessel.DisplayText = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : "";
            }

            // Hands the header to the current permit list; lists created later by
            // RefreshVesselEPermitList do not receive it here.
            if (VesselEPermitList != null && VesselHeaderDetail != null)
            {
                VesselEPermitList.VesselHeaderDetail = VesselHeaderDetail;
            }
        }

        private bool CanAddEpermit()
        {
            // The add command is enabled only when the module service grants the permission for
            // this security key under PlannedMaintenance.
            return base.VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "CB20F4AA-7495-486F-8560-64E5292D5C02").Permission;
        }

        private void AddEpermit()
        {
            // Opens the add dialog for the current vessel; the new permit reaches this screen
            // through the list refresh or the "RefreshVesselEPermit" message.
            base.VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddVesselEPermitDialog(NavigationContext, new PMSNavigationParameter()
            {
                VesselId = _vesselId
            });
        }

        private bool CanSearch()
        {
            return !string.IsNullOrWhiteSpace(_searchText);
        }

        /// <summary>
        /// Filters locally: it empties the root's children, refills them with cached groups whose
        /// name contains the search text, and selects the first match, which also refreshes the
        /// permit list.
        /// </summary>
        private void Search()
        {
            ClearChildren();
            FillLocalHierarchies(true);

            SelectFirstChildNode();
        }

        /// <summary>
        /// Leaves the selection unchanged when the root has no children, for example when a search
        /// matched nothing.
        /// </summary>
        private void SelectFirstChildNode()
        {
            // Select First child node
            if (_vesselEPermitHierarchyList != null && _vesselEPermitHierarchyList.Any())
            {
                var topNode = _vesselEPermitHierarchyList.FirstOrDefault();
                if (topNode != null && topNode.Children != null && topNode.Children.Any())
                {
                    SelectedVesselHierarchy = topNode.Children.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// CleanupItems runs before Clear so that the child view models are disposed, not just
        /// removed.
        /// </summary>
        private void ClearChildren()
        {
            if (_vesselEPermitHierarchyList != null && _vesselEPermitHierarchyList.Any())
            {
                var topNode = _vesselEPermitHierarchyList.FirstOrDefault();
                if (topNode != null && topNode.Children != null)
                {
                    topNode.Children.CleanupItems();
                    topNode.Children.Clear();
                }
            }
        }

        /// <summary>
        /// Creates the root's children collection if a previous load never set it. Nothing is added
        /// when the cache is null.
        /// </summary>
        private void FillLocalHierarchies(bool addSearchFilter)
        {
            if (_vesselEPermitHierarchyList != null && _vesselEPermitHierarchyList.Any())
            {
                var topNode = _vesselEPermitHierarchyList.FirstOrDefault();
                if (topNode.Children == null)
                {
                    topNode.Children = new SpecialisedObservableCollection<VesselEPermitHierarchyResponseViewModel>(NavigationContext);
                }

                var localHierarchies = FilterLocalHierarchies(addSearchFilter);
                if (localHierarchies != null)
                {
                    topNode.Children.AddRange(localHierarchies.Select(x => new VesselEPermitHierarchyResponseViewModel(x, NavigationContext)));
                }
            }
        }

        /// <summary>
        /// The match is a case-insensitive substring test on EpmParentName. For example, "hot"
        /// matches "Hot Work Permit". Without the search flag or a search text, the whole cache is
        /// returned.
        /// </summary>
        private List<VesselEPermitHierarchyResponse> FilterLocalHierarchies(bool addSearchFilter)
        {
            if (addSearchFilter && !string.IsNullOrWhiteSpace(_searchText) && _localHierarchies != null)
            {
                return _localHierarchies.Where(item => item.EpmParentName.ToLower().Contains(_searchText.ToLower())).ToList();
            }
            return _localHierarchies;
        }

        private bool CanClearSearch()
        {
            return !string.IsNullOrWhiteSpace(SearchText);
        }

        /// <summary>
        /// The search text is cleared first, so the rebuilt children include every cached group.
        /// </summary>
        private void ClearSearch()
        {
            SearchText = null;
            ClearChildren();
            FillLocalHierarchies(false);

            SelectFirstChildNode();
        }

        private bool CanRefreshData()
        {
            // Refresh is blocked while any load holds the busy counter and when no usable vessel
            // is selected.
            return !IsBusy && _selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.Identifier);
        }

        private void RefreshData()
        {
            // The task is not awaited because RelayCommand takes a synchronous action.
            var task = RefreshDataAsync();
        }

        /// <summary>
        /// The old tree is discarded, and a new root is added only when a vessel id is known. The
        /// previous token is released so that earlier loads can be cancelled. The three loads then
        /// share one new token and run at the same time, and the root is expanded only after all of
        /// them finish.
        /// </summary>
        private async Task RefreshDataAsync()
        {
            // Reinitialise
            CleanupNodes();

            if (_vesselId != null)
            {
                AddTopNode();
            }

            base.ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            await Task.WhenAll(GetVesselEPermitHierarchyDetails(token),
                               GetVesselHeaderDetail(token),
                               GetEpermitStatistics(token));

            ExpandTopNode();
        }

        /// <summary>
        /// Side details are created only if missing; RefreshAsync disposes the old one just before,
        /// so each refresh gets a fresh instance.
        /// </summary>
        private void InitialiseSideDetails()
        {
            if (_sideDetails == null)
            {
                SideDetails = new VesselEPermitTrackerDetailsViewModel(NavigationContext, false);
            }
        }

        /// <summary>
        /// The list is disposed and recreated rather than reused, so every request starts from an
        /// empty collection.
        /// </summary>
        private void CleanUpAndInitialiseVesselEpermitList()
        {
            CleanupVesselEPermitList();
            InitialiseVesselEPermitList();
        }

        private void CleanupNodes()
        {
            if (_vesselEPermitHierarchyList != null)
            {
                _vesselEPermitHierarchyList.Cleanup();
                _vesselEPermitHierarchyList = null;
            }
        }

        private void CleanupVesselHeader()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
        }

        private void CleanupVesselEPermitList()
        {
            if (_vesselEPermitList != null)
            {
                _vesselEPermitList.Cleanup();
                _vesselEPermitList = null;
            }
        }

        private void CleanupLocalHierarchies()
        {
            if (_localHierarchies != null)
            {
                _localHierarchies.Clear();
                _localHierarchies = null;
            }
        }

        /// <summary>
        /// Drops the cached commands, stops listening for the refresh message and disposes every
        /// child view model it created. The field-based cleanup helpers null their fields without
        /// raising property changes.
        /// </summary>
        public override void Cleanup()
        {
            _addEpermitCommand = null;
            _clearSearchCommand = null;
            _searchCommand = null;
            Messenger.Default.Unregister<bool>(this, "RefreshVesselEPermit", OnRefreshVesselEPermit);

            // Goes through the setter, which raises the change and re-evaluates the commands while
            // the other children still exist.
            SelectedVessel = null;

            if (_sideListFilter != null)
            {
                _sideListFilter.Cleanup();
                _sideListFilter = null;
            }

            CleanupNodes();
            CleanupVesselHeader();
            CleanupVesselEPermitList();

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_vesselEPermitHierarchyList != null)
            {
                _vesselEPermitHierarchyList.OnSelectedItemChanged -= OnSelectedItemChanged;
                _vesselEPermitHierarchyList.Cleanup();
                _vesselEPermitHierarchyList = null;
            }
            if (_vesselEPermitList != null)
            {
                _vesselEPermitList.Cleanup();
                _vesselEPermitList = null;
            }

            if (_localHierarchies != null)
            {
                _localHierarchies.Clear();
                _localHierarchies = null;
            }

            CleanupSideDetails();

            _selectedVesselHierarchy = null;
            base.Cleanup();
        }

        /// <summary>
        /// Uses the property setter so that a bound view is told the side details are gone.
        /// </summary>
        private void CleanupSideDetails()
        {
            if (_sideDetails != null)
            {
                _sideDetails.Cleanup();
                SideDetails = null;
            }
        }
    }
}
