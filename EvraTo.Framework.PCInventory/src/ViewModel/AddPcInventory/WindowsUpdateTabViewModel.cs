/*
 * Holds the PC inventory shown on the Windows update tab. Refresh replaces it with the given
 * inventory when that is non-null, ClearTabDetails swaps in a new blank one, and Cleanup cleans up
 * whichever inventory is held before releasing it.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PCInventory.ViewModel.AddPcInventory
{
    public class WindowsUpdateTabViewModel : TabItemViewModel<PcInventoryDetailsViewModel>
    {
        private PcInventoryDetailsViewModel _inventory;
        public PcInventoryDetailsViewModel Inventory
        {
            get
            {
                return _inventory;
            }
            set { Set(() => Inventory, ref _inventory, value); }
        }
        public WindowsUpdateTabViewModel(INavigationContext context, PcInventoryDetailsViewModel InventoryDetail)
            : base(context, "WINDOWS UPDATE", true, false)
        {
        }
        public override void Refresh(PcInventoryDetailsViewModel parameter)
        {
            if (parameter != null)
            {
                Inventory = parameter;
            }
        }
        public void ClearTabDetails()
        {
            // Assigned through the property setter, so the change goes through Set like the one in
            // Refresh.
            Inventory = new PcInventoryDetailsViewModel();
        }
       
        public override void Cleanup()
        {
            if (_inventory != null)
            {
                // The held inventory is cleaned up, including one received from Refresh, not only
                // dropped.
                _inventory.Cleanup();
                _inventory = null;
            }
            base.Cleanup();
        }
    }
}
