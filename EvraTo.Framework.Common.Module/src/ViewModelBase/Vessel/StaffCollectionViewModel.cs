/*
 * Holds the staff rows (ranks with man-hours) mapped to a maintenance task as an editable
 * collection. It keeps a count and a man-hour total of the rows not flagged as deleted, and
 * deletes selected rows after a Yes/No confirmation. Rows added through AddMappedRankList or
 * AddMappedRank get two callbacks wired to this collection. A row's selection change refreshes the
 * select-all flag, and a delete-state change re-queries DeleteStaffCommand. Deletion flags rows
 * with IsDeleted instead of removing them, then recalculates the totals and invokes
 * StaffCollectionUpdated so an owner can react.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
    /// <summary>
    /// Vessel Channel Staff Collection View Model
    /// </summary>
    public partial class StaffCollectionViewModel : BaseEditableCollection<TaskMappedRanksViewModel>
    {
        #region Public Members
        /// <summary>
        /// Staff Collection Updated Event
        /// </summary>
        public Action StaffCollectionUpdated;
        #endregion

        #region Private Members
        /// <summary>
        /// The total number of rows
        /// </summary>
        private int _totalRowCount;
        /// <summary>
        /// The total man hours
        /// </summary>
        private int _totalManHours;
        /// <summary>
        /// Select all staff flag
        /// </summary>
        private bool _isSelectAllStaff;
        /// <summary>
        /// Delete Staff Command
        /// </summary>
        private RelayCommand _deleteStaffCommand;
        #endregion

        #region Public Properties
        /// <summary>
        /// Delete Staff Command
        /// </summary>
        public RelayCommand DeleteStaffCommand
        {
            get
            {
                // The command is created on first access and cached. Cleanup drops the cached
                // instance, so a later read builds a fresh command. Executing it opens the
                // confirmation dialog rather than deleting at once, and CanDeleteStaff enables it
                // only while at least one row is selected.
                return _deleteStaffCommand ?? (_deleteStaffCommand = new RelayCommand(ConfirmDelete, CanDeleteStaff));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The default constructor
        /// </summary>
        public StaffCollectionViewModel()
            : base(Services.Default.NavigationContext.DesignContext())
        {
            // Only the designer gets sample rows; at run time this constructor leaves the
            // collection empty. The five samples add up to 6+5+3+1+1 = 16 man-hours, but the
            // totals themselves are not computed here.
            if (IsInDesignMode)
            {
                Add(new TaskMappedRanksViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.TaskMappedRanks
                {
                    Rank = "Engineer",
                    ManHours = 6
                }, Services.Default.NavigationContext.DesignContext()));
                Add(new TaskMappedRanksViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.TaskMappedRanks
                {
                    Rank = "2nd Engineer",
                    ManHours = 5
                }, Services.Default.NavigationContext.DesignContext()));
                Add(new TaskMappedRanksViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.TaskMappedRanks
                {
                    Rank = "Painter",
                    ManHours = 3
                }, Services.Default.NavigationContext.DesignContext()));
                Add(new TaskMappedRanksViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.TaskMappedRanks
                {
                    Rank = "Super Intendent",
                    ManHours = 1
                }, Services.Default.NavigationContext.DesignContext()));
                Add(new TaskMappedRanksViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.TaskMappedRanks
                {
                    Rank = "Telecom Engineer",
                    ManHours = 1
                }, Services.Default.NavigationContext.DesignContext()));
            }
        }

        /// <summary>
        /// Creates an empty staff collection in the given navigation context.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public StaffCollectionViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        /// <summary>
        /// Creates the list holding the given staff rows.
        /// </summary>
        public StaffCollectionViewModel(List<TaskMappedRanksViewModel> staff, EvraTo.Framework.Common.Services.INavigationContext navigationContext)
            : this(navigationContext)
        {
            // A null list yields an empty collection. Rows added here get no selection or delete
            // callbacks. The totals stay at 0 until UpdateRowCounts and UpdateTotalManHours are
            // called, unlike rows added through AddMappedRankList.
            if (staff != null)
            {
                AddRange(staff);
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Initialise Context Menu
        /// </summary>
        /// <returns></returns>
        protected override List<MenuItem> InitialiseContextMenu()
        {
            // The single menu item is bound to the base class DeleteCommand rather than to
            // DeleteStaffCommand, so what it does is decided by the base class.
            return new List<MenuItem>
                    {
                        new MenuItem()
                            {
                                Label = "Delete Staff",
                                Command = DeleteCommand,
                                Icon = new ResourceIcon("DeleteGeometry")
                            }
                    };
        }

        /// <summary>
        /// Add Mapped Rank List
        /// </summary>
        /// <param name="mappedRankList"></param>
        public void AddMappedRankList(List<TaskMappedRanksViewModel> mappedRankList)
        {
            // Null or empty input adds nothing, but the totals below are still recalculated.
            if (mappedRankList != null
                && mappedRankList.Any())
            {
                // Plain assignment replaces any callback a row already carried, so passing the
                // same rows twice leaves each with one handler rather than two.
                mappedRankList.ToList().ForEach(rank =>
                {
                    rank.DeleteCommandChanges = RaiseStaffCommandChanges;
                    rank.SelectionChanged = RaiseSelectionChanged;
                });
                // Callbacks are wired before the rows join the collection, so a selection change
                // on any added row reaches this collection.
                AddRange(mappedRankList);
            }

            // Recounts after adding so the totals include the new rows; for example, adding rows
            // with 4 and null man-hours to an empty collection gives TotalRowCount 2 and
            // TotalManHours 4.
            UpdateRowCounts();
            UpdateTotalManHours();
        }

        /// <summary>
        /// Add Mapped Rank
        /// </summary>
        /// <param name="mappedRank"></param>
        public void AddMappedRank(TaskMappedRanksViewModel mappedRank)
        {
            // Unlike AddMappedRankList this uses +=, so adding the same row object twice
            // subscribes its callbacks twice and counts it twice. A null argument fails here
            // before anything is added.
            mappedRank.DeleteCommandChanges += RaiseStaffCommandChanges;
            mappedRank.SelectionChanged += RaiseSelectionChanged;
            Add(mappedRank);
            UpdateRowCounts();
            UpdateTotalManHours();
        }

        /// <summary>
        /// Update Row Counts
        /// </summary>
        public void UpdateRowCounts()
        {
            // Rows flagged IsDeleted stay in Items but are left out, so the count reflects only
            // rows still mapped.
            TotalRowCount = Items.Count(x => !x.IsDeleted);
        }

        /// <summary>
        /// Update Total Man Hours
        /// </summary>
        public void UpdateTotalManHours()
        {
            // A null ManHours counts as 0; with the design-time rows this gives 6+5+3+1+1 = 16.
            TotalManHours = Items.Where(staff => !staff.IsDeleted).Select(staff => staff.ManHours.GetValueOrDefault()).Sum();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Select ALl Staff Action
        /// </summary>
        private void SelectAllStaffAction()
        {
            // Applies the current IsSelectAllStaff value to every row not flagged deleted; deleted
            // rows keep whatever selection they had.
            if (IsSelectAllStaff)
            {
                Items.Where(staff => !staff.IsDeleted).Select(staff => staff).ToList().ForEach(staff => staff.IsSelected = true);
                // Forces the flag back to true after the loop, so the result does not depend on
                // anything a row callback wrote to the field meanwhile.
                _isSelectAllStaff = true;
            }
            else
            {
                Items.Where(staff => !staff.IsDeleted).Select(staff => staff).ToList().ForEach(staff => staff.IsSelected = false);
            }

            // Raised after the rows change so bound check boxes re-read the flag;
            // RaiseCommandChanges then lets the base class re-query its commands for the new
            // selection.
            RaisePropertyChanged(() => IsSelectAllStaff);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Can Delete Staff
        /// </summary>
        /// <returns></returns>
        private bool CanDeleteStaff()
        {
            // True once any row is selected; deleting clears IsSelected on every flagged row, so
            // the command disables again after a delete.
            return Items != null
                   && Items.Any(staff => staff.IsSelected);
        }

        /// <summary>
        /// Confirm Delete
        /// </summary>
        private void ConfirmDelete()
        {
            // Deletion waits for the dialog's Closed callback; nothing changes until the user
            // answers.
            DialogParameters parameter = new DialogParameters
            {
                Content = "Are you sure you want to delete the selected staff(s)?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = OnConfirmDeleteClosed
            };
            VMService.DialogService.Confirm(parameter);
        }

        /// <summary>
        /// On Confirm Delete Closed
        /// </summary>
        /// <param name="shouldDelete"></param>
        private void OnConfirmDeleteClosed(bool? shouldDelete)
        {
            // Equals on the boxed nullable is true only for a Yes answer. No (false) or a dialog
            // closed without an answer (null) leaves the rows untouched.
            if (Equals(shouldDelete, true))
            {
                DeleteStaff();
            }
        }

        /// <summary>
        /// Delete Staff
        /// </summary>
        private void DeleteStaff()
        {
            // Stops early when there is no Items list, since the query below would throw on it.
            if (Items == null) return;
            // The selection is copied to a list before any row is flagged, because flagging also
            // clears IsSelected and would change a live query.
            List<TaskMappedRanksViewModel> selectedTasksClients = Items.Where(staff => staff.IsSelected).ToList();

            if (selectedTasksClients != null
                && selectedTasksClients.Any())
            {
                // Rows are then found again by RnkId rather than by reference, so the row flagged
                // is the first undeleted row in Items with that RnkId, not necessarily the
                // selected row itself.
                List<string> selectedIdList = selectedTasksClients.Select(x => x.Entity.RnkId).ToList();

                if (Items != null
                    && Items.Any())
                {
                    // Each id flags one row, and saved rows (TmrId not null) are tried before new
                    // ones. Because a flagged row no longer matches !IsDeleted, two selected rows
                    // sharing an RnkId flag two different rows.
                    foreach (string id in selectedIdList)
                    {
                        TaskMappedRanksViewModel existingStaff =
                            Items.FirstOrDefault(
                                staff => staff.TmrId != null && staff.RnkId == id && !staff.IsDeleted);
                        if (existingStaff != null)
                        {
                            // The row stays in Items and only drops out of the totals. Clearing
                            // IsSelected keeps it out of CanDeleteStaff and the select-all check.
                            existingStaff.IsDeleted = true;
                            existingStaff.IsSelected = false;
                        }
                        else
                        {
                            // Fallback for rows not yet saved (TmrId null). They are flagged the
                            // same way rather than removed.
                            TaskMappedRanksViewModel newStaff =
                                Items.FirstOrDefault(
                                    newRank => newRank.TmrId == null && newRank.RnkId == id && !newRank.IsDeleted);
                            if (newStaff != null)
                            {
                                newStaff.IsDeleted = true;
                                newStaff.IsSelected = false;
                            }
                        }
                    }
                }

                // The owner is notified only when something was selected; the totals below are
                // recomputed either way.
                RaiseStaffCollectionUpdated();
            }

            UpdateRowCounts();
            UpdateTotalManHours();
        }

        /// <summary>
        /// Raise Staff Command Changes
        /// </summary>
        private void RaiseStaffCommandChanges()
        {
            // Reading the property creates the command on first use. RaiseCanExecuteChanged makes
            // bound controls call CanDeleteStaff again.
            if (DeleteStaffCommand != null)
            {
                DeleteStaffCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Raise Staff Collection Updated
        /// </summary>
        private void RaiseStaffCollectionUpdated()
        {
            // The callback is optional; with no subscriber, deletion still completes.
            if (StaffCollectionUpdated != null)
            {
                StaffCollectionUpdated();
            }
        }

        /// <summary>
        /// Raise Selection Changed
        /// </summary>
        private void RaiseSelectionChanged()
        {
            // True only when at least one undeleted row exists and every undeleted row is
            // selected. An empty or fully deleted collection gives false, and three undeleted rows
            // with two selected also gives false.
            _isSelectAllStaff = Items.Any(rank => !rank.IsDeleted)
                            && Items.Where(rank => !rank.IsDeleted)
                                .Select(undeletedRank => undeletedRank)
                                .All(undeletedRank => undeletedRank.IsSelected);
            RaisePropertyChanged(() => IsSelectAllStaff);
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Dropping the callback means the owner is no longer called after cleanup. The cached
            // command is cleared too, so a later read of DeleteStaffCommand creates a new one.
            if (StaffCollectionUpdated != null)
            {
                StaffCollectionUpdated = null;
            }
            _deleteStaffCommand = null;
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Set by UpdateRowCounts; the setter raises a change notification even when the value is
        /// unchanged.
        /// </summary>
        public int TotalRowCount
        {
            get { return _totalRowCount; }
            set
            {
                _totalRowCount = value;
                RaisePropertyChanged(() => TotalRowCount);
            }
        }

        /// <summary>
        /// Sum of ManHours over undeleted rows, set by UpdateTotalManHours.
        /// </summary>
        public int TotalManHours
        {
            get { return _totalManHours; }
            set
            {
                _totalManHours = value;
                RaisePropertyChanged(() => TotalManHours);
            }
        }

        /// <summary>
        /// The setter only stores the flag and notifies; it changes no row's selection.
        /// RaiseSelectionChanged keeps the field in step with the rows.
        /// </summary>
        public bool IsSelectAllStaff
        {
            get { return _isSelectAllStaff; }
            set
            {
                _isSelectAllStaff = value;
                RaisePropertyChanged(() => IsSelectAllStaff);
            }
        }
    }


}
