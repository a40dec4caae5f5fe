/*
 * Keeps the editable list of task breakdown rows for one work order. The ProposedStartDate and
 * EstimatedEndDate set on the list are copied onto every row and onto each new row from Create,
 * rows are numbered by SeqNo, and TaskCount counts only rows not marked deleted. Deleting only
 * flags a row, and the owner learns of dirty-state changes through the ExternalCommandChanges
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    public class TaskBreakdownEditableCollectionViewModel : BaseEditableCollection<HotelDefectWorkOrderTaskBreakdownViewModel>
    {
        #region Fields

        private string _jobId;
        private string _vesselId;
        /// <summary>
        /// Last sequence number handed out; UpdateItem and SetSequenceNumber rebuild it, Create
        /// steps it up and Cancel steps it down.
        /// </summary>
        private int _sequenceNumber = 0;

        /// <summary>
        /// Snapshot of the rows taken by UpdateItem; Cleanup cleans up the rows held here.
        /// </summary>
        private List<HotelDefectWorkOrderTaskBreakdownViewModel> _items;

        private DateTime? _proposedStartDate;

        private bool _isInEditMode;

        private DateTime? _estimatedEndDate;
        private int _taskCount;

        #endregion Fields

        #region Action

        /// <summary>
        /// Callback for the owning view model, invoked when Create or a delete marks the list dirty
        /// and when Cancel clears it.
        /// </summary>
        public Action ExternalCommandChanges;

        #endregion Action

        #region Properties

        public DateTime? ProposedStartDate
        {
            get
            {
                return _proposedStartDate;
            }
            set
            {
                // Only a real change pushes the date onto the rows through SetEntity.
                if (Set(() => ProposedStartDate, ref _proposedStartDate, value))
                {
                    RaiseCommandChanges();
                    SetEntity();
                }
            }
        }

        public bool IsInEditMode
        {
            get
            {
                return _isInEditMode;
            }
            set
            {
                Set(() => IsInEditMode, ref _isInEditMode, value);
            }
        }

        public DateTime? EstimatedEndDate
        {
            get
            {
                return _estimatedEndDate;
            }
            set
            {
                if (Set(() => EstimatedEndDate, ref _estimatedEndDate, value))
                {
                    RaiseCommandChanges();
                    SetEntity();
                }
            }
        }

        public int TaskCount
        {
            get
            {
                return _taskCount;
            }
            set
            {
                Set(() => TaskCount, ref _taskCount, value);
            }
        }

        #endregion Properties

        #region Constructor

        public TaskBreakdownEditableCollectionViewModel(INavigationContext navigationContext, string vesselId)
            : base(navigationContext)
        {
            _vesselId = vesselId;
        }
        #endregion

        #region Functions
        /// <summary>
        /// Soft delete: the row stays in Items with IsDeleted set, so with three rows and one
        /// deleted TaskCount drops to 2.
        /// </summary>
        protected override void ExecuteDelete()
        {
            if (SelectedItem != null)
            {
                AddIsDirty();
                SelectedItem.IsDeleted = true;
                RaiseExternalCommandChanges();
                UpdateTaskCount();
            }
        }

        /// <summary>
        /// Rows are not reloaded here; the method only yields briefly.
        /// </summary>
        public override async Task RefreshItems(CancellationToken token)
        {
            await Task.Delay(1);
        }

        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            RaiseCommandChanges();
            UpdateTaskCount();
            base.OnCollectionChanged(e);
        }

        /// <summary>
        /// Rebuilds the list ordered by EstimatedCompletionDateTime and renumbers from 1; undated
        /// rows sort first, so rows dated the 5th, none and the 2nd get SeqNo 1 for the undated
        /// one, 2 for the 2nd and 3 for the 5th. Deleted rows are renumbered too.
        /// </summary>
        protected override void UpdateItem(HotelDefectWorkOrderTaskBreakdownViewModel updatedItem)
        {
            _sequenceNumber = 0;
            _items = Items.ToList();
            this.Clear();
            foreach (var item in _items.OrderBy(x => x.EstimatedCompletionDateTime))
            {
                _sequenceNumber++;
                item.SeqNo = _sequenceNumber;
                Add(item);
            }
            UpdateTaskCount();
            base.UpdateItem(updatedItem);
        }

        protected override List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>()
            {
                new MenuItem
                {
                    Label = "Remove Task",
                    Command = DeleteCommand,
                    Icon = new EvraTo.Framework.Common.Model.Icons.ResourceIcon("RemoveGeometry"),
                    IsEnabled = true
                }
            };
        }

        /// <summary>
        /// The next SeqNo follows ItemsCount, so a list of three rows gives the new row 4; the list
        /// is marked dirty before the row is added.
        /// </summary>
        public override object Create()
        {
            _sequenceNumber = ItemsCount;
            _sequenceNumber++;

            AddIsDirty();
            RaiseExternalCommandChanges();

            HotelDefectWorkOrderTaskBreakdownViewModel newObject = new HotelDefectWorkOrderTaskBreakdownViewModel(NavigationContext)
            {
                VesselId = _vesselId,
                SeqNo = _sequenceNumber,
                EstimatedCompletionDateTime = EstimatedEndDate,
                EstimatedEndDate=EstimatedEndDate,
                ProposedStartDate=ProposedStartDate
            };

            return newObject;
        }

        /// <summary>
        /// Undoes the step taken by Create and clears the row's dirty state; the owner is told only
        /// if the list was dirty.
        /// </summary>
        protected override void Cancel(HotelDefectWorkOrderTaskBreakdownViewModel item, IDictionary<string, object> oldValues)
        {
            _sequenceNumber--;
            if (item != null)
            {
                item.ClearIsDirty();
            }
            if (IsDirty)
            {
                RemoveIsDirty();
                RaiseExternalCommandChanges();
            }
        }

        /// <summary>
        /// A null item never passes validation.
        /// </summary>
        protected override bool ValidateItem(HotelDefectWorkOrderTaskBreakdownViewModel item, IDictionary<string, object> oldValues)
        {
            if (item != null)
                return item.Validate();
            return false;
        }

        /// <summary>
        /// Renumbers rows 1..n in their current order without sorting.
        /// </summary>
        public void SetSequenceNumber()
        {
            _sequenceNumber = 0;
            foreach (HotelDefectWorkOrderTaskBreakdownViewModel item in Items)
            {
                _sequenceNumber++;
                item.SeqNo = _sequenceNumber;
            }
        }

        private void SetEntity()
        {
            if (Items != null && Items.Any())
            {
                foreach (HotelDefectWorkOrderTaskBreakdownViewModel item in Items)
                {
                    // In edit mode each row keeps its own EstimatedCompletionDateTime; otherwise
                    // it is reset to EstimatedEndDate.
                    item.EstimatedEndDate = EstimatedEndDate;
                    item.ProposedStartDate = ProposedStartDate;
                    item.EstimatedCompletionDateTime = IsInEditMode ? item.EstimatedCompletionDateTime : EstimatedEndDate;
                }
            }
        }

        private void RaiseExternalCommandChanges()
        {
            ExternalCommandChanges?.Invoke();
        }

        public void UpdateTaskCount()
        {
            TaskCount = Items != null ? Items.Count(item => !item.IsDeleted) : 0;
        }

        /// <summary>
        /// Drops the callback and cleans up the rows from the last UpdateItem snapshot before the
        /// base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (ExternalCommandChanges != null)
            {
                ExternalCommandChanges = null;
            }

            if (_items != null)
            {
                if (_items.Any())
                    _items.ForEach(item => item.Cleanup());
                _items.Clear();
                _items = null;
            }
            base.Cleanup();
        }
        #endregion Functions
    }
}
