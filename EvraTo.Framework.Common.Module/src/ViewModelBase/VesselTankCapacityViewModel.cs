/*
 * Exposes the capacity figures of a VesselTankCapacity entity as nullable float properties for
 * binding, all on one pattern. The getter reads through Entity and yields null without one. The
 * setter does nothing without an entity; otherwise it writes and calls AddConditionalIsDirty only
 * when object.Equals finds a difference, then raises that property's notification either way. No
 * value is validated, rounded or derived here. SewageGreyWater is the only property that passes
 * through partial hooks, OnSewageGreyWaterChanging before its comparison and
 * OnSewageGreyWaterChanged after a write.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.Custom.VoyageReporting;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// ViewModels for <see cref="VesselTankCapacity"/>
    /// </summary>
    public partial class VesselTankCapacityViewModel : BaseEntityWrapper<VesselTankCapacity>
    {
        /// <summary>
        /// Gets or sets the fo capacity.
        /// </summary>
        public float? FoCapacity
        {
            // Returns null both when Entity is null and when the entity holds no figure, so the
            // two cases cannot be told apart from this value alone.
            get => this.Entity?.FoCapacity;
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals boxes both nullables, and null against null counts as equal.
                    // Clearing an already empty capacity therefore neither writes nor calls
                    // AddConditionalIsDirty.
                    if (!Equals(this.Entity.FoCapacity, value))
                    {
                        this.Entity.FoCapacity = value;
                        this.AddConditionalIsDirty();
                    }

                    // Raised even when nothing changed; setting 1500 over 1500 still notifies
                    // listeners.
                    this.RaisePropertyChanged(() => this.FoCapacity);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ls fo capacity.
        /// </summary>
        public float? LsFoCapacity
        {
            get => this.Entity?.LsFoCapacity;
            set
            {
                if (this.Entity != null)
                {
                    // Equality is exact on the float value with no tolerance, so any difference,
                    // however small, writes the entity and calls AddConditionalIsDirty.
                    if (!Equals(this.Entity.LsFoCapacity, value))
                    {
                        this.Entity.LsFoCapacity = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LsFoCapacity);
                }
            }
        }

        /// <summary>
        /// Gets or sets the go capacity.
        /// </summary>
        public float? GoCapacity
        {
            get => this.Entity?.GoCapacity;
            set
            {
                if (this.Entity != null)
                {
                    // float.Equals treats 0 and -0 as equal, so replacing 0 with -0 is not seen as
                    // a change and the entity keeps 0.
                    if (!Equals(this.Entity.GoCapacity, value))
                    {
                        this.Entity.GoCapacity = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.GoCapacity);
                }
            }
        }

        /// <summary>
        /// Gets or sets the do capacity.
        /// </summary>
        public float? DoCapacity
        {
            get => this.Entity?.DoCapacity;
            set
            {
                if (this.Entity != null)
                {
                    // float.Equals treats NaN as equal to NaN, so writing NaN over NaN neither
                    // writes nor calls AddConditionalIsDirty.
                    if (!Equals(this.Entity.DoCapacity, value))
                    {
                        this.Entity.DoCapacity = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DoCapacity);
                }
            }
        }

        /// <summary>
        /// Gets or sets the LNG capacity.
        /// </summary>
        public float? LngCapacity
        {
            get => this.Entity?.LngCapacity;
            set
            {
                // Without an entity the assignment is dropped silently, with no exception and no
                // notification.
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.LngCapacity, value))
                    {
                        this.Entity.LngCapacity = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LngCapacity);
                }
            }
        }

        /// <summary>
        /// Gets or sets the LPG propane capacity.
        /// </summary>
        public float? LpgPropaneCapacity
        {
            get => this.Entity?.LpgPropaneCapacity;
            set
            {
                if (this.Entity != null)
                {
                    // A change from null to 0 is a real change: the boxed 0 differs from null, so
                    // the entity is written and AddConditionalIsDirty is called.
                    if (!Equals(this.Entity.LpgPropaneCapacity, value))
                    {
                        this.Entity.LpgPropaneCapacity = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LpgPropaneCapacity);
                }
            }
        }

        /// <summary>
        /// Gets or sets the LPG butane capacity.
        /// </summary>
        public float? LpgButaneCapacity
        {
            get => this.Entity?.LpgButaneCapacity;
            set
            {
                if (this.Entity != null)
                {
                    // The notification comes after the entity write, so handlers that read
                    // LpgButaneCapacity see the new value.
                    if (!Equals(this.Entity.LpgButaneCapacity, value))
                    {
                        this.Entity.LpgButaneCapacity = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LpgButaneCapacity);
                }
            }
        }

        /// <summary>
        /// Gets or sets the LNG cargo capacity.
        /// </summary>
        public float? LngCargoCapacity
        {
            get => this.Entity?.LngCargoCapacity;
            set
            {
                if (this.Entity != null)
                {
                    // Nothing here links this to LngCapacity; changing one never updates or
                    // notifies the other.
                    if (!Equals(this.Entity.LngCargoCapacity, value))
                    {
                        this.Entity.LngCargoCapacity = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LngCargoCapacity);
                }
            }
        }

        /// <summary>
        /// Gets or sets the fresh water domestic capacity.
        /// </summary>
        public float? FreshWaterDomesticCapacity
        {
            get => this.Entity?.FreshWaterDomesticCapacity;
            set
            {
                if (this.Entity != null)
                {
                    // No range check is made here, so a negative capacity is stored exactly as
                    // given.
                    if (!Equals(this.Entity.FreshWaterDomesticCapacity, value))
                    {
                        this.Entity.FreshWaterDomesticCapacity = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.FreshWaterDomesticCapacity);
                }
            }
        }

        /// <summary>
        /// Gets or sets the fresh water technical capacity.
        /// </summary>
        public float? FreshWaterTechnicalCapacity
        {
            get => this.Entity?.FreshWaterTechnicalCapacity;
            set
            {
                if (this.Entity != null)
                {
                    // Independent of FreshWaterDomesticCapacity; no total across the two is kept
                    // or notified.
                    if (!Equals(this.Entity.FreshWaterTechnicalCapacity, value))
                    {
                        this.Entity.FreshWaterTechnicalCapacity = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.FreshWaterTechnicalCapacity);
                }
            }
        }

        /// <summary>
        /// Gets or sets the aux lube oil.
        /// </summary>
        public float? AuxLubeOil
        {
            get => this.Entity?.AuxLubeOil;
            set
            {
                if (this.Entity != null)
                {
                    // Example: setting 40 over 35 stores 40, calls AddConditionalIsDirty, then
                    // notifies.
                    if (!Equals(this.Entity.AuxLubeOil, value))
                    {
                        this.Entity.AuxLubeOil = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AuxLubeOil);
                }
            }
        }

        /// <summary>
        /// Gets or sets the crank case lub oil.
        /// </summary>
        public float? CrankCaseLubOil
        {
            get => this.Entity?.CrankCaseLubOil;
            set
            {
                if (this.Entity != null)
                {
                    // Setting null over 12 counts as a change, so the entity figure is cleared and
                    // AddConditionalIsDirty is called.
                    if (!Equals(this.Entity.CrankCaseLubOil, value))
                    {
                        this.Entity.CrankCaseLubOil = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CrankCaseLubOil);
                }
            }
        }

        /// <summary>
        /// Gets or sets the clo lub oil.
        /// </summary>
        public float? CloLubOil
        {
            get => this.Entity?.CloLubOil;
            set
            {
                if (this.Entity != null)
                {
                    // Same pattern as its neighbours; the value is stored unrounded, so 3.14159
                    // stays 3.14159.
                    if (!Equals(this.Entity.CloLubOil, value))
                    {
                        this.Entity.CloLubOil = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CloLubOil);
                }
            }
        }

        /// <summary>
        /// Gets or sets the general lub oil.
        /// </summary>
        public float? GeneralLubOil
        {
            get => this.Entity?.GeneralLubOil;
            set
            {
                if (this.Entity != null)
                {
                    // Each lube oil figure here is stored on its own; this class keeps no sum
                    // across them.
                    if (!Equals(this.Entity.GeneralLubOil, value))
                    {
                        this.Entity.GeneralLubOil = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.GeneralLubOil);
                }
            }
        }

        /// <summary>
        /// Gets or sets the bilge.
        /// </summary>
        public float? Bilge
        {
            get => this.Entity?.Bilge;
            set
            {
                if (this.Entity != null)
                {
                    // Setting 80 over 80 leaves the entity untouched and skips
                    // AddConditionalIsDirty, but still raises the notification.
                    if (!Equals(this.Entity.Bilge, value))
                    {
                        this.Entity.Bilge = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Bilge);
                }
            }
        }

        /// <summary>
        /// Gets or sets the sewage.
        /// </summary>
        public float? Sewage
        {
            get => this.Entity?.Sewage;
            set
            {
                if (this.Entity != null)
                {
                    // Stored separately from SewageGreyWater, and setting it runs neither of that
                    // property's hooks.
                    if (!Equals(this.Entity.Sewage, value))
                    {
                        this.Entity.Sewage = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Sewage);
                }
            }
        }

        /// <summary>
        /// Gets or sets the sludge.
        /// </summary>
        public float? Sludge
        {
            get => this.Entity?.Sludge;
            set
            {
                if (this.Entity != null)
                {
                    // Nothing is written and nothing is notified while Entity is null.
                    if (!Equals(this.Entity.Sludge, value))
                    {
                        this.Entity.Sludge = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Sludge);
                }
            }
        }

        /// <summary>
        /// Gets or sets the slop.
        /// </summary>
        public float? Slop
        {
            get => this.Entity?.Slop;
            set
            {
                if (this.Entity != null)
                {
                    // Stores the float as given; a change from 5 to 5.5 writes the entity and
                    // calls AddConditionalIsDirty.
                    if (!Equals(this.Entity.Slop, value))
                    {
                        this.Entity.Slop = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Slop);
                }
            }
        }

        /// <summary>
        /// Gets or sets the sewage grey water.
        /// </summary>
        public float? SewageGreyWater
        {
            get => this.Entity?.SewageGreyWater;
            set
            {
                if (this.Entity != null)
                {
                    // The changing hook runs before the comparison and may replace value by
                    // reference, so both the equality check and the stored figure use the adjusted
                    // value.
                    this.OnSewageGreyWaterChanging(ref value);
                    if (!Equals(this.Entity.SewageGreyWater, value))
                    {
                        this.Entity.SewageGreyWater = value;
                        this.AddConditionalIsDirty();
                        // Runs only when the possibly adjusted value differed: after the entity
                        // holds it and AddConditionalIsDirty has been called, but before the
                        // notification.
                        this.OnSewageGreyWaterChanged();
                    }

                    this.RaisePropertyChanged(() => this.SewageGreyWater);
                }
            }
        }
        /// <summary>
        /// Receives the incoming value by reference before any comparison. It runs whenever an
        /// entity is present, even for an unchanged value.
        /// </summary>
        partial void OnSewageGreyWaterChanging(ref float? value);
        /// <summary>
        /// Reached only after an actual change has been written to the entity.
        /// </summary>
        partial void OnSewageGreyWaterChanged();
    }
}
