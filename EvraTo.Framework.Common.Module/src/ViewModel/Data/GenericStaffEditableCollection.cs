/*
 * Keeps the list of crew ranks mapped to a scheduled task, with live totals of rows and man-hours
 * and a confirmed, soft delete of selected rows. Rows arrive through AddMappedRankList or
 * AddMappedRank, which point each row's delete-command and selection callbacks back at this
 * collection, so the delete button and the select-all flag follow the rows. Deleting marks rows
 * IsDeleted instead of removing them, so the counts, totals and select-all checks here all skip
 * deleted rows. Adds, item edits and deletes recompute the row count and man-hour total, and edits
 * and deletes also invoke StaffCollectionUpdated for the owner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using Menu = EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class GenericStaffEditableCollection : BaseEditableCollection<GenericScheduleTaskMappedRankViewModel>
    {
        #region Fields...
        /// <summary>
        /// Invoked with no arguments after an item edit, or after a delete with at least one
        /// selected row; cleared in Cleanup.
        /// </summary>
        public Action StaffCollectionUpdated;

        private int _totalRowCount;
        private int _totalManHours;
        private bool _isSelectAllStaff;

        private RelayCommand _deleteStaffCommand;
        #endregion

        #region Properties...
        public int TotalRowCount { get { return _totalRowCount; } private set { _totalRowCount = value; RaisePropertyChanged(() => TotalRowCount); } }
        public int TotalManHours { get { return _totalManHours; } private set { _totalManHours = value; RaisePropertyChanged(() => TotalManHours); } }
        public bool IsSelectAllStaff { get { return _isSelectAllStaff; } set { _isSelectAllStaff = value; RaisePropertyChanged(() => IsSelectAllStaff); } }
        /// <summary>
        /// Created on first access; enabled only while some row is selected, and runs
        /// ConfirmDelete, which asks first instead of deleting straight away.
        /// </summary>
        public RelayCommand DeleteStaffCommand { get { return _deleteStaffCommand ?? (_deleteStaffCommand = new RelayCommand(ConfirmDelete, CanDeleteStaff)); } }
        #endregion

        #region Constructors...
        /// <summary>
        /// The crew ranks of a scheduled task, in the view's navigation context.
        /// </summary>
        public GenericStaffEditableCollection(EvraTo.Framework.Common.Services.INavigationContext navigationContext) : base(navigationContext)
        {
        }

        /// <summary>
        /// Designer constructor: uses a design navigation context and, only in design mode, adds
        /// five sample rows with 6, 5, 3, 1 and 1 man-hours.
        /// </summary>
        public GenericStaffEditableCollection() : base(Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                Add(new GenericScheduleTaskMappedRankViewModel(new GenericScheduleTaskMappedRank()
                {
                    Rank = "Engineer",
                    ManHours = 6
                }, NavigationContext.DesignContext()));

                Add(new GenericScheduleTaskMappedRankViewModel(new GenericScheduleTaskMappedRank()
                {
                    Rank = "2nd Engineer",
                    ManHours = 5
                }, NavigationContext.DesignContext()));

                Add(new GenericScheduleTaskMappedRankViewModel(new GenericScheduleTaskMappedRank()
                {
                    Rank = "Painter",
                    ManHours = 3
                }, NavigationContext.DesignContext()));

                Add(new GenericScheduleTaskMappedRankViewModel(new GenericScheduleTaskMappedRank()
                {
                    Rank = "Super Intendent",
                    ManHours = 1
                }, NavigationContext.DesignContext()));

                Add(new GenericScheduleTaskMappedRankViewModel(new GenericScheduleTaskMappedRank()
                {
                    Rank = "Telecom Engineer",
                    ManHours = 1
                }, NavigationContext.DesignContext()));
            }
        }
        #endregion

        protected override List<Menu.MenuItem> InitialiseContextMenu()
        {
            return new List<Menu.MenuItem>
            {
                new Menu.MenuItem
                {
                    Label = "Delete Staff",
                    Command = DeleteCommand,
                    Icon = new EvraTo.Framework.Common.Model.Icons.ResourceIcon("DeleteGeometry")
                }
            };
        }

        /// <summary>
        /// The item's own Validate result decides whether the edit is accepted; oldValues is not
        /// consulted.
        /// </summary>
        protected override bool ValidateItem(GenericScheduleTaskMappedRankViewModel item, IDictionary<string, object> oldValues)
        {
            return item.Validate();
        }

        /// <summary>
        /// Returns an already completed task, so a refresh loads nothing; rows reach this
        /// collection only through the add methods.
        /// </summary>
        public override Task RefreshItems(CancellationToken token)
        {
            return Task.FromResult<GenericScheduleTaskMappedRankViewModel>(null);
        }

        /// <summary>
        /// After an item is updated, listeners hear of it before the totals are recomputed.
        /// </summary>
        protected override void UpdateItem(GenericScheduleTaskMappedRankViewModel item)
        {
            RaiseStaffCollectionUpdated();
            UpdateTotalManHours();
            UpdateRowCounts();
        }

        /// <summary>
        /// Re-evaluates whether the list's buttons are enabled.
        /// </summary>
        public void UpdateButtonEnabilities()
        {
            RaiseCommandChanges();
        }

        protected override void RaiseCommandChanges()
        {
            // Checks the field, not the property, so raising changes never creates the command as
            // a side effect.
            if (_deleteStaffCommand != null) { _deleteStaffCommand.RaiseCanExecuteChanged(); }
            base.RaiseCommandChanges();
        }

        #region Methods...
        public void AddMappedRankList(List<GenericScheduleTaskMappedRankViewModel> mappedRankList)
        {
            // A null or empty list adds nothing, but the totals below are still recomputed.
            if (mappedRankList != null && mappedRankList.Any())
            {
                mappedRankList.ToList().ForEach(rank =>
                {
                    // Plain assignment replaces any callbacks already on the row, whereas
                    // AddMappedRank chains them with +=.
                    rank.DeleteCommandChanges = RaiseStaffCommandChanges;
                    rank.SelectionChanged = RaiseSelectionChanged;
                });

                AddRange(mappedRankList);
            }

            UpdateRowCounts();
            UpdateTotalManHours();
        }

        public void AddMappedRank(GenericScheduleTaskMappedRankViewModel mappedRank)
        {
            mappedRank.DeleteCommandChanges += RaiseStaffCommandChanges;
            mappedRank.SelectionChanged += RaiseSelectionChanged;

            Add(mappedRank);

            UpdateRowCounts();
            UpdateTotalManHours();
        }

        public void UpdateRowCounts()
        {
            // Deleted rows stay in Items, so they are left out of the count.
            TotalRowCount = Items.Count(x => !x.IsDeleted);
        }

        public void UpdateTotalManHours()
        {
            // Missing man-hours count as zero; with rows of 6, 5 and a deleted 3, the total is 11.
            TotalManHours = Items.Where(staff => !staff.IsDeleted).Select(staff => staff).Sum(staff => staff.ManHours.GetValueOrDefault());
        }
        #endregion

        private void SelectAllStaffAction()
        {
            if (IsSelectAllStaff)
            {
                Items.Where(staff => !staff.IsDeleted).Select(staff => staff).ToList().ForEach(staff => staff.IsSelected = true);
                _isSelectAllStaff = true;
            }

            else
            {
                Items.Where(staff => !staff.IsDeleted).Select(staff => staff).ToList().ForEach(staff => staff.IsSelected = false);
            }

            RaisePropertyChanged(() => IsSelectAllStaff);
            RaiseCommandChanges();
        }

        private bool CanDeleteStaff()
        {
            return Items != null && Items.Any(staff => staff.IsSelected);
        }

        private void ConfirmDelete()
        {
            // The dialog returns at once, and the answer comes later through
            // OnConfirmDeleteClosed.
            var parameters = new DialogParameters
            {
                Content = "Are you sure you want to delete the selected staff(s)?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = OnConfirmDeleteClosed,
            };

            VMService.DialogService.Confirm(parameters);
        }

        private void OnConfirmDeleteClosed(bool? shouldDelete)
        {
            // A null answer, when the dialog closes without a choice, deletes nothing, and neither
            // does No.
            if (Equals(shouldDelete, true))
            {
                DeleteStaff();
            }
        }

        private void DeleteStaff()
        {
            if (Items == null) return;

            // Only selected rows are taken, and each is deleted by its rank id.
            var selectedRanks = Items.Where(staff => staff.IsSelected).ToList();
            if (selectedRanks != null && selectedRanks.Any())
            {
                // Ids are collected first, and the rows are then found again by id, so two
                // selected rows with the same rank id both get deleted on separate passes.
                var selectedIds = selectedRanks.Select(x => x.Entity.RnkId).ToList();
                if (Items != null && Items.Any())
                {
                    foreach (var id in selectedIds)
                    {
                        // Rows already saved with a TmrId are deleted before unsaved rows with the
                        // same rank id. For example, with saved A and unsaved B both of rank 2,
                        // the first id marks A and the second, finding no undeleted saved row,
                        // marks B.
                        var selectedTask = Items.FirstOrDefault(staff => staff.TmrId != null && staff.RnkId == id && !staff.IsDeleted);
                        if (selectedTask != null)
                        {
                            selectedTask.IsDeleted = true;
                            // Clearing the selection keeps the deleted row from enabling the
                            // delete command.
                            selectedTask.IsSelected = false;
                        }
                        else
                        {
                            var newSelectedTask = Items.FirstOrDefault(newRank => newRank.TmrId == null && newRank.RnkId == id && !newRank.IsDeleted);
                            if (newSelectedTask != null)
                            {
                                newSelectedTask.IsDeleted = true;
                                newSelectedTask.IsSelected = false;
                            }
                        }

                    }
                }

                // Called once after all selected rows are marked, not once for each row.
                RaiseStaffCollectionUpdated();
            }
            UpdateRowCounts();
            UpdateTotalManHours();
        }

        private void RaiseStaffCommandChanges()
        {
            // Goes through the property, so the command is created here if it does not exist yet.
            if (DeleteStaffCommand != null) { DeleteStaffCommand.RaiseCanExecuteChanged(); }
        }

        private void RaiseStaffCollectionUpdated()
        {
            if (StaffCollectionUpdated != null) { StaffCollectionUpdated(); }
        }

        private void RaiseSelectionChanged()
        {
            // Sets the field directly and then raises the notification. The Any guard makes an
            // empty or fully deleted list read as not all selected, since All alone would be true
            // for no rows.
            _isSelectAllStaff = Items.Any(rank => !rank.IsDeleted) && Items.Where(rank => !rank.IsDeleted).Select(undeletedRank => undeletedRank).All(undeletedRank => undeletedRank.IsSelected);
            RaisePropertyChanged(() => IsSelectAllStaff);
        }

        public override void Cleanup()
        {
            // Drops the owner's callback so it is no longer invoked after cleanup.
            if (StaffCollectionUpdated != null) { StaffCollectionUpdated = null; }
            // Clearing the field means a later access to DeleteStaffCommand builds a new command.
            _deleteStaffCommand = null;
            base.Cleanup();
        }
    }
}
