/*
 * Supplies the "PO & CONSUMPTION" tab for a spare, which holds a consumption-history sub-tab and a
 * purchase-history sub-tab. The runtime constructor keeps the shared inventory object and takes
 * the inventory id and vessel id from it. The sub-tabs are built only when Refresh runs. Cleanup
 * releases the shared object and the sub-tab collection.
 */
using System;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    public class SparesHistoryTabViewModel : TabItemViewModel
    {
        #region Private Members

        private string _vesselInventoryId;
        private string _vesselId;
        #endregion

        #region Properties
        /// <summary>
        /// Inventory view model passed in by the caller; the consumption sub-tab gets it directly,
        /// and Cleanup here cleans it up and drops it.
        /// </summary>
        private VesselInventoryViewModel _sharedObject;

        private TabCollectionViewModel _items;
        /// <summary>
        /// Observable Collection of tab items
        /// </summary>
        public TabCollectionViewModel Items
        {
            get { return _items; }
            private set { Set(() => Items, ref _items, value); }
        }
        #endregion

        #region Methods

        /// <summary>
        /// With a null shared object, Parameter and the vessel id stay unset. Items is not built
        /// here, only in Refresh.
        /// </summary>
        public SparesHistoryTabViewModel(INavigationContext navigtionContext, VesselInventoryViewModel sharedObject)
            : base(navigtionContext, "PO & CONSUMPTION", true)
        {
            _sharedObject = sharedObject;
            if (_sharedObject != null)
            {
                Parameter = _sharedObject.VivId;
                _vesselId = _sharedObject.VesId;
            }
        }

        /// <summary>
        /// Design-time constructor: sample sub-tabs are created only inside the designer.
        /// </summary>
        public SparesHistoryTabViewModel()
            : base(NavigationContext.DesignContext(), "PO & CONSUMPTION", false)
        {
            if (IsInDesignMode)
            {
                Items = new TabCollectionViewModel(NavigationContext.DesignContext(), new ConsumptionHistorySubTabViewModel(), new PurchaseHistorySubTabViewModel());
            }
        }

        public override void Refresh(object parameter)
        {
            // A non-string parameter becomes null, and the sub-tabs are still built with that null
            // id.
            var vesselInventoryId = parameter as String;
            InitialiseItems(vesselInventoryId);
        }

        private void InitialiseItems(string vesselInventoryId)
        {

            // Each call replaces Items. The purchase sub-tab takes the id passed to Refresh plus
            // the vessel id captured in the constructor, while the consumption sub-tab works from
            // the shared object.
            Items = new TabCollectionViewModel(NavigationContext, new ConsumptionHistorySubTabViewModel(NavigationContext, _sharedObject), new PurchaseHistorySubTabViewModel(NavigationContext, vesselInventoryId, _vesselId));
        }

        public override void Cleanup()
        {
            if (_sharedObject != null)
            {
                _sharedObject.Cleanup();
                _sharedObject = null;
            }
            // The sub-tabs are cleaned up before the collection is cleared, since Clear would drop
            // the references to them.
            if (Items != null)
            {
                Items.CleanupItems();
                Items.Clear();
                Items.Cleanup();
                Items = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
