/*
 * Runs a dialog in which the user picks maintenance jobs to link to a component. RefreshAsync
 * reads the routing dictionary, then loads job lookups, the stored system area path and one vessel
 * attribute at the same time under one cancellation token. After that it builds the job list and a
 * tree with a single root node for the vessel. Selecting that root starts a one-time walk down the
 * tree along the stored path, and later selections only reload the chosen node's children. MapJobs
 * sends the selected job ids through the messenger under the parent id and closes, and Cleanup
 * unhooks the events and releases every collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent
{
    public class MapJobsDialogViewModel : BaseNavigationViewModel
    {
        #region Declatarion

        /// <summary>
        /// Used as the messenger token in MapJobs, so the id list reaches only recipients
        /// registered under this same token.
        /// </summary>
        private string _parentId;

        /// <summary>
        /// Job ids received from the caller, handed to the job list constructor.
        /// </summary>
        private List<string> _recievedJobIds;

        /// <summary>
        /// These three flags come from the routing parameters and are passed unchanged to
        /// SetDataForMapJob.
        /// </summary>
        private bool _isRunningHours;
        private bool _isRevolution;
        private bool _isEvents;

        /// <summary>
        /// True until the first selection change is handled. That first change walks the stored
        /// path, and every later change only loads the selected node's children.
        /// </summary>
        private bool _isSelectComponentSystemArea = true;

        /// <summary>
        /// Stored path of system areas, sorted by descending Index. It stays null when no system
        /// area id was given.
        /// </summary>
        private List<SystemAreaHierarchyResponseViewModel> _systemAreaHierarchyList = null;

        private UserMenuItem _selectedVessel;

        private string _systemAreaId;
        private string _hierarchyTemplateId;
        /// <summary>
        /// Set from the vessel attribute lookup and passed into every tree search request.
        /// </summary>
        private bool _useTreeWithComponentHierarchy;

        MapJobsScrollCollectionViewModel _jobsList;
        public MapJobsScrollCollectionViewModel JobsList
        {
            get
            {
                return _jobsList;
            }
            set
            {
                Set(() => JobsList, ref _jobsList, value);
            }
        }

        SpecialisedObservableCollection<Lookup> _jobTypes;
        public SpecialisedObservableCollection<Lookup> JobTypes
        {
            get
            {
                return _jobTypes;
            }
            set
            {
                Set(() => JobTypes, ref _jobTypes, value);
            }
        }

        SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypes;
        public SpecialisedObservableCollection<MaintenanceAttributeLookup> JobIntervalTypes
        {
            get
            {
                return _jobIntervalTypes;
            }
            set
            {
                Set(() => JobIntervalTypes, ref _jobIntervalTypes, value);
            }
        }

        SpecialisedObservableCollection<Criticality> _criticality;
        public SpecialisedObservableCollection<Criticality> Criticality
        {
            get
            {
                return _criticality;
            }
            set
            {
                Set(() => Criticality, ref _criticality, value);
            }
        }

        SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _systemAreaList;
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> SystemAreaList
        {
            get
            {
                return _systemAreaList;
            }
            set
            {
                Set(() => SystemAreaList, ref _systemAreaList, value);
            }
        }

        ComponentCategoryTreeResponseViewModel _selectedSystemArea;
        public ComponentCategoryTreeResponseViewModel SelectedSystemArea
        {
            get
            {
                return _selectedSystemArea;
            }
            set
            {
                // Set returns true only when the value really changes, so assigning the same node
                // again does not reload anything.
                if (Set(() => SelectedSystemArea, ref _selectedSystemArea, value))
                {
                    OnSelectedSystemAreaChanged();
                }
            }
        }

        RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search));
            }
        }

        RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(Clear));
            }
        }

        RelayCommand _mapJobsCommand;
        public RelayCommand MapJobsCommand
        {
            get
            {
                // CanMapJobs is checked again through RaiseExternalChanges each time the job list
                // reports a selection change.
                return _mapJobsCommand ?? (_mapJobsCommand = new RelayCommand(MapJobs, CanMapJobs));
            }
        }

        public Action ValuesChanged;
        public Action ExternalChanges;

        #endregion

        #region Constructor

        public MapJobsDialogViewModel()
            : base("Map Jobs", "Map jobs to component", null)
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The steps run in order: parameters, criticality list, the three concurrent loads, then
        /// the job list and the tree. The tree comes last because selecting its root reads the
        /// hierarchy list and the tree flag loaded before it.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameter(parameter);

            InitialiseCriticalityDropDown();

            // A fresh token is created for this refresh. RefreshSelectedSystemArea later reads the
            // same token through GetCurrentCancellationToken.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            // Each load catches its own cancellation, so WhenAll finishes normally even when the
            // token is cancelled. Any other exception still comes out of RefreshAsync.
            await Task.WhenAll(GetDropDowns(token), 
                GetHierarchyList(token), 
                CheckNewSysteamAreaComponentTreeApplicable(_selectedVessel?.Identifier, token));

            InitialiseJobDescriptionList();

            // Must follow the hierarchy load. Assigning the root here raises
            // OnSelectedSystemAreaChanged, and that handler reads _systemAreaHierarchyList.
            InitialiseCategoryList();
        }

        private void ExtractParameter(object parameter)
        {
            // The indexer throws KeyNotFoundException if any of the seven keys is missing. If the
            // parameter is not a dictionary, the fields keep their earlier values.
            if (parameter is Dictionary<string, object> routedParameters)
            {
                _selectedVessel = routedParameters["SelectedVessel"] as UserMenuItem;

                _parentId = Convert.ToString(routedParameters["ParentId"]);

                //List to store selected Ids
                _recievedJobIds = routedParameters["JobIdListKey"] as List<string>;
                _isRunningHours = Convert.ToBoolean(routedParameters["IsRunningHoursKey"]);
                _isRevolution = Convert.ToBoolean(routedParameters["IsRevolutionsKey"]);
                _isEvents = Convert.ToBoolean(routedParameters["IsEventsKey"]);
                // Convert.ToString turns a null value into an empty string, and GetHierarchyList
                // then skips its lookup.
                _systemAreaId = Convert.ToString(routedParameters["SystemAreaKey"]);
            }
        }

        private void InitialiseJobDescriptionList()
        {
            // A new collection is built on every refresh from the vessel id and the received ids.
            JobsList = new MapJobsScrollCollectionViewModel(NavigationContext, _selectedVessel.Identifier, _recievedJobIds);
            JobsList.SetDataForMapJob(_isRunningHours, _isRevolution, _isEvents);
            // Removed again in CleanupObjects before the list is released.
            JobsList.SelectionChanged += RaiseExternalChanges;

            // The list starts with the criticality filter set to All.
            JobsList.SelectedCriticality = global::EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.Criticality.All;
        }

        private void RaiseExternalChanges()
        {
            if (MapJobsCommand != null)
            {
                // Makes the map button re-check CanMapJobs, so it turns on as soon as one job is
                // selected.
                MapJobsCommand.RaiseCanExecuteChanged();
            }
        }

        private void InitialiseCriticalityDropDown()
        {
            if (Criticality == null)
            {
                // Built once with every Criticality enum value, then reused on later refreshes
                // because the null check skips it.
                Criticality = new SpecialisedObservableCollection<Criticality>(NavigationContext, System.Enum.GetValues(typeof(Criticality)).OfType<Criticality>().ToList());
            }
        }

        private void InitialiseCategoryList()
        {
            // The root node carries only the vessel's display name. Its children are loaded later
            // by RefreshPMSSystemAreaTree.
            var rootCategory = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse
            {
                Name = _selectedVessel.DisplayText
            }, NavigationContext);
            if (SystemAreaList == null)
            {
                SystemAreaList = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(NavigationContext);
            }

            // Old nodes are cleaned up before the list is emptied, so nodes from an earlier
            // refresh release what they hold.
            SystemAreaList.CleanupItems();
            SystemAreaList.Clear();
            SystemAreaList.Add(rootCategory);

            // The root is a new object each time, so the setter always sees a change and raises
            // OnSelectedSystemAreaChanged.
            SelectedSystemArea = SystemAreaList.FirstOrDefault();
        }

        private async Task GetDropDowns(CancellationToken token)
        {
            // Updates IsBusy Flag
            this.AddIsBusy();

            try
            {
                // Both lookups run at once. Each one also adds and removes its own busy entry
                // inside this outer pair.
                await Task.WhenAll(
                    GetJobTypeDetail(token),
                    GetJobIntervalTypeDetail(token)
                );
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Updates IsBusy Flag
                this.RemoveIsBusy();
            }
        }

        private async Task GetJobTypeDetail(CancellationToken token)
        {
            // Loaded only while still null. If the service returns nothing or the call is
            // cancelled, JobTypes stays null and the next refresh tries again.
            if (JobTypes == null)
            {
                List<Lookup> jobType = null;

                // Updates IsBusy Flag
                this.AddIsBusy();

                try
                {
                    jobType = await VMService.DataService.VesselServiceCoreAPI.GetJobType(MaintenanceType.OnBoard, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    // Updates IsBusy Flag
                    this.RemoveIsBusy();
                }

                if (jobType != null && jobType.Any())
                {
                    JobTypes = new SpecialisedObservableCollection<Lookup>(NavigationContext, jobType);
                }
            }
        }

        private async Task GetJobIntervalTypeDetail(CancellationToken token)
        {
            if (JobIntervalTypes == null)
            {
                // Updates IsBusy Flag
                this.AddIsBusy();

                // Starts as an empty list, so a cancelled call leaves it empty and
                // JobIntervalTypes stays null.
                List<MaintenanceAttributeLookup> jobAttributeList = new List<MaintenanceAttributeLookup>();

                var lookupCodes = new List<JobAttributeEnum>();
                lookupCodes.Add(JobAttributeEnum.JobType);

                try
                {
                    jobAttributeList = await VMService.DataService.VesselServiceCoreAPI.GetJobAttributes(lookupCodes, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    // Updates IsBusy Flag
                    this.RemoveIsBusy();
                }

                if (jobAttributeList != null && jobAttributeList.Any())
                {
                    JobIntervalTypes = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext, jobAttributeList);
                }
            }
        }

        private void OnSelectedSystemAreaChanged()
        {
            // The returned task is thrown away, so the dialog does not wait for the tree load.
            // Exceptions from it are not seen here.
            var _ = _isSelectComponentSystemArea ? SelectComponentSystemArea() : GetChildComponents();
        }

        private async Task SelectComponentSystemArea()
        {
            // The flag is cleared before the early return. Even with an empty path, every later
            // selection goes to GetChildComponents. In that empty case the root stays selected
            // with no children loaded and no job list refresh.
            _isSelectComponentSystemArea = false;

            if (_systemAreaHierarchyList == null || !_systemAreaHierarchyList.Any())
            {
                return;
            }

            // Each step loads the current node's children, then moves to the child that matches
            // this path entry. It matches on TopSystemAreaId when the entry has no SystemAreaId,
            // and on CategoryId otherwise. If nothing matches, FirstOrDefault gives null and the
            // remaining steps do nothing.
            foreach (var systemArea in _systemAreaHierarchyList)
            {
                if (_selectedSystemArea != null)
                {
                    // The SelectedSystemArea getter returns this same field, so the refresh
                    // applies to the node the walk has reached.
                    await RefreshSelectedSystemArea();

                    if (_selectedSystemArea.ChildCategoryComponent != null && _selectedSystemArea.ChildCategoryComponent.Any() && string.IsNullOrWhiteSpace(systemArea.SystemAreaId))
                    {
                        // The field is written directly rather than through the setter, so the
                        // walk does not raise the selection handler again.
                        _selectedSystemArea = _selectedSystemArea.ChildCategoryComponent.FirstOrDefault(child => child.SyaId == systemArea.TopSystemAreaId);
                    }
                    else if (_selectedSystemArea.ChildCategoryComponent != null && _selectedSystemArea.ChildCategoryComponent.Any())
                    {
                        _selectedSystemArea = _selectedSystemArea.ChildCategoryComponent.FirstOrDefault(child => child.CategoryId == systemArea.SystemAreaId);
                    }
                }
            }

            // Raised once at the end so the view shows the last node the walk reached.
            RaisePropertyChanged(() => SelectedSystemArea);

            RefreshJobList();
        }

        private async Task RefreshSelectedSystemArea()
        {
            // Updates IsBusy Flag
            this.AddIsBusy();

            // The master tree and the tree rebuild are both turned off. The component-link flag
            // comes from the vessel attribute lookup.
            var searchRequest = new SystemAreaTreeSearchRequest()
            {
                VesselId = _selectedVessel.Identifier,
                ShowMasterTree = false,
                RefreshTree = false,
                HierarchyTemplateId = _hierarchyTemplateId,
                UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy,
            };

            try
            {
                // Uses the token created in RefreshAsync rather than a parameter, so cancelling
                // that refresh also stops this load.
                await SelectedSystemArea.RefreshPMSSystemAreaTree(searchRequest, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Updates IsBusy Flag
                this.RemoveIsBusy();
            }
        }

        private async Task GetChildComponents()
        {
            if (SelectedSystemArea != null)
            {
                // Children are loaded before the job list refresh receives the node.
                await RefreshSelectedSystemArea();

                RefreshJobList();
            }

        }

        private void RefreshJobList()
        {
            if (JobsList != null)
            {
                // The job list loads the jobs that belong to the current node.
                JobsList.RefreshJobDetails(_selectedSystemArea);
            }
        }

        private async Task GetHierarchyList(CancellationToken token)
        {
            // Without a system area id there is no path to follow, so the hierarchy list stays
            // null.
            if (string.IsNullOrWhiteSpace(_systemAreaId))
            {
                return;
            }

            // Updates IsBusy Flag
            this.AddIsBusy();

            var areaPathList = new List<SystemAreaHierarchyResponse>();

            try
            {
                areaPathList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(_systemAreaId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Updates IsBusy Flag
                this.RemoveIsBusy();
            }

            // A cancelled call leaves the initial empty list here, which produces an empty
            // hierarchy rather than null.
            if (areaPathList != null)
            {
                _systemAreaHierarchyList = new List<SystemAreaHierarchyResponseViewModel>(areaPathList.Select(systemArea => new SystemAreaHierarchyResponseViewModel(systemArea, NavigationContext)));
                // The walk in SelectComponentSystemArea follows this descending Index order.
                _systemAreaHierarchyList = _systemAreaHierarchyList.OrderByDescending(x => x.Index).ToList();
            }
        }

        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;

            // Updates IsBusy Flag
            this.AddIsBusy();

            try
            {
                // An empty vessel id skips the call, and the flag below ends up false.
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest
                    {
                        VesselId = vesselId,
                        AttributeType = new List<VesselSpecificAttributeType> { VesselSpecificAttributeType.UseMaintenanceTreeWithComponentLinks }
                    }, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Updates IsBusy Flag
                this.RemoveIsBusy();
            }

            // The flag becomes true only when an attribute with this lookup code has a ValueBit
            // that is set and true. Every other case sets it to false.
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.UseMaintenanceTreeWithComponentLinks.GetKeyValue()))
            {
                var specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.UseMaintenanceTreeWithComponentLinks.GetKeyValue());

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

        private void Search()
        {
            if (JobsList != null)
            {
                JobsList.Search();
            }
        }
        private void Clear()
        {
            if (JobsList != null)
            {
                JobsList.ResetSearchParameters();
            }
        }

        private void MapJobs()
        {
            var selectedJobIds = new List<string>();
            // Collects the JobId of every selected row in the order the list holds them.
            JobsList.Where(job => job.IsSelected).Select(job => job.Entity.JobId).ToList().ForEach(selectedJobId => selectedJobIds.Add(selectedJobId));

            // Only recipients registered for List<string> with the _parentId token receive these
            // ids.
            Messenger.Default.Send(selectedJobIds, _parentId);
            // The dialog closes only after the message has been sent.
            CloseAfterSave();
        }

        private bool CanMapJobs()
        {
            // Returns false until the job list exists and at least one row is selected.
            return JobsList != null && JobsList.Any(job => job.IsSelected);
        }

        /// <summary>
        /// The view model's own objects, commands and actions are released first, then the base
        /// class cleans up.
        /// </summary>
        public override void Cleanup()
        {
            CleanupObjects();
            CleanupCommands();
            CleanupActions();

            base.Cleanup();
        }

        private void CleanupObjects()
        {
            if (_jobsList != null)
            {
                // Unhooked before Cleanup so the released list can no longer call back into this
                // view model.
                _jobsList.SelectionChanged -= RaiseExternalChanges;
                _jobsList.Cleanup();
                _jobsList = null;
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

            if (_criticality != null)
            {
                _criticality.Cleanup();
                _criticality = null;
            }

            if (_systemAreaHierarchyList != null)
            {
                if (_systemAreaHierarchyList.Any())
                {
                    _systemAreaHierarchyList.ForEach(systemArea => systemArea.Cleanup());

                    _systemAreaHierarchyList.Clear();
                }

                _systemAreaHierarchyList = null;
            }

            if (_recievedJobIds != null)
            {
                _recievedJobIds.Clear();
                _recievedJobIds = null;
            }

            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }

            if (_systemAreaList != null)
            {
                // This cleans up the tree nodes built in InitialiseCategoryList.
                _systemAreaList.Cleanup();
                _systemAreaList = null;
            }

            if (_selectedSystemArea != null)
            {
                // The selected node, which may be deep in the tree after the walk, is cleaned up
                // and dropped.
                _selectedSystemArea.Cleanup();
                _selectedSystemArea = null;
            }

            _selectedVessel = null;
        }
        private void CleanupCommands()
        {
            _searchCommand = null;
            _clearCommand = null;
            // The command getters would create new commands on the next access, since each one
            // checks for null.
            _mapJobsCommand = null;
        }

        private void CleanupActions()
        {
            if (ValuesChanged != null)
            {
                ValuesChanged = null;
            }

            if (ExternalChanges != null)
            {
                ExternalChanges = null;
            }
        }

        #endregion

    }
}
