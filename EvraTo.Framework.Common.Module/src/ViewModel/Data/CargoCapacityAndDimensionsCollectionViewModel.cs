/*
 * Holds the editable rows of cargo hold capacities and dimensions for one vessel. Rows are built
 * from entities that have a Breadth, and a flag is kept that turns on at 30 or more non-deleted
 * rows. Deleting only marks a row as deleted. GetItems later drops new rows that were deleted and
 * hands back the dirty entities. Validation marks hold names that repeat among live rows, and
 * command-state changes are also sent to an outside callback until Cleanup detaches it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class CargoCapacityAndDimensionsCollectionViewModel : BaseEditableCollection<VesselCargoContainerHoldsAndCapacityDimensionViewModel>
    {
        /// <summary>
        /// Outside callback that RaiseCommandChanges runs before the base command refresh. Cleanup
        /// sets it to null.
        /// </summary>
        public Action RaiseExternalCommandChanges;

        private bool _isMaximumRows = false;
        /// <summary>
        /// True once TotalRowCount reaches 30. It raises a change notice only when the value really
        /// changes.
        /// </summary>
        public bool IsMaximumRows
        {
            get { return _isMaximumRows; }
            set
            {
                if (_isMaximumRows != value)
                {
                    _isMaximumRows = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsMaximumRows"));
                }
            }
        }

        private string _vgtId;
        /// <summary>
        /// Unlike the other properties, setting this raises no change notice.
        /// </summary>
        public string VgtId
        {
            get { return _vgtId; }
            set { _vgtId = value; }
        }

        private string _vesselId;
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                if (_vesselId != value)
                {
                    _vesselId = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("VesselId"));
                }
            }
        }
        // Track if items are empty
        private bool _isItemsEmpty = true;

        private int _totalRowCount;
        /// <summary>
        /// Number of rows not marked deleted, kept up to date by UpdateTotalRowCount.
        /// </summary>
        public int TotalRowCount
        {
            get { return _totalRowCount; }
            set
            {
                if (_totalRowCount != value)
                {
                    _totalRowCount = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("TotalRowCount"));
                }
            }
        }

        /// <summary>
        /// Null or empty input leaves the list empty with nothing selected. Otherwise rows with a
        /// null Breadth are dropped: for example, three entities where one lacks a Breadth give two
        /// rows and a TotalRowCount of 2. The first row is then selected and the commands are
        /// refreshed.
        /// </summary>
        public CargoCapacityAndDimensionsCollectionViewModel(INavigationContext context, string vesselId, IEnumerable<VesselCargoContainerHoldsAndCapacityDimension> cargoCapacityAndDimensions) : base(context)
        {
            VesselId = vesselId;

            if (cargoCapacityAndDimensions != null)
            {
                if (cargoCapacityAndDimensions.Any())
                {
                    // Filter items where Breadth is not null
                    cargoCapacityAndDimensions = cargoCapacityAndDimensions.Where(x => x.Breadth != null).ToList();
                    AddRange(cargoCapacityAndDimensions.Select(x => new VesselCargoContainerHoldsAndCapacityDimensionViewModel(x, NavigationContext, true)));
                    // Set IsItemsEmpty based on whether items are added
                    if (cargoCapacityAndDimensions.Any())
                    {
                        // Stays true when every entity lacked a Breadth.
                        _isItemsEmpty = false;
                    }
                    CheckIsMaximumRows();
                    SelectedItem = Items.FirstOrDefault();
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Adds no rows and runs the OnInitialised partial hook.
        /// </summary>
        public CargoCapacityAndDimensionsCollectionViewModel(INavigationContext navigationContext, string vesselId) : base(navigationContext)
        {
            this.VesselId = vesselId;
            OnInitialised();
        }

        /// <summary>
        /// Builds one sample hold, but only in design mode. At run time the list stays empty.
        /// </summary>
        public CargoCapacityAndDimensionsCollectionViewModel() : base(Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                var sampleHold = new VesselCargoContainerHoldsAndCapacityDimensionViewModel(
                    new VesselCargoContainerHoldsAndCapacityDimension
                    {
                        Bale= 1111,
                        Breadth=232.12M,
                        Grain = 9988,
                        HoldName = "Hold No. 1",
                        Length=3349.23M,
                        IsUpperWingTankFeeding = 1,
                    }, NavigationContext, true
                );

                Add(sampleHold);
                SelectedItem = Items.FirstOrDefault();
                CheckIsMaximumRows();
            }
        }

        /// <summary>
        /// Clears the dirty state on both the collection and the item that was cancelled.
        /// </summary>
        protected override void Cancel(VesselCargoContainerHoldsAndCapacityDimensionViewModel item, IDictionary<string, object> oldValues)
        {
            RemoveIsDirty();
            if (item != null)
            {
                item.ClearIsDirty();
            }
           
        }

        /// <summary>
        /// Each new row carries the current vessel id and starts dirty, so GetItems returns it once
        /// it has a Breadth.
        /// </summary>
        public override object Create()
        {
            VesselCargoContainerHoldsAndCapacityDimensionViewModel vm = new VesselCargoContainerHoldsAndCapacityDimensionViewModel(NavigationContext, true);
            vm.VesId = _vesselId;
            vm.AddIsDirty();

            return vm;
        }

        /// <summary>
        /// Marks the selected row as deleted without removing it. The selection moves to the first
        /// row still live, or to null when none is left. IsMaximumRows is then set to false
        /// outright instead of through CheckIsMaximumRows.
        /// </summary>
        protected override void ExecuteDelete()
        {
            if (SelectedItem != null)
            {
                SelectedItem.IsDeleted = true;

                if (Items != null && Items.Any(x => x.IsDeleted == false))
                {
                    SelectedItem = Items.FirstOrDefault(x => x.IsDeleted == false);
                }
                else
                {
                    SelectedItem = null;
                }
            }
            UpdateTotalRowCount();
            OnSuppressNotificationChanged();
            IsMaximumRows = false;
        }

        protected override List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>()
            {
                new MenuItem
                {
                    Label = "Delete Capacity and Dimension",
                    Command = DeleteCommand,
                    Icon= new ResourceIcon("DeleteGeometry"),
                    EllipseSize = 16d
                }
            };
        }

        /// <summary>
        /// Recomputes the row count and the limit flag, trims the hold name (" Hold 2 " becomes
        /// "Hold 2") and stamps the row with the vessel id.
        /// </summary>
        protected override void UpdateItem(VesselCargoContainerHoldsAndCapacityDimensionViewModel item)
        {
            UpdateTotalRowCount();
            IsMaximumRows = TotalRowCount >= 30;
            if (item != null)
            {
                if (item.HoldName != null)
                {
                    item.HoldName = item.HoldName.Trim();
                }

                item.VesId = VesselId;
            }
        }

        /// <summary>
        /// A row counts as a duplicate when another row with a different ID is not deleted and has
        /// an equal hold name. string.Equals compares ordinally, so "Hold 1" and "hold 1" do not
        /// clash. A null item fails validation. Otherwise the result is the item's own Validate.
        /// </summary>
        protected override bool ValidateItem(VesselCargoContainerHoldsAndCapacityDimensionViewModel currentCapacity, IDictionary<string, object> oldValues)
        {
            if (currentCapacity != null)
            {
                if (Items != null && Items.Any())
                {
                    currentCapacity.IsDuplicate = Items.Any(capacity => capacity.ID != currentCapacity.ID && !capacity.IsDeleted.GetValueOrDefault() && string.Equals(capacity.HoldName, currentCapacity.HoldName));
                }

                return currentCapacity.Validate();
            }

            return false;
        }

        /// <summary>
        /// The outside callback runs first, then the base refresh.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (RaiseExternalCommandChanges != null)
            {
                RaiseExternalCommandChanges();
            }

            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Hook run once the list is created; the rows come later from RefreshItems.
        /// </summary>
        partial void OnInitialised();


        /// <summary>
        /// Recounts the live rows first, so for example 29 rows gives false and 30 gives true.
        /// </summary>
        private void CheckIsMaximumRows()
        {
            UpdateTotalRowCount();
            IsMaximumRows = TotalRowCount >= 30;
        }

        /// <summary>
        /// This changes Items: rows with no VchId that are marked deleted are removed for good. It
        /// then returns the entities of dirty rows that have a Breadth, which also includes deleted
        /// rows that do have a VchId.
        /// </summary>
        public List<VesselCargoContainerHoldsAndCapacityDimension>GetItems()
        {
            var removebleItems = Items.Where(x => x.VchId == null && x.IsDeleted == true).ToList();

            foreach (var itm in removebleItems)
            {
                Items.Remove(itm);
            }

            var removedItems = Items.Where(x => x.Entity != null && x.Entity.Breadth != null && x.IsDirty == true).Select(x => x.Entity).ToList();

            return removedItems;
        }

        private void UpdateTotalRowCount()
        {
            // A null IsDeleted counts as not deleted.
            TotalRowCount = Items.Where(x => !x.IsDeleted.GetValueOrDefault()).Count();
        }

        /// <summary>
        /// Detaches the outside callback before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (RaiseExternalCommandChanges != null)
            {
                RaiseExternalCommandChanges = null;
            }

            base.Cleanup();
        }
        /// <summary>
        /// Partial hook that ExecuteDelete calls after the count is updated.
        /// </summary>
        partial void OnSuppressNotificationChanged();
    }
}
