/*
 * Lets the user build a job's staff list by picking ranks of a chosen department and marking
 * existing rows deleted, then hands the edited list back through the messenger. Refresh must run
 * first: it creates both collections, reads the parent id, department and received staff from the
 * navigation parameter, shows copies of the received rows and starts loading departments. Choosing
 * a department reloads the available ranks and wires each row's selection back into the select-all
 * state. Add and remove only change the dialog's own rows and set a flag that enables the Add
 * command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.PMSLibrary;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel
{
    /// <summary>
    /// Dialog that builds a job's staff list from the ranks of a department. Edits stay in the
    /// dialog until Add sends the list, on the parent id as token, to the job that opened it.
    /// </summary>
    public class CommonAddEditStaffDialogViewModel : BaseNavigationViewModel
    {
        #region Members

        /// <summary>
        /// Messenger token for the result; the job that opened the dialog must listen on this same
        /// id to receive the list.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Starts as the caller's list and also collects ranks added here; RemoveResourceMapping
        /// flags a row only when its rank id is in this list.
        /// </summary>
        private List<TaskMappedRanks> _recievedStaffList;
        private string _departmentId;
        private List<Lookup> _departmentList;
        private GenericRankScrollCollection _availableResourceRequiredList;
        private StaffCollectionViewModel _staffList;
        private bool _isSelectAll;
        /// <summary>
        /// Set by an add or a flagged removal and never reset, so Add stays enabled for the rest of
        /// the dialog's life even if nothing else changes.
        /// </summary>
        private bool _isMappedResourceListUpdated;
        private RelayCommand<IEnumerable<object>> _addResourceMappingCommand;
        private RelayCommand<IEnumerable<object>> _removeResourceMappingCommand;
        private RelayCommand _addCommand;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonAddEditStaffDialogViewModel"/> class.
        /// </summary>
        public CommonAddEditStaffDialogViewModel()
            : base("Staff List", "Staff List", null)
        {
            // At run time both collections are created in Refresh instead, since they need the
            // NavigationContext.
            if (IsInDesignMode)
            {
                StaffList = new StaffCollectionViewModel();
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The department whose ranks are offered; changing it reloads the available ranks.
        /// </summary>
        public string DepartmentId
        {
            get { return _departmentId; }
            set
            {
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

        public GenericRankScrollCollection AvailableResourceRequiredList
        {
            get { return _availableResourceRequiredList; }
            set { Set(() => AvailableResourceRequiredList, ref _availableResourceRequiredList, value); }
        }

        public StaffCollectionViewModel StaffList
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
                    SelectAllAction();
                }
            }
        }

        #endregion

        #region Commands

        public RelayCommand<IEnumerable<object>> AddResourceMappingCommand
        {
            // Created on first use; its CanAddResourceMapping predicate is evaluated again only
            // when the selection handlers raise a change.
            get { return _addResourceMappingCommand ?? (_addResourceMappingCommand = new RelayCommand<IEnumerable<object>>(AddResourceMapping, CanAddResourceMapping)); }
        }

        public RelayCommand<IEnumerable<object>> RemoveResourceMappingCommand
        {
            get { return _removeResourceMappingCommand ?? (_removeResourceMappingCommand = new RelayCommand<IEnumerable<object>>(RemoveResourceMapping, CanRemoveResourceMapping)); }
        }

        public RelayCommand AddCommand
        {
            get { return _addCommand ?? (_addCommand = new RelayCommand(Add, CanAdd)); }
        }

        #endregion

        #region Base Implementation

        protected override void Refresh(object parameter)
        {
            // Both collections exist before ExtractParameters runs: setting DepartmentId there
            // loads ranks into AvailableResourceRequiredList.
            AvailableResourceRequiredList = new GenericRankScrollCollection(NavigationContext);
            StaffList = new StaffCollectionViewModel(NavigationContext);
            ExtractParameters(parameter);
            SetStaffData();
        }

        /// <summary>
        /// The add-resource command is not raised here; SelectionChangeAction and SelectAllAction
        /// raise it when row selection changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_addCommand != null)
            {
                _addCommand.RaiseCanExecuteChanged();
            }
            if (_removeResourceMappingCommand != null)
            {
                _removeResourceMappingCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #endregion

        #region Methods

        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object> parameters)
            {
                // A dictionary without any of these keys throws at the indexer. Convert.ToString
                // turns a null department into an empty string, which is a new value, so the
                // department handler runs and clears the ranks without loading any.
                _parentId = Convert.ToString(parameters["ParentId"]);
                DepartmentId = Convert.ToString(parameters["DeparementId"]);
                _recievedStaffList = parameters["StaffList"] as List<TaskMappedRanks>;
            }
        }

        private void SetStaffData()
        {
            if (_recievedStaffList != null)
            {
                SetMappedRanks();
            }
            // Not awaited, so Refresh returns before departments arrive and DepartmentList fills
            // in later.
            Task departmentsTask = GetDepartments();
        }

        private async Task GetDepartments()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            List<Lookup> departments = null;
            // Only departments flagged as used in marine are requested.
            DepartmentFilter deptFilter = new DepartmentFilter { IsUsedInMarine = true };

            try
            {
                departments = await VMService.DataService.SSSharedAPI.GetDepartmentList(deptFilter, true, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled, null or empty result keeps the current DepartmentList.
            if (departments != null && departments.Any())
            {
                DepartmentList = new List<Lookup>(departments);
            }
        }

        /// <summary>
        /// Shows the received ranks as copies, so edits made here reach the caller only through Add.
        /// </summary>
        private void SetMappedRanks()
        {
            foreach (var mappedRank in _recievedStaffList)
            {
                TaskMappedRanks taskMappedRanks = new TaskMappedRanks
                {
                    TmrId = mappedRank.TmrId,
                    Rank = mappedRank.Rank,
                    RnkId = mappedRank.RnkId,
                    IsDeleted = mappedRank.IsDeleted,
                    ManHours = mappedRank.ManHours
                };
                // ExternalChanges lets an edit inside a row, such as man-hours, re-evaluate the
                // dialog's commands.
                StaffList.AddMappedRank(new TaskMappedRanksViewModel(taskMappedRanks, NavigationContext) { ExternalChanges = RaiseCommandChanges });
            }
        }

        /// <summary>
        /// Keeps the select-all box in step with the rows: true only when every available rank is
        /// selected.
        /// </summary>
        public void SelectionChangeAction()
        {
            // Written to the field, not the property, so the setter's SelectAllAction does not run
            // and overwrite the rows. Example: 3 ranks with 2 selected gives false; with 3
            // selected gives true; an empty list gives false.
            _isSelectAll = AvailableResourceRequiredList.Any() && !AvailableResourceRequiredList.Any(x => !x.IsSelected);
            RaisePropertyChanged(() => IsSelectAll);
            if (_addResourceMappingCommand != null)
            {
                _addResourceMappingCommand.RaiseCanExecuteChanged();
            }
        }

        private void SelectAllAction()
        {
            // Every row takes the new select-all value, so unticking the box deselects all ranks
            // as well.
            AvailableResourceRequiredList.ToList().ForEach(x => x.IsSelected = IsSelectAll);
            RaisePropertyChanged(() => IsSelectAll);
            if (_addResourceMappingCommand != null)
            {
                _addResourceMappingCommand.RaiseCanExecuteChanged();
            }
        }

        private bool CanAddResourceMapping(IEnumerable<object> selectedResource)
        {
            // The command argument is ignored; the selection is read from the rows' IsSelected
            // flags.
            return AvailableResourceRequiredList != null && AvailableResourceRequiredList.Any(x => x.IsSelected);
        }

        /// <summary>
        /// Adds the selected ranks to the staff list; when one of them is already there, none is
        /// added and the user is told.
        /// </summary>
        private void AddResourceMapping(IEnumerable<object> addResource)
        {
            if (AvailableResourceRequiredList != null && AvailableResourceRequiredList.Any())
            {
                var selectedResources = AvailableResourceRequiredList.Where(x => x.IsSelected).ToList();
                var selectedRankIds = selectedResources.Select(y => y.RankId).ToList();
                // Deleted rows are not counted, so a rank removed earlier can be added again as a
                // new row while its flagged row stays in the list.
                if (StaffList.Any(x => !x.IsDeleted && selectedRankIds.Contains(x.Entity.RnkId)))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Selected Rank(s) are already added to the staff. ");
                }
                else
                {
                    foreach (var rank in selectedResources)
                    {
                        TaskMappedRanks taskMappedRanks = new TaskMappedRanks
                        {
                            RnkId = rank.RankId,
                            Rank = rank.RankDescription
                        };
                        if (_recievedStaffList == null)
                        {
                            // Creating the list here lets RemoveResourceMapping later recognise
                            // ranks added in this dialog when no list was received.
                            _recievedStaffList = new List<TaskMappedRanks>();
                        }
                        _recievedStaffList.Add(taskMappedRanks);
                        // New rows carry only the rank id and description; TmrId and man-hours
                        // stay unset until the user fills them.
                        StaffList.AddMappedRank(new TaskMappedRanksViewModel(taskMappedRanks, NavigationContext) { ExternalChanges = RaiseCommandChanges });
                        _isMappedResourceListUpdated = true;
                        // Clearing the selection after adding stops the same ranks from being
                        // offered again by a second click.
                        rank.IsSelected = false;
                    }
                }
            }
            RaiseCommandChanges();
        }

        private bool CanRemoveResourceMapping(IEnumerable<object> selectedResource)
        {
            // Only rows with IsSelected set enable removal, although the rows to remove come from
            // the command argument.
            return StaffList != null && StaffList.Any(x => x.IsSelected);
        }

        /// <summary>
        /// Flags the removed ranks as deleted rather than dropping them, so the deletion travels
        /// back to the job.
        /// </summary>
        private void RemoveResourceMapping(IEnumerable<object> removeResource)
        {
            if (removeResource != null && _recievedStaffList != null)
            {
                // Only TaskMappedRanksViewModel items in the argument are used; their rank ids are
                // collected first.
                foreach (string id in removeResource.OfType<TaskMappedRanksViewModel>().Select(x => x.Entity.RnkId).ToList())
                {
                    // The first non-deleted row with that rank id is flagged, so a rank listed
                    // twice needs two removals.
                    var rank = StaffList.FirstOrDefault(x => x.RnkId == id && !x.IsDeleted);
                    if (rank != null && _recievedStaffList.Any(x => x.RnkId == id))
                    {
                        rank.IsDeleted = true;
                        _isMappedResourceListUpdated = true;
                    }
                }
            }
            RaiseCommandChanges();
        }

        private void OnSelectedDepartmentChanged()
        {
            // The existing collection is reused and emptied, so bindings to it stay valid across
            // department changes.
            if (AvailableResourceRequiredList != null)
            {
                AvailableResourceRequiredList.CleanupItems();
                AvailableResourceRequiredList.Clear();
            }
            else
            {
                AvailableResourceRequiredList = new GenericRankScrollCollection(NavigationContext);
            }
            if (!string.IsNullOrWhiteSpace(DepartmentId))
            {
                // Loading is left to the collection; the rows are wired when it reports them
                // through CollectionChanged below.
                AvailableResourceRequiredList.GetRanks(DepartmentId);
                // On each change of the collection every row gets SelectionChangeAction again, so
                // rows that arrive later also keep the select-all box in step.
                AvailableResourceRequiredList.CollectionChanged += (sender, eventArgs) =>
                {
                    if (AvailableResourceRequiredList != null)
                    {
                        AvailableResourceRequiredList.ToList().ForEach(x => x.RaiseSelectionChange = SelectionChangeAction);
                    }
                };
            }
        }

        private bool CanAdd()
        {
            // Besides an add or removal, any row with unsaved edits, such as changed man-hours,
            // enables Add.
            return _isMappedResourceListUpdated || (StaffList != null && StaffList.Any(x => x.IsDirty));
        }

        /// <summary>
        /// Validates the rows still in the list and, when all hold man-hours, sends the whole list
        /// (deleted rows included) to the job and closes.
        /// </summary>
        private void Add()
        {
            bool isValid = true;
            StaffList.Where(rank => !rank.IsDeleted).ToList().ForEach(rank =>
            {
                // Validate is called before the && so every live row is validated and can show its
                // error, even after an earlier row failed.
                isValid = rank.Validate() && isValid;
            });
            if (!isValid)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Man hours should be greater than zero.");
            }
            else
            {
                // Receivers must be registered for a List of TaskMappedRanks on _parentId; rows
                // added and then removed here are sent with IsDeleted set.
                Messenger.Default.Send(StaffList.Select(x => x.Entity).ToList(), _parentId);
                CloseAfterSave();
            }
        }

        #endregion

        #region Clean up

        /// <summary>
        /// Commands are dropped as well as collections, so a later use of a command getter builds a
        /// fresh command.
        /// </summary>
        public override void Cleanup()
        {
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
            _addResourceMappingCommand = null;
            _removeResourceMappingCommand = null;
            _addCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
