/*
 * Keeps the editable list of one vessel's cargo tank capacities, each row a view model wrapping a
 * tank entity. Deleting only marks a row as deleted, so counts and duplicate checks skip rows
 * whose IsDeleted is true. GetItems later drops the deleted rows that have no VtaId and hands back
 * the entities of dirty rows. The live row count behind IsMaximumRows, with 36 as the limit, is
 * refreshed after a delete, an update and the filling constructor. Command refreshes reach an
 * outside listener through RaiseExternalCommandsChanges before the base refresh.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    using System.Linq;
    using System;
    using System.Collections.Generic;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Resource;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel.Menu;

    /// <summary>
    /// Cargo tank collection.
    /// </summary>
    public partial class CargoTankCollectionViewModel : BaseEditableCollection<VesselCargoTankCapacityViewModel>
    {
        /// <summary>
        /// Optional outside callback run by RaiseCommandChanges ahead of the base refresh; Cleanup
        /// sets it to null.
        /// </summary>
        public Action RaiseExternalCommandsChanges;

        #region Properties

        private bool _isMaximumRows;

        /// <summary>
        /// True once 36 or more rows are not marked deleted; set by CheckIsMaximumRows and
        /// UpdateItem. For example, 36 live rows plus 2 deleted give true, and 35 live rows give
        /// false.
        /// </summary>
        public bool IsMaximumRows
        {
            get
            {
                return _isMaximumRows;
            }
            set
            {
                _isMaximumRows = value;
            }
        }

        private bool _isSlopRequired;

        /// <summary>
        /// Set by CalculateTotalVolumeWeight: true when TotalWeight or TotalVolume equals zero.
        /// </summary>
        public bool IsSlopRequired
        {
            get
            {
                return _isSlopRequired;
            }
            set
            {
                _isSlopRequired = value;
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
                _vesselId = value;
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
                _vgtId = value;
            }
        }

        private int _totalRowCount;

        /// <summary>
        /// Number of rows whose IsDeleted is not true; rows with IsDeleted null count as live.
        /// </summary>
        public int TotalRowCount
        {
            get
            {
                return _totalRowCount;
            }
            set
            {
                _totalRowCount = value;
            }
        }


        #endregion

        #region Member Variables

        private float? _totalVolume;

        /// <summary>
        /// Stays null until CalculateTotalVolumeWeight finds at least one live slop tank.
        /// </summary>
        public float? TotalVolume
        {
            get
            {
                return _totalVolume;
            }
            set
            {
                _totalVolume = value;
            }
        }

        /// <summary>
        /// Total weight of this VesselCargoTankCapacity
        /// </summary>
        private float _totalWeight;

        public float TotalWeight
        {
            get
            {
                return _totalWeight;
            }
            set
            {
                _totalWeight = value;
            }
        }

        #endregion

        private bool _isItemsEmpty = true;
        public CargoTankCollectionViewModel(INavigationContext context, string vesselId) : base(context)
        {
            VesselId = vesselId;
            OnInitialised();
        }

        /// <summary>
        /// A collection filled with the given tanks; the first one is selected.
        /// </summary>
        public CargoTankCollectionViewModel(INavigationContext context, string vesselId, IEnumerable<VesselCargoTankCapacity> cargoTanks) : base(context)
        {
            VesselId = vesselId;
            // With null or no tanks the list stays empty, nothing is selected and commands are not
            // refreshed.
            if (cargoTanks != null && cargoTanks.Any())
            {
                // Each row view model gets this collection's NavigationContext.
                AddRange(cargoTanks.Select(x => new VesselCargoTankCapacityViewModel(x, NavigationContext)));
                CheckIsMaximumRows();
                SelectedItem = Items.FirstOrDefault();
                RaiseCommandChanges();
            }
        }

        public CargoTankCollectionViewModel() : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            // The sample row is added only at design time; at run time this constructor leaves the
            // list empty.
            if (IsInDesignMode)
            {
                var model = new VesselCargoTankCapacityViewModel(new VesselCargoTankCapacity
                {
                    TankName = "N4 ctr tank",
                    Volume = 4,
                    SpecificGravity = 4,
                    IsSlop = 1,
                    Weight = 15.68f,
                    VloIdTankLocation = "GLAS000001",
                    ThtId = "TH",
                    VctId = "GLAS000001"
                }, NavigationContext);

                this.Add(model);
                SelectedItem = this.Items.FirstOrDefault();

                CheckIsMaximumRows();
                OnInitialised();
            }
        }

        /// <summary>
        /// Single context menu entry, bound to the base class's DeleteCommand.
        /// </summary>
        protected override List<Common.ViewModel.Menu.MenuItem> InitialiseContextMenu()
        {
            return new List<Common.ViewModel.Menu.MenuItem> {
                new Common.ViewModel.Menu.MenuItem {
                    Label="Delete Tank",
                    Command = DeleteCommand,
                    Icon = new ResourceIcon("DeleteGeometry"),
                    EllipseSize =16
                }
            };
        }

        /// <summary>
        /// Sums Volume and Weight over rows not marked deleted whose IsSlop is 1, skipping null
        /// values. For example, slop tanks with volumes 4 and null and weights 15.68 and 2 give
        /// TotalVolume 4, TotalWeight 17.68 and IsSlopRequired false.
        /// </summary>
        void CalculateTotalVolumeWeight()
        {
            var volume = 0f;
            var weight = 0f;

            // When no live slop tank exists, the totals are left as they were, so IsSlopRequired
            // is judged on the earlier values.
            if (Items != null && Items.Any(x => x.IsDeleted != true && x.IsSlop == 1))
            {
                foreach (var slopTank in Items.Where(x => x.IsDeleted != true && x.IsSlop == 1))
                {
                    if (slopTank?.Volume.HasValue == true)
                    {
                        volume = volume + slopTank.Volume.GetValueOrDefault();
                    }
                    if (slopTank?.Weight.HasValue == true)
                    {
                        weight = weight + slopTank.Weight.GetValueOrDefault();
                    }
                }
                TotalVolume = volume;
                TotalWeight = weight;
            }
            // A null TotalVolume compares unequal to 0, so on its own it does not make this true.
            IsSlopRequired = TotalWeight == 0 || TotalVolume == 0;
        }


        /// <summary>
        /// Flags the tank as a duplicate when another live row with a different ID has exactly the
        /// same TankName, compared case-sensitively. It then returns the tank's own Validate
        /// result; a null tank is invalid.
        /// </summary>
        protected override bool ValidateItem(VesselCargoTankCapacityViewModel currentTank, IDictionary<string, object> oldValues)
        {
            if (currentTank != null)
            {
                if (Items != null && Items.Any())
                {
                    // A tank whose TankName is null matches no other tank here.
                    currentTank.IsDuplicate = Items.Any(tank => tank.ID != currentTank.ID && tank?.IsDeleted != true && tank.TankName != null && tank.TankName.Equals(currentTank.TankName));
                }
                return currentTank.Validate();
            }
            return false;
        }

        /// <summary>
        /// Soft delete: the selected row stays in Items with IsDeleted true, and selection moves to
        /// the first live row, or to null when none remain. The count and command state are
        /// refreshed even when nothing was selected.
        /// </summary>
        protected override void ExecuteDelete()
        {
            if (SelectedItem != null)
            {
                SelectedItem.IsDeleted = true;
                if (Items != null && Items.Any(x => x.IsDeleted == null || x.IsDeleted == false))
                {
                    SelectedItem = Items.FirstOrDefault(x => x.IsDeleted == null || x.IsDeleted == false);
                }
                else
                {
                    SelectedItem = null;
                }
            }
            CheckIsMaximumRows();
            OnSuppressNotificationChanged();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Recounts live rows, trims the tank name and stamps the row with this collection's
        /// VesselId.
        /// </summary>
        protected override void UpdateItem(VesselCargoTankCapacityViewModel item)
        {
            UpdateTotalRowCount();
            IsMaximumRows = TotalRowCount >= 36;
            if (item != null)
            {
                if (!string.IsNullOrWhiteSpace(item.TankName))
                {
                    item.TankName = item.TankName.Trim();
                }
                item.VesId = VesselId;
            }
        }

        /// <summary>
        /// Drops the dirty flags of the collection and of the given row.
        /// </summary>
        protected override void Cancel(VesselCargoTankCapacityViewModel item, IDictionary<string, object> oldValues)
        {
            RemoveIsDirty();
            if (item != null)
            {
                item.ClearIsDirty();
            }
        }

        /// <summary>
        /// Raises the event to update command changes
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (RaiseExternalCommandsChanges != null)
            {
                RaiseExternalCommandsChanges();
            }
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Hook run once the list is created; the rows come later from RefreshItems.
        /// </summary>
        partial void OnInitialised();


        /// <summary>
        /// For example, 37 rows with 2 deleted give TotalRowCount 35 and IsMaximumRows false.
        /// </summary>
        void CheckIsMaximumRows()
        {
            UpdateTotalRowCount();
            IsMaximumRows = TotalRowCount >= 36;
        }

        /// <summary>
        /// Removes from Items the deleted rows that have no VtaId, then returns the entities of the
        /// rows still dirty, deleted ones with a VtaId included. Calling it changes the list.
        /// </summary>
        public List<VesselCargoTankCapacity> GetItems()
        {
            var removeItems = Items.Where(x => x.VtaId == null && x.IsDeleted == true).ToList();
            foreach (var item in removeItems)
            {
                Items.Remove(item);
            }
            var retVal = Items.Where(y => y.IsDirty).Select(x => x.Entity).ToList();
            return retVal;
        }

        /// <summary>
        /// Updates the total row count
        /// </summary>
        private void UpdateTotalRowCount()
        {
            TotalRowCount = Items.Where(x => !x.IsDeleted.GetValueOrDefault()).Count();
        }

        /// <summary>
        /// Drops the outside callback so it is not run after cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (RaiseExternalCommandsChanges != null)
            {
                RaiseExternalCommandsChanges = null;
            }
            base.Cleanup();
        }
        /// <summary>
        /// Hook run after a delete; a partial method with no implementing part does nothing.
        /// </summary>
        partial void OnSuppressNotificationChanged();
    }
}
