/*
 * Holds the third-party rows (positions with man-hours) mapped to a maintenance task as an
 * editable collection. It tracks a count and a man-hour total of the rows not flagged as deleted.
 * Rows added through AddMappedThirdPartyList or AddMappedRank get callbacks, so selection changes
 * refresh IsSelectAllThirdParty and delete-state changes re-query DeleteThirdPartyCommand. Setting
 * IsSelectAllThirdParty to a new value pushes that selection onto every undeleted row. Deleting
 * asks for a Yes/No confirmation, then flags saved rows, removes unsaved ones, recalculates the
 * totals and invokes ThirdPartyCollectionUpdated.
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
    /// Vessel Channel ThirdParty Collection View Model
    /// </summary>
    public partial class ThirdPartyCollectionViewModel : BaseEditableCollection<TaskMappedRanksViewModel>
    {
        #region Public Members
        /// <summary>
        /// ThirdParty Collection Updated Event
        /// </summary>
        public Action ThirdPartyCollectionUpdated;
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
        /// Select all ThirdParty flag
        /// </summary>
        private bool _isSelectAllThirdParty;
        /// <summary>
        /// Delete ThirdParty Command
        /// </summary>
        private RelayCommand _deleteThirdPartyCommand;
        #endregion

        #region Public Properties
        /// <summary>
        /// Delete ThirdParty Command
        /// </summary>
        public RelayCommand DeleteThirdPartyCommand
        {
            get
            {
                // The command is created on first access and cached; Cleanup drops it, so a later
                // read builds a new one. Executing it opens the confirmation dialog, and it is
                // enabled only while some row is selected.
                return _deleteThirdPartyCommand ?? (_deleteThirdPartyCommand = new RelayCommand(ConfirmDelete, CanDeleteThirdParty));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// A collection that starts empty, for the given navigation context.
        /// </summary>
        public ThirdPartyCollectionViewModel(Services.INavigationContext context)
            : base(context)
        {
        }

        /// <summary>
        /// The default constructor
        /// </summary>
        public ThirdPartyCollectionViewModel()
            : base(Services.Default.NavigationContext.DesignContext())
        {
            // Sample rows exist only in the designer; at run time the collection starts empty. The
            // samples add up to 16 man-hours, but the totals are not computed here.
            if (IsInDesignMode)
            {
                Add(new TaskMappedRanksViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.TaskMappedRanks
                {
                    ThirdPartyPosition = "Engineer",
                    ManHours = 6
                }, Services.Default.NavigationContext.DesignContext()));
                Add(new TaskMappedRanksViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.TaskMappedRanks
                {
                    ThirdPartyPosition = "2nd Engineer",
                    ManHours = 5
                }, Services.Default.NavigationContext.DesignContext()));
                Add(new TaskMappedRanksViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.TaskMappedRanks
                {
                    ThirdPartyPosition = "Painter",
                    ManHours = 3
                }, Services.Default.NavigationContext.DesignContext()));
                Add(new TaskMappedRanksViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.TaskMappedRanks
                {
                    ThirdPartyPosition = "Super Intendent",
                    ManHours = 1
                }, Services.Default.NavigationContext.DesignContext()));
                Add(new TaskMappedRanksViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.TaskMappedRanks
                {
                    ThirdPartyPosition = "Telecom Engineer",
                    ManHours = 1
                 }, Services.Default.NavigationContext.DesignContext()));
            }
        }

        /// <summary>
        /// Creates the list holding the given third-party rows.
        /// </summary>
        public ThirdPartyCollectionViewModel(List<TaskMappedRanksViewModel> thirdParties, EvraTo.Framework.Common.Services.INavigationContext navigationContext)
            : this(navigationContext)
        {
            // A null list gives an empty collection. Rows added here get no callbacks, and the
            // totals stay at 0 until UpdateRowCounts and UpdateTotalManHours run.
            if (thirdParties != null)
            {
                AddRange(thirdParties);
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
            // The menu item is bound to the base class DeleteCommand rather than
            // DeleteThirdPartyCommand, so its behaviour is decided by the base class.
            return new List<MenuItem>
                    {
                        new MenuItem()
                            {
                                Label = "Delete Third Party",
                                Command = DeleteCommand,
                                Icon = new ResourceIcon("DeleteGeometry")
                            }
                    };
        }

        /// <summary>
        /// Add Mapped ThirdParty List
        /// </summary>
        /// <param name="mappedThirdPartyList"></param>
        public void AddMappedThirdPartyList(List<TaskMappedRanksViewModel> mappedThirdPartyList)
        {
            // Null or empty input adds nothing, but the totals are still recalculated below.
            if (mappedThirdPartyList != null
                && mappedThirdPartyList.Any())
            {
                // Assignment replaces any earlier callback on each row, so passing the same rows
                // again does not double the handlers.
                mappedThirdPartyList.ToList().ForEach(rank =>
                {
                    rank.DeleteCommandChanges = RaiseThirdPartyCommandChanges;
                    rank.SelectionChanged = RaiseSelectionChanged;
                });
                // Callbacks are already wired when the rows join the collection.
                AddRange(mappedThirdPartyList);
            }

            // Recounts so the totals include the new rows; for example, rows with 2 and null
            // man-hours added to an empty collection give TotalRowCount 2 and TotalManHours 2.
            UpdateRowCounts();
            UpdateTotalManHours();
        }

        /// <summary>
        /// Add Mapped ThirdParty
        /// </summary>
        /// <param name="mappedRank"></param>
        public void AddMappedRank(TaskMappedRanksViewModel mappedRank)
        {
            // += adds to any existing handlers, so adding one row object twice subscribes twice
            // and counts it twice. A null argument fails here.
            mappedRank.DeleteCommandChanges += RaiseThirdPartyCommandChanges;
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
            // Flagged rows stay in Items but are not counted.
            TotalRowCount = Items.Count(x => !x.IsDeleted);
        }

        /// <summary>
        /// Update Total Man Hours
        /// </summary>
        public void UpdateTotalManHours()
        {
            // A null ManHours counts as 0.
            TotalManHours = Items.Where(thirdParty => !thirdParty.IsDeleted).Select(thirdParty => thirdParty.ManHours.GetValueOrDefault()).Sum();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Select ALl ThirdParty Action
        /// </summary>
        private void SelectAllThirdPartyAction()
        {
            // Reached from the IsSelectAllThirdParty setter only when Set reports a change, so the
            // flag already holds the new value here. Deleted rows keep their selection.
            if (IsSelectAllThirdParty)
            {
                Items.Where(staff => !staff.IsDeleted).Select(staff => staff).ToList().ForEach(staff => staff.IsSelected = true);
                // Forces the flag back to true after the loop, whatever row callbacks wrote to the
                // field meanwhile.
                _isSelectAllThirdParty = true;
            }
            else
            {
                Items.Where(staff => !staff.IsDeleted).Select(staff => staff).ToList().ForEach(staff => staff.IsSelected = false);
            }

            // Notifies bindings of the flag, then lets the base class re-query its commands for
            // the new selection.
            RaisePropertyChanged(() => IsSelectAllThirdParty);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Can Delete ThirdParty
        /// </summary>
        /// <returns></returns>
        private bool CanDeleteThirdParty()
        {
            // True once any row is selected. Deleting clears IsSelected on the affected rows, so
            // the command disables afterwards.
            return Items != null
                   && Items.Any(staff => staff.IsSelected);
        }

        /// <summary>
        /// Confirm Delete
        /// </summary>
        private void ConfirmDelete()
        {
            // Deletion waits for the dialog's Closed callback.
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
            // Only an explicit Yes (true) deletes; No or a null result leaves the rows untouched.
            if (Equals(shouldDelete, true))
            {
                DeleteThirdParty();
            }
        }

        /// <summary>
        /// Delete ThirdParty
        /// </summary>
        private void DeleteThirdParty()
        {
            // Stops early when there is no Items list.
            if (Items == null) return;
            // The selection is copied to a list first, because the loop below both clears
            // IsSelected and removes rows from Items.
            List<TaskMappedRanksViewModel> selectedThirdParty = Items.Where(staff => staff.IsSelected).ToList();

            if (selectedThirdParty != null
                && selectedThirdParty.Any())
            {
                // Each selected row is handled by reference, so exactly the rows the user picked
                // are affected.
                foreach (TaskMappedRanksViewModel thirdParty in selectedThirdParty)
                {
                    // A non-blank TmrId marks a saved row. It is flagged and kept, so it stays in
                    // Items but drops out of the totals.
                    if (thirdParty != null
                        && !string.IsNullOrWhiteSpace(thirdParty.TmrId))
                    {
                        thirdParty.IsDeleted = true;
                        thirdParty.IsSelected = false;
                    }
                    else
                    {
                        // Rows with a null, empty or whitespace TmrId are unsaved and are removed
                        // outright. Looping over the copied list rather than Items lets Remove run
                        // safely inside the loop.
                        thirdParty.IsSelected = false;
                        Remove(thirdParty);
                    }
                }

                // The owner is notified only when something was selected.
                RaiseThirdPartyCollectionUpdated();
            }

            // For example, deleting a selected saved row of 4 h and an unsaved row of 2 h from
            // rows totalling 10 h leaves the saved row flagged and the unsaved one gone.
            // TotalManHours becomes 4, and TotalRowCount drops by 2.
            UpdateRowCounts();
            UpdateTotalManHours();
        }

        /// <summary>
        /// Raise ThirdParty Command Changes
        /// </summary>
        private void RaiseThirdPartyCommandChanges()
        {
            // Reading the property creates the command if needed; bound controls then call
            // CanDeleteThirdParty again.
            if (DeleteThirdPartyCommand != null)
            {
                DeleteThirdPartyCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Raise ThirdParty Collection Updated
        /// </summary>
        private void RaiseThirdPartyCollectionUpdated()
        {
            // The callback is optional; deletion completes without a subscriber.
            if (ThirdPartyCollectionUpdated != null)
            {
                ThirdPartyCollectionUpdated();
            }
        }

        /// <summary>
        /// Raise Selection Changed
        /// </summary>
        private void RaiseSelectionChanged()
        {
            // The field is written directly rather than through the setter, because the setter
            // would call SelectAllThirdPartyAction and push the value back onto every row. For
            // example, deselecting one of three selected rows gives false here; through the setter
            // that would also deselect the other two.
            _isSelectAllThirdParty = Items.Any(rank => !rank.IsDeleted)
                            && Items.Where(rank => !rank.IsDeleted)
                                .Select(undeletedRank => undeletedRank)
                                .All(undeletedRank => undeletedRank.IsSelected);
            RaisePropertyChanged(() => IsSelectAllThirdParty);
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Dropping the callback stops the owner being called after cleanup. Clearing the
            // cached command makes a later read create a new one.
            if (ThirdPartyCollectionUpdated != null)
            {
                ThirdPartyCollectionUpdated = null;
            }
            _deleteThirdPartyCommand = null;
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Set by UpdateRowCounts; notifies even when unchanged.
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

        public bool IsSelectAllThirdParty
        {
            get { return _isSelectAllThirdParty; }
            set
            {
                // The MvvmLight Set stores the value, notifies, and returns true only when the
                // value changed, so setting the same value again leaves the rows alone.
                if (Set(() => IsSelectAllThirdParty, ref _isSelectAllThirdParty, value))
                    SelectAllThirdPartyAction();
            }
        }
    }
}
