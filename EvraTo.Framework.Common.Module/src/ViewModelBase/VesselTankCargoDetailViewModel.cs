/*
 * Wraps a VesselTankCargoDetail entity with nullable properties for binding, each on one pattern.
 * The getter reads through Entity and gives null without one. When an entity exists, the setter
 * writes and calls AddConditionalIsDirty only if object.Equals sees a difference, then raises the
 * notification regardless. Values are stored exactly as given: nothing is rounded, validated or
 * derived here, so Weight is not recalculated from Volume or SpecificGravity. The class is not
 * partial and declares no hooks.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Contracts.Custom.Vessel;

    /// <summary>
    /// ViewModels for <see cref="VesselTankCargoDetail"/>
    /// </summary>
    public class VesselTankCargoDetailViewModel : BaseEntityWrapper<VesselTankCargoDetail>
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is deleted.
        /// </summary>
        public bool? IsDeleted
        {
            // Nullable here, so a missing entity and an entity with no deleted flag both read as
            // null rather than false.
            get => this.Entity?.IsDeleted;
            set
            {
                if (this.Entity != null)
                {
                    // Clearing the flag from false to null counts as a change, because the boxed
                    // false differs from null.
                    if (!Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        /// <summary>
        /// Gets or sets the volume.
        /// </summary>
        public float? Volume
        {
            get => this.Entity?.Volume;
            set
            {
                if (this.Entity != null)
                {
                    // Changing Volume leaves Weight and CargoQuantity as they were; each figure is
                    // set on its own.
                    if (!Equals(this.Entity.Volume, value))
                    {
                        this.Entity.Volume = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Volume);
                }
            }
        }

        /// <summary>
        /// Gets or sets the specific gravity.
        /// </summary>
        public float? SpecificGravity
        {
            get => this.Entity?.SpecificGravity;
            set
            {
                if (this.Entity != null)
                {
                    // Stored without range checks or rounding, so 1.0254 stays 1.0254.
                    if (!Equals(this.Entity.SpecificGravity, value))
                    {
                        this.Entity.SpecificGravity = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SpecificGravity);
                }
            }
        }

        /// <summary>
        /// Gets or sets the weight.
        /// </summary>
        public float? Weight
        {
            get => this.Entity?.Weight;
            set
            {
                if (this.Entity != null)
                {
                    // Set only through this setter within this class; nothing here multiplies
                    // volume by specific gravity.
                    if (!Equals(this.Entity.Weight, value))
                    {
                        this.Entity.Weight = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Weight);
                }
            }
        }

        /// <summary>
        /// Gets or sets the cargo quantity.
        /// </summary>
        public decimal? CargoQuantity
        {
            get => this.Entity?.CargoQuantity;
            set
            {
                if (this.Entity != null)
                {
                    // Unlike its float neighbours, this is decimal, and decimal equality ignores
                    // scale. Setting 1.00 over 1.0 is no change, so the entity keeps 1.0 and
                    // AddConditionalIsDirty is not called.
                    if (!Equals(this.Entity.CargoQuantity, value))
                    {
                        this.Entity.CargoQuantity = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CargoQuantity);
                }
            }
        }

        /// <summary>
        /// Gets or sets the grain.
        /// </summary>
        public float? Grain
        {
            get => this.Entity?.Grain;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Grain, value))
                    {
                        this.Entity.Grain = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Grain);
                }
            }
        }

        /// <summary>
        /// Gets or sets the number of holds.
        /// </summary>
        public float? NumberOfHolds
        {
            get => this.Entity?.NumberOfHolds;
            set
            {
                if (this.Entity != null)
                {
                    // The count is held as a float, so a fractional value such as 2.5 is stored as
                    // given.
                    if (!Equals(this.Entity.NumberOfHolds, value))
                    {
                        this.Entity.NumberOfHolds = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.NumberOfHolds);
                }
            }
        }

        /// <summary>
        /// Gets or sets the barrel capacity.
        /// </summary>
        public float? BarrelCapacity
        {
            get => this.Entity?.BarrelCapacity;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.BarrelCapacity, value))
                    {
                        this.Entity.BarrelCapacity = value;
                        this.AddConditionalIsDirty();
                    }

                    // Notifies even when the value was equal, for example when 100 is set over
                    // 100.
                    this.RaisePropertyChanged(() => this.BarrelCapacity);
                }
            }
        }
    }
}
