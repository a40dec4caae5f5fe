/*
 * Wraps a discharge tank summary entity and derives remaining-on-board and a fill percentage from
 * its tank and free capacities. The two capacity properties read and write the entity directly,
 * while ROB and Percentage are kept in the fields here. Each constructor that takes a context
 * computes both values once through OnInitialised. A real FreeCapacity change recomputes them
 * through OnFreeCapacityChanged, and setting Percentage then refreshes FormattedPercentage for the
 * view.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{    
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Framework.Common.Model;

    public partial class DischargeTankSummaryResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.EnvironmentalManagement.DischargeTankSummaryResponse>
    {
        #region Variable Declaration

        /// <summary>
        /// Derived values held outside the entity, so writing them never marks the wrapped response
        /// dirty through the capacity setters.
        /// </summary>
        private decimal? _rob;
        private double? _percentage;

        #endregion

        #region Properties

        public string FormattedPercentage
        {
            get
            {
                if (this.Percentage.HasValue)
                {
                    // The "#.##" format prints no digits for zero, so 0 shows as "%" and 12.5
                    // shows as "12.5%".
                    return this.Percentage.Value.ToString("#.##") + "%";
                }

                return null;
            }
        }

        public System.Nullable<decimal> FreeCapacity
        {
            // With no entity this returns null, so ROB and Percentage are also computed as null.
            get { return this.Entity == null ? default(System.Nullable<decimal>) : this.Entity.FreeCapacity; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FreeCapacity, value))
                    {
                        this.Entity.FreeCapacity = value;
                        this.AddConditionalIsDirty();
                        // Runs only after the entity already holds the new value, so the
                        // recalculation reads the updated free capacity.
                        this.OnFreeCapacityChanged();
                    }

                    // Raised even when the value was unchanged, but ROB and Percentage are
                    // recalculated only on a real change.
                    this.RaisePropertyChanged(() => this.FreeCapacity);
                }
            }
        }

        public System.Nullable<decimal> TankCapacity
        {
            get { return this.Entity == null ? default(System.Nullable<decimal>) : this.Entity.TankCapacity; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TankCapacity, value))
                    {
                        this.Entity.TankCapacity = value;
                        this.AddConditionalIsDirty();                        
                    }

                    this.RaisePropertyChanged(() => this.TankCapacity);
                }
            }
        }
        
        #endregion

        #region Initialisation

        /// <summary>
        /// Remaining on board is capacity minus free capacity, e.g. 200 - 50 = 150, giving 150 /
        /// 200 * 100 = 75 percent.
        /// </summary>
        private void OnInitialised()
        {
            // Lifted decimal subtraction gives null if either capacity is null. Free capacity
            // above tank capacity gives a negative result, e.g. 100 - 120 = -20.
            this.ROB = this.TankCapacity - this.FreeCapacity;
            // A zero tank capacity throws DivideByZeroException; a null capacity or free capacity
            // leaves both values null.
            this.Percentage = (this.ROB.HasValue && this.TankCapacity != null) ? (double)((decimal)this.ROB / this.TankCapacity * 100) : null;
        }

        /// <summary>
        /// Only a free capacity change recalculates; changing TankCapacity leaves ROB and
        /// percentage stale.
        /// </summary>
        private void OnFreeCapacityChanged()
        {
            this.ROB = this.TankCapacity - this.FreeCapacity;
            // Worked example: capacity 200 and free 60 give ROB 140, then 140 / 200 * 100 = 70.
            // The division is done in decimal and only the final result is cast to double.
            this.Percentage = (this.ROB.HasValue && this.TankCapacity != null) ? (double)((decimal)this.ROB / this.TankCapacity * 100) : null;
        }

        #endregion
    }
}
