/*
 * Tab view model for the general section of a PC inventory entry, titled "GENERAL" in the base tab
 * class. Refresh adopts the details object passed in, ClearTabDetails swaps in a blank one, and
 * Cleanup releases the held details and detaches ExternalChanges before the base cleanup runs.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.PCInventory.ViewModel.AddPcInventory
{
    public class GeneralDetailsTabViewModel : TabItemViewModel<PcInventoryDetailsViewModel>
    {


        #region Public Actions

        public System.Action ExternalChanges;

        #endregion

        #region Fields

        private PcInventoryDetailsViewModel _inventory;

        #endregion

        #region Public properties

        public PcInventoryDetailsViewModel Inventory
        {
            get { return _inventory; }
            set { Set(() => Inventory, ref _inventory, value); }
        }

        #endregion

        #region Constructor

        public GeneralDetailsTabViewModel(INavigationContext context, PcInventoryDetailsViewModel InventoryDetail)
                  : base(context, "GENERAL", true, true)
        {


        }

        #endregion


        #region Methods

        /// <summary>
        /// A null parameter leaves the current Inventory untouched; otherwise the new object is
        /// assigned first, so SetStartMarkDirty acts on the object now shown.
        /// </summary>
        public override void Refresh(PcInventoryDetailsViewModel parameter)
        {
            if (parameter != null)
            {
                Inventory = parameter;
                Inventory.SetStartMarkDirty();
            }
        }

        public void ClearTabDetails()
        {
            Inventory = new PcInventoryDetailsViewModel();
        }

        #endregion

        /// <summary>
        /// Cleanup function to cleanup opened resources that needs to be cleared on exit here.
        /// </summary>
        public override void Cleanup()
        {
            if (_inventory != null)
            {
                _inventory.Cleanup();
                // Assigned to the field directly rather than through the Inventory setter, so no
                // Set call is made for this change.
                _inventory = null;
            }
            ExternalChanges = null;
            base.Cleanup();
        }
    }
}
