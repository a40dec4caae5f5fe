/*
 * Wraps a VesselCargoTankCapacity entity for editing. Each property forwards to the entity, marks
 * the wrapper dirty only on a real change, and raises a notification whenever an entity is
 * present. Changing volume or specific gravity rounds the new value and recomputes weight as
 * volume × gravity × 0.98; every weight change is then rounded to two decimals through the same
 * setter chain. The NotDeleted properties expose 0 for a deleted entity, and OnIsDeletedChanged
 * assigns them so that their notifications fire. The constructor registers validators, and an
 * optional external callback joins the base command-refresh step until Cleanup drops it.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselCargoTankCapacityViewModel : BaseEntityWrapper<VesselCargoTankCapacity>
    {
        /// <summary>
        /// Wraps a loaded VesselCargoTankCapacity.
        /// </summary>
        public VesselCargoTankCapacityViewModel(VesselCargoTankCapacity entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context, false, true, true)
        {
            // Validators are registered after the base constructor has stored the entity.
            OnInitialised();
        }

        /// <summary>
        /// Optional delegate supplied by the owner; null means no extra refresh takes place.
        /// </summary>
        public Action RaiseExternalCommandChanges;
        private bool _isDuplicate;

        #region Behaviours
        #endregion
        #region Auto Properties
        /// <summary>
        /// Barrels has no change hook, so it does not take part in the weight calculation.
        /// </summary>
        public decimal? Barrels
        {
            get => Entity?.Barrels;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Barrels, value))
                    {
                        Entity.Barrels = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Barrels);
                }
            }
        }
        public bool? IsBallast
        {
            get => Entity?.IsBallast;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsBallast, value))
                    {
                        Entity.IsBallast = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsBallast);
                }
            }
        }
        /// <summary>
        /// Nullable here; the NotDeleted getters treat null the same as false because they compare
        /// with true.
        /// </summary>
        public bool? IsDeleted
        {
            get => Entity?.IsDeleted;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        // The hook runs only on an actual change, after the entity has been
                        // updated and dirty marked.
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        public float? SpecificGravity
        {
            get => Entity?.SpecificGravity;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpecificGravity, value))
                    {
                        Entity.SpecificGravity = value;
                        AddConditionalIsDirty();
                        // The hook finishes rounding and recalculating weight before this setter
                        // raises its own notification.
                        OnSpecificGravityChanged();
                    }
                    RaisePropertyChanged(() => SpecificGravity);
                }
            }
        }
        public float? Volume
        {
            get => Entity?.Volume;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Volume, value))
                    {
                        Entity.Volume = value;
                        AddConditionalIsDirty();
                        // Same order as SpecificGravity: round, recalculate weight, then notify.
                        OnVolumeChanged();
                    }
                    RaisePropertyChanged(() => Volume);
                }
            }
        }
        public bool? VtaPropulsion
        {
            get => Entity?.VtaPropulsion;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VtaPropulsion, value))
                    {
                        Entity.VtaPropulsion = value;
                        AddConditionalIsDirty();
                        // Partial hook, called only on an actual change.
                        OnVtaPropulsionChanged();
                    }
                    RaisePropertyChanged(() => VtaPropulsion);
                }
            }
        }
        public float? Weight
        {
            get => Entity?.Weight;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Weight, value))
                    {
                        Entity.Weight = value;
                        AddConditionalIsDirty();
                        // Also reached when CalculateWeight assigns Weight, so both typed and
                        // computed weights pass through the 2-decimal rounding.
                        OnWeightChanged();
                    }
                    RaisePropertyChanged(() => Weight);
                }
            }
        }

        /// <summary>
        /// Called once, from the constructor.
        /// </summary>
        private void OnInitialised()
        {
            if (Entity != null && Entity.IsSlop == 1)//1=True
            {
            }

            CreateValidations();
        }

        private void OnIsDeletedChanged()
        {
            // These setters keep the stored values and raise change notifications. For a deleted
            // entity the getters return 0.
            VolumeNotDeleted = 0;
            WeightNotDeleted = 0;
            BarrelsNotDeleted = 0;
        }

        /// <summary>
        /// Example: gravity 0.85678 is stored as 0.8568, and the weight then uses 0.857 because
        /// CalculateWeight rounds its inputs to 3 decimals.
        /// </summary>
        private void OnSpecificGravityChanged()
        {
            // Rounds to 4 decimals, then recalculates weight. The re-entrant set sees a changed
            // value only if rounding altered it; otherwise it just raises the change notification.
            SpecificGravity = Convert.ToSingle(Math.Round(Convert.ToDouble(SpecificGravity), 4));
            CalculateWeight();
        }

        /// <summary>
        /// Example: volume 123.456 is stored as 123.46 before the weight is computed.
        /// </summary>
        private void OnVolumeChanged()
        {
            // Volume is rounded to 2 decimals before the weight is derived from it.
            Volume = Convert.ToSingle(Math.Round(Convert.ToDouble(Volume), 2));
            CalculateWeight();
        }

        private void OnWeightChanged()
        {
            // Re-entrant set: if rounding changes nothing, the setter only raises its
            // notification, which ends the chain.
            Weight = Convert.ToSingle(Math.Round(Convert.ToDouble(Weight), 2));
        }

        /// <summary>
        /// Reads 0 when there is no entity or when IsDeleted is true; otherwise it reads the
        /// entity's volume, which may be null.
        /// </summary>
        public float? VolumeNotDeleted
        {
            get
            {
                return Entity == null || Entity.IsDeleted == true ? 0 : Entity.Volume;
            }
            set
            {
                if (Entity != null && Entity.IsDeleted != true)
                {
                    Entity.Volume = Volume;
                }
                RaisePropertyChanged(() => VolumeNotDeleted);
            }
        }
        public float? WeightNotDeleted
        {
            get
            {
                return Entity == null || Entity.IsDeleted == true ? 0 : Entity.Weight;
            }
            set
            {
                if (Entity != null && Entity.IsDeleted != true)
                {
                    Entity.Weight = Weight;
                }
                RaisePropertyChanged(() => WeightNotDeleted);
            }
        }
        public decimal? BarrelsNotDeleted
        {
            get
            {
                return Entity == null || Entity.IsDeleted == true ? 0 : Entity.Barrels;
            }
            set
            {
                if (Entity != null && Entity.IsDeleted != true)
                {
                    Entity.Barrels = Barrels;
                }
                RaisePropertyChanged(() => BarrelsNotDeleted);
            }
        }
        #endregion

        #region Command Implementations

        #endregion

        #region Helpers
        /// <summary>
        /// Each validator returns an empty string for valid input; the name is checked for blank
        /// before duplicate.
        /// </summary>
        private void CreateValidations()
        {

            AddPropertyValidation(() => TankName, () => { return string.IsNullOrWhiteSpace(TankName) ? "Name cannot be blank." : IsDuplicate ? "Name already exists." : string.Empty; });
            AddPropertyValidation(() => VloIdTankLocation, () => { return string.IsNullOrWhiteSpace(VloIdTankLocation) ? "Location cannot be blank." : string.Empty; });
            AddPropertyValidation(() => VctId, () => { return string.IsNullOrWhiteSpace(VctId) ? "Type cannot be blank." : string.Empty; });
            // The range is inclusive, 1 to 100,000. Blank is reported separately from
            // out-of-range.
            AddPropertyValidation(() => Volume, () => { return Volume is null ? "Volume cannot be blank." : Volume < 1 || Volume > 100000 ? String.Format("Volume should be between {0} to {1}.", "1", "100,000") : string.Empty; });
            // Inclusive float bounds from 0.0001 to 1.9999; e.g. 2.0 fails, and a null value
            // reports the blank message instead of the range one.
            AddPropertyValidation(() => SpecificGravity, () => { return SpecificGravity is null ? "Density cannot be blank." : SpecificGravity < .0001f || SpecificGravity > 1.9999f ? "Specific gravity should be between 0.0001 to 1.9999." : string.Empty; });
            AddPropertyValidation(() => ThtId, () => { return string.IsNullOrWhiteSpace(ThtId) ? "Heating arrangement cannot be blank." : string.Empty; });
            // Barrels may be blank. Only a present value is range-checked, inclusive 1 to
            // 999,999,999.
            AddPropertyValidation(() => Barrels, () => { var min = (decimal)1; var max = (decimal)999999999; return Barrels != null && (Barrels < min || Barrels > max) ? String.Format("Barrels should be between {0} to {1}.", "1", "999,999,999") : string.Empty; });
        }

        /// <summary>
        /// Called only from setter hooks that have already checked Entity, so Entity is non-null
        /// here.
        /// </summary>
        private void CalculateWeight()
        {
            // Missing volume or gravity counts as 0, giving a weight of 0. Both inputs are rounded
            // to 3 decimals first.
            double volume = Entity.Volume == null ? 0 : Math.Round((double)Entity.Volume, 3);
            double specificGravity = Entity.SpecificGravity == null ? 0 : Math.Round((double)Entity.SpecificGravity, 3);
            double unit = 0.98;
            // Weight = volume × gravity × 0.98, rounded to 2 decimals; e.g. 1000 × 0.85 × 0.98 =
            // 833.0.
            double weight = Math.Round(volume * specificGravity * unit, 2);
            // Assigning through the property marks the wrapper dirty, runs OnWeightChanged and
            // notifies; if the weight is unchanged, it only notifies.
            Weight = (float)weight;
        }

        /// <summary>
        /// The external callback runs before the base notification so the owner can refresh its own
        /// commands.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (RaiseExternalCommandChanges != null)
            {
                RaiseExternalCommandChanges();
            }
            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            if (RaiseExternalCommandChanges != null)
            {
                // Dropped so the owner's delegate does not keep this model alive after cleanup.
                RaiseExternalCommandChanges = null;
            }
            // Base cleanup runs after the delegate has been dropped.
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Partial hook called from the VtaPropulsion setter on a change.
        /// </summary>
        partial void OnVtaPropulsionChanged();

        /// <summary>
        /// Not stored on the entity and never marks the wrapper dirty; the tank-name validator
        /// reads it.
        /// </summary>
        public bool IsDuplicate
        {
            get { return _isDuplicate; }
            set
            {
                _isDuplicate = value;
                RaisePropertyChanged(() => IsDuplicate);
            }
        }

        /// <summary>
        /// Validated as non-blank first, then against IsDuplicate.
        /// </summary>
        public string TankName
        {
            get { return Entity != null ? Entity.TankName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TankName, value))
                    {
                        Entity.TankName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TankName);
                }
            }
        }

        public string ThtId
        {
            get { return Entity != null ? Entity.ThtId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ThtId, value))
                    {
                        Entity.ThtId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ThtId);
                }
            }
        }

        public string VctId
        {
            get { return Entity != null ? Entity.VctId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VctId, value))
                    {
                        Entity.VctId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VctId);
                }
            }
        }

        public string VloIdTankLocation
        {
            get { return Entity != null ? Entity.VloIdTankLocation : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VloIdTankLocation, value))
                    {
                        Entity.VloIdTankLocation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VloIdTankLocation);
                }
            }
        }

        /// <summary>
        /// Stored on the entity as an int rather than a bool; without an entity it reads 0.
        /// </summary>
        public int IsSlop
        {
            get { return Entity != null ? Entity.IsSlop : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsSlop, value))
                    {
                        Entity.IsSlop = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSlop);
                }
            }
        }

        public string VesId
        {
            get { return Entity != null ? Entity.VesId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string VtaId
        {
            get { return Entity != null ? Entity.VtaId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VtaId, value))
                    {
                        Entity.VtaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VtaId);
                }
            }
        }

    }
}
