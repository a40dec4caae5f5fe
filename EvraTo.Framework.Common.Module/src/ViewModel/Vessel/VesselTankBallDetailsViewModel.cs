/*
 * Wraps a VesselTankBallDetails entity for editing, with change-notifying properties that write
 * through to the entity and mark the wrapper dirty only on a real change. Setting the volume
 * rounds it to two places and then recomputes the weight from volume and density. That
 * recomputation goes through the weight setter, so the weight change is also flagged and
 * announced. Each construction registers validation rules for compartment name, volume and density
 * once through OnInitialised. The compartment rule also reads IsDuplicate, which this class never
 * sets itself, and a vesselId constructor pre-fills VesId on a new entity.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.VesselDetails;

namespace EvraTo.Framework.Common.Module.ViewModel.Vessel
{

    /// <summary>
    /// Defines the <see cref="VesselTankBallDetailsViewModel" />
    /// </summary>
    public partial class VesselTankBallDetailsViewModel : BaseEntityWrapper<VesselTankBallDetails>
    {
        #region Variable Declaration

        /// <summary>
        ///  The _isDuplicate
        /// </summary>
        private Boolean _isDuplicate;

        /// <summary>
        /// Gets or sets a value indicating whether IsDuplicate
        /// </summary>
        public Boolean IsDuplicate
        {
            get

            {
                return this._isDuplicate;
            }
            set
            {
                // Kept in the wrapper rather than on the entity and set without
                // AddConditionalIsDirty, so flagging a duplicate name does not touch the entity's
                // data.
                this.Set(() => this.IsDuplicate, ref _isDuplicate, value);
            }
        }

        #endregion

        /// <summary>
        /// Gets or sets the VtbId
        /// </summary>
        public String VtbId
        {
            // Returns null while no entity is wrapped instead of throwing.
            get { return Entity?.VtbId; }
            set
            {
                if (Entity != null)
                {
                    // The hook may rewrite the value by ref, and the rewritten value is the one
                    // compared and stored.
                    OnVtbIdChanging(ref value);
                    // Assigning the value already held skips the write, the dirty mark and the
                    // Changed hook; the notification below is still raised.
                    if (!Equals(Entity.VtbId, value))
                    {
                        Entity.VtbId = value;
                        AddConditionalIsDirty();
                        OnVtbIdChanged();
                    }

                    RaisePropertyChanged(() => VtbId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesId
        /// </summary>
        public String VesId
        {
            get { return Entity?.VesId; }
            set
            {
                if (Entity != null)
                {
                    OnVesIdChanging(ref value);
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }

                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VtbCompart
        /// </summary>
        public String VtbCompart
        {
            get { return Entity?.VtbCompart; }
            set
            {
                if (Entity != null)
                {
                    OnVtbCompartChanging(ref value);
                    if (!Equals(Entity.VtbCompart, value))
                    {
                        Entity.VtbCompart = value;
                        AddConditionalIsDirty();
                        OnVtbCompartChanged();
                    }

                    RaisePropertyChanged(() => VtbCompart);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VctId
        /// </summary>
        public String VctId
        {
            get { return Entity?.VctId; }
            set
            {
                if (Entity != null)
                {
                    OnVctIdChanging(ref value);
                    if (!Equals(Entity.VctId, value))
                    {
                        Entity.VctId = value;
                        AddConditionalIsDirty();
                        OnVctIdChanged();
                    }

                    RaisePropertyChanged(() => VctId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VtbRemarks
        /// </summary>
        public String VtbRemarks
        {
            get { return Entity?.VtbRemarks; }
            set
            {
                if (Entity != null)
                {
                    OnVtbRemarksChanging(ref value);
                    if (!Equals(Entity.VtbRemarks, value))
                    {
                        Entity.VtbRemarks = value;
                        AddConditionalIsDirty();
                        OnVtbRemarksChanged();
                    }

                    RaisePropertyChanged(() => VtbRemarks);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VtbDeleted
        /// </summary>
        public Boolean VtbDeleted
        {
            // The flag is non-nullable, so with no entity the getter reports false rather than
            // null.
            get { return Entity != null && Entity.VtbDeleted; }
            set
            {
                if (Entity != null)
                {
                    OnVtbDeletedChanging(ref value);
                    if (!Equals(Entity.VtbDeleted, value))
                    {
                        Entity.VtbDeleted = value;
                        AddConditionalIsDirty();
                        OnVtbDeletedChanged();
                    }

                    RaisePropertyChanged(() => VtbDeleted);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VtbSg
        /// </summary>
        public Decimal? VtbSg
        {
            get { return Entity?.VtbSg; }
            set
            {
                if (Entity != null)
                {
                    OnVtbSgChanging(ref value);
                    if (!Equals(Entity.VtbSg, value))
                    {
                        Entity.VtbSg = value;
                        AddConditionalIsDirty();
                        OnVtbSgChanged();
                    }

                    RaisePropertyChanged(() => VtbSg);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VtbVolume
        /// </summary>
        public Decimal? VtbVolume
        {
            // The setter's Changed step is the public OnVtbVolumeChanged below, which rounds the
            // stored volume and recalculates VtbWeight before this setter raises its own
            // notification.
            get { return Entity?.VtbVolume; }
            set
            {
                if (Entity != null)
                {
                    OnVtbVolumeChanging(ref value);
                    if (!Equals(Entity.VtbVolume, value))
                    {
                        Entity.VtbVolume = value;
                        AddConditionalIsDirty();
                        OnVtbVolumeChanged();
                    }

                    // Raised after OnVtbVolumeChanged has run, so listeners see the rounded
                    // volume, e.g. 12.345 stored as 12.34.
                    RaisePropertyChanged(() => VtbVolume);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VtbWeight
        /// </summary>
        public Decimal? VtbWeight
        {
            get { return Entity?.VtbWeight; }
            set
            {
                if (Entity != null)
                {
                    OnVtbWeightChanging(ref value);
                    if (!Equals(Entity.VtbWeight, value))
                    {
                        Entity.VtbWeight = value;
                        AddConditionalIsDirty();
                        OnVtbWeightChanged();
                    }

                    RaisePropertyChanged(() => VtbWeight);
                }
            }
        }

        /// <summary>
        /// Creates a new entity with isStartMarkingDirty true; chaining through the two-argument
        /// constructor means OnCreated and OnInitialised both run.
        /// </summary>
        public VesselTankBallDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity with isStartMarkingDirty true.
        /// </summary>
        public VesselTankBallDetailsViewModel(VesselTankBallDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public VesselTankBallDetailsViewModel(VesselTankBallDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Registers the validation rules; OnCreated is not called for an entity that already
            // exists.
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VesselTankBallDetailsViewModel"/> class.
        /// </summary>
        /// <param name="context">The context<see cref="INavigationContext"/></param>
        /// <param name="isStartMarkingDirty">The isStartMarkingDirty<see cref="Boolean"/></param>
        public VesselTankBallDetailsViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new VesselTankBallDetails(), context, true, isStartMarkingDirty, true)
        {
            // Only the new-entity path runs OnCreated, and it runs before the validations are
            // registered.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VesselTankBallDetailsViewModel"/> class.
        /// </summary>
        /// <param name="context">The context<see cref="INavigationContext"/></param>
        /// <param name="vesselId">The vesselId<see cref="String"/></param>
        public VesselTankBallDetailsViewModel(INavigationContext context, String vesselId)
            : this(context)
        {
            // A null, empty or whitespace id leaves VesId as the new entity has it. Any other id
            // goes through the setter, which can mark the wrapper dirty.
            if (!string.IsNullOrWhiteSpace(vesselId))
            {
                VesId = vesselId;
            }
        }

        /// <summary>
        /// The OnVtbVolumeChanged
        /// </summary>
        public void OnVtbVolumeChanged()
        {
            // Writes the rounded value straight to the entity instead of through VtbVolume, so
            // rounding does not re-enter the setter and call this method again.
            if (Entity.VtbVolume.HasValue)
            {
                // Math.Round on decimal rounds half to even: 12.345 becomes 12.34 and 12.355
                // becomes 12.36.
                Entity.VtbVolume = Math.Round(Entity.VtbVolume.Value, 2);
            }

            // Runs on every real volume change, including a change to null, which yields a weight
            // of 0 rather than null.
            CalculateWeight();
        }

        /// <summary>
        /// The CalculateWeight
        /// </summary>
        private void CalculateWeight()
        {
            // A null volume or density counts as 0, so the weight becomes 0 whenever either value
            // is missing.
            decimal height = Entity.VtbVolume == null ? 0 : Math.Round(Entity.VtbVolume.Value, 2);
            // Density is rounded to four places before use, e.g. 1.02534 becomes 1.0253.
            decimal diameter = Entity.VtbSg == null ? 0 : Math.Round(Entity.VtbSg.Value, 4);
            // Weight = volume × density × 0.98, for example 100.00 × 1.0250 × 0.98 = 100.45. The
            // arithmetic runs in decimal before the four-place round.
            decimal result = Math.Round(height * diameter * 0.98M, 4);
            // Assigned through the property, so the weight change runs its hooks, marks dirty if
            // the value differs and raises notification; a recomputed weight equal to the current
            // one only re-raises the notification.
            VtbWeight = result;
        }

        private void OnInitialised()
        {
            // Every constructor reaches this exactly once, directly or through chaining, so each
            // wrapper registers each rule one time.
            CreateValidations();
        }

        /// <summary>
        /// The CreateValidations
        /// </summary>
        private void CreateValidations()
        {

            // A blank or whitespace name fails first, and a non-blank name fails only when
            // IsDuplicate is true, so callers must set that flag beforehand. An empty string is
            // the passing result.
            AddPropertyValidation(() => VtbCompart, () => string.IsNullOrWhiteSpace(VtbCompart)
                ? "Compartment name cannot be blank."
                : IsDuplicate ? "Compartment name already exists." : string.Empty);

            // Volume must be present and lie within 0.01 to 99999 inclusive; 0.005 fails the lower
            // bound and 99999 itself passes.
            AddPropertyValidation(() => VtbVolume,
                () => VtbVolume == null ? "Volume cannot be blank."
                : VtbVolume < 0.01M || VtbVolume > 99999 ? $"Volume should be between {"0.01"} to {"99999"}." : string.Empty);

            // Density must be present and lie within 0.0001 to 1.5000 inclusive, e.g. 1.5 passes
            // and 1.5001 fails.
            AddPropertyValidation(() => VtbSg,
                () => VtbSg == null ? "Density cannot be blank."
                : VtbSg < 0.0001M || VtbSg > 1.5000M ? $"Density should be between {"0.0001"} and {"1.5000"}." : string.Empty);

        }
        /// <summary>
        /// These are hooks for the entity-backed properties. The volume's Changed step is the
        /// ordinary method above rather than a partial declaration, so its rounding and weight
        /// recalculation always run.
        /// </summary>
        partial void OnVtbIdChanging(ref String value);
        partial void OnVtbIdChanged();
        partial void OnVesIdChanging(ref String value);
        partial void OnVesIdChanged();
        partial void OnVtbCompartChanging(ref String value);
        partial void OnVtbCompartChanged();
        partial void OnVctIdChanging(ref String value);
        partial void OnVctIdChanged();
        partial void OnVtbRemarksChanging(ref String value);
        partial void OnVtbRemarksChanged();
        partial void OnVtbDeletedChanging(ref Boolean value);
        partial void OnVtbDeletedChanged();
        partial void OnVtbSgChanging(ref Decimal? value);
        partial void OnVtbSgChanged();
        /// <summary>
        /// Only the Changing hook is partial for the volume, so an implementing part could adjust
        /// the incoming volume before it is rounded.
        /// </summary>
        partial void OnVtbVolumeChanging(ref Decimal? value);
        partial void OnVtbWeightChanging(ref Decimal? value);
        partial void OnVtbWeightChanged();
    }
}
