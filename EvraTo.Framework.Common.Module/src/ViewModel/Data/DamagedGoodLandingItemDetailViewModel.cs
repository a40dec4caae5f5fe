using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Model;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// ViewModel representing a damaged goods landing item detail.
    /// </summary>
    public class DamagedGoodLandingItemDetailViewModel : LandingFormItemDetailViewModel
    {
        public DamagedGoodLandingItemDetailViewModel()
        {
        }

        /// <summary>Creates a view model for an existing entity.</summary>
        public DamagedGoodLandingItemDetailViewModel(LandingFormItemDetail entity, INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>Creates a view model for an existing entity.</summary>
        public DamagedGoodLandingItemDetailViewModel(LandingFormItemDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, isStartMarkingDirty)
        {
        }

        /// <summary>Creates a view model for a new entity.</summary>
        public DamagedGoodLandingItemDetailViewModel(INavigationContext context)
            : base(context)
        {
        }

        /// <summary>Creates a view model for a new entity.</summary>
        public DamagedGoodLandingItemDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(context, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Called when the selection state changes. When selected, the landing quantity is set to the damaged quantity
        /// and the landing reason defaults to damaged goods; when deselected, the landing fields are cleared.
        /// </summary>
        protected override void OnIsSelectedChanged()
        {
            // Resetting the required fields for damage goods.
            if (IsSelected)
            {
                // Selecting a damaged item lands its full damaged quantity by default.
                LandingQuantity = DamagedQuantity;

                // If reason is not set, there is a reset for this entry, so set Damage Goods as default.
                if (SelectedLandingReason == null)
                {
                    SetLandingReason(new MaintenanceAttributeLookup
                    {
                        AttributeId = EvraTo.DataServices.Shared.Enumerations.Vessel.LandingReason.DamagedGoods.GetKeyValue(),
                        AttributeName = EvraTo.DataServices.Shared.Enumerations.Vessel.LandingReason.DamagedGoods.GetDescription(),
                    });
                }
            }
            else
            {
                // Deselection clears quantity, reason and package number, so a later reselection
                // starts again from the defaults.
                LandingQuantity = null;
                SelectedLandingReason = null;
                PackageNumber = null;
            }

            // These copies are made after both branches, so they stay in step with the reason and
            // become null when the item is deselected.
            MlaIdLandingReason = SelectedLandingReason?.AttributeId;
            LandingReason = SelectedLandingReason?.AttributeName;
            base.OnIsSelectedChanged();
        }
    }
}
