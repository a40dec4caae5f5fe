/*
 * Editable list of a job's task rows, each a JSATaskBreakdownEntityWrapper, ordered by a 1-based
 * SeqNo and chained to neighbours through PreviousTask/NextTask links. The owner sets
 * ProposedStartDate and EstimatedEndDate, and SetEntity copies each change into every row. Create,
 * delete, an edit commit (UpdateItem) and move up/down each renumber or reorder the rows and then
 * rebuild the neighbour links, which the move commands' CanExecute checks read. Changes that
 * matter to the owner are reported through the RaiseExternalCommandChanges callback passed at
 * construction, and Cleanup drops it.
 */
namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Threading.Tasks;

    using GalaSoft.MvvmLight.Command;

    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.ViewModel.Menu;


    /// <summary>
    /// Plugs into BaseEditableCollection through overrides for create, delete, update, cancel,
    /// validation and command refresh.
    /// </summary>
    public class TaskBreakdownCollectionViewModel : BaseEditableCollection<JSATaskBreakdownEntityWrapper>
    {
        #region Private Fields
       
        /// <summary>
        /// When this is null or blank, ExecuteDelete skips the rule that at least one task must
        /// remain.
        /// </summary>
        private string _jobId;   
        private string _vesselId;

        /// <summary>
        /// A running counter reused by Create, Cancel, UpdateItem and SetSequenceNumber; between
        /// those calls it is not a reliable row count.
        /// </summary>
        private int _sequenceNumber = 0;

        /// <summary>
        /// Snapshot taken by UpdateItem so the rows survive while the collection is cleared and
        /// refilled.
        /// </summary>
        private List<JSATaskBreakdownEntityWrapper> _items;

        private DateTime? _proposedStartDate;
        private bool _isInEditMode;
        private DateTime? _estimatedEndDate;

        #endregion

        #region Delegate

        /// <summary>
        /// ExecuteDelete and Cancel call this without a null check, so it must be set while they
        /// run; OnCollectionChanged does check for null, and Cleanup sets it to null.
        /// </summary>
        public Action RaiseExternalCommandChanges;

        #endregion

        #region Ctor

        public TaskBreakdownCollectionViewModel(INavigationContext navigationContext, string vesselId, string jobId, Action raiseExternalCommand)
            : base(navigationContext)
        {
            RaiseExternalCommandChanges = raiseExternalCommand;
            _vesselId = vesselId;
            _jobId = jobId;
        }

        #endregion

        #region Public properties

        public DateTime? ProposedStartDate
        {
            get => _proposedStartDate;
            set
            {
                // Set returns true only when the date actually changes, so assigning the same date
                // again leaves the rows' dates as they are.
                if(Set(() => ProposedStartDate, ref _proposedStartDate, value))
                {
                    RaiseCommandChanges();
                    SetEntity();
                }
            }
        }

        /// <summary>
        /// Read by SetEntity: when true, rows keep their own EstCompletionDateTime; when false,
        /// each row is reset to the job's estimated end date.
        /// </summary>
        public bool IsInEditMode
        {
            get => _isInEditMode;
            set => Set(() => IsInEditMode, ref _isInEditMode, value);
        }

        public DateTime? EstimatedEndDate
        {
            get => _estimatedEndDate;
            set
            {
                if(Set(() => EstimatedEndDate, ref _estimatedEndDate, value))
                {
                    RaiseCommandChanges();
                    SetEntity();
                }
            }
        }

        #endregion

        #region Commands

        private RelayCommand _moveUpCommand;

        /// <summary>
        /// Created lazily on first access; RaiseCommandChanges checks the backing fields so it does
        /// not create commands just to notify them.
        /// </summary>
        public RelayCommand MoveUpCommand => _moveUpCommand ?? (_moveUpCommand = new RelayCommand(MoveUp, CanMoveUp));

        private RelayCommand _moveDownCommand;

        public RelayCommand MoveDownCommand => _moveDownCommand ?? (_moveDownCommand = new RelayCommand(MoveDown, CanMoveDown));

        #endregion

        #region Protected methods

        protected override void ExecuteDelete()
        {
            if(!string.IsNullOrWhiteSpace(_jobId))
            {
                // With 2 rows, a delete leaves 1; with 1 row, the alert is shown and nothing is
                // removed.
                if(ItemsCount > 1)
                {
                    Remove(SelectedItem);
                    AddIsDirty();
                    RaiseExternalCommandChanges();
                    // Renumbering runs after Remove so the remaining rows become 1..n again;
                    // deleting row 2 of 3 turns old row 3 into row 2, linked to row 1.
                    SetSequenceNumber();
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, Messages.TaskDeletedMessage);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Alert, Messages.CannotRemoveTaskAlertMessage);
                }
            }
            else
            {
                Remove(SelectedItem);
                AddIsDirty();
                RaiseExternalCommandChanges();
                SetSequenceNumber();
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, Messages.TaskDeletedMessage);
            }
            
        }

        /// <summary>
        /// Does not reload anything and ignores the token; it only yields asynchronously, so the
        /// rows already present stay as they are.
        /// </summary>
        public override async Task RefreshItems(System.Threading.CancellationToken token)
        {
            await Task.Delay(1);
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // The owner and this list's commands are notified before the base handler runs.
            if(RaiseExternalCommandChanges != null)
            {
                RaiseExternalCommandChanges();
            }

            RaiseCommandChanges();
            base.OnCollectionChanged(e);
        }

        protected override void UpdateItem(JSATaskBreakdownEntityWrapper updatedItem)
        {
            // An edit commit renumbers every row by EstCompletionDateTime ascending, replacing any
            // manual move order. For example, dates 10:00, 08:00 and 09:00 become SeqNo 1 (08:00),
            // 2 (09:00) and 3 (10:00). Rows with no date sort first, and rows with equal dates
            // keep their existing order because OrderBy is stable.
            _sequenceNumber = 0;
            // The snapshot is needed because Clear empties Items before the rows are added back.
            _items = Items.ToList();
            Clear();
            foreach(var item in _items.OrderBy(x=>x.EstCompletionDateTime))
            {
                _sequenceNumber++;
                item.SeqNo = _sequenceNumber;
                Add(item);
            }
            // Rebuilds the neighbour links for the new numbering and refills the list in SeqNo
            // order.
            SortItemsBySequenceNumber();
            base.UpdateItem(updatedItem);
        }
        protected override List<MenuItem> InitialiseContextMenu()
        {
            return new List<Common.ViewModel.Menu.MenuItem>
            {
                new Common.ViewModel.Menu.MenuItem
                {
                    // Only this entry sets IsEnabled; the move entries leave it unset.
                    Label = "Remove Task",
                    Command = DeleteCommand,
                    Icon = new ResourceIcon("RemoveGeometry"),
                    IsEnabled = true,
                },
                new Common.ViewModel.Menu.MenuItem
                {
                    Label = "Move Up",
                    Command = MoveUpCommand,
                    Icon = new ResourceIcon("UpArrowGeometry")
                },
                new Common.ViewModel.Menu.MenuItem
                {
                    Label = "Move Down",
                    Command = MoveDownCommand,
                    Icon = new ResourceIcon("DownArrowGeometry")
                }
            };
        }

        public override object Create()
        {
            // A new row gets SeqNo ItemsCount + 1, so with 3 rows it becomes row 4 at the end;
            // Cancel takes the counter back down.
            _sequenceNumber = ItemsCount;
            _sequenceNumber++;
            AddIsDirty();
            var taskBreakdown = new JSATaskBreakdownEntityWrapper(NavigationContext, _vesselId)
            {
                SeqNo = _sequenceNumber,
                EstCompletionDateTime = EstimatedEndDate,
                EstimatedEndDate = EstimatedEndDate,
                ProposedStartDate = ProposedStartDate,
            };
            // Subscribing lets the row ask this list whether its completion time is out of order
            // relative to later rows.
            taskBreakdown.CheckEstimationDateInValid += CheckEstimationDateInValidOrNot;
            taskBreakdown.SetNewCrewId();
            return taskBreakdown;
        }

        protected override void Cancel(JSATaskBreakdownEntityWrapper item, IDictionary<string, object> oldValues)
        {
            // Undoes Create's counter increment; the dirty flag is cleared only if one was set,
            // and oldValues is not applied here.
            _sequenceNumber--;
            if(IsDirty)
            {
                RemoveIsDirty();
                RaiseExternalCommandChanges();
            }
        }

        protected override bool ValidateItem(JSATaskBreakdownEntityWrapper item, IDictionary<string, object> oldValues)
        {
            // A null item counts as invalid; otherwise the row's own Validate decides.
            if(item != null)
            {
                return item.Validate();
            }
            return false;
        }

        protected override void RaiseCommandChanges()
        {
            // Only commands that already exist are notified, so notifying never creates them.
            if(_moveUpCommand != null)
            {
                MoveUpCommand.RaiseCanExecuteChanged();
            }
            if(_moveDownCommand != null)
            {
                MoveDownCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }       

        /// <summary>
        /// A row is invalid when any non-deleted row with a higher SeqNo has an earlier completion
        /// time. For example, row 2 at 12:00 and row 3 at 11:00 flag row 2; row 3 is not flagged
        /// because only later rows are compared. Equal times pass because the comparison is strict,
        /// and a row with no date is never invalid.
        /// </summary>
        public bool CheckEstimationDateInValidOrNot(JSATaskBreakdownEntityWrapper detail)
        {
            var isInValid = false;

            if (detail.EstCompletionDateTime.HasValue && this.Where(y=> !y.IsDeleted).Any(x => x.SeqNo > detail.SeqNo && x.EstCompletionDateTime.HasValue && detail.EstCompletionDateTime.HasValue && x.EstCompletionDateTime.Value < detail.EstCompletionDateTime.Value))
            {
                isInValid = true;
            }
                        
            return isInValid;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Pushes the job's dates into every row; the list's IsInEditMode decides whether a row's
        /// own completion time is kept or reset.
        /// </summary>
        private void SetEntity()
        {
            if(this.Items != null && this.Items.Any())
            {
                foreach(var item in this.Items)
                {
                    item.EstimatedEndDate = EstimatedEndDate;
                    item.ProposedStartDate = ProposedStartDate;
                    item.EstCompletionDateTime = IsInEditMode ? item.EstCompletionDateTime : EstimatedEndDate;
                }
            }
        }

        /// <summary>
        /// Numbers the rows 1..n in their current list order, clearing each row's links and
        /// rebuilding them by looking up SeqNo − 1 and SeqNo + 1. A row later in the loop still
        /// carries its old number when an earlier row is processed, so the link to the following
        /// row is made when that row's turn comes, through its previous-task lookup.
        /// </summary>
        private void SetSequenceNumber()
        {
            _sequenceNumber = 0;
            foreach(var item in Items)
            {
                _sequenceNumber++;
                item.SeqNo = _sequenceNumber;

                item.PreviousTask = null;
                item.NextTask = null;
                if(this.Items != null && this.Items.Any())
                {
                    var previousTask = this.Items.FirstOrDefault(x => x.SeqNo == (_sequenceNumber - 1));

                    if(previousTask != null)
                    {
                        item.SetPreviousTask(previousTask);
                        previousTask.SetNextTask(item);
                    }

                    var nextTask = this.Items.FirstOrDefault(x => x.SeqNo == (_sequenceNumber + 1));

                    if(nextTask != null)
                    {
                        item.SetNextTask(nextTask);
                        nextTask.SetPreviousTask(item);
                    }
                }
            }
        }

        /// <summary>
        /// The first row has no PreviousTask, so Move Up is disabled for it; the links come from
        /// SetSequenceNumber and SortItemsBySequenceNumber.
        /// </summary>
        private bool CanMoveUp()
        {
            return SelectedItem != null && SelectedItem.PreviousTask != null;
        }

        private void MoveUp()
        {
            if(SelectedItem != null)
            {
                if(SelectedItem.PreviousTask!=null)
                {
                    // Swaps SeqNo with the previous row, then moves the selected row one place up
                    // in the list. For example, a selected row with SeqNo 3 at index 2 becomes
                    // SeqNo 2 and moves to index 1, and the other row becomes SeqNo 3.
                    var seqNo = SelectedItem.SeqNo;
                    SelectedItem.SeqNo = SelectedItem.PreviousTask.SeqNo;
                    SelectedItem.PreviousTask.SeqNo = seqNo;

                    int i = this.Items.IndexOf(SelectedItem);
                    int j = i - 1;
                    this.Items.RemoveAt(i);

                    this.Items.Insert(j, SelectedItem);
                    SortItemsBySequenceNumber();
                    // Re-selects by index after the sort has cleared and refilled the list, so the
                    // moved row stays selected.
                    SelectedItem = this.Items[j];
                }
            }
        }

        private bool CanMoveDown()
        {
            // The last row has no NextTask, so Move Down is disabled for it.
            return SelectedItem != null && SelectedItem.NextTask != null;
        }

        private void MoveDown()
        {
            if(SelectedItem != null)
            {
                if(SelectedItem.NextTask!=null)
                {
                // Mirrors MoveUp: swaps SeqNo with the next row, moves the selected row one place
                // down, re-sorts and re-selects it at its new index.
                var seqNo = SelectedItem.SeqNo;
                SelectedItem.SeqNo = SelectedItem.NextTask.SeqNo;
                SelectedItem.NextTask.SeqNo = seqNo;
                    int i = this.Items.IndexOf(SelectedItem);
                    int j = i + 1;
                    this.Items.RemoveAt(i);
                    this.Items.Insert(j, SelectedItem);
                SortItemsBySequenceNumber();
                    SelectedItem = this.Items[j];
            }
        }
        }

        /// <summary>
        /// Orders a snapshot by SeqNo, rebuilds each row's neighbour links from SeqNo ± 1 lookups,
        /// then replaces the list's contents with the snapshot. Where two rows share a SeqNo,
        /// FirstOrDefault links to the first match in the current list.
        /// </summary>
        private void SortItemsBySequenceNumber()
        {
            var items = Items.OrderBy(x => x.SeqNo).ToList();
            
                foreach(JSATaskBreakdownEntityWrapper taskBreakdownEntityWrapper in items) 
                {
                    taskBreakdownEntityWrapper.PreviousTask = null;
                    taskBreakdownEntityWrapper.NextTask = null;
                    if(Items != null && Items.Any())
                    {
                    var previousTask = this.Items.FirstOrDefault(x => x.SeqNo == (taskBreakdownEntityWrapper.SeqNo-1));

                    if(previousTask != null)
                    {
                        taskBreakdownEntityWrapper.SetPreviousTask(previousTask);
                        previousTask.SetNextTask(taskBreakdownEntityWrapper);
                    }

                    var nextTask = this.Items.FirstOrDefault(x => x.SeqNo == (taskBreakdownEntityWrapper.SeqNo+1));

                    if(nextTask != null)
                    {
                        taskBreakdownEntityWrapper.SetNextTask(nextTask);
                        nextTask.SetPreviousTask(taskBreakdownEntityWrapper);
                }
            }

                    // The completion-order check depends on SeqNo, so each row re-raises its
                    // validation after the numbering may have changed.
                    taskBreakdownEntityWrapper.RaiseEstimationDateValidationChange();
                }

            // Clear followed by AddRange leaves the list in SeqNo order, which the index-based
            // re-selection in MoveUp and MoveDown relies on.
            this.Clear();
            this.AddRange(items);
        }

        public override void Cleanup()
        {
            // Drops the owner's callback so this list no longer holds on to it, and releases the
            // UpdateItem snapshot, before the base cleanup runs.
            if(RaiseExternalCommandChanges != null)
            {
                RaiseExternalCommandChanges = null;
            }

            if(_items != null)
            {
                _items = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
