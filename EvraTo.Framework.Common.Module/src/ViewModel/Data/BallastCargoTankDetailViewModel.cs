/*
 * Checks a tank row's entered quantities against the tank capacity and derives the
 * remaining-on-board (ROB) figure from them. Each rule registered with AddPropertyValidation
 * returns an error message, or an empty string when the value passes. UpdateCurrentROB adds the
 * initial and additional quantities and subtracts the cleaning quantity to give CurrentROB.
 * CurrentROB is then held to the same zero-to-capacity bounds as the entered quantities.
 */
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class BallastCargoTankDetailViewModel : WasteTankDetailsResponseViewModel
    {
        public BallastCargoTankDetailViewModel(WasteTankDetailsResponse entity, INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Each quantity must lie between zero and tank capacity; a null quantity passes, except as
        /// noted for the cleaning quantity.
        /// </summary>
        protected override void CreateValidations()
        {
            AddPropertyValidation(() => InitialQty, () =>
            {
                // The lower bound is tested first, so a negative value reports only the below-zero
                // message even when it is also out of range.
                if (InitialQty.HasValue)
                {
                    if (InitialQty < 0)
                    {
                        return "Initial quantity cannot be less than zero.";
                    }
                    else if (InitialQty > TankCapacity)
                    {
                        return "Initial quantity cannot be greater than tank capacity.";
                    }
                }
                // An empty string marks the property as valid.
                return string.Empty;
            });
            AddPropertyValidation(() => DischargeQty, () =>
            {
                if (DischargeQty.HasValue)
                {
                    if (DischargeQty < 0)
                    {
                        return "Quantity used for cleaning cannot be less than zero.";
                    }
                    else if (DischargeQty > TankCapacity)
                    {
                        return "Quantity used for cleaning cannot be greater than tank capacity.";
                    }
                }
                else if (InitialQty.HasValue)
                {
                    // Blank is rejected only once an initial quantity exists, so this rule's
                    // result depends on InitialQty as well as on its own value.
                    return "Quantity used for cleaning cannot be blank.";
                }
                return string.Empty;
            });
            AddPropertyValidation(() => FinalQty, () =>
            {
                if (FinalQty.HasValue)
                {
                    if (FinalQty < 0)
                    {
                        return "Additional ballast quantity cannot be less than zero.";
                    }
                    else if (FinalQty > TankCapacity)
                    {
                        return "Additional ballast quantity cannot be greater than tank capacity.";
                    }
                }
                return string.Empty;
            });
            // ROB can break these bounds even when each input is in range, e.g. capacity 100,
            // initial 80 and additional 40 give 120.
            AddPropertyValidation(() => CurrentROB, () =>
            {
                if (CurrentROB.HasValue)
                {
                    if (CurrentROB < 0)
                    {
                        return "ROB cannot be less than zero.";
                    }
                    else if (CurrentROB > TankCapacity)
                    {
                        return "ROB cannot be greater than tank capacity.";
                    }
                }
                return string.Empty;
            });
        }
        /// <summary>
        /// ROB = initial - cleaning + additional, counting a missing value as zero, e.g. 100 - 30 +
        /// 20 = 90; stays null when all three are empty.
        /// </summary>
        private void UpdateCurrentROB()
        {
            // All three empty means nothing was entered, so ROB is cleared instead of shown as
            // zero.
            if (!InitialQty.HasValue && !DischargeQty.HasValue && !FinalQty.HasValue)
            {
                CurrentROB = null;
                return;
            }
            // Starting from zero makes a missing value count as zero, e.g. only a cleaning
            // quantity of 30 gives -30, which the ROB rule flags as below zero.
            CurrentROB = 0;
            if (InitialQty.HasValue)
                CurrentROB = CurrentROB + InitialQty;
            // Cleaning is subtracted even when it exceeds the running total, so negative results
            // are left for validation to report.
            if (DischargeQty.HasValue)
                CurrentROB = CurrentROB - DischargeQty;
            if (FinalQty.HasValue)
                CurrentROB = CurrentROB + FinalQty;
        }
    }
}
