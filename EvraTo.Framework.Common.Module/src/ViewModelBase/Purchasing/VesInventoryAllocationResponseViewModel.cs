/*
 * Backs one inventory allocation row whose destination vessel is chosen through a vessel lookup
 * control. OnInitialised builds the lookup and seeds it from any destination already stored, and
 * it must run before the validations exist. Selecting a vessel copies its identifiers and name
 * into the destination fields. Clearing the selection nulls them. The quantity rule compares the
 * running total across allocations with current stock, a total kept up to date as the quantity
 * changes. Cleanup disposes the lookup before base cleanup.
 */
using System.Linq.Expressions;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    public partial class VesInventoryAllocationResponseViewModel: BaseEntityWrapper<VesInventoryAllocationResponse>
    {
        #region Data Members - backing fields

        private bool _isDeleted;
        /// <summary>
        /// Owned by this row: created in OnInitialised and cleaned up and released in Cleanup.
        /// </summary>
        private VesselLookupControlViewModel _vesselLookupControl;
        private int _totalOtherAllocatedQty;
        private int _totalAllocatedQty;
        private int _currentStock;

        #endregion
        #region methods

        private void OnInitialised()
        {
            VesselLookupControl = new VesselLookupControlViewModel(NavigationContext,
                VesselLookupControl_SelectedItemChanged, selectItemOnLoad: false, useExtendedWidth: false, loadAsTVFilter: false, loadVesselCompany: true);

            // When the lookup has no selection but a destination vessel ID is already stored, a
            // selected item is built from the stored destination fields so the existing
            // destination shows in the lookup.
            if (VesselLookupControl.SelectedItem == null && !string.IsNullOrWhiteSpace(vesIdDest))
            {
                VesselLookupControl.SelectedItem = new BaseScrollItem<VesselLookupWrapper>
                { Entity = new VesselLookupWrapper(new ManagementVesselDetail() { VesselId = vesIdDest, VesselName = vesNameDest, VesselManagementId = welnerenIdDest, AccountingCompanyId = coyIdDest }) };
            }
       
            // Validations are registered last, after the lookup and destination fields are in
            // place.
            CreateValidation();
        }

        private void OnvtiQuantityChanging(ref int value)
        {
            // The total is recomputed from the incoming value. For example, with other allocations
            // of 7 and a value of 3, the total becomes 10, and a current stock of 8 then makes the
            // quantity rule report the stock error.
            TotalAllocatedQty = TotalOtherAllocatedQty + value;
            this.RaisePropertyChanged(() => TotalAllocatedQty);
        }

        private void VesselLookupControl_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedVessel)
        {
            if (selectedVessel != null && selectedVessel.Entity != null)
            {
                vesIdDest = selectedVessel.Entity.VesselId;
                coyIdDest = selectedVessel.Entity.AccountingCompanyId;
                // The management ID falls back to an empty string when the lookup item has no
                // inner entity, while the other fields are copied directly.
                welnerenIdDest = selectedVessel.Entity.Entity != null ? selectedVessel.Entity.Entity.VesselManagementId : string.Empty;
                vesNameDest = selectedVessel.Entity.VesselName;
            }
            else
            {
                // Clearing the selection nulls all four destination fields, so vesNameDest then
                // fails the "Vessel cannot be blank." rule.
                vesIdDest = null;
                coyIdDest = null;
                welnerenIdDest = null;
                vesNameDest = null;
            }
        }

        private void CreateValidation()
        {
            // A quantity of zero or less is rejected here. The stock check uses the total
            // across all allocations, not just this row.
            AddPropertyValidation(() => vtiQuantity, () =>
            {
                if (vtiQuantity <= 0)
                {
                    return "Quantity must be greater than zero.";
                }
                else if (TotalAllocatedQty > CurrentStock)
                {
                    return $"Total allocated quantity cannot be greater than current stock: {CurrentStock}.";
                }
                return null;
            });
            AddPropertyValidation(() => vesNameDest, () => !string.IsNullOrWhiteSpace(vesNameDest) ? string.Empty : "Vessel cannot be blank.");
        }

        public override void Cleanup()
        {
            if (_vesselLookupControl != null)
            {
                _vesselLookupControl.Cleanup();
                // The backing field is nulled after cleanup so the disposed lookup is not reused.
                _vesselLookupControl = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
