/*
 * Exposes each field of a wrapped SeempVesselParameters entity as a bindable view-model property,
 * all built on one pattern. Each getter reads the inherited Entity and yields null while no entity
 * is attached. Each setter does nothing at all without an entity. With an entity, it writes the
 * value and calls AddConditionalIsDirty only when object.Equals reports a difference. It then
 * raises a change notification on every assignment. The constructor passes the entity, navigation
 * context and isNew flag unchanged to the base wrapper, which supplies Entity and the dirty and
 * notification helpers.
 */
using System;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The entity is the only storage: no property keeps a copy, so reads always reflect the
    /// wrapped object's current values.
    /// </summary>
    public class SeempVesselParametersViewModel : BaseEntityWrapper<SeempVesselParameters>
    {
        /// <summary>
        /// Gets or sets the vessel identifier.
        /// </summary>
        public string VesselId
        {
            // The null check lets a binding read this property before an entity is attached
            // without a NullReferenceException.
            get { return Entity == null ? null : Entity.VesselId; }
            set
            {
                // Without an entity the assigned value is discarded and no notification is raised,
                // so a binding keeps showing null.
                if (Entity != null)
                {
                    // object.Equals also handles nulls: null against null counts as unchanged, and
                    // null against a string counts as a change. For example, assigning "A" when
                    // VesselId is already "A" skips the write and the dirty call.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        // Reached only on a real change, so assigning the same value back never
                        // triggers AddConditionalIsDirty.
                        AddConditionalIsDirty();
                    }

                    // The notification sits outside the equality check, so it fires for every
                    // assignment while an entity exists, including same-value ones.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the main engine ncr.
        /// </summary>
        public Nullable<decimal> MainEngineNCR
        {
            // The conditional's result type is decimal?, so the null branch and the entity value
            // share one nullable type.
            get { return Entity == null ? null : Entity.MainEngineNCR; }
            set
            {
                if (Entity != null)
                {
                    // The nullables are boxed before comparison, so decimal equality compares
                    // numeric value: storing 1.00m over 1.0m counts as unchanged and causes no
                    // write or dirty call.
                    if (!object.Equals(Entity.MainEngineNCR, value))
                    {
                        Entity.MainEngineNCR = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MainEngineNCR);
                }
            }
        }

        /// <summary>
        /// Gets or sets the grt.
        /// </summary>
        public Nullable<float> GRT
        {
            // GRT is a float?, unlike the decimal? properties, so values pass through without
            // conversion to the entity's float field.
            get { return Entity == null ? null : Entity.GRT; }
            set
            {
                if (Entity != null)
                {
                    // The boxed float comparison uses Single.Equals, which treats NaN as equal to
                    // NaN, so assigning NaN over NaN is not a change.
                    if (!object.Equals(Entity.GRT, value))
                    {
                        Entity.GRT = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GRT);
                }
            }
        }

        /// <summary>
        /// Gets or sets the cargo tank capacity.
        /// </summary>
        public Nullable<float> CargoTankCapacity
        {
            get { return Entity == null ? null : Entity.CargoTankCapacity; }
            set
            {
                if (Entity != null)
                {
                    // Same change test as the other properties: an unchanged CargoTankCapacity
                    // leaves the entity untouched.
                    if (!object.Equals(Entity.CargoTankCapacity, value))
                    {
                        Entity.CargoTankCapacity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CargoTankCapacity);
                }
            }
        }

        /// <summary>
        /// Gets or sets the bulk carrier capacity.
        /// </summary>
        public Nullable<float> BulkCarrierCapacity
        {
            get { return Entity == null ? null : Entity.BulkCarrierCapacity; }
            set
            {
                if (Entity != null)
                {
                    // A change from a number to null counts as a difference, so clearing the field
                    // marks the entity through AddConditionalIsDirty.
                    if (!object.Equals(Entity.BulkCarrierCapacity, value))
                    {
                        Entity.BulkCarrierCapacity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BulkCarrierCapacity);
                }
            }
        }

        /// <summary>
        /// Gets or sets the container capacity.
        /// </summary>
        public Nullable<float> ContainerCapacity
        {
            get { return Entity == null ? null : Entity.ContainerCapacity; }
            set
            {
                if (Entity != null)
                {
                    // ContainerCapacity follows the same sequence: write, then the conditional
                    // dirty call, both only on a difference.
                    if (!object.Equals(Entity.ContainerCapacity, value))
                    {
                        Entity.ContainerCapacity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ContainerCapacity);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ballast.
        /// </summary>
        public Nullable<float> Ballast
        {
            get { return Entity == null ? null : Entity.Ballast; }
            set
            {
                if (Entity != null)
                {
                    // Ballast is compared as a boxed float, just like the other float? properties.
                    if (!object.Equals(Entity.Ballast, value))
                    {
                        Entity.Ballast = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Ballast);
                }
            }
        }

        /// <summary>
        /// Gets or sets the draft.
        /// </summary>
        public Nullable<double> Draft
        {
            get { return Entity == null ? null : Entity.Draft; }
            set
            {
                if (Entity != null)
                {
                    // Draft is the one double? property, and its boxed comparison uses
                    // Double.Equals.
                    if (!object.Equals(Entity.Draft, value))
                    {
                        Entity.Draft = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Draft);
                }
            }
        }

        /// <summary>
        /// Gets or sets the vessel trim.
        /// </summary>
        public Nullable<decimal> VesselTrim
        {
            get { return Entity == null ? null : Entity.VesselTrim; }
            set
            {
                if (Entity != null)
                {
                    // VesselTrim is compared as a boxed decimal, so trailing zeros make no
                    // difference.
                    if (!object.Equals(Entity.VesselTrim, value))
                    {
                        Entity.VesselTrim = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselTrim);
                }
            }
        }

        /// <summary>
        /// Gets or sets the design speed.
        /// </summary>
        public Nullable<float> DesignSpeed
        {
            get { return Entity == null ? null : Entity.DesignSpeed; }
            set
            {
                if (Entity != null)
                {
                    // DesignSpeed is a float? while ServiceSpeed is a decimal?, so the two speeds
                    // are compared by different Equals overloads.
                    if (!object.Equals(Entity.DesignSpeed, value))
                    {
                        Entity.DesignSpeed = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DesignSpeed);
                }
            }
        }

        /// <summary>
        /// Gets or sets the service speed.
        /// </summary>
        public Nullable<decimal> ServiceSpeed
        {
            get { return Entity == null ? null : Entity.ServiceSpeed; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServiceSpeed, value))
                    {
                        Entity.ServiceSpeed = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ServiceSpeed);
                }
            }
        }

        /// <summary>
        /// Gets or sets the propeller pitch.
        /// </summary>
        public Nullable<float> PropellerPitch
        {
            get { return Entity == null ? null : Entity.PropellerPitch; }
            set
            {
                if (Entity != null)
                {
                    // PropellerPitch is compared as a boxed float before any write.
                    if (!object.Equals(Entity.PropellerPitch, value))
                    {
                        Entity.PropellerPitch = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PropellerPitch);
                }
            }
        }

        /// <summary>
        /// Gets or sets the electrical load.
        /// </summary>
        public Nullable<int> ElectricalLoad
        {
            get { return Entity == null ? null : Entity.ElectricalLoad; }
            set
            {
                if (Entity != null)
                {
                    // ElectricalLoad is an int?, so the comparison is exact integer equality, and
                    // null differs from 0.
                    if (!object.Equals(Entity.ElectricalLoad, value))
                    {
                        Entity.ElectricalLoad = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ElectricalLoad);
                }
            }
        }

        /// <summary>
        /// Gets or sets the energy efficiency design index.
        /// </summary>
        public Nullable<decimal> EnergyEfficiencyDesignIndex
        {
            get { return Entity == null ? null : Entity.EnergyEfficiencyDesignIndex; }
            set
            {
                if (Entity != null)
                {
                    // A change to EnergyEfficiencyDesignIndex goes through the same write and
                    // conditional dirty path as every other property.
                    if (!object.Equals(Entity.EnergyEfficiencyDesignIndex, value))
                    {
                        Entity.EnergyEfficiencyDesignIndex = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EnergyEfficiencyDesignIndex);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VCS shipAtBerth.
        /// </summary>
        public Nullable<decimal> VcsShipAtBerth
        {
            get { return Entity == null ? null : Entity.VcsShipAtBerth; }
            set
            {
                if (Entity != null)
                {
                    // VcsShipAtBerth is compared as a boxed decimal before any write.
                    if (!object.Equals(Entity.VcsShipAtBerth, value))
                    {
                        Entity.VcsShipAtBerth = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VcsShipAtBerth);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VCS eexi.
        /// </summary>
        public Nullable<decimal> VcsEexi
        {
            get { return Entity == null ? null : Entity.VcsEexi; }
            set
            {
                if (Entity != null)
                {
                    // VcsEexi, the last decimal? property, uses the same compare, write and notify
                    // order as the rest.
                    if (!object.Equals(Entity.VcsEexi, value))
                    {
                        Entity.VcsEexi = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VcsEexi);
                }
            }
        }

        /// <summary>
        /// No state is set up here. The entity may be null, in which case every getter returns null
        /// and every setter is ignored, and isNew is handed to the base wrapper unchanged.
        /// </summary>
        public SeempVesselParametersViewModel(SeempVesselParameters entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
        }
    }
}
