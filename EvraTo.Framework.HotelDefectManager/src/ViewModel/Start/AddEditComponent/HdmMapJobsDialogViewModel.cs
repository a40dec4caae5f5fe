/*
 * Runs a dialog where the user browses a vessel's HDM system area tree, filters a scrollable job
 * list and picks jobs to map. RefreshAsync first reads the caller's parameter dictionary and fills
 * the criticality list. It then cancels any earlier load and loads job types, interval types and a
 * vessel attribute in parallel. After that it builds the job list and then the tree. Building the
 * tree selects its root. Each change of selected area loads that node's children in the
 * attribute's tree mode and reloads the jobs for it. Select sends the ticked job ids through the
 * messenger, keyed by the caller's parent id, and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Shared;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditComponent
{
    public class HdmMapJobsDialogViewModel : BaseNavigationViewModel
    {
        #region Properties
        private UserMenuItem _selectedVessel;
        private string _parentId;
        // STORE THE JOB IDS LIST 
        private List<string> _selectedJobIds;
        /// <summary>
        /// Job ids passed in by the caller, handed to the job list when it is created.
        /// </summary>
        private List<string> _recievedJobIds;
        /// <summary>
        /// These three flags come from the caller and reach the job list through SetDataForMapJob.
        /// </summary>
        private bool _isRunningHours;
        private bool _isRevolution;
        private bool _isEvents;
        private string _systemAreaId;
        /// <summary>
        /// PROPERTY USED TO CHECK WHETHER TO USE NEW SYSTEM AREA COMPONENT TREE
        /// </summary>
        private bool _useTreeWithComponentHierarchy;
        //PROPERTY TO GET THE SYSTEM AREA HIERARCHY LIST
        private List<SystemAreaHierarchyResponse> _systemAreaHierarchyList;
        /// <summary>
        /// PROPERTY USED TO GET THE SYSTEM AREA TREE
        /// </summary>
        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _systemAreaList;
        /// <summary>
        /// PROPERTY USED TO GET THE SELECTED SYSTEM AREA 
        /// </summary>
        private ComponentCategoryTreeResponseViewModel _selectedSystemArea;
        /// <summary>
        /// PROPERTY USED TO GET THE JOBS LIST TO MAP
        /// </summary>
        private HdmMapJobsScrollCollectionViewModel _jobsList;
        private SpecialisedObservableCollection<Criticality> _criticality;
        private SpecialisedObservableCollection<Lookup> _jobTypes;
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypes;
        #endregion
        #region Properties
        /// <summary>
        /// Starts true so the tree panel is open when the dialog first appears.
        /// </summary>
        private bool _isSystemAreaTreeOpen = true;
        public bool IsSystemAreaTreeOpen
        {
            get => _isSystemAreaTreeOpen;
            set => Set(() => IsSystemAreaTreeOpen, ref _isSystemAreaTreeOpen, value);
        }
        public List<SystemAreaHierarchyResponse> SystemAreaHierarchyList
        {
            get => _systemAreaHierarchyList;
            set => Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value);
        }
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> SystemAreaList
        {
            get => _systemAreaList;
            set => Set(() => SystemAreaList, ref _systemAreaList, value);
        }
        public ComponentCategoryTreeResponseViewModel SelectedSystemArea
        {
            get => _selectedSystemArea;
            set
            {
                // Set returns true only when the value changes, so reselecting the same node does
                // not reload children or jobs.
                if (Set(() => SelectedSystemArea, ref _selectedSystemArea, value))
                {
                    OnSelectedSystemAreaChanged();
                }
            }
        }
        public HdmMapJobsScrollCollectionViewModel JobsList
        {
            get => _jobsList;
            set => Set(() => JobsList, ref _jobsList, value);
        }
        public SpecialisedObservableCollection<Criticality> Criticality
        {
            get => _criticality;
            set => Set(() => Criticality, ref _criticality, value);
        }
        public SpecialisedObservableCollection<Lookup> JobTypes
        {
            get => _jobTypes;
            set => Set(() => JobTypes, ref _jobTypes, value);
        }
        public SpecialisedObservableCollection<MaintenanceAttributeLookup> JobIntervalTypes
        {
            get => _jobIntervalTypes;
            set => Set(() => JobIntervalTypes, ref _jobIntervalTypes, value);
        }
        private RelayCommand _selectCommand;
        /// <summary>
        /// CanSelect is re-queried through RaiseCommandChanges, which the job list calls whenever
        /// its selection changes.
        /// </summary>
        public RelayCommand SelectCommand => _selectCommand ?? (_selectCommand = new RelayCommand(Select, CanSelect));
        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand => _searchCommand ?? (_searchCommand = new RelayCommand(Search));
        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand => _clearCommand ?? (_clearCommand = new RelayCommand(Clear));

        #endregion
        #region CTOR
        public HdmMapJobsDialogViewModel() : base("Map Jobs", "Map jobs dialog used in Hotel defect manager.", null)
        {
            if (IsInDesignMode) return;
        }
        #endregion
        #region Public Methods
        public override async Task RefreshAsync(object parameter)
        {
            // Must run first: the vessel, job ids and flags read here feed the attribute check,
            // the job list and the tree.
            ExtractParameters(parameter);
            InitialiseCriticalityList();
            //RAISE THE CLEANUP TOKEN TO CANCEL ANY PREVIOUS
            ReleaseCurrentCancelationToken();
            //GET THE CANCELATION TOKEN FOR THIS TASK
            System.Threading.CancellationToken token = CreateCurrentCancelationToken();
            // Both loads share one token and run together. ConfigureAwait(true) resumes on the
            // captured context, so the collections below are created there.
            await Task.WhenAll(GetDropDowns(token), CheckNewSysteamAreaComponentTreeApplicable(_selectedVessel?.Identifier, token)).ConfigureAwait(true);
            // The job list is built before the tree because selecting the tree root reloads jobs
            // only when JobsList already exists. The awaited attribute check has by now set the
            // tree mode used for that first load.
            InitialiseJobsList();
            InitialiseSystemTree();
        }

        public override void RaiseCommandChanges()
        {
            if (SelectCommand != null)
            {
                SelectCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// TO GET THE DETAILS OF DROP DOWNS
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetDropDowns(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // The outer busy mark spans both lookups, and each lookup adds its own.
                // Cancellation is swallowed so the refresh goes on with whatever loaded.
                await Task.WhenAll(GetJobTypeDetail(token), GetJobIntervalTypeDetail(token));
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// TO GET THE DETAILS OF JOB TYPE
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetJobTypeDetail(System.Threading.CancellationToken token)
        {
            //CHECK WHETHER IF THE JOB TYPE IS ALREADY LOADED
            if (JobTypes == null)
            {
                // Stays null on cancellation, which leaves JobTypes unset so the next refresh
                // tries again.
                List<Lookup> jobType = null;
                AddIsBusy();
                try
                {
                    jobType = await VMService.DataService.VesselServiceCoreAPI.GetJobType(MaintenanceType.HDM, token).ConfigureAwait(true);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // An empty result also leaves JobTypes null, so the lookup repeats on later
                // refreshes.
                if (jobType != null && jobType.Any())
                {
                    JobTypes = new SpecialisedObservableCollection<Lookup>(this.NavigationContext, jobType);
                }
            }
        }
        /// <summary>
        /// TO GET THE DETAILS OF JOB INTERVAL TYPE
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetJobIntervalTypeDetail(System.Threading.CancellationToken token)
        {
            //CHECK WHETHER IF THE JOB INTERVAL TYPE IS ALREADY LOADED
            if (JobIntervalTypes == null)
            {
                AddIsBusy();
                List<MaintenanceAttributeLookup> jobAttributeList = new List<MaintenanceAttributeLookup>();
                // The service is asked for the JobInterval attribute only.
                List<JobAttributeEnum> lookupCodes = new List<JobAttributeEnum>();
                lookupCodes.Add(JobAttributeEnum.JobInterval);
                try
                {
                    jobAttributeList = await VMService.DataService.VesselServiceCoreAPI.GetJobAttributes(lookupCodes, token).ConfigureAwait(true);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // As with job types, an empty or cancelled result leaves the property null and the
                // load is retried next refresh.
                if (jobAttributeList != null && jobAttributeList.Any())
                {
                    JobIntervalTypes = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(this.NavigationContext, jobAttributeList);
                }
            }
        }
        /// <summary>
        /// TO INTIAILISE THE CRITICALITY LIST
        /// </summary>
        private void InitialiseCriticalityList()
        {
            if (Criticality == null)
            {
                // Holds every value of the Criticality enum, built once. The job list defaults to
                // the first of them.
                Criticality = new SpecialisedObservableCollection<Criticality>(Enum.GetValues(typeof(Criticality)).OfType<Criticality>().ToList());
            }
        }
        /// <summary>
        /// TO INITIALISE JOB LIST
        /// </summary>
        private void InitialiseJobsList()
        {
            if (JobsList == null)
            {
                // Built once per dialog instance. It needs _selectedVessel, which
                // ExtractParameters sets when the parameter is a dictionary.
                JobsList = new HdmMapJobsScrollCollectionViewModel(NavigationContext, _selectedVessel.Identifier, _recievedJobIds)
                {
                    SelectedItemChanged = RaiseCommandChanges
                };
                JobsList.SetDataForMapJob(_isRunningHours, _isRevolution, _isEvents);
                if (Criticality != null)
                {
                    JobsList.SelectedCriticality = Criticality.FirstOrDefault();
                }
            }
        }
        /// <summary>
        /// TO INITIALISE SYSTEM AREA TREE
        /// </summary>
        private void InitialiseSystemTree()
        {
            // A root node named after the vessel. Only its name and child flag are set, and
            // HasChild true lets its children be fetched under the HDM functional area.
            ComponentCategoryTreeResponseViewModel parent = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse()
            {
                Name = _selectedVessel.DisplayText,
                HasChild = true,
            }, NavigationContext, new ComponentCategoryTreeParameters()
            {
                FunctionalAreaType = SystemAreaFunctionalType.HDM,
            }, false);
            if (SystemAreaList == null)
            {
                SystemAreaList = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(NavigationContext);
            }
            // Existing nodes are cleaned up before the list is emptied, so each refresh starts
            // from a single root.
            SystemAreaList.CleanupItems();
            SystemAreaList.Clear();
            SystemAreaList.Add(parent);
            // Assigning the newly built root changes the selection. That calls
            // OnSelectedSystemAreaChanged and so the first load of children and jobs.
            SelectedSystemArea = SystemAreaList.FirstOrDefault();
        }
        /// <summary>
        /// TO EXTRACT THE PARAMETERS
        /// </summary>
        /// <param name="parameter"></param>
        private void ExtractParameters(object parameter)
        {
            // A parameter of any other type leaves every field as the previous refresh left it.
            if (parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> param = parameter as Dictionary<string, object>;
                // Every key must be present, since the dictionary indexer throws
                // KeyNotFoundException for a missing one. Convert.ToString turns a null value into
                // an empty string, and Convert.ToBoolean turns it into false.
                _selectedVessel = param["SelectedVessel"] as UserMenuItem;
                _parentId = Convert.ToString(param["ParentId"]);
                _recievedJobIds = param["JobIdListKey"] as List<string>;
                _isRunningHours = Convert.ToBoolean(param["IsRunningHoursKey"]);
                _isRevolution = Convert.ToBoolean(param["IsRevolutionsKey"]);
                _isEvents = Convert.ToBoolean(param["IsEventsKey"]);
                _systemAreaId = Convert.ToString(param["SystemAreaKey"]);
            }
        }
        /// <summary>
        /// TO CHECK IF THE NEW SYSTEM AREA COMPONENT TREE CAN BE USED
        /// </summary>
        /// <param name="vesselId"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, System.Threading.CancellationToken token)
        {
            // Remains null when the vessel id is blank or the call is cancelled, which makes the
            // flag false below.
            List<Contracts.Custom.Common.VesselSpecificAttribute> vesselSpecificAttribute = null;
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
                            VesselSpecificAttributeType.NewstrucatHDM,
                        }
                    }, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A matching attribute with ValueBit true gives true. A match with ValueBit false or
            // without a value gives false, and so does no match at all.
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.NewstrucatHDM.GetKeyValue()))
            {
                var specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.NewstrucatHDM.GetKeyValue());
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
        #region Events
        /// <summary>
        /// HANDLER USED WHEN THE SYSTEM AREA CHANGES
        /// </summary>
        private void OnSelectedSystemAreaChanged()
        {
            // Fire-and-forget so the setter returns at once while the tree and job loads finish
            // later.
            _ = GetChildComponents();
        }
        /// <summary>
        /// To get the child components of the component
        /// </summary>
        /// <returns></returns>
        private async Task GetChildComponents()
        {
            if (SelectedSystemArea != null)
            {
                //GET THE CANCELATION TOKEN FOR THIS TASK
                var token = GetCurrentCancellationToken();
                if (_selectedVessel != null)
                {
                    // The node fills its own children, using the hierarchy mode that
                    // CheckNewSysteamAreaComponentTreeApplicable decided.
                    await SelectedSystemArea.RefreshHDMSystemAreaTree(_selectedVessel.Identifier, token, false, _useTreeWithComponentHierarchy).ConfigureAwait(true);
                }
                if (JobsList != null)
                {
                    // Runs after the tree load has been awaited, so the jobs are reloaded for the
                    // newly selected area.
                    JobsList.RefreshJobDetails(SelectedSystemArea);
                }
            }
        }
        #endregion
        #region Command
        //COMMANDS
        private bool CanSelect()
        {
            // False until the job list exists and at least one job is ticked, so an empty
            // selection is never sent.
            return JobsList != null && JobsList.Any(job => job.IsSelected);
        }
        private void Select()
        {
            List<string> selectedJobIds = new List<string>();
            // Collects the JobId of every ticked job, in list order.
            JobsList.Where(job => job.IsSelected).Select(job => job.Entity.JobId).ToList().ForEach(selectedJobId => selectedJobIds.Add(selectedJobId));
            // The parent id is the messenger token, so only recipients registered with that same
            // token receive the list.
            Messenger.Default.Send(selectedJobIds, _parentId);
            // The dialog closes only after the message has been sent.
            CloseAfterSave();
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
        #endregion
        #endregion
        #region Cleanup
        public override void Cleanup()
        {
            // Owned lists and collections are cleared or cleaned up and then released before the
            // base class cleanup runs.
            if (_selectedJobIds != null)
            {
                _selectedJobIds.Clear();
                _selectedJobIds = null;
            }
            if (_systemAreaHierarchyList != null)
            {
                _systemAreaHierarchyList.Clear();
                _systemAreaHierarchyList = null;
            }
            if (_systemAreaList != null)
            {
                _systemAreaList.Cleanup();
                _systemAreaList = null;
            }
            if (_selectedSystemArea != null)
            {
                _selectedSystemArea.Cleanup();
                _selectedSystemArea = null;
            }
            if (_jobsList != null)
            {
                _jobsList.Cleanup();
                _jobsList = null;
            }
            if (_criticality != null)
            {
                _criticality.Cleanup();
                _criticality = null;
            }
            if (_recievedJobIds != null)
            {
                _recievedJobIds.Clear();
                _recievedJobIds = null;
            }
            if (_jobIntervalTypes != null)
            {
                _jobIntervalTypes.Cleanup();
                _jobIntervalTypes = null;
            }
            if (_jobTypes != null)
            {
                _jobTypes.Cleanup();
                _jobTypes = null;
            }
            _selectCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
