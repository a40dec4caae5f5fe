/*
 * Holds the stock-details tab of a spare being duplicated: the constructor keeps the shared spare
 * and unit text and builds a stock list from the spare's VivId and location details, and Cleanup
 * releases that list before the base cleanup.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    public class DuplicateSpareStockTabViewModel : TabItemViewModel
    {
        #region Properties
        private StockDetailCollectionViewModel _stockDetailList;
        public StockDetailCollectionViewModel StockDetailList
        {
            get => _stockDetailList;
            set => Set(() => StockDetailList, ref _stockDetailList, value);
        }
        private VesselInventoryViewModel _sharedObject;
        public VesselInventoryViewModel SharedObject
        {
            get => _sharedObject;
            set => Set(() => SharedObject, ref _sharedObject, value);
        }
        private string _selectedUnit;
        public string SelectedUnit
        {
            get => _selectedUnit;
            set => Set(() => SelectedUnit, ref _selectedUnit, value);
        }
        #endregion

        #region Constructor
        public DuplicateSpareStockTabViewModel(INavigationContext context, VesselInventoryViewModel sharedObject, string selectedUnit) : base(context, "STOCK DETAILS")
        {
            // Unlike the mapped-components tab, there is no null check: sharedObject and its
            // Entity must be set, or building the stock list throws.
            SharedObject = sharedObject;
            SelectedUnit = selectedUnit;
            // The second argument is passed as null; the list gets the VivId and the entity's
            // location details.
            StockDetailList = new StockDetailCollectionViewModel(NavigationContext, null, SharedObject.VivId, SharedObject.Entity.VesselInventoryLocationDetails);
        }
        /// <summary>
        /// Design-time constructor; in design mode it sets a sample spare and unit but never builds
        /// StockDetailList.
        /// </summary>
        public DuplicateSpareStockTabViewModel() : base(NavigationContext.DesignContext(), "STOCK DETAILS")
        {
            if (IsInDesignMode)
            {
                SharedObject = new VesselInventoryViewModel(new VesselInventory(), NavigationContext);
                SharedObject.IsCritical = true;
                SelectedUnit = "PCS";
            }
        }
        #endregion

        #region cleanup
        public override void Cleanup()
        {
            // Items are cleaned and cleared before the list itself is cleaned and released.
            if (StockDetailList != null)
            {
                StockDetailList.CleanupItems();
                StockDetailList.Clear();
                StockDetailList.Cleanup();
                StockDetailList = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
