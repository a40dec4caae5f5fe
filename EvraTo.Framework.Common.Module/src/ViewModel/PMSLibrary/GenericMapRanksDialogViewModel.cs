using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PMSLibrary
{
    /// <summary>
    /// Represents data for Generic Map Ranks
    /// </summary>
    public partial class GenericMapRanksDialogViewModel : BaseNavigationViewModel
    {
        #region Events

        /// <summary>
        /// Event raised when a property is changed
        /// </summary>
        public Action OnPropertiesChanged;

        #endregion Events

        #region Private members
        /// <summary>
        /// The parent id is also the Messenger token that Add sends on, so only recipients
        /// registered with this id receive the result.
        /// </summary>
        string _parentId = string.Empty;
        List<GenericScheduleTaskMappedRank> _recievedStaffList;
        string _departmentId;
        List<Lookup> _departmentList;
        GenericRankScrollCollection _availableResourceRequiredList;
        GenericStaffEditableCollection _staffList;
        bool _isSelectAll;
        /// <summary>
        /// This flag is never set in this class, so CanAdd depends only on dirty staff rows.
        /// </summary>
        private bool _isMappedResourceListUpdated = false;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets staff Department Id.
        /// </summary>
        public string DepartmentId
        {
            get
            {
                return this._departmentId;
            }
            set
            {
                // OnSelectedDepartmentChanged reloads the ranks only when Set reports an actual
                // change, so assigning the same department does nothing.
                if (Set(() => DepartmentId, ref _departmentId, value))
                    OnSelectedDepartmentChanged();
            }
        }

        /// <summary>
        /// Gets Department List.
        /// </summary>
        public List<Lookup> DepartmentList
        {
            get
            {
                return this._departmentList;
            }
            set
            {
                this.Set(() => this.DepartmentList, ref this._departmentList, value);
            }
        }

        /// <summary>
        /// Gets Available Resource List.
        /// </summary>
        public GenericRankScrollCollection AvailableResourceRequiredList
        {
            get
            {
                return _availableResourceRequiredList;
            }
            set
            {
                Set(() => AvailableResourceRequiredList, ref _availableResourceRequiredList, value);
            }
        }

        /// <summary>
        /// Gets Staff List.
        /// </summary>
        public GenericStaffEditableCollection StaffList
        {
            get
            {
                return _staffList;
            }
            set
            {
                Set(() => StaffList, ref _staffList, value);
            }
        }

        /// <summary>
        /// Gets or Sets value to Select All.
        /// </summary>
        public bool IsSelectAll
        {
            get { return _isSelectAll; }
            // SelectAllAction runs only when the value actually changes. That stops the
            // IsSelectAll assignment inside SelectAllAction from recursing.
            set { if (Set(() => IsSelectAll, ref _isSelectAll, value)) SelectAllAction(); }
        }
        #endregion

        #region Commands

        RelayCommand<IEnumerable<object>> _addResourceMappingCommand;

        /// <summary>
        /// Gets the AddResourceMappingCommand. This property gets the command which  add Resource mapping.
        /// </summary>
        public RelayCommand<IEnumerable<object>> AddResourceMappingCommand
        {
            get
            {
                return _addResourceMappingCommand ?? (_addResourceMappingCommand = new RelayCommand<IEnumerable<object>>(AddResourceMapping, CanAddResourceMapping));
            }
        }

        RelayCommand _addCommand;
        /// <summary>
        /// Gets Add Command.
        /// </summary>
        public RelayCommand AddCommand
        {
            get
            {
                return this._addCommand ?? (this._addCommand = new RelayCommand(this.Add, this.CanAdd));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="GenericMapRanksDialogViewModel"/> class.
        /// </summary>
        public GenericMapRanksDialogViewModel()
            : base("Staff List", "Staff List", null)
        {
            if (IsInDesignMode)
            {
                StaffList = new GenericStaffEditableCollection();
            }
        }

        #endregion Constructor

        #region Base Implementation

        /// <summary>
        /// Refreshes the data
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void Refresh(object parameter)
        {
            //Initialized the Collection for Available Resources List
            AvailableResourceRequiredList = new GenericRankScrollCollection(NavigationContext);
            // Both collections are recreated before ExtractParameters runs, because setting
            // DepartmentId there triggers a rank load into AvailableResourceRequiredList.
            StaffList = new GenericStaffEditableCollection(NavigationContext);
            // Extract call type parameter
            ExtractParameters(parameter);

            //Method to set up Dialog's View Details
            SetStaffData();
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (AddCommand != null)
                AddCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Method to get the passed parameters
        /// </summary>
        /// <param name="parameter">Dictionary parameter</param>
        private void ExtractParameters(object parameter)
        {
            var data = parameter as Dictionary<string, object>;
            if (data != null)
            {
                // The indexer throws KeyNotFoundException if any of these keys is missing.
                // "DeparementId" must match the spelling the caller uses.
                _parentId = Convert.ToString(data["ParentId"]);
                DepartmentId = Convert.ToString(data["DeparementId"]);
                // If the value is not a List of GenericScheduleTaskMappedRank, this leaves the
                // received list null and no mapped ranks are loaded.
                _recievedStaffList = data["StaffList"] as List<GenericScheduleTaskMappedRank>;
            }

        }

        /// <summary>
        /// Method to set the mapped ranks and load the departments
        /// </summary>
        private void SetStaffData()
        {
            //Check whether already mapped Staff List is available or not
            if (_recievedStaffList != null)
            {
                //Set Mapped Ranks
                SetMappedRanks();
            }

            //Obtain Department list
            GetDepartments();
        }

        /// <summary>
        /// Shows the ranks already mapped, as received (rows marked deleted included, so that they
        /// are sent back with their flag).
        /// </summary>
        private void SetMappedRanks()
        {
            StaffList.AddRange(_recievedStaffList.Select(rank => new GenericScheduleTaskMappedRankViewModel(rank, NavigationContext, false)));
        }

        /// <summary>
        /// This task is not awaited by SetStaffData, so DepartmentList fills in later and any
        /// exception after the await goes unobserved.
        /// </summary>
        private async Task GetDepartments()
        {
            //Indicates the current algorithm still have running operations.
            AddIsBusy();
            // Releasing the previous token before creating a new one means only the latest
            // department request can complete.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            List<Lookup> departments = null;

            DepartmentFilter deptFilter = new DepartmentFilter() { IsUsedInMarine = true };

            try
            {
                departments = await VMService.DataService.SSSharedAPI.GetDepartmentList(deptFilter, true, token);
            }
            catch (OperationCanceledException)
            {
                /* Swallow when load task is cancelled...This can happen when page is closed */
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null result (for example after cancellation) or an empty list leaves the current
            // DepartmentList unchanged.
            if (departments != null && departments.Any())
            {
                DepartmentList = new List<Lookup>(departments);
            }
        }

        /// <summary>
        /// Select All Actions
        /// If Any Available Resources doesn't have Selection return false
        /// If The Above conditions fails then return true
        /// </summary>
        public void SelectionChangeAction()
        {
            // An empty list never counts as "all selected". The backing field is written directly
            // so that SelectAllAction is not triggered and selections are not overwritten.
            _isSelectAll = (AvailableResourceRequiredList.Any()) &&
                          (!AvailableResourceRequiredList.Where(x => !x.IsSelected).Any());

            RaisePropertyChanged(() => IsSelectAll);

            //Raise can execute changed event
            if (_addResourceMappingCommand != null)
                AddResourceMappingCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Method to select/Un-select available resources based on Is select all property
        /// </summary>
        private void SelectAllAction()
        {
            //Select All Conditions
            if (IsSelectAll)
            {
                // ToList takes a snapshot, so selection handlers that run during the loop cannot
                // invalidate the enumeration.
                AvailableResourceRequiredList.ToList().ForEach(x => x.IsSelected = true);
                IsSelectAll = true;
            }
            //Unselect All Conditions   
            else
            {
                AvailableResourceRequiredList.ToList().ForEach(x => x.IsSelected = false);
            }

            //Raise can execute changed event
            RaisePropertyChanged(() => IsSelectAll);
            if (_addResourceMappingCommand != null)
                AddResourceMappingCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Check whether AvailableRequiredResourceList has  atleast one selected item
        /// </summary>
        /// <param name="selectedResource">The selected resource.</param>
        /// <returns>true if mapping can be performed else false</returns>
        private bool CanAddResourceMapping(IEnumerable<object> selectedResource)
        {
            // The command argument is ignored; only the selection state of the available ranks
            // matters.
            return AvailableResourceRequiredList != null && AvailableResourceRequiredList.Any((x) => x.IsSelected);
        }

        /// <summary>
        /// Maps the selected available ranks: a rank removed earlier in this dialog is restored, a
        /// rank already mapped is left as it is, any other is added. The selection is cleared.
        /// </summary>
        /// <param name="selectedResource">Object Enumerable</param>
        private void AddResourceMapping(IEnumerable<object> selectedResource)
        {
            if (AvailableResourceRequiredList == null || StaffList == null)
            {
                return;
            }

            foreach (var rank in AvailableResourceRequiredList.Where(x => x.IsSelected).ToList())
            {
                var mapped = StaffList.FirstOrDefault(x => x.RnkId == rank.RankId);
                if (mapped == null)
                {
                    StaffList.Add(new GenericScheduleTaskMappedRankViewModel(new GenericScheduleTaskMappedRank
                    {
                        RnkId = rank.RankId,
                        Rank = rank.RankDescription
                    }, NavigationContext));
                }
                else if (mapped.IsDeleted)
                {
                    mapped.IsDeleted = false;
                }

                rank.IsSelected = false;
            }

            SelectionChangeAction();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Method to Remove Selected Crew's Mapped Resource
        /// </summary>
        /// <param name="removeResource">Object Enumerable</param>
        private void RemoveResourceMapping(IEnumerable<object> removeResource)
        {
            if (removeResource != null)
            {
                #region Obtain Removed Mapped Resource's Id

                //Obtain ID's of List objects
                List<GenericScheduleTaskMappedRankViewModel> removeMappedResourceList = removeResource.OfType<GenericScheduleTaskMappedRankViewModel>().ToList();

                //Check whether any data is available
                if (removeMappedResourceList != null && removeMappedResourceList.Any())
                {
                    //Obtain Employee Id list
                    List<string> removedStaffRankId = removeMappedResourceList.Select(x => x.Entity.RnkId).ToList();
                    #endregion

                    #region Delete Resource Mapping

                    // Receieved Value
                    if (_recievedStaffList != null && _recievedStaffList.Any())
                    {
                        // A row is soft-deleted only when its rank was in the received list. Ranks
                        // added during this session are not flagged by this loop.
                        foreach (string id in removedStaffRankId)
                        {
                            var selectedRank = _recievedStaffList.FirstOrDefault(x => x.RnkId == id);
                            if (selectedRank != null)
                            {
                                // Matching only rows that are not yet deleted means repeated
                                // removals of the same rank have no further effect.
                                var deleteEntity = StaffList.FirstOrDefault(rank => rank.RnkId == selectedRank.RnkId && rank.IsDeleted == false);
                                if (deleteEntity != null)
                                {
                                    deleteEntity.IsDeleted = true;
                                }
                            }
                        }
                    }



                    #endregion
                }
            }
            // Runs even when nothing was removed, so the Add command's enabled state is always
            // re-evaluated.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Check whether selected mapped resource target exist
        /// </summary>
        /// <param name="selectedResource">Object Enumerable</param>
        /// <returns>true if removal can be performed else false</returns>
        private bool CanRemoveResourceMapping(IEnumerable<object> selectedResource)
        {
            return StaffList != null && StaffList.Any((x) => x.IsSelected);
        }

        /// <summary>
        /// Method to obtain the list of avaliable resources on change of department.
        /// </summary>
        private void OnSelectedDepartmentChanged()
        {
            // Department Department code changed, hence raising available resources readonly property change
            if (AvailableResourceRequiredList != null)
            {
                //Clear the currently available list
                AvailableResourceRequiredList.CleanupItems();
                // The items are cleaned up before Clear so that per-item resources, such as the
                // selection subscriptions, are released rather than orphaned.
                AvailableResourceRequiredList.Clear();
            }
            else //Initialized the Collection for Available Resources List
            {
                AvailableResourceRequiredList = new GenericRankScrollCollection(NavigationContext);
            }

            if (AvailableResourceRequiredList != null && !string.IsNullOrWhiteSpace(DepartmentId))
            {
                //Obtain Available Rank list
                AvailableResourceRequiredList.GetRanks(DepartmentId);

                // A new handler is attached on every department change and is not removed by
                // Clear. Each change also resubscribes SelectionChangeAction on every item, so one
                // item can end up raising it several times.
                AvailableResourceRequiredList.CollectionChanged += (sender, eventArgs) =>
                {
                    if (AvailableResourceRequiredList != null && AvailableResourceRequiredList.Any())
                        AvailableResourceRequiredList.ToList().ForEach(x => x.RaiseSelectionChange += SelectionChangeAction);

                };
            }
        }

        /// <summary>
        /// Determines whether the staff list can be added.
        /// </summary>
        private bool CanAdd()
        {
            // Add is enabled only once something has changed. A dialog with no edits cannot be
            // confirmed.
            return _isMappedResourceListUpdated || (StaffList != null && StaffList.Any(x => x.IsDirty));
        }

        private void Add()
        {
            bool isValid = true;
            // Every non-deleted row is validated, with no short-circuit. Validate is placed before
            // "&&" so that each row runs its validation even after one has failed.
            StaffList.Where(rank => rank.IsDeleted == false).Select(rank => rank).ToList().ForEach(rank =>
            {
                isValid = rank.Validate() && isValid;
            });
            if (!isValid)
            {
                // The message assumes hours are the only rule that can fail; the dialog stays open
                // for correction.
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Hours should be greater than 0.");
                return;
            }
            else if (isValid)
            {
                // Soft-deleted rows are sent as well, so the receiver can see the IsDeleted flags
                // and apply the removals.
                var responseList = StaffList.Select((x) => x.Entity).ToList();
                Messenger.Default.Send(responseList.ToList(), _parentId);
                CloseAfterSave();
            }
        }


        #endregion

        #region Cleanup

        /// <summary>
        /// Performs the basic task required for <see cref="GenericMapRanksDialogViewModel"/> to properly cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // Clearing the callback releases its target, so that the dialog does not keep its
            // subscriber alive.
            if (OnPropertiesChanged != null)
            {
                OnPropertiesChanged = null;
            }

            CleanupObjects();
            CleanupCommands();

            base.Cleanup();
        }

        /// <summary>
        /// Drops the commands; a later read creates them again.
        /// </summary>
        private void CleanupCommands()
        {
            _addResourceMappingCommand = null;
            _addCommand = null;
        }

        /// <summary>
        /// Cleans up All Defined Data Properties
        /// </summary>
        private void CleanupObjects()
        {
            // The backing fields are cleared directly, so no property-changed notifications are
            // raised during teardown.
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

        #endregion

    }
}
