/*
 * Keeps the editable list of cargo container hold rows for one vessel, wrapping each hold record
 * in a row view model. Rows come either from a collection passed to the constructor or from
 * RefreshItems, which loads them through the vessel service. Both paths drop records that carry a
 * Breadth value, recount the rows not flagged deleted, set the 30-row limit flag, select the first
 * row and raise command changes. Delete only flags the selected row; GetItems later removes
 * flagged rows that lack a VchId and returns the dirty records to save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class ContainerHoldsCollectionViewModel : BaseEditableCollection<VesselCargoContainerHoldsAndCapacityDimensionViewModel>
    {
        /// <summary>
        /// Optional owner callback. RaiseCommandChanges runs it before the base refresh, and
        /// Cleanup sets it to null.
        /// </summary>
        public Action RaiseExternalCommandsChanges;
        #region PROPERTIES
        private bool _isMaximumRows;
        /// <summary>
        /// True when there are 30 or more rows not flagged deleted. ExecuteDelete resets it to
        /// false without recounting.
        /// </summary>
        public bool IsMaximumRows
        {
            get => _isMaximumRows;
            set { SetProperty(ref _isMaximumRows, value); }
        }

        private string _vgtId;
        public string VgtId
        {
            get => _vgtId;
            set => SetProperty(ref _vgtId, value);
        }
        private string _vesselId;
        public string VesselId
        {
            get => _vesselId;
            set => SetProperty(ref _vesselId, value);
        }
        /// <summary>
        /// Count of rows not flagged deleted, recomputed by UpdateTotalRowCount.
        /// </summary>
        private int _totalRowCount;
        public int TotalRowCount
        {
            get => _totalRowCount;
            set { SetProperty(ref _totalRowCount, value); }
        }

        /// <summary>
        /// Starts true; each loading path sets it to false once at least one record survives the
        /// Breadth filter.
        /// </summary>
        private bool _isItemsEmpty = true;
        #endregion PROPERTIES
        #region CONSTRUCTOR
        /// <summary>
        /// If the collection is null or empty, nothing is counted or selected, so TotalRowCount
        /// stays 0 and IsMaximumRows stays false.
        /// </summary>
        public ContainerHoldsCollectionViewModel(INavigationContext context, string vesselId,
           IEnumerable<VesselCargoContainerHoldsAndCapacityDimension> cargoCapacityAndDimensions)
           : base(context)
        {
            VesselId = vesselId;
            if (cargoCapacityAndDimensions != null && cargoCapacityAndDimensions.Any())
            {
                //Omitting Overall details data as its given explicitily from View Model OverallDetails.
                cargoCapacityAndDimensions = cargoCapacityAndDimensions.Where(x => !x.Breadth.HasValue).ToList();
                AddRange(cargoCapacityAndDimensions.Select(x => new VesselCargoContainerHoldsAndCapacityDimensionViewModel(x, NavigationContext, false, true, false)));
                // If every record had a Breadth value, the list is now empty and the flag stays
                // true, but the count and selection still run, giving 0 and a null SelectedItem.
                if (cargoCapacityAndDimensions.Any())
                {
                    _isItemsEmpty = false;
                }
                CheckIsMaximumRows();
                SelectedItem = Items.FirstOrDefault();
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Loads nothing; rows are expected from RefreshItems. If no part of the class supplies a
        /// body for OnInitialised, the call does nothing.
        /// </summary>
        public ContainerHoldsCollectionViewModel(INavigationContext context, string vesselId)
            : base(context)
        {
            VesselId = vesselId;
            this.OnInitialised();
        }
        #endregion CONSTRUCTOR

        #region DESIGN TIME
        public ContainerHoldsCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // A sample row is added only at design time, so the list stays empty at run time.
            if (IsInDesignMode)
            {
                Add(new VesselCargoContainerHoldsAndCapacityDimensionViewModel(new VesselCargoContainerHoldsAndCapacityDimension()
                {
                    HoldName = "Test",
                    Contain20 = 40,
                    Contain40 = 10
                },
                NavigationContext, false, true, false));
                SelectedItem = Items.FirstOrDefault();  
                CheckIsMaximumRows();
            }
        }
        #endregion DESIGN TIME
        #region OVERRIDES

        /// <summary>
        /// A single menu entry, bound to DeleteCommand.
        /// </summary>
        protected override List<MenuItem> InitialiseContextMenu()
        {
            var menu = new List<MenuItem>()
            {
                new MenuItem
                {
                    Label = "Delete Container",
                    Command = this.DeleteCommand,
                    Icon = new ResourceIcon("DeleteGeometry"),
                    EllipseSize = 16,
                }
            };
            return menu;
        }
        /// <summary>
        /// The row stays in Items with IsDeleted set, and selection moves to the first row not
        /// flagged deleted, or to null when none is left. The count is then refreshed, and
        /// IsMaximumRows is set to false whatever the new count.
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
            this.OnSuppressNotificationChanged();
            this.IsMaximumRows = false;
        }

        /// <summary>
        /// Recounts the rows and sets the limit flag, for example 29 rows give false and 30 give
        /// true. It then trims whitespace from the hold name and stamps the row with this list's
        /// VesselId.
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
        /// Shows busy state while awaiting the service, and the finally block clears it on every
        /// exit. Cancellation is swallowed and leaves the list null, so the method still recounts
        /// and reselects. Any other exception propagates after busy is cleared. Loaded rows are
        /// appended to the existing Items.
        /// </summary>
        public async override Task RefreshItems(CancellationToken token)
        {
            this.AddIsBusy();
            List<VesselCargoContainerHoldsAndCapacityDimension> _cargoDetails = null;
            try
            {
                _cargoDetails = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselCargoHoldByVesselId(this.VesselId, token);
            }
            catch (OperationCanceledException) { }
            finally { this.RemoveIsBusy(); }
            if (_cargoDetails != null && _cargoDetails.Any())
            {
                // Breadth == null is the same test as !Breadth.HasValue in the constructor.
                _cargoDetails = _cargoDetails.Where(x => x.Breadth == null).ToList();
                AddRange(_cargoDetails.Select(x => new VesselCargoContainerHoldsAndCapacityDimensionViewModel(x, NavigationContext, false, true, false)).ToList());

                if (_cargoDetails.Any())
                {
                    _isItemsEmpty = false;
                }
            }
            CheckIsMaximumRows();
            SelectedItem = Items.FirstOrDefault();
            RaiseCommandChanges();
        }

        public override object Create()
        {
            // New rows are marked dirty at once, so GetItems returns them if their Entity is
            // non-null, even when they are never edited.
            VesselCargoContainerHoldsAndCapacityDimensionViewModel createHoldItem = new VesselCargoContainerHoldsAndCapacityDimensionViewModel(NavigationContext, false, true, false);
            createHoldItem.AddIsDirty();
            return createHoldItem;
        }

        protected override void Cancel(VesselCargoContainerHoldsAndCapacityDimensionViewModel item, IDictionary<string, object> oldValues)
        {
            this.RemoveIsDirty();
            if (item != null)
            {
                item.ClearIsDirty();
            }
        }

        /// <summary>
        /// Duplicate marking comes before the row's own Validate runs. A null row returns false.
        /// </summary>
        protected override bool ValidateItem(VesselCargoContainerHoldsAndCapacityDimensionViewModel currentContainer, IDictionary<string, object> oldValues)
        {
            //Duplication Validation
            if (currentContainer != null)
            {
                // When Items is empty, IsDuplicate is not touched and keeps its previous value.
                if (Items != null && Items.Any())
                {
                    // Name compare is ordinal and case sensitive; deleted rows and the row itself
                    // are skipped. A row with a null HoldName never matches.
                    currentContainer.IsDuplicate = Items.Any(container => (container.ID != currentContainer.ID && container.IsDeleted != true
                   && container.HoldName != null && container.HoldName.Equals(currentContainer.HoldName)));
                }
                return currentContainer.Validate();
            }
            return false;
        }

        /// <summary>
        /// The external callback runs before the base refresh.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (RaiseExternalCommandsChanges != null)
            {
                RaiseExternalCommandsChanges();
            }
            base.RaiseCommandChanges();
        }
        #endregion OVERRIDES

        #region PRIVATE METHODS
        /// <summary>
        /// Hook run once the list is created; the rows come later from RefreshItems.
        /// </summary>
        partial void OnInitialised();


        private void CheckIsMaximumRows()
        {
            UpdateTotalRowCount();
            IsMaximumRows = TotalRowCount >= 30;
        }
        #endregion PRIVATE METHODS

        private void UpdateTotalRowCount()
        {
            // Only rows whose IsDeleted is exactly true are left out of the count.
            TotalRowCount = Items.Where(x => x.IsDeleted != true).Count();
        }
        /// <summary>
        /// Changes Items as well as reading it. Rows flagged deleted that have no VchId are
        /// removed. The ToList call copies them first, so the loop does not change the collection
        /// it is enumerating. They were already left out of TotalRowCount, so no recount is needed.
        /// The result holds dirty rows' records that have no Breadth, and this includes rows
        /// flagged deleted that do have a VchId.
        /// </summary>
        public List<VesselCargoContainerHoldsAndCapacityDimension> GetItems()
        {
            var itemsToBeDeleted = Items.Where(x => x.VchId == null && x.IsDeleted == true).ToList();
            foreach (var deletedItem in itemsToBeDeleted)
            {
                Items.Remove(deletedItem);
            }
            List<VesselCargoContainerHoldsAndCapacityDimension> modifiedItems = Items.Where(x => x.Entity != null && x.Entity.Breadth == null && x.IsDirty).Select(x => x.Entity).ToList();
            return modifiedItems;
        }

        /// <summary>
        /// Dropping the callback first means RaiseCommandChanges can no longer reach the owner once
        /// cleanup has started.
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
        /// Hook called by ExecuteDelete after the row count is refreshed.
        /// </summary>
        partial void OnSuppressNotificationChanged();
    }
}
