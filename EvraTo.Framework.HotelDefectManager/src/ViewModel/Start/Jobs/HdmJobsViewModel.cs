/*
 * Runs the Hotel Defect Manager jobs screen. A refresh takes the vessel from module state or from
 * navigation parameters. It then loads the vessel header, the job type and interval lookups, and a
 * vessel attribute that picks the tree variant, all in parallel, before it builds the side
 * details, the criticality list, the scrolling job list and the system area tree. Selecting a tree
 * node loads that node's children and ancestor path, then reloads the jobs for it. Locating a job
 * fetches the job's area path, walks the tree down to that area, and reselects the job once the
 * list refresh reports completion. Busy state is counted through paired AddIsBusy and RemoveIsBusy
 * calls, and server lookups share a current cancellation token that each refresh replaces.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using static EvraTo.DataServices.Shared.Enumerations.EnumsHelper;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Module.ViewModelBase.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.Jobs
{
    public class HdmJobsViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Ancestor path of the job being located, sorted by descending Index. GetAreaPathList
        /// fills it and TraverseThroughSystemAreaList consumes it. It stays null when the job has
        /// no area or the lookup returns nothing.
        /// </summary>
        private List<SystemAreaHierarchyResponse> _areaPathList;

        /// <summary>
        /// Job id remembered by LocateJobAsync so that SetSelectedJob can pick the same job again
        /// after the list reloads.
        /// </summary>
        private string _selectedJobId;
        /// <summary>
        /// Job id taken from a refresh message. It is held until the next list refresh completes
        /// and is then cleared, whether or not a matching job was found.
        /// </summary>
        string _hjbId;
        /// <summary>
        /// Identifier of the current vessel. It comes from module vessel details or is copied from
        /// SelectedVessel, and it gates the Retrieve command and the side details.
        /// </summary>
        string _vesselId;
        private bool _isSystemAreaTreeOpen = true;
        /// <summary>
        /// Lets the tree move to its first child area only once per vessel. GetJobs resets it when
        /// the filter switches vessel.
        /// </summary>
        bool _isDefaultSystemAreaSelected = false;
        /// <summary>
        /// Tree variant flag passed to every RefreshHDMSystemAreaTree call. It is false until
        /// CheckNewSysteamAreaComponentTreeApplicable sets it during a refresh.
        /// </summary>
        bool _useTreeWithComponentHierarchy = false;

        UserMenuItem _selectedVessel;
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                // Set returns false for an equal value, so reassigning the same vessel does not
                // reach OnSelectedVesselChanged.
                if ( Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    OnSelectedVesselChanged();
                }
            }
        }

        HdmJobSideDetailsViewModel _jobSideDetails;
        public HdmJobSideDetailsViewModel JobSideDetails
        {
            get { return _jobSideDetails; }
            set
            {
                Set(() => JobSideDetails, ref _jobSideDetails, value);
            }
        }

        HotelDefectManagerSideFilterViewModel _defectsFilterView;
        /// <summary>
        /// Set for the filter view
        /// </summary>
        public HotelDefectManagerSideFilterViewModel DefectsFilterView
        {
            get { return _defectsFilterView; }
            set { Set(() => DefectsFilterView, ref _defectsFilterView, value); }
        }

        VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        public bool IsSystemAreaTreeOpen
        {
            get { return _isSystemAreaTreeOpen; }
            set { Set(() => IsSystemAreaTreeOpen, ref _isSystemAreaTreeOpen, value); }
        }

        List<SystemAreaHierarchyResponse> _systemAreaHierarchyList;
        public List<SystemAreaHierarchyResponse> SystemAreaHierarchyList
        {
            get { return _systemAreaHierarchyList; }
            set { Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value); }
        }

        /// <summary>
        /// After each refresh this holds exactly one root node, and the rest of the tree hangs
        /// beneath it.
        /// </summary>
        SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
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

        ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get { return _selectedCategoryComponent; }
            set
            {
                // A different node starts GetChildComponents without awaiting it, so the child
                // load, path lookup and job reload run in the background. Setting the same node
                // does nothing.
                if ( Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    GetChildComponents();
                }
            }
        }

        HdmJobScrollCollectionViewModel _jobDescriptionList;
        public HdmJobScrollCollectionViewModel JobDescriptionList
        {
            get { return _jobDescriptionList; }
            set
            {
                Set(() => JobDescriptionList, ref _jobDescriptionList, value);
            }
        }

        SpecialisedObservableCollection<Criticality> _criticality;
        public SpecialisedObservableCollection<Criticality> Criticality
        {
            get { return _criticality; }
            set
            {
                Set(() => Criticality, ref _criticality, value);
            }
        }

        SpecialisedObservableCollection<Lookup> _jobTypes;
        public SpecialisedObservableCollection<Lookup> JobTypes
        {
            get { return _jobTypes; }
            set
            {
                Set(() => JobTypes, ref _jobTypes, value);
            }
        }

        SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypes;
        public SpecialisedObservableCollection<MaintenanceAttributeLookup> JobIntervalTypes
        {
            get { return _jobIntervalTypes; }
            set
            {
                Set(() => JobIntervalTypes, ref _jobIntervalTypes, value);
            }
        }

        MenuItem _actions;
        public MenuItem Actions
        {
            get
            {
                // Built on first read and cached until Cleanup.
                return _actions ?? (_actions = GetActions());
            }
        }

        MenuItem _addActions;
        public MenuItem AddActions
        {
            get
            {
                // Unlike Actions, this menu is rebuilt and stored on every read, each time around
                // the same cached AddCommand.
                return _addActions = GetAddActions();
            }
        }

        MenuItem _retrieveActions;
        public MenuItem RetrieveActions
        {
            get
            {
                // Rebuilt and stored on every read, like AddActions, around the cached
                // RetrieveJobsCommand.
                return _retrieveActions = GetRetrieveActions();
            }
        }

        private RelayCommand _retrieveJobsCommand;
        public RelayCommand RetrieveJobsCommand
        {
            // Commands are created lazily. RaiseCommandChanges checks the backing fields to skip
            // commands nobody has read yet.
            get { return _retrieveJobsCommand ?? (_retrieveJobsCommand = new RelayCommand(NavigateRetrieveJobs, CanNavigateRetrieveJobs)); }
        }

        private RelayCommand _addCommand;
        public RelayCommand AddCommand
        {
            get { return _addCommand ?? (_addCommand = new RelayCommand(Add, CanAdd)); }
        }

        private RelayCommand _refreshJobsCommand;
        public RelayCommand RefreshJobsCommand
        {
            get { return _refreshJobsCommand ?? (_refreshJobsCommand = new RelayCommand(Refresh, CanRefresh)); }
        }

        private RelayCommand _locateJobCommand;
        public RelayCommand LocateJobCommand
        {
            get { return _locateJobCommand ?? (_locateJobCommand = new RelayCommand(LocateJob, CanLocateJob)); }
        }

        #region Constructor

        public HdmJobsViewModel()
            : base("Jobs", "Hotel Defect Manager's jobs listing view", new ResourceIcon("JobsGeometry"))
        {
            // Both registrations use ID as the token, so only messages sent for this instance
            // arrive. A tree node opens the add/edit job view, and a string job id refreshes the
            // list and reselects that job.
            Messenger.Default.Register<ComponentCategoryTreeResponseViewModel>(this, ID, OnSystemAreaSelected);
            Messenger.Default.Register<string>(this, ID, RefreshJobList);

            // In design mode an empty job list is created directly in the constructor.
            if (IsInDesignMode)
            {
                JobDescriptionList = new HdmJobScrollCollectionViewModel();
            }
        }
        #endregion

        #region NavigatableViewModel
        public override async Task RefreshAsync(object parameter)
        {
            // The vessel must be resolved first, because the filter default, the header lookup and
            // the tree flag lookup below all read it.
            ExtactParameters(parameter);
            InitialiseDefectFilter();

            // The filter starts on the current vessel only when nothing has been picked in it yet,
            // so a later refresh keeps a user choice.
            if (DefectsFilterView != null && DefectsFilterView.SelectedMenuItem == null)
            {
                DefectsFilterView.SelectedMenuItem = SelectedVessel;
            }

            // The earlier token is released before a new one is made, so this refresh's lookups
            // and the later tree and path loads share the new token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // All three loads must finish before the steps below: the vessel name becomes the tree
            // root label, and the tree flag decides how the first children load.
            await Task.WhenAll(
                GetVesselHeaderDetail(),
                GetDropdownDetails(token),
                CheckNewSysteamAreaComponentTreeApplicable(_vesselId,token));
            InitialiseSideDetails();
            // Criticality has to exist before InitialiseJobsList, which copies its first value
            // into a newly created job list.
            InitialiseCriticalityList();
            InitialiseJobsList();
            // Built last, because selecting the new root starts GetChildComponents, which needs
            // the job list and the tree flag already in place.
            InitialiseSystemTree();
            RaiseCommandChanges();

        }

        public override void RaiseCommandChanges()
        {
            // Only commands already created are notified. RetrieveJobsCommand is tested through
            // its getter, which creates it, so that command is always notified.
            if (_addCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }
            if (RetrieveJobsCommand != null)
            {
                RetrieveJobsCommand.RaiseCanExecuteChanged();
            }
            if (_refreshJobsCommand != null)
            {
                RefreshJobsCommand.RaiseCanExecuteChanged();
            }
            if (_locateJobCommand != null)
            {
                LocateJobCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Refreshing the Jobs List after add/edit Job 
        /// </summary>
        /// <param name="hjbId"></param>
        void RefreshJobList(string hjbId)
        {
            // Blank ids are ignored. Otherwise the id is kept for
            // JobDescriptionList_RefreshComplete, which selects the job once this refresh
            // finishes.
            if (!string.IsNullOrWhiteSpace(hjbId))
            {
                _hjbId = hjbId;
                if (JobDescriptionList != null)
                {
                    JobDescriptionList.Refresh();
                }
            }
        }

        /// <summary>
        /// Runs after every job list refresh but acts only when a refresh message left an id. If id
        /// J1 is in the list, that job becomes the selection; if it is absent, the selection is
        /// left alone. In both cases the id is cleared.
        /// </summary>
        void JobDescriptionList_RefreshComplete()
        {
            if (!string.IsNullOrWhiteSpace(_hjbId))
            {
                if (JobDescriptionList != null && JobDescriptionList.Any() && JobDescriptionList.Any(x => x.JobId == _hjbId))
                {
                    JobDescriptionList.SelectedItem = JobDescriptionList.Where(x => x.JobId == _hjbId).FirstOrDefault();
                }
                _hjbId = null;
            }
        }

        void OnSystemAreaSelected(ComponentCategoryTreeResponseViewModel systemArea)
        {
            // A null node is ignored. Otherwise the add/edit job view opens for the current vessel
            // and the chosen node's entity.
            if (systemArea != null)
            {
                VMService.ModuleNavigationService.HotelDefectManager.NavigateAddEditJobs(_selectedVessel, systemArea.Entity, null, ID);
            }
        }

        bool CanNavigateRetrieveJobs()
        {
            // Enabled as soon as a vessel id is known, although NavigateRetrieveJobs also needs
            // SelectedVessel to be non-null before it acts.
            return !string.IsNullOrWhiteSpace(_vesselId);
        }


        void NavigateRetrieveJobs()
        {
            if (SelectedVessel != null)
            {
                VMService.ModuleNavigationService.HotelDefectManager.NavigateToRetrieveJobView(this.NavigationContext, SelectedVessel, ID);
            }
        }

        MenuItem GetActions()
        {
            var Action = new MenuItem();
            // The print entries are created with null commands. Only the refresh entry below is
            // bound, to RefreshJobsCommand.
            var printActions = new MenuItemDropDownButton("Print", "PrintGeometry", new MenuItem[]
            {
                new MenuItem("Print Details","Print Details","RightGeometry",null,null),
                new MenuItem("Print List","Print List","RightGeometry",null,null),
            })
            { DisplaySize = DisplaySize.IconOnly, EllipseSize = 18 };

            Action.Items.Add(printActions);

            var refreshAction = new MenuItem("Refresh", "Refresh", Constant.RefreshGeometry, RefreshJobsCommand, null) { DisplaySize = DisplaySize.IconOnly };

            Action.Items.Add(refreshAction);
            return Action;
        }

        private MenuItem GetAddActions()
        {
            var Action = new MenuItem();

            var addAction = new MenuItem("Add", "Add", new ResourceIcon("PlusGeometry"), AddCommand, null) { DisplaySize = DisplaySize.IconOnly };

            Action.Items.Add(addAction);
            return Action;
        }

        private MenuItem GetRetrieveActions()
        {
            var Action = new MenuItem();

            var retrieveAction = new MenuItem("Retrieve", "Retrieve", new ResourceIcon("RetrieveGeometry"), RetrieveJobsCommand, null) { DisplaySize = DisplaySize.IconOnly };

            Action.Items.Add(retrieveAction);

            return Action;
        }

        void InitialiseSideDetails()
        {
            // Created only on the first refresh, using the vessel id current at that time. Later
            // vessel changes reuse the same instance.
            if (JobSideDetails == null)
            {
                JobSideDetails = new HdmJobSideDetailsViewModel(this.NavigationContext, false, _vesselId);
            }
        }

        void InitialiseCriticalityList()
        {
            if (Criticality == null)
            {
                // Holds every Criticality value in the order Enum.GetValues returns them, which is
                // ascending underlying value. It is built only once.
                Criticality = new SpecialisedObservableCollection<Criticality>(Enum.GetValues(typeof(Criticality)).OfType<Criticality>().ToList());
            }
        }

        void OnSelectedVesselChanged()
        {
            // A null vessel leaves _vesselId holding the previous vessel's id.
            if (_selectedVessel != null)
            {
                _vesselId = SelectedVessel.Identifier;
            }
        }

        /// <summary>
        /// The root node carries the vessel display text, which is empty while no vessel is selected.
        /// Each refresh replaces the whole tree with a single new root, and selecting it triggers
        /// the load of its children.
        /// </summary>
        void InitialiseSystemTree()
        {
            var rootCategory = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse()
            {
                Name = SelectedVessel != null ? SelectedVessel.DisplayText : null,
                HasChild = true,
            }, NavigationContext, new ComponentCategoryTreeParameters()
            {
                FunctionalAreaType = SystemAreaFunctionalType.HotelDefectManager
            });

            if (CategoryComponent == null)
            {
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(NavigationContext);
            }
            // The handler is attached before the root is selected so that the first child load can
            // pick a default area.
            rootCategory.OnChildCategoryComponentLoaded += SelectDefaultSystemArea;
            // CleanupItems releases the old nodes before Clear empties the collection and the new
            // root is added.
            CategoryComponent.CleanupItems();
            CategoryComponent.Clear();
            CategoryComponent.Add(rootCategory);
            // The root is always a new instance, so this assignment always passes the setter's
            // change check and starts loading its children.
            SelectedCategoryComponent = CategoryComponent.FirstOrDefault();
        }

        /// <summary>
        /// Runs after the root's children load. On the first load for a vessel, it moves the
        /// selection to the first child, which starts that child's subtree, path and job load in
        /// turn. The flag then stops later loads from moving the selection again.
        /// </summary>
        void SelectDefaultSystemArea()
        {
            if (!_isDefaultSystemAreaSelected && SelectedCategoryComponent.ChildCategoryComponent != null && SelectedCategoryComponent.ChildCategoryComponent.Any())
            {
                SelectedCategoryComponent = SelectedCategoryComponent.ChildCategoryComponent.FirstOrDefault();
                _isDefaultSystemAreaSelected = true;
            }

        }

        void InitialiseJobsList()
        {
            // The list and its handlers are wired only once. Later vessel and area changes reach
            // the same list through SelectedVessel and RefreshJobDetails.
            if (JobDescriptionList == null)
            {
                JobDescriptionList = new HdmJobScrollCollectionViewModel(NavigationContext, _selectedVessel);
                JobDescriptionList.CollectionChanged += JobDescriptionList_CollectionChanged;
                JobDescriptionList.OnRefreshComplete += JobDescriptionList_RefreshComplete;
                // Every selection change re-evaluates the commands; for example, Locate becomes
                // available once a job is selected.
                JobDescriptionList.SelectedItemChanged = RaiseCommandChanges;
                if (Criticality != null)
                {
                    JobDescriptionList.SelectedCriticality = Criticality.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// A non-empty list only enables the side details, while an empty list hides and disables
        /// them. Visibility is never switched back on here.
        /// </summary>
        void JobDescriptionList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (JobSideDetails != null)
            {
                if (JobDescriptionList != null && JobDescriptionList.Any())
                {
                    JobSideDetails.IsEnabled = true;
                }
                else
                {
                    JobSideDetails.IsVisible = false;
                    JobSideDetails.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Called from the SelectedCategoryComponent setter without awaiting. Commands are
        /// re-evaluated first because CanRefresh reads the selection. The child load and the
        /// ancestor path lookup run in parallel, and jobs reload only after both finish. With no
        /// vessel, both lookups are skipped but the jobs still reload for the node.
        /// </summary>
        async Task GetChildComponents()
        {
            RaiseCommandChanges();
            if (SelectedCategoryComponent != null)
            {
                // Reuses the token made by the latest RefreshAsync or GetAreaPathList instead of
                // creating a new one.
                var token = GetCurrentCancellationToken();
                if (SelectedVessel != null)
                {
                    await Task.WhenAll(
                        SelectedCategoryComponent.RefreshHDMSystemAreaTree(SelectedVessel.Identifier, token, false, _useTreeWithComponentHierarchy),
                        GetSystemAreaPath(token));
                }
                if (JobDescriptionList != null)
                {
                    JobDescriptionList.RefreshJobDetails(SelectedCategoryComponent);
                }
            }
        }

        /// <summary>
        /// Pushes the vessel id on every refresh, then writes the fetched vessel name into
        /// SelectedVessel.DisplayText, which InitialiseSystemTree later uses as the root label.
        /// When VesselDetail is missing, the text is set to null.
        /// </summary>
        async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            // The busy count is raised only after the header object exists and is removed after
            // the name is copied. An exception from RefreshDetail would skip RemoveIsBusy because
            // there is no finally here.
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            if (SelectedVessel != null)
            {
                SelectedVessel.DisplayText = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : null;
            }
            RemoveIsBusy();
        }

        /// <summary>
        /// Fills SystemAreaHierarchyList for the selected node from the server. A cancelled or
        /// empty lookup falls back to a single entry built from the node's own Name and SyaId, or
        /// to null when the node has no SyaId.
        /// </summary>
        async Task GetSystemAreaPath(CancellationToken cancelToken)
        {
            List<SystemAreaHierarchyResponse> areaPathList = new List<SystemAreaHierarchyResponse>();
            try
            {
                if (SelectedCategoryComponent != null && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.CategoryId))
                {
                    areaPathList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(SelectedCategoryComponent.CategoryId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            if (areaPathList != null && areaPathList.Any())
            {
                // Sorted by descending Index; entries with Index 0, 1 and 2 come out as 2, 1, 0.
                SystemAreaHierarchyList = areaPathList.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                if (SelectedCategoryComponent != null && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId))
                {
                    SystemAreaHierarchyList = new List<SystemAreaHierarchyResponse>()
                    {
                        new SystemAreaHierarchyResponse()
                        {
                            SystemArea = SelectedCategoryComponent.Name,
                            TopSystemAreaId = SelectedCategoryComponent.SyaId,
                        }
                    };
                }
                else
                {
                    SystemAreaHierarchyList = null;
                }
            }
        }

        void ExtactParameters(object parameter)
        {
            var parameters = parameter as Dictionary<string, object>;

            // In vessel view the vessel comes from module state and the parameters are not read.
            // When the module holds no vessel id, the previous vessel stays.
            if (IsVesselView)
            {
                if (VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    _vesselId = VMService.ModuleService.VesselDetails.VesselId;
                    // The new item has no display text yet; GetVesselHeaderDetail fills it once
                    // the header loads.
                    SelectedVessel = new UserMenuItem()
                    {
                        Identifier = _vesselId,
                        UserMenuItemType = UserMenuItemType.Vessel
                    };
                }
            }
            else
            {
                // Null parameters, as when GetJobs calls RefreshAsync(null), keep the vessel
                // already set. A dictionary without the SelectedVessel key sets SelectedVessel to
                // null but leaves _vesselId unchanged.
                if (parameters != null)
                {
                    SelectedVessel = parameters.ContainsKey("SelectedVessel") ? parameters["SelectedVessel"] as UserMenuItem : null;
                }
            }
        }

        void InitialiseDefectFilter()
        {
            // The filter is created once. When no vessel is known yet outside vessel view, its
            // vessel picker starts open, and applying the filter runs GetJobs.
            if (DefectsFilterView == null)
            {
                DefectsFilterView = new HotelDefectManagerSideFilterViewModel(this.NavigationContext, new HotelDefectManagerStartParameter(), false);
                if (SelectedVessel == null)
                {
                    DefectsFilterView.IsVesselsOpen = !IsVesselView;
                }
                DefectsFilterView.ApplyFilterAction = GetJobs;
            }
        }

        void GetJobs()
        {
            // Acts only when the filter's chosen item is a vessel. It closes the picker, switches
            // vessel, points the job list at it, resets the default-area flag so the new tree
            // selects its first area, and starts a full refresh without awaiting it.
            if (DefectsFilterView != null && DefectsFilterView.SelectedMenuItem != null && DefectsFilterView.SelectedMenuItem.UserMenuItemType == UserMenuItemType.Vessel)
            {
                DefectsFilterView.IsVesselsOpen = false;
                SelectedVessel = DefectsFilterView.SelectedMenuItem;
                if (JobDescriptionList != null)
                {
                    JobDescriptionList.SelectedVessel = SelectedVessel;
                }
                _isDefaultSystemAreaSelected = false;
                var task = RefreshAsync(null);
            }
        }

        private bool CanLocateJob()
        {
            // Needs a selected job, since LocateJobAsync reads its JobId and SystemAreaId.
            return JobDescriptionList != null && JobDescriptionList.SelectedItem != null;
        }

        private void LocateJob()
        {
            // The task is started and not awaited, so exceptions from the locate run are not
            // observed here.
            var locateJobTask = LocateJobAsync();
        }

        /// <summary>
        /// The reselect handler is attached before the tree walk, because the walk ends by
        /// reloading jobs for the area it reaches. The path is fetched first, and the walk runs
        /// only once that fetch has finished.
        /// </summary>
        private async Task LocateJobAsync()
        {
            _selectedJobId = JobDescriptionList.SelectedItem.JobId;
            JobDescriptionList.OnRefreshComplete += SetSelectedJob;
            await GetAreaPathList();
            await TraverseThroughSystemAreaList();
        }

        /// <summary>
        /// One-shot handler that detaches itself first. It then selects the remembered job, or
        /// clears the selection when the reloaded list does not contain it.
        /// </summary>
        void SetSelectedJob()
        {
            JobDescriptionList.OnRefreshComplete -= SetSelectedJob;

            if (JobDescriptionList.Any())
            {
                JobDescriptionList.SelectedItem = JobDescriptionList.FirstOrDefault(job => job.JobId == _selectedJobId);
            }
        }

        /// <summary>
        /// Cancels whatever the current token guards and starts a new one, so a path lookup still
        /// running from an earlier locate or refresh cannot finish later with stale data. Jobs with
        /// no SystemAreaId leave _areaPathList cleared.
        /// </summary>
        async Task GetAreaPathList()
        {
            // Cleared up front so that an early return never leaves the path of an earlier locate
            // for the walk to follow.
            _areaPathList = null;
            if (JobDescriptionList == null || JobDescriptionList.SelectedItem == null || string.IsNullOrWhiteSpace(JobDescriptionList.SelectedItem.SystemAreaId))
            {
                return;
            }
            // The busy count is raised only after the guard, so an early return leaves it
            // balanced.
            AddIsBusy();
            var areaPathList = new List<SystemAreaHierarchyResponse>();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                areaPathList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(JobDescriptionList.SelectedItem.SystemAreaId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled lookup leaves the empty starting list, so _areaPathList stays null and
            // TraverseThroughSystemAreaList returns without moving.
            if (areaPathList != null && areaPathList.Any())
            {
                _areaPathList = areaPathList.OrderByDescending(areaPath => areaPath.Index).ToList();
            }
        }

        /// <summary>
        /// Walks down from the root one path entry at a time. Each step loads the children of the
        /// current node and then moves to the child that matches the entry. The walk stops at the
        /// first entry without a match and keeps the deepest node reached. For example, a path of
        /// top area, area and sub-area causes three child loads (root, top area, area) and ends on
        /// the sub-area.
        /// </summary>
        async Task TraverseThroughSystemAreaList()
        {
            if (_areaPathList == null || !_areaPathList.Any())
            {
                return;
            }
            // Writes the backing field directly so the setter does not start GetChildComponents at
            // every step. The view is notified once, after the walk.
            _selectedCategoryComponent = CategoryComponent.FirstOrDefault();
            foreach (var areaPath in _areaPathList)
            {
                await RefreshSystemAreaTree();
                // Entries without a SystemAreaId match the child whose SyaId equals the entry's
                // TopSystemAreaId; all other entries match on CategoryId.
                if (string.IsNullOrWhiteSpace(areaPath.SystemAreaId))
                {
                    var topAreaChild = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(child => child.SyaId == areaPath.TopSystemAreaId);
                    if (topAreaChild == null)
                    {
                        break;
                    }
                    _selectedCategoryComponent = topAreaChild;
                }
                else if (_selectedCategoryComponent.ChildCategoryComponent.Any(child => child.CategoryId == areaPath.SystemAreaId))
                {
                    _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(child => child.CategoryId == areaPath.SystemAreaId);
                }
                else if (!_selectedCategoryComponent.ChildCategoryComponent.Any(child => child.CategoryId == areaPath.SystemAreaId))
                {
                    break;
                }
            }
            // Raised once after the loop so the view moves straight to the final node.
            RaisePropertyChanged(() => SelectedCategoryComponent);
            if (JobDescriptionList != null)
            {
                // Jobs reload for the node reached even when the walk stopped early, so the list
                // shows that ancestor's jobs.
                JobDescriptionList.RefreshJobDetails(_selectedCategoryComponent);
            }
        }

        /// <summary>
        /// Loads the children of the node the walk currently holds, under the shared token. A
        /// cancellation is swallowed, so the walk carries on and matches against whatever children
        /// already exist.
        /// </summary>
        async Task RefreshSystemAreaTree()
        {
            AddIsBusy();
            try
            {
                await _selectedCategoryComponent.RefreshHDMSystemAreaTree(_selectedVessel.Identifier, GetCurrentCancellationToken(), false,_useTreeWithComponentHierarchy);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private bool CanRefresh()
        {
            // Disabled while any busy count is outstanding, which also blocks a second refresh
            // until the first one completes, and when no tree node is selected.
            return !IsBusy && SelectedCategoryComponent != null;
        }

        private void Refresh()
        {
            // The busy count is raised before the refresh and dropped by the one-shot
            // RemoveJobIsBusy handler when the list reports completion.
            AddIsBusy();
            JobDescriptionList.OnRefreshComplete += RemoveJobIsBusy;
            JobDescriptionList.Refresh();
        }

        void RemoveJobIsBusy()
        {
            JobDescriptionList.OnRefreshComplete -= RemoveJobIsBusy;
            RemoveIsBusy();
        }

        private bool CanAdd()
        {
            return SelectedVessel != null;
        }

        private void Add()
        {
            // Needs a selected node, and when that node requires a parent component, the parent
            // component id must be present.
            if (SelectedCategoryComponent != null && (!SelectedCategoryComponent.ParentComponentRequired || (SelectedCategoryComponent.ParentComponentRequired && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.ParentComponentId))))
            {

                // Nodes that allow adding a component open the add/edit job view directly. Others
                // open the component category tree in edit mode, positioned at this node's
                // category, component and parent component.
                if (SelectedCategoryComponent.CanAddComponent)
                {
                    VMService.ModuleNavigationService.HotelDefectManager.NavigateAddEditJobs(_selectedVessel, SelectedCategoryComponent.Entity, null, ID);
                }
                else
                {
                    VMService.ModuleNavigationService.HotelDefectManager.NavigateComponentCategorySystemAreaTree(NavigationContext,
                                                                    SelectedVessel,
                                                                    ID,
                                                                    SelectedCategoryComponent.CategoryId,
                                                                    SelectedCategoryComponent.ComponentId,
                                                                    false,
                                                                    SelectedCategoryComponent.ParentComponentId,
                                                                    isEdit: true);
                }
            }
        }

        /// <summary>
        /// Loaded only while JobTypes is null. A cancelled or empty result leaves it null, so the
        /// next refresh asks again.
        /// </summary>
        async Task GetJobTypeDetail(CancellationToken token)
        {
            if (JobTypes == null)
            {
                List<Lookup> jobType = null;
                AddIsBusy();
                try
                {
                    jobType = await VMService.DataService.VesselServiceCoreAPI.GetJobType(MaintenanceType.HD, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (jobType != null && jobType.Any())
                {
                    JobTypes = new SpecialisedObservableCollection<Lookup>(NavigationContext, jobType);
                }
            }
        }

        /// <summary>
        /// Both lookups run in parallel on one token. Each adds its own busy count inside this
        /// outer one, and commands are re-evaluated afterwards because CanRefresh reads IsBusy.
        /// </summary>
        public async Task GetDropdownDetails(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                await Task.WhenAll(GetJobTypeDetail(token),
                    GetJobIntervalTypeDetail(token));
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            RaiseCommandChanges();
        }

        async Task GetJobIntervalTypeDetail(CancellationToken token)
        {
            if (JobIntervalTypes == null)
            {
                // Only the HD attribute code is requested. As with job types, the list loads once
                // and is retried on a later refresh when the result was cancelled or empty.
                List<MaintenanceAttributeLookup> jobAttributeList = new List<MaintenanceAttributeLookup>();

                List<JobAttributeEnum> lookupCodes = new List<JobAttributeEnum>();
                lookupCodes.Add(JobAttributeEnum.HD);
                AddIsBusy();
                try
                {
                    jobAttributeList = await VMService.DataService.VesselServiceCoreAPI.GetJobAttributes(lookupCodes, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                if (jobAttributeList != null && jobAttributeList.Any())
                {
                    JobIntervalTypes = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext, jobAttributeList);
                }
            }
        }
        /// <summary>
        /// Set _useTreeWithComponentHierarchy based on vessel specific attribute value.
        /// </summary>
        /// <param name="vesselId"></param>
        /// <returns></returns>
        async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest()
                    {
                        VesselId = vesselId,
                        AttributeType = new List<VesselSpecificAttributeType>()
                        {
                            VesselSpecificAttributeType.HdmSystemAreaComponentTree
                        }
                    }, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The attribute is found by its lookup code, and the flag takes its ValueBit. A blank
            // vessel id, a cancelled request, a missing attribute or a missing value all reset the
            // flag to false, so one vessel's setting never carries over to the next.
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.HdmSystemAreaComponentTree)))
            {
                var specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.HdmSystemAreaComponentTree));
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

        #endregion



        #region Cleanup
        /// <summary>
        /// Releases child view models and clears backing fields directly, bypassing the setters so
        /// that no change notifications, vessel handling or child loads fire during teardown.
        /// base.Cleanup runs last, after every field here is released.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<ComponentCategoryTreeResponseViewModel>(this, ID, OnSystemAreaSelected);

            _locateJobCommand = null;
            _refreshJobsCommand = null;
            _addCommand = null;
            _retrieveJobsCommand = null;
            // The field is nulled directly, so OnSelectedVesselChanged does not run and _vesselId
            // keeps its value.
            _selectedVessel = null;

            if (_defectsFilterView != null)
            {
                _defectsFilterView.Cleanup();
                _defectsFilterView = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            // These lists are plain List instances with no Cleanup method, so they are only
            // cleared.
            if (_systemAreaHierarchyList != null)
            {
                _systemAreaHierarchyList.Clear();
                _systemAreaHierarchyList = null;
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

            if (_jobDescriptionList != null)
            {
                _jobDescriptionList.Cleanup();
                _jobDescriptionList = null;
            }

            if (_criticality != null)
            {
                _criticality.Cleanup();
                _criticality = null;
            }

            if (_jobTypes != null)
            {
                _jobTypes.Cleanup();
                _jobTypes = null;
            }

            if (_jobIntervalTypes != null)
            {
                _jobIntervalTypes.Cleanup();
                _jobIntervalTypes = null;
            }

            if (_jobSideDetails != null)
            {
                _jobSideDetails.Cleanup();
                _jobSideDetails = null;
            }

            // Only menus that were actually read have been built; the null checks skip the rest.
            if (_actions != null)
            {
                _actions.Cleanup();
                _actions = null;
            }
            if (_addActions != null)
            {
                _addActions.Cleanup();
                _addActions = null;
            }
            if (_retrieveActions != null)
            {
                _retrieveActions.Cleanup();
                _retrieveActions = null;
            }

            if (_areaPathList != null)
            {
                _areaPathList.Clear();
                _areaPathList = null;
            }

            base.Cleanup();
        }

        #endregion

    }
}
