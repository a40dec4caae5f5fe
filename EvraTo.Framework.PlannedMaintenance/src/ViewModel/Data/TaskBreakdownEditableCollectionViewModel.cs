/*
 * Holds the editable list of task breakdown rows for one work planning item. The rows are seeded
 * from a saved list, else from a previous COW list, else from the work planning API. Deletion is
 * soft: rows stay in Items with IsDeleted set, and only active rows get sequence numbers, previous
 * and next links, and a place in TaskBreakdownItemCount. Move up and move down swap SeqNo with the
 * linked neighbour, then SortItemsBySequenceNumber rebuilds the collection in SeqNo order and
 * relinks every active row. Edits, deletes, cancels and collection changes call back to the owner
 * through the external callback and CheckBookmarkSectionIsValid, so the owner can refresh its own
 * commands and section validity.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Specialized;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using System.Threading;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class TaskBreakdownEditableCollectionViewModel : BaseEditableCollection<WorkPlanningTaskBreakdownResponseViewModel>
    {
        /// <summary>
        /// Owner callback invoked when rows change, are deleted or an edit is cancelled, so the
        /// owner can re-evaluate its commands; it is null after Cleanup.
        /// </summary>
        private Action _raiseExternalCommandChanges;
        /// <summary>
        /// Set by the owner and invoked alongside the external callback after each change, so the
        /// bookmark section's validity is rechecked.
        /// </summary>
        public Action CheckBookmarkSectionIsValid;

        /// <summary>
        /// Both IDs must be non-blank for RefreshItems to call the API; the vessel ID is also
        /// passed to every row view model.
        /// </summary>
        private string _workPlanningId;
        private string _vesselId;

        /// <summary>
        /// Seed lists checked in order by RefreshItems; the first non-empty one is used instead of
        /// fetching.
        /// </summary>
        private List<WorkPlanningTaskBreakdownResponse> _savedTaskBreakdownList;
        private List<WorkPlanningTaskBreakdownResponse> _previousCOWTaskBreakdownList;
        private int _taskBreakdownItemCount;

        private RelayCommand _moveUpCommand;
        private RelayCommand _moveDownCommand;

        /// <summary>
        /// Number of rows not marked deleted, kept current by UpdateItemsCount; Create derives the
        /// next SeqNo from it.
        /// </summary>
        public int TaskBreakdownItemCount
        {
            get { return _taskBreakdownItemCount; }
            set { Set(() => TaskBreakdownItemCount, ref _taskBreakdownItemCount, value); }
        }

        /// <summary>
        /// Created lazily on first access; RaiseCommandChanges checks the backing fields so it does
        /// not force creation.
        /// </summary>
        public RelayCommand MoveUpCommand => _moveUpCommand ?? (_moveUpCommand = new RelayCommand(MoveUp, CanMoveUp));

        public RelayCommand MoveDownCommand => _moveDownCommand ?? (_moveDownCommand = new RelayCommand(MoveDown, CanMoveDown));

        public TaskBreakdownEditableCollectionViewModel(INavigationContext navigationContext, string vesselId, string workPlanningId, Action raiseExternalCommand, List<WorkPlanningTaskBreakdownResponse> savedTaskBreakdownList, List<WorkPlanningTaskBreakdownResponse> previousCOWTaskBreakdownList) : base(navigationContext)
        {
            _raiseExternalCommandChanges = raiseExternalCommand;
            _vesselId = vesselId;
            _workPlanningId = workPlanningId;
            _savedTaskBreakdownList = savedTaskBreakdownList;
            _previousCOWTaskBreakdownList = previousCOWTaskBreakdownList;
        }

        /// <summary>
        /// Adds rows without clearing existing ones first. A cancelled API call is swallowed and
        /// leaves nothing added; other exceptions propagate.
        /// </summary>
        public async override Task RefreshItems(CancellationToken token)
        {
            List<WorkPlanningTaskBreakdownResponse> taskbreakdownList = null;
            if (_savedTaskBreakdownList != null && _savedTaskBreakdownList.Any())
            {
                taskbreakdownList = _savedTaskBreakdownList;
            }
            else if (_previousCOWTaskBreakdownList != null && _previousCOWTaskBreakdownList.Any())
            {
                taskbreakdownList = _previousCOWTaskBreakdownList;
            }
            else
            {
                try
                {
                    if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_workPlanningId))
                    {
                        taskbreakdownList = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningTaskBreakdown(_vesselId, _workPlanningId, token);
                    }
                }
                catch (OperationCanceledException) { }
            }

            if (taskbreakdownList != null && taskbreakdownList.Any())
            {
                // Each response is wrapped in a row view model, then sorting assigns the previous
                // and next links that MoveUp and MoveDown depend on.
                AddRange(taskbreakdownList.Select(x => new WorkPlanningTaskBreakdownResponseViewModel(x, NavigationContext, _vesselId)));
                SortItemsBySequenceNumber();
            }
        }

        protected override bool CanDelete()
        {
            // A row already marked deleted cannot be deleted again.
            return base.CanDelete() && SelectedItem.IsDeleted == false;
        }

        protected override void ExecuteDelete()
        {
            // Soft delete: the row stays in Items and only drops out of numbering, links and the
            // count.
            SelectedItem.IsDeleted = true;

            AddIsDirty();
            _raiseExternalCommandChanges?.Invoke();
            CheckBookmarkSectionIsValid?.Invoke();

            // Renumbering must follow the flag change so the deleted row is skipped and the gap
            // closes, e.g. A=1, B=2, C=3 with B deleted gives A=1, C=2.
            SetSequenceNumber();

            // Clearing the selection leaves no deleted row behind for the delete and move commands
            // to act on.
            SelectedItem = null;
            VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, "Task deleted successfully.");
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // On each collection change, notifies the owner, refreshes move command states and
            // recounts before the base handling runs.
            _raiseExternalCommandChanges?.Invoke();
            CheckBookmarkSectionIsValid?.Invoke();

            RaiseCommandChanges();
            UpdateItemsCount();
            base.OnCollectionChanged(e);
        }

        protected override void UpdateItem(WorkPlanningTaskBreakdownResponseViewModel updatedItem)
        {
            // A committed edit is revalidated, then the list is resorted because SeqNo may have
            // changed, and the count is recomputed.
            updatedItem?.Validate();
            SortItemsBySequenceNumber();
            UpdateItemsCount();
        }

        protected override List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>()
            {
                new MenuItem()
                    {
                        Label = "Remove Task",
                        Command = DeleteCommand,
                        Icon = new ResourceIcon("RemoveGeometry"),
                        IsEnabled = true
                    },
                new MenuItem()
                    {
                        Label ="Move Up",
                        Command = MoveUpCommand,
                        Icon = new ResourceIcon("UpArrowGeometry"),
                    },
                new MenuItem()
                    {
                        Label ="Move Down",
                        Command = MoveDownCommand,
                        Icon = new ResourceIcon("DownArrowGeometry"),
                    }
            };
        }

        public override object Create()
        {
            // Next number is the active count plus one, e.g. three active rows give SeqNo 4;
            // deleted rows are not counted. The new row is returned, not added here.
            var newTaskNumber = TaskBreakdownItemCount;
            newTaskNumber++;

            AddIsDirty();

            var newTaskVm = new WorkPlanningTaskBreakdownResponseViewModel(new WorkPlanningTaskBreakdownResponse(), NavigationContext, _vesselId)
            {
                SeqNo = newTaskNumber
            };

            return newTaskVm;
        }

        protected override void Cancel(WorkPlanningTaskBreakdownResponseViewModel item, IDictionary<string, object> oldValues)
        {
            // Only a dirty collection is reset and announced; cancelling on a clean one does
            // nothing.
            if (IsDirty)
            {
                RemoveIsDirty();
                _raiseExternalCommandChanges?.Invoke();
                CheckBookmarkSectionIsValid?.Invoke();
            }
        }

        protected override bool ValidateItem(WorkPlanningTaskBreakdownResponseViewModel item, IDictionary<string, object> oldValues)
        {
            // A null item fails validation; otherwise the row's own Validate result decides.
            return item != null ? item.Validate() : false;
        }

        protected override void RaiseCommandChanges()
        {
            // Checking the backing fields avoids creating the commands through their lazy
            // properties just to raise change notifications.
            if (_moveUpCommand != null)
            {
                MoveUpCommand.RaiseCanExecuteChanged();
            }

            if (_moveDownCommand != null)
            {
                MoveDownCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        #region SequenceNumberLogic

        /// <summary>
        /// Renumbers active rows 1..n in their current Items order, skipping deleted ones, then
        /// relinks them. Lookups by SeqNo run while later rows may still hold their old number, so
        /// a next link set from a stale value is replaced when the correct row is reached and links
        /// back to this one.
        /// </summary>
        private void SetSequenceNumber()
        {
            int sequenceNumber = 0;

            foreach (var task in Items)
            {
                if (task.IsDeleted == false)
                {
                    sequenceNumber++;
                    task.SeqNo = sequenceNumber;
                    // Links are cleared first so a row with no active neighbour ends with a null
                    // link, which disables the matching move command.
                    task.PreviousTask = null;
                    task.NextTask = null;

                    if (Items != null && Items.Any())
                    {
                        var previousTask = Items.FirstOrDefault(x => x.SeqNo == (sequenceNumber - 1) && x.IsDeleted == false);
                        if (previousTask != null)
                        {
                            task.SetPreviousTask(previousTask);
                            previousTask.SetNextTask(task);
                        }

                        var nextTask = Items.FirstOrDefault(x => x.SeqNo == (sequenceNumber + 1) && x.IsDeleted == false);
                        if (nextTask != null)
                        {
                            task.SetNextTask(nextTask);
                            nextTask.SetPreviousTask(task);
                        }
                    }
                }
            }

            UpdateItemsCount();
        }
      
        private bool CanMoveUp()
        {
            // Requires an active selected row with an active predecessor, so the first active row
            // cannot move up.
            return SelectedItem != null && SelectedItem.IsDeleted == false && SelectedItem.PreviousTask != null;
        }

        private void MoveUp()
        {
            if (SelectedItem != null && SelectedItem.IsDeleted == false && SelectedItem.PreviousTask != null)
            {
                // Swap numbers with the predecessor, e.g. selected 3 and previous 2 become 2 and
                // 3.
                var tempSeqNo = SelectedItem.SeqNo;
                SelectedItem.SeqNo = SelectedItem.PreviousTask.SeqNo;
                SelectedItem.PreviousTask.SeqNo = tempSeqNo;

                var movedTask = SelectedItem;
                var selectedItemIndex = Items.IndexOf(movedTask);
                var newItemIndex = selectedItemIndex - 1;

                // The row also moves one index earlier; the sort that follows orders by SeqNo
                // anyway, so the final position follows the swapped numbers even if a deleted row
                // sits between.
                Items.RemoveAt(selectedItemIndex);
                Items.Insert(newItemIndex, movedTask);

                SortItemsBySequenceNumber();

                // Selection is set again after the collection is rebuilt so the moved row stays
                // selected for repeated moves.
                SelectedItem = movedTask;
            }
        }

        private bool CanMoveDown()
        {
            // Mirror of CanMoveUp: the last active row has no NextTask.
            return SelectedItem != null && SelectedItem.IsDeleted == false && SelectedItem.NextTask != null;
        }

        private void MoveDown()
        {
            if (SelectedItem != null && SelectedItem.IsDeleted == false && SelectedItem.NextTask != null)
            {
                // E.g. selected 2 and next 3 become 3 and 2; the row then shifts one index later
                // and the sort settles its place.
                var tempSeqNo = SelectedItem.SeqNo;
                SelectedItem.SeqNo = SelectedItem.NextTask.SeqNo;
                SelectedItem.NextTask.SeqNo = tempSeqNo;

                var movedTask = SelectedItem;
                var selectedItemIndex = Items.IndexOf(movedTask);
                var newItemIndex = selectedItemIndex + 1;

                Items.RemoveAt(selectedItemIndex);
                Items.Insert(newItemIndex, movedTask);

                SortItemsBySequenceNumber();

                SelectedItem = movedTask;
            }
        }

        /// <summary>
        /// Sorts the items by sequence number and relinks each active task with its previous and next task.
        /// </summary>
        private void SortItemsBySequenceNumber()
        {
            // OrderBy is stable, so rows with equal SeqNo keep their relative order; deleted rows
            // keep their last number and sort among the active ones.
            var sortedItems = Items.OrderBy(x => x.SeqNo).ToList();

            foreach (var task in sortedItems)
            {
                if (task.IsDeleted == false)
                {
                    task.PreviousTask = null;
                    task.NextTask = null;

                    if (Items != null && Items.Any())
                    {
                        // Neighbours are found by SeqNo plus or minus one among active rows only,
                        // so a deleted row never appears in a link.
                        var previousTask = Items.FirstOrDefault(x => x.SeqNo == (task.SeqNo - 1) && x.IsDeleted == false);
                        if (previousTask != null)
                        {
                            task.SetPreviousTask(previousTask);
                            previousTask.SetNextTask(task);
                        }

                        var nextTask = Items.FirstOrDefault(x => x.SeqNo == (task.SeqNo + 1) && x.IsDeleted == false);
                        if (nextTask != null)
                        {
                            task.SetNextTask(nextTask);
                            nextTask.SetPreviousTask(task);
                        }
                    }
                }
            }

            // The contents are replaced by the sorted copy, so Items ends in SeqNo order.
            Clear();
            AddRange(sortedItems);
        }

        #endregion


        private void UpdateItemsCount()
        {
            // Deleted rows are excluded; an empty collection gives 0.
            TaskBreakdownItemCount = Items != null && Items.Any() ? Items.Where(x => x.IsDeleted == false).Count() : 0;
        }

        public override void Cleanup()
        {
            if (_raiseExternalCommandChanges != null)
            {
                _raiseExternalCommandChanges = null;
            }

            if (CheckBookmarkSectionIsValid != null)
            {
                CheckBookmarkSectionIsValid = null;
            }

            if (_savedTaskBreakdownList != null)
            {
                // Emptying this list also empties the caller's list, because the constructor
                // stored the same instance.
                _savedTaskBreakdownList.Clear();
                _savedTaskBreakdownList = null;
            }

            // Dropping the command fields means a later access builds new commands.
            _moveUpCommand = null;
            _moveDownCommand = null;

            base.Cleanup();
        }
    }
}
