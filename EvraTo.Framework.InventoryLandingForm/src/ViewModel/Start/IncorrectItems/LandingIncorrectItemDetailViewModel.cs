using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.IncorrectItems
{
    /// <summary>
    /// Order line offered for return; selecting it fills in landing defaults, deselecting clears
    /// them.
    /// </summary>
    public class LandingIncorrectItemDetailViewModel : LandingFormItemDetailViewModel
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="entity">Landing form item detail</param>
        /// <param name="context">Context for navigation</param>
        public LandingIncorrectItemDetailViewModel(LandingFormItemDetail entity, INavigationContext context)
            : this(entity, context, true)
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="entity">Landing form item detail</param>
        /// <param name="context">Context for navigation</param>
        public LandingIncorrectItemDetailViewModel(LandingFormItemDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context">Context for navigation</param>
        public LandingIncorrectItemDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context">Context for navigation</param>
        public LandingIncorrectItemDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(context, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public LandingIncorrectItemDetailViewModel()
            : base()
        {
        }

        #region Overrides
        /// <summary>
        /// React to changes in the selection flag - for example fire information to say the order has been updated
        /// </summary>
        protected override void OnIsSelectedChanged()
        {
            //Set the landing quantity to be the available stock
            if (IsSelected)
            {
                LandingQuantity = AvailableStock;
                if (SelectedLandingReason == null)
                {
                    SetLandingReason(new MaintenanceAttributeLookup() { AttributeId = EnumsHelper.GetKeyValue<LandingReason>(EvraTo.DataServices.Shared.Enumerations.Vessel.LandingReason.Receipt), AttributeName = EnumsHelper.GetDescription(EvraTo.DataServices.Shared.Enumerations.Vessel.LandingReason.Receipt) });
                }
            }
            else
            {
                // Deselecting clears quantity, reason and package so an unselected line carries no
                // landing data.
                LandingQuantity = null;
                SelectedLandingReason = null;
                PackageNumber = null;
            }

            // Id and name are derived from the selected reason in both branches so they always
            // match it, or are null when no reason is set.
            MlaIdLandingReason = SelectedLandingReason != null ? SelectedLandingReason.AttributeId : null;
            LandingReason = SelectedLandingReason != null ? SelectedLandingReason.AttributeName : null;

            //Call the base method after setting other values
            base.OnIsSelectedChanged();
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            base.Cleanup();
        }
        #endregion
    }
}
