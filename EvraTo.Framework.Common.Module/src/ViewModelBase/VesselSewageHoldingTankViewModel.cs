/*
 * Wraps a VesselSewageHoldingTank entity for binding. Each property reads through to Entity. Each
 * setter writes the entity and calls AddConditionalIsDirty only when the value differs, and raises
 * a change notification whenever an entity is present. Every constructor path runs OnInitialised,
 * which registers rules for tank type, compartment name, volume and specific gravity. A changed
 * Volume is rounded to two places and then drives CalculateWeight, which stores volume times
 * specific gravity times 0.98 straight on the entity. IsDuplicate lives on the wrapper, is set
 * from outside, and is read by the compartment name rule.
 */
using System;
using System.ComponentModel.DataAnnotations;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    [MetadataType(typeof(VesselSewageHoldingTankMetaData))]
    public partial class VesselSewageHoldingTankViewModel : BaseEntityWrapper<VesselSewageHoldingTank>
    {
        /// <summary>
        /// The is duplicate flag.
        /// </summary>
        private bool _isDuplicate;

        /// <summary>
        /// Reads false when there is no entity. Without an entity, setting it does nothing at all,
        /// not even a notification.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : default(bool); }
            set
            {
                if (Entity != null)
                {
                    // Writing and AddConditionalIsDirty happen only on a real change. Setting true
                    // over true skips both, but the notification below is still raised.
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        /// <summary>
        /// Null and the empty string differ under object.Equals, so replacing null with an empty id
        /// writes the entity and calls AddConditionalIsDirty.
        /// </summary>
        public string VshId
        {
            get { return Entity != null ? Entity.VshId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VshId, value))
                    {
                        Entity.VshId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VshId);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VesselSewageHoldingTankViewModel"/> class
        /// over a new tank.
        /// </summary>
        /// <param name="context">The context.</param>
        public VesselSewageHoldingTankViewModel(INavigationContext context)
            : base(new VesselSewageHoldingTank(), context, true, true)
        {
            // Runs after the base has wrapped a fresh VesselSewageHoldingTank, so the rules
            // registered here read that new entity.
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VesselSewageHoldingTankViewModel"/> class
        /// over an existing tank.
        /// </summary>
        /// <param name="entity">The tank.</param>
        /// <param name="context">The context.</param>
        public VesselSewageHoldingTankViewModel(VesselSewageHoldingTank entity, INavigationContext context)
            : base(entity, context)
        {
            // The same rule set is registered for an existing tank, which is handed to the base as
            // given.
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VesselSewageHoldingTankViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="vesselId">The vessel identifier.</param>
        public VesselSewageHoldingTankViewModel(INavigationContext context, string vesselId)
            : this(context)
        {
            // A blank or whitespace vessel id is ignored, leaving VesId at whatever the new entity
            // holds. A non-blank id goes through the VesId setter after the rules already exist,
            // so it is written and AddConditionalIsDirty is called.
            if (!string.IsNullOrWhiteSpace(vesselId))
            {
                this.VesId = vesselId;
            }
        }

        /// <summary>
        /// Gets or sets the is ioppl tank.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is ioppl tank; otherwise, <c>false</c>.
        /// </value>
        public bool? IsIoppTank
        {
            // Null both when there is no entity and when the entity holds null.
            get => this.Entity?.IsIoppTank;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsIoppTank, value))
                    {
                        this.Entity.IsIoppTank = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsIoppTank);
                }
            }
        }

        /// <summary>
        /// Gets or sets the specific gravity.
        /// </summary>
        /// <value>
        /// The specific gravity.
        /// </value>
        public decimal? SpecificGravity
        {
            get => this.Entity?.SpecificGravity;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.SpecificGravity, value))
                    {
                        this.Entity.SpecificGravity = value;
                        this.AddConditionalIsDirty();
                        // A gravity change reaches only the partial OnSpecificGravityChanged hook;
                        // in this class CalculateWeight is reached only through a volume change.
                        this.OnSpecificGravityChanged();
                    }

                    this.RaisePropertyChanged(() => this.SpecificGravity);
                }
            }
        }

        /// <summary>
        /// Gets or sets the volume.
        /// </summary>
        /// <value>
        /// The volume.
        /// </value>
        public decimal? Volume
        {
            get => this.Entity?.Volume;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Volume, value))
                    {
                        this.Entity.Volume = value;
                        this.AddConditionalIsDirty();
                        // Runs after the raw value is stored and AddConditionalIsDirty is called,
                        // so the rounded value replaces it on the entity before the Volume
                        // notification.
                        this.OnVolumeChanged();
                    }

                    this.RaisePropertyChanged(() => this.Volume);
                }
            }
        }

        /// <summary>
        /// Gets or sets the weight.
        /// </summary>
        /// <value>
        /// The weight.
        /// </value>
        public decimal? Weight
        {
            // CalculateWeight overwrites this entity value on every volume change, without passing
            // through this setter.
            get => this.Entity?.Weight;
            set
            {
                if (this.Entity != null)
                {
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
        /// Called when [volume changed].
        /// </summary>
        private void OnVolumeChanged()
        {
            // A null volume stays null here; only CalculateWeight treats it as zero.
            if (this.Entity.Volume.HasValue)
            {
                // Math.Round on decimal rounds a midpoint to even, so 12.345 becomes 12.34 and
                // 12.3456 becomes 12.35.
                this.Entity.Volume = Math.Round(this.Entity.Volume.Value, 2);
            }
            this.CalculateWeight();
        }

        /// <summary>
        /// Calculates the weight.
        /// </summary>
        private void CalculateWeight()
        {
            // Missing inputs become zero, so a tank with a volume but no specific gravity gets a
            // weight of 0, not null. Volume is rounded again to two places and gravity to four
            // before multiplying.
            decimal tempVolume = this.Entity.Volume.HasValue ? Math.Round(this.Entity.Volume.Value, 2) : decimal.Zero;
            decimal tempSpeGravity = this.Entity.SpecificGravity.HasValue ? Math.Round(this.Entity.SpecificGravity.Value, 4) : decimal.Zero;

            // Example: volume 12.35 and gravity 1.02 give 12.35 x 1.02 x 0.98 = 12.34506, stored
            // as 12.3451.
            decimal weight = Math.Round((tempVolume * tempSpeGravity * (9.8M / 10.00M)), 4);

            // This writes the entity directly, so the Weight setter's dirty check is not run
            // from here; the change notification is raised below.
            this.Entity.Weight = weight;
            this.RaisePropertyChanged(() => this.Weight);
        }

        private void OnInitialised()
        {
            // Every constructor path reaches this exactly once; the vessel-id constructor reaches
            // it through this(context).
            CreateValidations();
        }

        /// <summary>
        /// Creates the validations.
        /// </summary>
        private void CreateValidations()
        {
            // Each rule returns string.Empty when valid and a message otherwise. A type made only
            // of spaces counts as blank.
            this.AddPropertyValidation(() => this.VlkIdTankType, () => string.IsNullOrWhiteSpace(this.VlkIdTankType) ? "Type cannot be blank." : string.Empty);

            // Blankness is checked before duplication, so a blank name reports only the blank
            // message even while IsDuplicate is true.
            this.AddPropertyValidation(() => this.CompartName, () => string.IsNullOrWhiteSpace(this.CompartName) ? "Compartment name cannot be blank." : this.IsDuplicate ? "Compartment name already exists." : string.Empty);

            this.AddPropertyValidation(
                () => this.Volume,
                () =>
                    {
                        var maximumValue = 999;
                        if (!this.Volume.HasValue)
                        {
                            return "Volume cannot be blank.";
                        }

                        // Bounds are inclusive: 0.01 and 999 pass, while 0.009 and 999.01 fail.
                        // Volumes are already rounded to two places, so an entry of 0.004 is
                        // stored as 0.00 and fails the lower bound.
                        return (this.Volume < 0.01M) || (this.Volume > maximumValue) ? string.Format("Volume should be between {0} to {1}.", "0.01", "999") : string.Empty;
                    });

            this.AddPropertyValidation(
                () => this.SpecificGravity,
                () =>
                    {
                        if (!this.SpecificGravity.HasValue)
                        {
                            return "Density cannot be blank.";
                        }

                        // The messages call this value density. The bounds are inclusive, so 0.001
                        // and 5 pass and 5.0001 fails.
                        return (this.SpecificGravity < 0.001M) || (this.SpecificGravity > 5.00M) ? string.Format("Density should be between {0} and {1}.", "0.001", "5.000") : string.Empty;
                    });
        }
        /// <summary>
        /// Partial hook called from the SpecificGravity setter only when the value actually
        /// changed.
        /// </summary>
        partial void OnSpecificGravityChanged();

        /// <summary>
        /// Stored on the wrapper's own field, not on the entity, and setting it never calls
        /// AddConditionalIsDirty.
        /// </summary>
        public bool IsDuplicate
        {
            get { return _isDuplicate; }
            set
            {
                _isDuplicate = value;
                // Raised on every set, even when the value is unchanged.
                RaisePropertyChanged(() => IsDuplicate);
            }
        }

        /// <summary>
        /// Read by the compartment name rule together with IsDuplicate.
        /// </summary>
        public string CompartName
        {
            get { return Entity != null ? Entity.CompartName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompartName, value))
                    {
                        Entity.CompartName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CompartName);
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
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesId);
                }
            }
        }

        /// <summary>
        /// Read by the tank type rule; setting it to null or whitespace makes that rule report a
        /// blank type.
        /// </summary>
        public string VlkIdTankType
        {
            get { return Entity != null ? Entity.VlkIdTankType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VlkIdTankType, value))
                    {
                        Entity.VlkIdTankType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VlkIdTankType);
                }
            }
        }
    }
}
