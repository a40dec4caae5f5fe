/*
 * Tank record for washings transferred, where the final quantity is the initial quantity plus the
 * transferred quantity held in DischargeQty. UpdateFinalQuantity recomputes FinalQty on the entity
 * and announces it. CreateValidations registers rules that keep each quantity between zero and
 * TankCapacity and require the initial and transferred quantities to be given together.
 */
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class TanksWashingTransferredViewModel : WasteTankDetailsResponseViewModel
    {
        public TanksWashingTransferredViewModel(WasteTankDetailsResponse entity, INavigationContext context)
            : base(entity, context)
        {
        }

        public TanksWashingTransferredViewModel(WasteTankDetailsResponse entity, INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
        }

        protected override void UpdateFinalQuantity()
        {
            if (Entity != null)
            {
                // Starts from 0 and adds each quantity that is present, so a blank counts as 0:
                // initial 40 and transferred 25 give 65, and initial 40 alone gives 40.
                Entity.FinalQty = 0;
                if (InitialQty != null)
                {
                    Entity.FinalQty += InitialQty.Value;
                }
                if (DischargeQty != null)
                {
                    Entity.FinalQty += DischargeQty.Value;
                }
            }
            // Raised even when there is no entity.
            RaisePropertyChanged(() => FinalQty);
        }

        protected override void CreateValidations()
        {
            AddPropertyValidation(() => InitialQty, () =>
            {
                if (InitialQty != null)
                {
                    if (InitialQty < 0)
                    {
                        return "Initial quantity cannot be less than zero.";
                    }
                    else if (InitialQty > TankCapacity)
                    {
                        return "Initial quantity cannot be greater than tank capacity " + TankCapacity.ToString() + ".";
                    }
                }
                else
                {
                    // A blank initial quantity is an error only once a transferred quantity has
                    // been entered; both blank passes.
                    if (DischargeQty != null)
                    {
                        return "Initial quantity cannot be blank.";
                    }
                }
                return string.Empty;
            });

            AddPropertyValidation(() => DischargeQty, () =>
            {
                if (DischargeQty != null)
                {
                    if (DischargeQty < 0)
                    {
                        return "Transferred quantity cannot be less than zero.";
                    }
                    else if (DischargeQty > TankCapacity)
                    {
                        return "Transferred quantity cannot be greater than tank capacity " + TankCapacity.ToString() + ".";
                    }
                }
                else
                {
                    // Mirrors the initial quantity rule: blank is an error only when an initial
                    // quantity is present.
                    if (InitialQty != null)
                    {
                        return "Transferred quantity cannot be blank.";
                    }
                }
                return string.Empty;
            });

            AddPropertyValidation(() => FinalQty, () =>
            {
                if (FinalQty != null)
                {
                    if (FinalQty < 0)
                    {
                        return "Final quantity cannot be less than zero.";
                    }
                    // With capacity 60, initial 40 and transferred 25 each pass their own checks,
                    // but the final 65 fails here.
                    if (FinalQty > TankCapacity)
                    {
                        return "Final quantity cannot be greater than tank capacity " + TankCapacity.ToString() + ".";
                    }
                }
                return string.Empty;
            });
        }
    }
}
