/*
 * Holds the editable list of crane rows for one vessel, wrapping each VesselCargoCrane in a
 * VesselCargoCraneViewModel. Rows come either from a list passed to the constructor or from
 * RefreshItems, which loads them through the vessel service by VesselId and appends them. Deleting
 * a row only sets its IsDeleted flag. TotalRowCount and IsMaximumRows count only rows that are not
 * flagged, and GetItems drops flagged rows that have no VccId before returning the dirty entities.
 * RaiseExternalCommandsChanges lets an owning screen re-check its own commands whenever this list
 * raises its command changes.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Icons;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Cargo
{
    public class CraneDetailsCollectionViewModel : BaseEditableCollection<VesselCargoCraneViewModel>
    {
        /// <summary>
        /// Assigns the backing field directly, so no property-changed notification fires for
        /// VesselId. A null or empty list leaves the collection empty, with no row selected and
        /// _isItemsEmpty still true.
        /// </summary>
        public CraneDetailsCollectionViewModel(INavigationContext context, string vesselId, IEnumerable<VesselCargoCrane> craneDetailsList) : base(context)
        {
            _vesselId = vesselId;
            if (craneDetailsList != null && craneDetailsList.Any())
            {
                AddRange(craneDetailsList.Select(x => new VesselCargoCraneViewModel(x, NavigationContext)));
                _isItemsEmpty = false;
                CheckIsMaximumRows();
                SelectedItem = Items.FirstOrDefault();
                RaiseCommandChanges();
            }

        }

        /// <summary>
        /// Unlike the other constructor, this one assigns through the VesselId property and loads
        /// no rows. The rows are expected to come later from RefreshItems.
        /// </summary>
        public CraneDetailsCollectionViewModel(INavigationContext navigationContext, string vesselId) : base(navigationContext)
        {
            VesselId = vesselId;
            OnInitialised();
        }

        /// <summary>
        /// Design-time constructor. The sample row is added only when IsInDesignMode is true, and
        /// the local constant named vesselId becomes the sample's SafeWorkingLoadPerCrane.
        /// </summary>
        public CraneDetailsCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            const int vesselId = 35;
            if (IsInDesignMode)
            {
                VesselCargoCraneViewModel designItem = new VesselCargoCraneViewModel
                    (
                    new VesselCargoCrane
                    {
                        CraneName = "Crane No. 1",
                        Description = "Cranes Description 1",
                        SafeWorkingLoadPerCrane = vesselId,
                    }, NavigationContext);

                Add(designItem);

                SelectedItem = Items.FirstOrDefault();
                CheckIsMaximumRows();
            }
        }

        /// <summary>
        /// Public delegate that the owning screen attaches to. It is invoked from
        /// RaiseCommandChanges before the base notification and set to null in Cleanup.
        /// </summary>
        public System.Action RaiseExternalCommandsChanges;

        private bool _isMaximumRows;

        /// <summary>
        /// Recomputed as true once six or more non-deleted rows exist. ExecuteDelete sets it back
        /// to false directly.
        /// </summary>
        public bool IsMaximumRows
        {
            get
            {
                return _isMaximumRows;
            }
            set
            {
                Set(() => IsMaximumRows, ref _isMaximumRows, value);
            }
        }

        private string _vesselId;
        public string VesselId
        {
            get
            {
                return _vesselId;
            }
            set
            {
                Set(() => VesselId, ref _vesselId, value);
            }
        }

        private string _vgtId;
        public string VgtId
        {
            get
            {
                return _vgtId;
            }
            set
            {
                Set(() => VgtId, ref _vgtId, value);
            }
        }

        private int _totalRowCount;
        public int TotalRowCount
        {
            get
            {
                return _totalRowCount;
            }
            set
            {
                Set(() => TotalRowCount, ref _totalRowCount, value);
            }
        }

        /// <summary>
        /// Starts true and is cleared only when a non-empty set of rows is added.
        /// </summary>
        bool _isItemsEmpty = true;
      

        /// <summary>
        /// The single context-menu entry is bound to the base DeleteCommand.
        /// </summary>
        protected override List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>()
            {
                new MenuItem
                {
                    Label = "Delete Crane",
                    Command = DeleteCommand,
                    Icon = new ResourceIcon("DeleteGeometry"),
                     EllipseSize = 16,
                }
            };
        }

        public override object Create()
        {
            VesselCargoCraneViewModel craneViewModel = new VesselCargoCraneViewModel(NavigationContext);
            // AddIsDirty is called at creation, so a new row takes part in the IsDirty checks used
            // by GetItems and by the owner's save rule before any field is edited.
            craneViewModel.AddIsDirty();

            return craneViewModel;
        }

        /// <summary>
        /// Clears the dirty marks on both the collection and the cancelled row. The oldValues
        /// argument is not used to restore fields here.
        /// </summary>
        protected override void Cancel(VesselCargoCraneViewModel item, IDictionary<string, object> oldValues)
        {
            RemoveIsDirty();

            if (item != null)
            {
                item.ClearIsDirty();
            }
        }

        /// <summary>
        /// Busy state is released in finally whether the call succeeds, is cancelled or throws. A
        /// cancellation is swallowed and leaves the list null, so nothing is added. Other
        /// exceptions still propagate after the finally block. Loaded rows are appended with
        /// AddRange and do not replace existing ones.
        /// </summary>
        public async override Task RefreshItems(CancellationToken token)
        {
            AddIsBusy();

            List<VesselCargoCrane> _cargoDetails = null;
            try
            {
                _cargoDetails = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselCargoCraneByVesselId(VesselId, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (_cargoDetails != null && _cargoDetails.Any())
            {
                AddRange((_cargoDetails.Select(x => new VesselCargoCraneViewModel(x, NavigationContext)).ToList()));
                _isItemsEmpty = false;
            }
            // Runs even when nothing was loaded, so the row limit and selection reflect whatever
            // rows the collection already held.
            CheckIsMaximumRows();
            SelectedItem = Items.FirstOrDefault();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Recomputes the row limit, trims the crane name and stamps the row with this collection's
        /// VesselId. For example, a name of " Crane A " is stored as "Crane A".
        /// </summary>
        protected override void UpdateItem(VesselCargoCraneViewModel item)
        {
            UpdateTotalRowCount();

            IsMaximumRows = TotalRowCount >= 6;

            if (item != null)
            {
                if (item.CraneName != null)
                {
                    item.CraneName = item.CraneName.Trim();
                }

                item.VesId = VesselId;
            }
        }

        /// <summary>
        /// A row counts as a duplicate when another row has a different ID, is not deleted and has
        /// an exactly equal name. string.Equals here is ordinal, so "Crane 1" and "crane 1" are not
        /// duplicates. Comparing ID stops a row from matching itself. The result is then whatever
        /// the row's own Validate returns, and a null row is invalid.
        /// </summary>
        protected override bool ValidateItem(VesselCargoCraneViewModel currentCrane, IDictionary<string, object> oldValues)
        {
            if (currentCrane != null)
            {
                if (Items != null && Items.Any())
                {
                    currentCrane.IsDuplicate = Items.Any(crane => crane.ID != currentCrane.ID && !crane.IsDeleted && string.Equals(crane.CraneName, currentCrane.CraneName));
                }

                return currentCrane.Validate();
            }
            else
                return false;
        }

        /// <summary>
        /// The row stays in Items with IsDeleted set. Selection moves to the first row still live,
        /// or to null when none remain.
        /// </summary>
        protected override void ExecuteDelete()
        {

            if (SelectedItem != null)
            {
                SelectedItem.IsDeleted = true;

                if (Items != null && Items.Any(x => !x.IsDeleted))
                {
                    SelectedItem = Items.FirstOrDefault(x => !x.IsDeleted);
                }
                else
                {
                    SelectedItem = null;
                }
            }

            UpdateTotalRowCount();
            IsMaximumRows = false;
        }


        /// <summary>
        /// The external callback runs before the base notification, so the owner's commands are
        /// refreshed on every command change here.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (RaiseExternalCommandsChanges != null)
            {
                RaiseExternalCommandsChanges();
            }

            base.RaiseCommandChanges();
        }

        private void OnInitialised()
        {
        }

        private void CheckIsMaximumRows()
        {
            UpdateTotalRowCount();

            IsMaximumRows = TotalRowCount >= 6;
        }

        /// <summary>
        /// The two steps must run in this order. Deleted rows without a VccId are removed first, so
        /// they never reach the returned list. Deleted rows that do have a VccId stay in Items and
        /// are returned when they are dirty.
        /// </summary>
        public List<VesselCargoCrane> GetItems()
        {
            // Deleting those items that are not in the database
            var toRemove = Items.Where(x=>x.VccId == null && x.IsDeleted).ToList();

            foreach (var item in toRemove)
            {
                Items.Remove(item);
            }

            // Get updates for those rows that need it
            return Items.Where(y=>y.IsDirty).Select(x => x.Entity).ToList();
        }

        /// <summary>
        /// For example, five rows with one flagged deleted gives a count of 4.
        /// </summary>
        private void UpdateTotalRowCount()
        {
            TotalRowCount = Items.Where(x => !x.IsDeleted).Count();
        }

        /// <summary>
        /// Detaches the owner's callback, then cleans up each row from a snapshot taken with ToList
        /// before clearing Items.
        /// </summary>
        public override void Cleanup()
        {
            if (RaiseExternalCommandsChanges != null)
            {
                RaiseExternalCommandsChanges = null;
            }

            if (Items != null)
            {
                Items.ToList().ForEach(x => x.Cleanup());
                Items.Clear();
            }

            base.Cleanup();
        }
    }
}
