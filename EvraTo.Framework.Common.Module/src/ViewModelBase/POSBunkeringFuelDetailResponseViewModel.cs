/*
 * Wraps a bunkering fuel detail record so a view can edit its initial, bunkered and final
 * quantities and its tank capacity. Each setter writes through to the wrapped entity and marks it
 * dirty only when the value really changes. SetFinalQty derives the final quantity from the
 * initial and bunkered amounts, adding them in bunkering mode and subtracting otherwise, then
 * raises RaiseQuantityChanged. The validation rules and their messages also switch on IsBunkering,
 * so one record serves both bunkering and debunkering.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class POSBunkeringFuelDetailResponseViewModel : BaseEntityWrapper<POSBunkeringFuelDetailResponse>
    {
        #region Public Properties

        public decimal? InitialQuantity
        {
            get => Entity?.InitialQuantity;
            // With no wrapped entity the assignment is dropped. The equality check stops an
            // unchanged value from marking the record dirty or running OnInitialQuantityChanged,
            // but the change notification below is raised either way.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InitialQuantity, value))
                    {
                        Entity.InitialQuantity = value;
                        AddConditionalIsDirty();
                        OnInitialQuantityChanged();
                    }
                    RaisePropertyChanged(() => InitialQuantity);
                }
            }
        }

        public decimal? BunkeredQuantity
        {
            get => Entity?.BunkeredQuantity;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BunkeredQuantity, value))
                    {
                        Entity.BunkeredQuantity = value;
                        AddConditionalIsDirty();
                        OnBunkeredQuantityChanged();
                    }
                    RaisePropertyChanged(() => BunkeredQuantity);
                }
            }
        }

        /// <summary>
        /// Unlike the two quantities above, this setter and TankCapacity's call no change hook of
        /// their own.
        /// </summary>
        public decimal? FinalQuantity
        {
            get => Entity?.FinalQuantity;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FinalQuantity, value))
                    {
                        Entity.FinalQuantity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FinalQuantity);
                }
            }
        }

        public decimal? TankCapacity
        {
            get => Entity?.TankCapacity;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TankCapacity, value))
                    {
                        Entity.TankCapacity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TankCapacity);
                }
            }
        }

        #endregion Public Properties

        #region Public Fields

        /// <summary>
        /// Invoked at the end of SetFinalQty; it may be null, and then nothing is notified.
        /// </summary>
        public Action RaiseQuantityChanged;

        #endregion Public Fields

        #region Private Fields

        private bool _isBunkering;

        #endregion Private Fields

        #region Validations

        private void CreateValidations()
        {
            AddPropertyValidation(() => BunkeredQuantity, () =>
            {
                // An initial quantity without a bunkered amount is incomplete. The label follows
                // IsBunkering, so in the other mode the message names the debunkered amount.
                if (InitialQuantity.HasValue && !BunkeredQuantity.HasValue)
                {
                    return string.Format("{0} cannot be empty",
                        IsBunkering ? "Bunkered Quantity" : "Debunkered Quantity");
                }
                // Zero and negative amounts are both rejected by this check.
                if (BunkeredQuantity.HasValue && BunkeredQuantity.Value <= 0)
                {
                    return string.Format("{0} cannot be zero", IsBunkering ? "Bunkered Quantity" : "Debunkered Quantity");
                }
                return null;
            });

            AddPropertyValidation(() => InitialQuantity, () =>
            {
                // The initial quantity becomes required only once a positive bunkered amount
                // exists. The tank capacity limit applies only in debunkering mode, and only when
                // both values are set.
                if (BunkeredQuantity.HasValue && BunkeredQuantity.Value > 0 && !InitialQuantity.HasValue)
                {
                    return string.Format("{0} cannot be empty", "Initial Quantity");
                }
                else if (!IsBunkering &&
                         InitialQuantity.HasValue &&
                         TankCapacity.HasValue &&
                         InitialQuantity > TankCapacity)
                {
                    return "Initial quantity cannot be greater than Tank capacity.";
                }
                return null;
            });

            AddPropertyValidation(() => FinalQuantity, () =>
            {
                if (IsBunkering && FinalQuantity.HasValue && TankCapacity.HasValue && FinalQuantity > TankCapacity)
                {
                    return "Final quantity cannot be greater than Tank capacity.";
                }

                if (FinalQuantity.HasValue && FinalQuantity.Value < 0)
                {
                    return "Final quantity cannot be negative.";
                }

                // A missing initial quantity counts as 0 here, so any positive final quantity
                // fails in debunkering mode: initial null and final 5 gives 5 > 0.
                if (!IsBunkering && FinalQuantity.HasValue && FinalQuantity > InitialQuantity.GetValueOrDefault())
                {
                    return "Final quantity cannot be more than initial quantity.";
                }

                return null;
            });
        }

        #endregion Validations

        #region Helpers

        private void SetFinalQty()
        {
            if (IsBunkering)
            {
                // Missing values count as 0. For example, 120.456 plus 30.2 gives 150.656, which
                // rounds to 150.66. Math.Round on a decimal rounds midpoints to even, so 10.125
                // becomes 10.12.
                FinalQuantity = Math.Round(InitialQuantity.GetValueOrDefault() + BunkeredQuantity.GetValueOrDefault(), 2);
            }
            else
            {
                // Debunkering subtracts, so 100 minus 30 gives 70. A result below zero is not
                // clamped here and is left to the FinalQuantity validation.
                FinalQuantity = Math.Round(InitialQuantity.GetValueOrDefault() - BunkeredQuantity.GetValueOrDefault(), 2);
            }
            RaiseQuantityChanged?.Invoke();
        }

        #endregion Helpers
    }
}
