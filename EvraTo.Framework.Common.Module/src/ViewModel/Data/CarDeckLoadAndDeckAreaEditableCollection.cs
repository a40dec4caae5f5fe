/*
 * Editable collection of cargo hold and capacity rows for one vessel, used for car deck load and
 * deck area. Rows come either from the constructor or from RefreshItems, which fetches them for
 * VesselId from the vessel service. Deletion is soft: a row is marked IsDeleted, and TotalRowCount
 * counts only rows that are not deleted. UpdateItem trims hold names and stamps the vessel id,
 * ValidateItem flags duplicate hold names, and GetItems drops deleted rows that were never saved
 * before returning the dirty entities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class CarDeckLoadAndDeckAreaEditableCollection : BaseEditableCollection<VesselCargoContainerHoldsAndCapacityDimensionViewModel>
    {
        /// <summary>
        /// Invoked by RaiseCommandChanges before the base refresh, so the owner can update its own
        /// commands; when it is null, nothing is listening.
        /// </summary>
        public Action RaiseExternalCommandsChanges;

        private string _vgtId;
        private string _vesselId;
        private int _totalRowCount;

        public string VgtId
        {
            get { return _vgtId; }
            set { _vgtId = value; }
        }
        public string VesselId
        {
            get { return _vesselId; }
            private set { _vesselId = value; }
        }
        public int TotalRowCount
        {
            get { return _totalRowCount; }
            private set { _totalRowCount = value; }
        }
        public CarDeckLoadAndDeckAreaEditableCollection(INavigationContext context, string vesselId, IEnumerable<VesselCargoContainerHoldsAndCapacityDimension> carDeckLoadAndDeckArea) : base(context)
        {
            // VesselId is set first because UpdateItem and RefreshItems read it. With null or
            // empty input no row is added and nothing is selected, but TotalRowCount is still
            // computed and gives 0.
            VesselId = vesselId;
            if (carDeckLoadAndDeckArea != null && carDeckLoadAndDeckArea.Any())
            {
                AddRange(carDeckLoadAndDeckArea.Select(x => new VesselCargoContainerHoldsAndCapacityDimensionViewModel(x, this.NavigationContext,false, false,true)));
                SelectedItem = this.FirstOrDefault();
                RaiseCommandChanges();
            }
            UpdateTotalRowCount();
        }
        public CarDeckLoadAndDeckAreaEditableCollection(INavigationContext context, string vesselId) : this(context, vesselId, null)
        {
        }

        public CarDeckLoadAndDeckAreaEditableCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            int designLengthValue = 2100;
            // The sample row is added only in the designer, so at run time this constructor leaves
            // the collection empty with no vessel id.
            if (base.IsInDesignMode)
            {
                this.Add(new VesselCargoContainerHoldsAndCapacityDimensionViewModel(new VesselCargoContainerHoldsAndCapacityDimension { HoldName = "Deck No. 1", Bale = 300, Grain = 1.8f, Length = designLengthValue }, this.NavigationContext, false, true ,false));
                SelectedItem = this.FirstOrDefault();
            }
        }

        protected override List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>()
            {
                new MenuItem()
                {
                    Label = "Delete",
                    Command = DeleteCommand,
                    Icon = new ResourceIcon("DeleteGeometry"),
                    EllipseSize= 16d
                }
            };
        }
        protected override void ExecuteDelete()
        {
            // The row stays in Items with IsDeleted set. The selection moves to the first row that
            // is not deleted, or to null when none is left. The count update and the partial hook
            // run even when nothing was selected, and the hook call does nothing if no part of the
            // class implements it.
            if (this.SelectedItem != null)
            {
                SelectedItem.IsDeleted = true;
                if (Items != null && Items.Any(x => x.IsDeleted == false))
                {
                    SelectedItem = this.Items.FirstOrDefault(x => x.IsDeleted == false);
                }
                else
                {
                    SelectedItem = null;
                }
            }
            UpdateTotalRowCount();
            OnSuppressNotificationChanged();
        }
        protected override void UpdateItem(VesselCargoContainerHoldsAndCapacityDimensionViewModel item)
        {
            // Copies this collection's vessel id onto the edited row; a null hold name is left as
            // it is.
            UpdateTotalRowCount();
            if (item != null)
            {
                if (item.HoldName != null)
                {
                    item.HoldName = item.HoldName.Trim();
                }
                item.VesId = VesselId;
            }
        }
        public override async Task RefreshItems(CancellationToken token)
        {
            this.AddIsBusy();

            List<VesselCargoContainerHoldsAndCapacityDimension> _carDeckLoadAndDeckArea = null;

            // Busy state is removed in finally, so it is cleared on success, cancellation or
            // error. A cancellation is swallowed and leaves the list null, while any other
            // exception propagates once the busy state is cleared.
            try
            {
                _carDeckLoadAndDeckArea = await VMService.DataService.VesselServiceCoreAPI.GetVesselCargoHoldByVesselId(VesselId,token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();

            }
            // Fetched rows are appended to whatever the collection already holds. The selection
            // still resets to the first row, so after a cancellation it falls back to the rows
            // already there.
            if (_carDeckLoadAndDeckArea != null && _carDeckLoadAndDeckArea.Any())
            {
                this.AddRange(_carDeckLoadAndDeckArea.Select(x => new VesselCargoContainerHoldsAndCapacityDimensionViewModel(x, this.NavigationContext, false, false, true)).ToList());
            }
            SelectedItem = this.FirstOrDefault();
            RaiseCommandChanges();
            UpdateTotalRowCount();
        }
        public override object Create()
        {
            VesselCargoContainerHoldsAndCapacityDimensionViewModel vm = new VesselCargoContainerHoldsAndCapacityDimensionViewModel(this.NavigationContext,false , false, true);
            // A new row starts dirty, which GetItems requires before it returns a row.
            vm.AddIsDirty();
            return vm;
        }

        protected override void Cancel(VesselCargoContainerHoldsAndCapacityDimensionViewModel item, IDictionary<string, object> oldValues)
        {
            RemoveIsDirty();
            if (item != null)
            {
                item.ClearIsDirty();
            }
        }

        protected override bool ValidateItem(VesselCargoContainerHoldsAndCapacityDimensionViewModel item , IDictionary<string, object> oldValues)
        {
            if (item != null)
            {
                if (this.Items != null && this.Items.Any() )
                {
                    // The check skips the item itself by ID and skips deleted rows, and it
                    // compares hold names without regard to case. For example, "Deck No. 1" and
                    // "deck no. 1" on two rows with different IDs mark the edited row as a
                    // duplicate. A null item is never valid.
                    item.IsDuplicate = this.Items.Any(x => x.ID != item.ID && x.IsDeleted != true &&
                                                            string.Equals(x.HoldName, item.HoldName, StringComparison.OrdinalIgnoreCase) );
                }
                
                return item.Validate();
            }
            return false;
        }
        protected override void RaiseCommandChanges()
        {
            if (RaiseExternalCommandsChanges != null)
            {
                RaiseExternalCommandsChanges();
            }
            base.RaiseCommandChanges();
        }
        private void UpdateTotalRowCount()
        {
            // For example, three rows with one marked deleted give 2.
            TotalRowCount = Items.Where(x => x.IsDeleted != true).Count();
        }
        public List<VesselCargoContainerHoldsAndCapacityDimension> GetItems()
        {
            // Deleted rows with no VchId are removed from the collection outright, so they never
            // reach the result, while deleted rows that have a VchId stay. Of the remaining rows,
            // only dirty ones with an entity whose Breadth is null are returned, so a dirty
            // deleted row that has a VchId is returned too.
            var itemsToRemove = this.Items.Where(x => x.VchId == null && x.IsDeleted == true).ToList();
            foreach(var item in itemsToRemove)
            {
                this.Items.Remove(item);
            }

            var allItems = Items.Where(x => x.Entity != null && x.Entity.Breadth == null && x.IsDirty).Select(x => x.Entity).ToList();
            return allItems;
        }
        public override void Cleanup()
        {
            // Dropping the callback stops the owner from being called after cleanup.
            if (RaiseExternalCommandsChanges != null)
            {
                RaiseExternalCommandsChanges = null;
            }
            base.Cleanup();
        }
        partial void OnSuppressNotificationChanged();
    }
}
