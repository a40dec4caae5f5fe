/*
 * Wraps a VesselTankBilgeDetails entity for editing through change-notifying properties. Each
 * entity-backed setter lets a Changing hook adjust the value, writes it and marks dirty only when
 * it differs, runs a Changed hook and then raises PropertyChanged. A real volume change rounds the
 * stored volume to two places and recomputes TbgWeight from volume and density through the weight
 * setter, so that change is flagged and announced too. Every constructor registers validation
 * rules for compartment name, volume and density, and the name rule depends on the caller setting
 * IsDuplicate.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.VesselDetails;

namespace EvraTo.Framework.Common.Module.ViewModel.Vessel
{

    /// <summary>
    /// Defines the <see cref="VesselTankBilgeDetailsViewModel" />
    /// </summary>
    public partial class VesselTankBilgeDetailsViewModel : BaseEntityWrapper<VesselTankBilgeDetails>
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
                // A wrapper-only flag: it is not stored on the entity, and changing it does not go
                // through AddConditionalIsDirty.
                this.Set(() => this.IsDuplicate, ref _isDuplicate, value);
            }
        }

        #endregion

        /// <summary>
        /// Gets or sets the TbgId
        /// </summary>
        public String TbgId
        {
            // The read is null-safe, so with no entity wrapped the id reads as null.
            get { return Entity?.TbgId; }
            set
            {
                // Assignments made while no entity is wrapped are ignored, with no hook and no
                // notification.
                if (Entity != null)
                {
                    OnTbgIdChanging(ref value);
                    // An unchanged value skips the entity write, the dirty mark and the Changed
                    // hook, but the notification below still fires.
                    if (!Equals(Entity.TbgId, value))
                    {
                        Entity.TbgId = value;
                        AddConditionalIsDirty();
                        OnTbgIdChanged();
                    }

                    RaisePropertyChanged(() => TbgId);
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
        /// Gets or sets the TbgCompart
        /// </summary>
        public String TbgCompart
        {
            get { return Entity?.TbgCompart; }
            set
            {
                if (Entity != null)
                {
                    OnTbgCompartChanging(ref value);
                    if (!Equals(Entity.TbgCompart, value))
                    {
                        Entity.TbgCompart = value;
                        AddConditionalIsDirty();
                        OnTbgCompartChanged();
                    }

                    RaisePropertyChanged(() => TbgCompart);
                }
            }
        }

        /// <summary>
        /// Gets or sets the TbgRemarks
        /// </summary>
        public String TbgRemarks
        {
            get { return Entity?.TbgRemarks; }
            set
            {
                if (Entity != null)
                {
                    OnTbgRemarksChanging(ref value);
                    if (!Equals(Entity.TbgRemarks, value))
                    {
                        Entity.TbgRemarks = value;
                        AddConditionalIsDirty();
                        OnTbgRemarksChanged();
                    }

                    RaisePropertyChanged(() => TbgRemarks);
                }
            }
        }

        /// <summary>
        /// Gets or sets the TbgIsIoppTank
        /// </summary>
        public Boolean? TbgIsIoppTank
        {
            // The flag is nullable, so null, true and false are three distinct values, and
            // changing null to false counts as a change.
            get { return Entity?.TbgIsIoppTank; }
            set
            {
                if (Entity != null)
                {
                    OnTbgIsIoppTankChanging(ref value);
                    if (!Equals(Entity.TbgIsIoppTank, value))
                    {
                        Entity.TbgIsIoppTank = value;
                        AddConditionalIsDirty();
                        OnTbgIsIoppTankChanged();
                    }

                    RaisePropertyChanged(() => TbgIsIoppTank);
                }
            }
        }

        /// <summary>
        /// Gets or sets the TbgDeleted
        /// </summary>
        public Boolean TbgDeleted
        {
            // Reports false when no entity is wrapped, since this property cannot be null.
            get { return Entity != null && Entity.TbgDeleted; }
            set
            {
                if (Entity != null)
                {
                    OnTbgDeletedChanging(ref value);
                    if (!Equals(Entity.TbgDeleted, value))
                    {
                        Entity.TbgDeleted = value;
                        AddConditionalIsDirty();
                        // The deleted flag's Changed hook is declared as OnTbgDeletedkChanged, and
                        // that is the name this setter calls.
                        OnTbgDeletedkChanged();
                    }

                    RaisePropertyChanged(() => TbgDeleted);
                }
            }
        }

        /// <summary>
        /// Gets or sets the TbgSg
        /// </summary>
        public Decimal? TbgSg
        {
            get { return Entity?.TbgSg; }
            set
            {
                if (Entity != null)
                {
                    OnTbgSgChanging(ref value);
                    if (!Equals(Entity.TbgSg, value))
                    {
                        Entity.TbgSg = value;
                        AddConditionalIsDirty();
                        OnTbgSgChanged();
                    }

                    RaisePropertyChanged(() => TbgSg);
                }
            }
        }

        /// <summary>
        /// Gets or sets the TbgVolume
        /// </summary>
        public Decimal? TbgVolume
        {
            get { return Entity?.TbgVolume; }
            set
            {
                if (Entity != null)
                {
                    OnTbgVolumeChanging(ref value);
                    if (!Equals(Entity.TbgVolume, value))
                    {
                        Entity.TbgVolume = value;
                        AddConditionalIsDirty();
                        // This is the public OnTbgVolumeChanged below, which rounds the stored
                        // volume and recalculates the weight before the notification that follows.
                        OnTbgVolumeChanged();
                    }

                    // Fires after rounding, so a bound view receives the two-place value, e.g.
                    // 3.14159 shown as 3.14.
                    RaisePropertyChanged(() => TbgVolume);
                }
            }
        }

        /// <summary>
        /// Gets or sets the TbgWeight
        /// </summary>
        public Decimal? TbgWeight
        {
            get { return Entity?.TbgWeight; }
            set
            {
                if (Entity != null)
                {
                    OnTbgWeightChanging(ref value);
                    if (!Equals(Entity.TbgWeight, value))
                    {
                        Entity.TbgWeight = value;
                        AddConditionalIsDirty();
                        OnTbgWeightChanged();
                    }

                    RaisePropertyChanged(() => TbgWeight);
                }
            }
        }

        /// <summary>
        /// Creates a new entity with isStartMarkingDirty true; OnCreated and OnInitialised both run
        /// via the two-argument constructor.
        /// </summary>
        public VesselTankBilgeDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity with isStartMarkingDirty true.
        /// </summary>
        public VesselTankBilgeDetailsViewModel(VesselTankBilgeDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public VesselTankBilgeDetailsViewModel(VesselTankBilgeDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Existing entities only get the validations; OnCreated is called only from the
            // new-entity constructor.
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VesselTankBilgeDetailsViewModel"/> class.
        /// </summary>
        /// <param name="context">The context<see cref="INavigationContext"/></param>
        /// <param name="isStartMarkingDirty">The isStartMarkingDirty<see cref="Boolean"/></param>
        public VesselTankBilgeDetailsViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new VesselTankBilgeDetails(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated precedes OnInitialised, so anything it sets on the fresh entity is in
            // place before the rules are registered.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VesselTankBilgeDetailsViewModel"/> class.
        /// </summary>
        /// <param name="context">The context<see cref="INavigationContext"/></param>
        /// <param name="vesselId">The vesselId<see cref="String"/></param>
        public VesselTankBilgeDetailsViewModel(INavigationContext context, String vesselId)
            : this(context)
        {
            // Only a non-blank id is applied. Going through the VesId setter means the hooks run
            // and the wrapper can be marked dirty.
            if (!string.IsNullOrWhiteSpace(vesselId))
            {
                VesId = vesselId;
            }
        }

        /// <summary>
        /// The OnTbgVolumeChanged
        /// </summary>
        public void OnTbgVolumeChanged()
        {
            // The rounded volume is written to the entity field, not the property, so this method
            // is not re-entered through the TbgVolume setter.
            if (Entity.TbgVolume.HasValue)
            {
                // Decimal rounding here is half to even: 0.125 becomes 0.12 and 0.135 becomes
                // 0.14.
                Entity.TbgVolume = Math.Round(Entity.TbgVolume.Value, 2);
            }

            // Also runs when the volume is cleared to null, which sets the weight to 0.
            CalculateWeight();
        }

        /// <summary>
        /// The CalculateWeight
        /// </summary>
        private void CalculateWeight()
        {
            // A missing volume or density is treated as 0, giving a weight of 0.
            decimal height = Entity.TbgVolume == null ? 0 : Math.Round(Entity.TbgVolume.Value, 2);
            // Density is rounded to four places first, e.g. 0.91237 becomes 0.9124.
            decimal diameter = Entity.TbgSg == null ? 0 : Math.Round(Entity.TbgSg.Value, 4);
            // Weight = volume × density × 0.98, for example 10.00 × 0.9000 × 0.98 = 8.82, computed
            // in decimal before the four-place round.
            decimal result = Math.Round(height * diameter * 0.98M, 4);
            // Set through TbgWeight, so the weight's hooks, dirty mark and notification apply; an
            // identical result only re-raises the notification.
            TbgWeight = result;
        }

        private void OnInitialised()
        {
            // Every constructor reaches this exactly once, so the rules are never registered twice
            // on one wrapper.
            CreateValidations();
        }

        /// <summary>
        /// The CreateValidations
        /// </summary>
        private void CreateValidations()
        {

            // A blank or whitespace name fails before the duplicate check. IsDuplicate is read at
            // validation time and nothing in this class sets it, and an empty string means valid.
            AddPropertyValidation(() => TbgCompart, () => string.IsNullOrWhiteSpace(TbgCompart)
                ? "Compartment name cannot be blank."
                : IsDuplicate ? "Compartment name already exists." : string.Empty);

            // Volume must be present and within 0.01 to 999 inclusive, a lower ceiling than the
            // 99999 used by VesselTankBallDetailsViewModel; 999.01 fails.
            AddPropertyValidation(() => TbgVolume,
                () => TbgVolume == null ? "Volume cannot be blank."
                : TbgVolume < 0.01M || TbgVolume > 999 ? $"Volume should be between {"0.01"} to {"999"}." : string.Empty);

            // Density must be present and within 0.001 to 5.000 inclusive; 0.0009 fails and 5
            // passes.
            AddPropertyValidation(() => TbgSg,
                () => TbgSg == null ? "Density cannot be blank."
                : TbgSg < 0.001M || TbgSg > 5.000M ? $"Density should be between {"0.001"} and {"5.000"}." : string.Empty);

        }
        /// <summary>
        /// These are partial hooks around each entity-backed property, and any left without an
        /// implementing part are no-op calls.
        /// </summary>
        partial void OnTbgIdChanging(ref String value);
        partial void OnTbgIdChanged();
        partial void OnVesIdChanging(ref String value);
        partial void OnVesIdChanged();
        partial void OnTbgCompartChanging(ref String value);
        partial void OnTbgCompartChanged();
        partial void OnTbgRemarksChanging(ref String value);
        partial void OnTbgRemarksChanged();
        partial void OnTbgIsIoppTankChanging(ref Boolean? value);
        partial void OnTbgIsIoppTankChanged();
        partial void OnTbgDeletedChanging(ref Boolean value);
        partial void OnTbgDeletedkChanged();
        partial void OnTbgSgChanging(ref Decimal? value);
        partial void OnTbgSgChanged();
        /// <summary>
        /// The volume has only a partial Changing hook. Its Changed step is the public method
        /// above, so rounding and weight recalculation always run.
        /// </summary>
        partial void OnTbgVolumeChanging(ref Decimal? value);
        partial void OnTbgWeightChanging(ref Decimal? value);
        partial void OnTbgWeightChanged();
    }
}
