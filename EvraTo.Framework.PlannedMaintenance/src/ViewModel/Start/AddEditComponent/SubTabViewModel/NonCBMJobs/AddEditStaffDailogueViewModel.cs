/*
 * Runs a dialog in which the user picks a department, ticks ranks from that department's rank list
 * and adds them as staff entries, each carrying man hours, for a parent item. Refresh builds both
 * collections, reads the caller's parameters, copies any already-mapped ranks into StaffList and
 * starts loading departments in the background. Setting DepartmentId reloads the available ranks.
 * Ticking ranks keeps the select-all box and command state in step. The add command validates the
 * entries and sends the staff list through the MvvmLight Messenger, using the parent id as the
 * token, then closes the dialog. Cleanup releases the collections and commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using System.Threading.Tasks;
using System.Collections;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs;
using System.Threading;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;


namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel.NonCBMJobs
{
    public class AddEditStaffDailogueViewModel : BaseNavigationViewModel
    {
      
      
        /// <summary>
        /// Set to null in Cleanup so nothing stays attached after the dialog is released.
        /// </summary>
        public Action OnPropertiesChanged;
        private string _parentId;
        /// <summary>
        /// Holds the caller's staff list, or null when none was passed. AddResourceMapping appends
        /// new ranks to it, and RemoveResourceMapping looks rank ids up in it.
        /// </summary>
        private List<TaskMappedRanks> _recievedStaffList;
        private string _departmentId;
        private List<Lookup> _departmentList;
        private RankScrollCollectionViewModel _availableResourceRequiredList;
        private Common.Module.ViewModelBase.Vessel.StaffCollectionViewModel _staffList;
        private bool _isSelectAll;
        private RelayCommand<IEnumerable<Object>> _addResourceMappingCommand;
        /// <summary>
        /// Becomes true once any rank is added, so AddCommand stays enabled even when no staff
        /// entry reports IsDirty.
        /// </summary>
        private bool _isMappedResourceListUpdated = false;
        private RelayCommand _addCommand;

        #region Constructors

        public AddEditStaffDailogueViewModel() : base("Staff List", "Staff List") 
        {
            // Runs only in the designer, where Refresh is not called, so bindings have an empty
            // staff collection to show.
            if (IsInDesignMode)
            {
               
                StaffList = new Common.Module.ViewModelBase.Vessel.StaffCollectionViewModel();
               
            }

        }
        #endregion
        #region Properties
        public string DepartmentId
        {
            get { return _departmentId; }
            set
            {
                // Set returns true only when the value actually changes, so assigning the same
                // department does not reload ranks.
                if (Set(() => DepartmentId, ref _departmentId, value))
                {
                    OnSelectedDepartmentChanged();
                }
            }
        }

        public List<Lookup> DepartmentList
        {
            get { return _departmentList; }
            set { Set(() => DepartmentList, ref _departmentList, value); }
        }

        public RankScrollCollectionViewModel AvailableResourceRequiredList
        {
            get { return _availableResourceRequiredList; }
            set { Set(() => AvailableResourceRequiredList, ref _availableResourceRequiredList, value); }
        }

        public Common.Module.ViewModelBase.Vessel.StaffCollectionViewModel StaffList
        {
            get { return _staffList; }
            set { Set(() => StaffList, ref _staffList, value); }
        }

        public bool IsSelectAll
        {
            get { return _isSelectAll; }
            set
            {
                if (Set(() => IsSelectAll, ref _isSelectAll, value))
                {
                    // SelectAllAction assigns IsSelectAll = true again, but Set ignores the
                    // unchanged value, so this does not recurse.
                    SelectAllAction();
                }
            }
        }
        #endregion

        #region Commands

        public RelayCommand<IEnumerable<Object>> AddResourceMappingCommand
        {
            // Created lazily on first access. The can-execute check ignores its argument and only
            // looks for ticked available ranks.
            get { return _addResourceMappingCommand ?? (_addResourceMappingCommand = new RelayCommand<IEnumerable<object>>(AddResourceMapping, CanAddResourceMapping)); }
        }

        public RelayCommand AddCommand
        {
            get { return _addCommand ?? (_addCommand = new RelayCommand(Add, CanAdd)); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Both collections must exist before ExtractParameters. Assigning DepartmentId there
        /// reloads AvailableResourceRequiredList, and SetMappedRanks then adds entries into
        /// StaffList.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            AvailableResourceRequiredList = new RankScrollCollectionViewModel(NavigationContext);
            StaffList = new Common.Module.ViewModelBase.Vessel.StaffCollectionViewModel(NavigationContext);
            ExtractParameters(parameter);
            SetStaffData();
        }

        public override void RaiseCommandChanges()
        {
            // The getter creates the command if it does not exist, so this check always passes.
            if (AddCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        private void ExtractParameters(object parameter)
        {
            // Parameters of any other type are ignored, which leaves the parent, department and
            // received list unchanged.
            if (parameter is Dictionary<string, object> parameters)
            {
                // All three keys must be present, because the dictionary indexer throws on a
                // missing key.
                _parentId = Convert.ToString(parameters["ParentId"]);
                // Clearing the backing field first makes the setter below see a change even when
                // the same department id is passed again, so its ranks are always reloaded.
                _departmentId = null;
                DepartmentId = Convert.ToString(parameters["DeparementId"]);
                // The as cast yields null when the value is not a List<TaskMappedRanks>, and
                // SetStaffData then skips the mapped ranks.
                _recievedStaffList = parameters["StaffList"] as List<TaskMappedRanks>;
            }
        }

        private void SetStaffData()
        {
            if (_recievedStaffList != null) SetMappedRanks();
            // The task is not awaited, so Refresh returns while the departments are still loading.
            Task departmentsTask = GetDepartments();
        }

        async Task GetDepartments()
        {
            // Paired with RemoveIsBusy in the finally block, so the busy count drops even when the
            // call throws.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = new CancellationToken();
            List<Lookup> departments = null;
            var deptFilter = new DepartmentFilter { IsUsedInMarine = true };

            try
            {
                departments = await VMService.DataService.SSSharedAPI.GetDepartmentList(deptFilter, true,
                    cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // A null or empty result leaves the current DepartmentList as it is.
            if (departments != null && departments.Any())
            {
                DepartmentList = new List<Lookup>(departments);
            }
        }

        private void SetMappedRanks()
        {
            foreach (var mappedrank in _recievedStaffList)
            {
                // Copies the received fields into a new entity, so edits made in the dialog go to
                // the copy and not to the caller's instances.
                TaskMappedRanks taskMappedRanks = new TaskMappedRanks
                {
                    TmrId = mappedrank.TmrId,
                    Rank = mappedrank.Rank,
                    RnkId = mappedrank.RnkId,
                    IsDeleted = mappedrank.IsDeleted,
                    ManHours = mappedrank.ManHours
                };
                // Hooking ExternalChanges to RaiseCommandChanges makes edits to an entry
                // re-evaluate whether AddCommand can run.
                StaffList.AddMappedRank(new TaskMappedRanksViewModel(taskMappedRanks, NavigationContext) { ExternalChanges = RaiseCommandChanges });
            }
           
        }

        public void SelectionChangeAction()
        {
            // True only when the list is non-empty and every item is ticked. For example, with 3
            // ranks and 2 ticked it is false. The backing field is written directly so
            // SelectAllAction does not fire, and the change is then raised by hand.
            _isSelectAll = AvailableResourceRequiredList.Any() && AvailableResourceRequiredList.Where(x => !x.IsSelected).Any() == false;
            RaisePropertyChanged(() => IsSelectAll);
            if (_addResourceMappingCommand != null)
            {
                AddResourceMappingCommand.RaiseCanExecuteChanged();
            }
        }

        private void SelectAllAction()
        {
            if (IsSelectAll)
            {
                // ToList takes a snapshot, so setting IsSelected cannot disturb the enumeration of
                // the live collection.
                AvailableResourceRequiredList.ToList().ForEach(x => x.IsSelected = true);
                IsSelectAll = true;
            }
            else
            {
                AvailableResourceRequiredList.ToList().ForEach(x => x.IsSelected = false);
            }
            RaisePropertyChanged(() => IsSelectAll);
            if (_addResourceMappingCommand != null)
            {
                AddResourceMappingCommand.RaiseCanExecuteChanged();
            }
        }

        private void AddResourceMapping(IEnumerable<object> addResource)
        {
            if (AvailableResourceRequiredList != null && AvailableResourceRequiredList.Any())
            {
                var selectedResources = AvailableResourceRequiredList.Where(x => x.IsSelected).ToList();
                // Compares the ticked rank ids with the non-deleted staff entries. If any ticked
                // rank is already present, nothing is added. For example, with staff holding rank
                // A and ranks A and B ticked, only the warning appears.
                if (StaffList.Any(x => !x.IsDeleted && selectedResources != null && selectedResources.Select(y => y.RankId).ToList().Contains(x.Entity.RnkId)))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Selected Rank(s) are already added to the staff. ");
                }
                else
                {
                    foreach (var rank in selectedResources)
                    {
                        TaskMappedRanks taskMappedRanks = new TaskMappedRanks()
                        {
                            RnkId = rank.RankId,
                            Rank = rank.RankDescription
                        };
                        // The received list may be null when the caller passed none, so it is
                        // created on first add.
                        if(_recievedStaffList == null)
                        {
                            this._recievedStaffList = new List<TaskMappedRanks>();
                        }
                        _recievedStaffList.Add(taskMappedRanks);
                        var taskMappedRanksViewModel = new TaskMappedRanksViewModel(taskMappedRanks, NavigationContext)
                        {
                            ExternalChanges = RaiseCommandChanges
                        };
                        if (StaffList != null)
                        {
                            StaffList.AddMappedRank(taskMappedRanksViewModel);
                            _isMappedResourceListUpdated = true;
                        }
                        // Unticks the rank once it has been added, which leaves the add command
                        // disabled until something new is ticked.
                        rank.IsSelected = false;
                    }
                }
            }
            // Re-evaluates AddCommand, which can now run because of _isMappedResourceListUpdated.
            RaiseCommandChanges();
        }

        private bool CanAddResourceMapping(IEnumerable<object> selectedResource)
        {
            return AvailableResourceRequiredList != null && AvailableResourceRequiredList.Any(x => x.IsSelected);
        }

        /// <summary>
        /// Marks entries as deleted instead of removing them. Only ids present in
        /// _recievedStaffList are handled, and for each one only the first non-deleted staff entry
        /// with that rank id is flagged.
        /// </summary>
        private void RemoveResourceMapping(IEnumerable<object> removeResource)
        {
            if (removeResource != null)
            {
                var rankCollection =
                    new List<TaskMappedRanksViewModel>(removeResource.OfType<TaskMappedRanksViewModel>());
                if (rankCollection != null && rankCollection.Any())
                {
                    var selectedRanks = rankCollection.Select(x => x.Entity.RnkId).ToList();
                    if (_recievedStaffList != null && _recievedStaffList.Any())
                    {
                        foreach (string id in selectedRanks)
                        {
                            var selectedRank = _recievedStaffList.FirstOrDefault(x => x.RnkId == id);
                            if (selectedRank != null)
                            {
                                var rank = StaffList.FirstOrDefault(x => x.RnkId == selectedRank.RnkId && !x.IsDeleted);
                                if (rank != null) rank.IsDeleted = true;
                            }
                        }
                    }

                }
            }
            RaiseCommandChanges();
        }
        private bool CanRemoveResourceMapping(IEnumerable<object> selectedResource)
        {
            return StaffList != null && StaffList.Any(x => x.IsSelected);
        }

        private void OnSelectedDepartmentChanged()
        {
            // Releases and empties the old department's ranks before the new department's ranks
            // are loaded.
            if (AvailableResourceRequiredList != null)
            {
                AvailableResourceRequiredList.CleanupItems();
                AvailableResourceRequiredList.Clear();
            }
            else
            {
                AvailableResourceRequiredList = new RankScrollCollectionViewModel(NavigationContext);
            }
            if (AvailableResourceRequiredList != null && !string.IsNullOrWhiteSpace(DepartmentId))
            {
                AvailableResourceRequiredList.GetRanks(DepartmentId);
                // Whenever the rank collection changes, SelectionChangeAction is subscribed to
                // each current item so ticking updates the select-all state.
                AvailableResourceRequiredList.CollectionChanged += ((sender, eventArgs) =>
                {
                    if (AvailableResourceRequiredList != null && AvailableResourceRequiredList.Any())
                    {
                        AvailableResourceRequiredList.ToList().ForEach(x => x.RaiseSelectionChange += SelectionChangeAction);
                    }
                });
            }
        }

        private bool CanAdd()
        {
            // Enabled after ranks were added or when any staff entry is dirty.
            return _isMappedResourceListUpdated || (StaffList != null && StaffList.Any(x => x.IsDirty));
        }
        private void Add()
        {
            bool isValid = true;
            // Validate is placed before && so every non-deleted entry is validated, even after one
            // has already failed.
            StaffList.Where(rank => !rank.IsDeleted).Select(rank => rank).ToList().ForEach(rank => 
            {
                isValid = rank.Validate() && isValid;
            });
            if (!isValid)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Man hours should be greater than zero.");
            }
            else if (isValid)
            {
                // Sends every entry, including those flagged as deleted, so the receiver sees
                // removals. Only recipients registered with this parent id as the token receive
                // the list.
                Messenger.Default.Send(StaffList.Select(x => x.Entity).ToList(), _parentId);
                CloseAfterSave();
            }
        }
        #endregion

        #region Clean up

        /// <summary>
        /// The handler is cleared and the owned objects and commands are released before the base
        /// cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if(OnPropertiesChanged != null)
            {
                OnPropertiesChanged = null;
            }
            CleanupObjects();
            CleanupCommands();
            base.Cleanup();
        }

        private void CleanupObjects()
        {
            // Each collection is cleaned up before its reference is dropped, and the null checks
            // make a repeated Cleanup harmless.
            if (_availableResourceRequiredList != null)
            {
                _availableResourceRequiredList.Cleanup();
                _availableResourceRequiredList = null;
            }
            if (_staffList != null)
            {
                _staffList.Cleanup();
                _staffList = null;
            }
        }

        private void CleanupCommands()
        {
            _addResourceMappingCommand = null;
            _addCommand = null;
        }

        #endregion
    }
}
