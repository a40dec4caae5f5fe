/*
 * Wraps a VoyageSetupValidationDetails entity for binding and exposes ten nullable Boolean flags,
 * each as a pass-through property over the wrapped Entity. Each getter returns null when no entity
 * is attached. Each setter writes only when the value differs, marks the wrapper dirty on that
 * write, and raises a change notification whenever an entity is present. The flags are
 * independent: setting one neither reads nor changes another.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.DataAnnotations;
    using System.Linq.Expressions;

    using EvraTo.Contracts.Custom.VoyageReporting;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.DataServices.Shared.Enumerations;
    
    /// <summary>
    /// View Model Class for VoyageSetupValidationDetails entity 
    /// </summary> 
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseEntityWrapper{EvraTo.Contracts.Custom.VoyageReporting.VoyageSetupValidationDetails}" />
    public  class VoyageSetupValidationDetailsViewModel : BaseEntityWrapper<VoyageSetupValidationDetails>
    {
        #region Properties

        /// <summary>
        /// Gets or sets the IsFuelTankDetailMissing
        /// </summary>
        public Boolean? IsFuelTankDetailMissing
        {
            // Null here means either no entity or an entity whose flag is unset, and callers
            // cannot tell the two apart through this property.
            get { return Entity == null ? default(Boolean?) : Entity.IsFuelTankDetailMissing;}
            set
            {
                // Assignments made before an entity is attached are lost, not queued, so the
                // entity must be set before these flags are written.
                if (Entity != null)
                {
                    // Object.Equals on boxed Boolean? treats null and false as different, so
                    // changing null to false is a real change that marks the wrapper dirty.
                    if (!Object.Equals(Entity.IsFuelTankDetailMissing, value))
                    {
                        Entity.IsFuelTankDetailMissing = value;
                        // Skipped when the value is unchanged, so writing true over true leaves an
                        // otherwise clean wrapper clean.
                        AddConditionalIsDirty();
                    }             
                    // Notifies even without a change, letting a control that pushed an identical
                    // value resynchronise.
                    RaisePropertyChanged(() => IsFuelTankDetailMissing);
                }            
            }
        }

        /// <summary>
        /// Gets or sets the IsMarpolTankDetailMissing
        /// </summary>
        public Boolean? IsMarpolTankDetailMissing
        {
            // Follows the same tri-state rule as the flag above: null, false and true are three
            // distinct stored states.
            get { return Entity == null ? default(Boolean?) : Entity.IsMarpolTankDetailMissing;}
            set
            {
                if (Entity != null)
                {
                    // Setting false over null is a change; setting null over null is not.
                    if (!Object.Equals(Entity.IsMarpolTankDetailMissing, value))
                    {
                        Entity.IsMarpolTankDetailMissing = value;
                        AddConditionalIsDirty();
                    }             
                    RaisePropertyChanged(() => IsMarpolTankDetailMissing);
                }            
            }
        }

        /// <summary>
        /// Gets or sets the IsFreshWaterTankDetailMissing
        /// </summary>
        public Boolean? IsFreshWaterTankDetailMissing
        {
            get { return Entity == null ? default(Boolean?) : Entity.IsFreshWaterTankDetailMissing;}
            set
            {
                if (Entity != null)
                {
                    // Only this entity field is written; no other missing-detail flag is touched
                    // by the assignment.
                    if (!Object.Equals(Entity.IsFreshWaterTankDetailMissing, value))
                    {
                        Entity.IsFreshWaterTankDetailMissing = value;
                        AddConditionalIsDirty();
                    }             
                    RaisePropertyChanged(() => IsFreshWaterTankDetailMissing);
                }            
            }
        }

        /// <summary>
        /// Gets or sets the IsDraftDetailMissing
        /// </summary>
        public Boolean? IsDraftDetailMissing
        {
            // Returns default(Boolean?), which is null rather than false, when no entity is
            // attached.
            get { return Entity == null ? default(Boolean?) : Entity.IsDraftDetailMissing;}
            set
            {
                if (Entity != null)
                {
                    // The comparison uses the entity's current value, so a change made on the
                    // entity directly is seen here before deciding to mark dirty.
                    if (!Object.Equals(Entity.IsDraftDetailMissing, value))
                    {
                        Entity.IsDraftDetailMissing = value;
                        AddConditionalIsDirty();
                    }             
                    RaisePropertyChanged(() => IsDraftDetailMissing);
                }            
            }
        }

        /// <summary>
        /// Gets or sets the IsVesselDesignParameterDetailMissing
        /// </summary>
        public Boolean? IsVesselDesignParameterDetailMissing
        {
            get { return Entity == null ? default(Boolean?) : Entity.IsVesselDesignParameterDetailMissing;}
            set
            {
                if (Entity != null)
                {
                    // If true is set, then false, then true again, each step differs from the
                    // stored value and each one calls the dirty mark.
                    if (!Object.Equals(Entity.IsVesselDesignParameterDetailMissing, value))
                    {
                        Entity.IsVesselDesignParameterDetailMissing = value;
                        AddConditionalIsDirty();
                    }             
                    RaisePropertyChanged(() => IsVesselDesignParameterDetailMissing);
                }            
            }
        }

        /// <summary>
        /// Gets or sets the IsEquipmentCountDetailMissing
        /// </summary>
        public Boolean? IsEquipmentCountDetailMissing
        {
            get { return Entity == null ? default(Boolean?) : Entity.IsEquipmentCountDetailMissing;}
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsEquipmentCountDetailMissing, value))
                    {
                        Entity.IsEquipmentCountDetailMissing = value;
                        AddConditionalIsDirty();
                    }             
                    RaisePropertyChanged(() => IsEquipmentCountDetailMissing);
                }            
            }
        }

        /// <summary>
        /// Gets or sets the IsCargoDetailMissing
        /// </summary>
        public Boolean? IsCargoDetailMissing
        {
            get { return Entity == null ? default(Boolean?) : Entity.IsCargoDetailMissing;}
            set
            {
                if (Entity != null)
                {
                    // Uses the same compare, write, mark-dirty order as every other flag here;
                    // reordering would let the dirty mark fire before the entity holds the new
                    // value.
                    if (!Object.Equals(Entity.IsCargoDetailMissing, value))
                    {
                        Entity.IsCargoDetailMissing = value;
                        AddConditionalIsDirty();
                    }             
                    RaisePropertyChanged(() => IsCargoDetailMissing);
                }            
            }
        }

        /// <summary>
        /// Gets or sets the IsLuboilTypeDetailMissing
        /// </summary>
        public Boolean? IsLuboilTypeDetailMissing
        {
            get { return Entity == null ? default(Boolean?) : Entity.IsLuboilTypeDetailMissing;}
            set
            {
                if (Entity != null)
                {
                    // A repeated null assignment leaves both the entity and the dirty state
                    // untouched.
                    if (!Object.Equals(Entity.IsLuboilTypeDetailMissing, value))
                    {
                        Entity.IsLuboilTypeDetailMissing = value;
                        AddConditionalIsDirty();
                    }             
                    RaisePropertyChanged(() => IsLuboilTypeDetailMissing);
                }            
            }
        }

        /// <summary>
        /// Gets or sets the IsFWTypeDetailMissing
        /// </summary>
        public Boolean? IsFWTypeDetailMissing
        {
            get { return Entity == null ? default(Boolean?) : Entity.IsFWTypeDetailMissing;}
            set
            {
                // Writes with no entity attached are ignored here, as in every other setter of
                // this class.
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsFWTypeDetailMissing, value))
                    {
                        Entity.IsFWTypeDetailMissing = value;
                        AddConditionalIsDirty();
                    }             
                    RaisePropertyChanged(() => IsFWTypeDetailMissing);
                }            
            }
        }

        /// <summary>
        /// Gets or sets the IsPropellerDetailMissing
        /// </summary>
        public Boolean? IsPropellerDetailMissing
        {
            get { return Entity == null ? default(Boolean?) : Entity.IsPropellerDetailMissing;}
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsPropellerDetailMissing, value))
                    {
                        Entity.IsPropellerDetailMissing = value;
                        AddConditionalIsDirty();
                    }             
                    // This is the last of the ten flags; its notification fires on every set with
                    // an entity, including unchanged values.
                    RaisePropertyChanged(() => IsPropellerDetailMissing);
                }            
            }
        }
        #endregion

    }
}
