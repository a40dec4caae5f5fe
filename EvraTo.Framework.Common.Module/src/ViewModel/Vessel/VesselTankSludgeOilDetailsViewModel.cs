/*
 * Wraps a sludge tank entity for editing. Each property reads through to the entity, stores only
 * real changes, calls AddConditionalIsDirty and raises change notification. Editing TslVolume
 * rounds the stored volume to two places and then derives TslWeight from volume and density,
 * assigning it through the weight property. Every constructor registers the rules for compartment
 * name, volume and density, and the name rule also reports a clash when IsDuplicate is true.
 * Partial Changing and Changed hooks bracket the setters so another part of the class can adjust
 * values or react to them.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Vessel
{
    public partial class VesselTankSludgeOilDetailsViewModel : BaseEntityWrapper<VesselTankSludgeOilDetails>
    {
        #region Private Members
        /// <summary>
        /// Read by the TslCompart rule each time it runs, and reported only when the name is not
        /// blank.
        /// </summary>
        private bool _isDuplicate;
        public bool IsDuplicate { get { return _isDuplicate; } set { Set(() => IsDuplicate, ref _isDuplicate, value); } }
        #endregion
        #region Constructors
        /// <summary>
        /// Chains with isStartMarkingDirty set to true onto a fresh entity.
        /// </summary>
        public VesselTankSludgeOilDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public VesselTankSludgeOilDetailsViewModel(VesselTankSludgeOilDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity, passing false as the third base argument, and skips OnCreated.
        /// Only the validation rules are set up here.
        /// </summary>
        public VesselTankSludgeOilDetailsViewModel(VesselTankSludgeOilDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// New-entity path: OnCreated runs first, then the validation rules are registered.
        /// </summary>
        public VesselTankSludgeOilDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesselTankSludgeOilDetails(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();

            OnInitialised();
        }
        /// <summary>
        /// A non-blank vessel id goes through the VesId setter, so the hooks, AddConditionalIsDirty
        /// and notification run as for an edit. A null or whitespace id leaves VesId null.
        /// </summary>
        public VesselTankSludgeOilDetailsViewModel(INavigationContext context, string vesselId) : this(context)
        {
            if (!string.IsNullOrWhiteSpace(vesselId))
            {
                VesId = vesselId;
            }
        }
        #endregion

        #region Methods
        
        /// <summary>
        /// OnTslVolumeChanged
        /// </summary>
        public void OnTslVolumeChanged()
        {
            // Invoked by the TslVolume setter after it stores the value. The rounding writes the
            // entity field directly, bypassing the setter, so there is no re-entry, and the setter
            // then raises notification with the rounded value. Decimal Math.Round rounds half to
            // even, so 5.125 is stored as 5.12.
            if (Entity.TslVolume != null)
                Entity.TslVolume = Math.Round((decimal)Entity.TslVolume, 2);

            CalculateWeight();
        }

        private void CalculateWeight()
        {
            // A missing volume or density is treated as 0, so the weight is 0, never null. Each
            // value is rounded as a decimal (2 and 4 places) before the float conversion, which
            // can carry small binary error into the product.
            float tslVolume = Entity.TslVolume == null ? 0 : (float)Math.Round((decimal)Entity.TslVolume, 2);
            float tslSg = Entity.TslSg == null ? 0 : (float)Math.Round((decimal)Entity.TslSg, 4);
            // Weight is volume times density times 0.98 in double, rounded to 4 places. For
            // example, volume 50 and density 0.95 give 50 × 0.95 × 0.98 = 46.55.
            double tslWeight = Math.Round(tslVolume * tslSg * 0.98, 4);

            // Goes through TslWeight so its hooks, dirty marking and notification run. An
            // unchanged result is not stored again.
            TslWeight = (decimal)tslWeight;
        }

        private void OnInitialised()
        {
            CreateValidations();
        }

        private void CreateValidations()
        {
            #region Validation for TslCompart
            // An empty string means valid. Blankness is checked before IsDuplicate, so a blank
            // name always gets the blank message.
            AddPropertyValidation(() => TslCompart, () =>
            {
                return String.IsNullOrWhiteSpace(TslCompart) ? "Compartment name cannot be blank." : (IsDuplicate ? "Compartment name already exists." : string.Empty);
            });
            #endregion

            #region Validation for TslVolume
            AddPropertyValidation(() => TslVolume, () =>
            {
                // Bounds are inclusive: 0.01 and 999 pass, while 999.01 fails. The setter has
                // already rounded the stored volume, so an entry of 0.004 is held as 0.00 and
                // reported out of range.
                return TslVolume == null ? "Volume cannot be blank." : (TslVolume < 0.01m || TslVolume > 999? string.Format("Volume should be between {0} to {1}.", "0.01", "999") : string.Empty);
            });
            #endregion

            #region Validation for TslSg
            AddPropertyValidation(() => TslSg, () =>
            {
                // Inclusive range of 0.001 to 5.000, so 0.0009 fails, while CalculateWeight still
                // keeps four decimal places of density.
                return TslSg == null ? "Density cannot be blank." : (TslSg < 0.001m || TslSg > 5.000m ? string.Format("Density should be between {0} and {1}.", "0.001", "5.000") : string.Empty);
            });
            #endregion
        }
        #endregion

        #region AssociatedExpOps
        #region TslId
        /// <summary>
        /// Like every property below: with no entity, reads return null (false for TslDeleted) and
        /// writes are ignored.
        /// </summary>
        public string TslId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.TslId;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The hook receives the value by ref, so it can change what gets compared and
                    // stored.
                    this.OnTslIdChanging(ref value);
                    // Assigning an equal value again skips the store, AddConditionalIsDirty and
                    // the Changed hook.
                    if (!Object.Equals(this.Entity.TslId, value))
                    {
                        this.Entity.TslId = value;

                        this.AddConditionalIsDirty();

                        this.OnTslIdChanged();
                    }
                    // Raised whether or not the value changed, provided an entity exists.
                    this.RaisePropertyChanged(() => this.TslId);
                }
            }
        }
        #endregion

        #region VesId
        public string VesId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.VesId;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVesIdChanging(ref value);
                    if (!Object.Equals(this.Entity.VesId, value))
                    {
                        this.Entity.VesId = value;

                        this.AddConditionalIsDirty();

                        this.OnVesIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.VesId);
                }
            }
        }
        #endregion

        #region TslCompart
        public string TslCompart
        {
            get
            {
                return this.Entity == null ? null : this.Entity.TslCompart;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnTslCompartChanging(ref value);
                    if (!Object.Equals(this.Entity.TslCompart, value))
                    {
                        this.Entity.TslCompart = value;

                        this.AddConditionalIsDirty();

                        this.OnTslCompartChanged();
                    }
                    this.RaisePropertyChanged(() => this.TslCompart);
                }
            }
        }
        #endregion

        #region TslRemarks
        public string TslRemarks
        {
            get
            {
                return this.Entity == null ? null : this.Entity.TslRemarks;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnTslRemarksChanging(ref value);
                    if (!Object.Equals(this.Entity.TslRemarks, value))
                    {
                        this.Entity.TslRemarks = value;

                        this.AddConditionalIsDirty();

                        this.OnTslRemarksChanged();
                    }
                    this.RaisePropertyChanged(() => this.TslRemarks);
                }
            }
        }
        #endregion

        #region TslIsIoppTank
        /// <summary>
        /// Nullable, so unlike TslDeleted it can stay unset. With no entity it reads as null.
        /// </summary>
        public bool? TslIsIoppTank
        {
            get
            {
                return this.Entity == null ? null : this.Entity.TslIsIoppTank;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnTslIsIoppTankChanging(ref value);
                    if (!Object.Equals(this.Entity.TslIsIoppTank, value))
                    {
                        this.Entity.TslIsIoppTank = value;

                        this.AddConditionalIsDirty();

                        this.OnTslIsIoppTankChanged();
                    }
                    this.RaisePropertyChanged(() => this.TslIsIoppTank);
                }
            }
        }
        #endregion

        #region TslDeleted
        public bool TslDeleted
        {
            get
            {
                return this.Entity == null ? false : this.Entity.TslDeleted;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnTslDeletedChanging(ref value);
                    if (!Object.Equals(this.Entity.TslDeleted, value))
                    {
                        this.Entity.TslDeleted = value;

                        this.AddConditionalIsDirty();

                        this.OnTslDeletedChanged();
                    }
                    this.RaisePropertyChanged(() => this.TslDeleted);
                }
            }
        }
        #endregion

        #region TslSg
        public decimal? TslSg
        {
            get
            {
                return this.Entity == null ? null : this.Entity.TslSg;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnTslSgChanging(ref value);
                    // This setter does not recompute TslWeight; only OnTslVolumeChanged calls
                    // CalculateWeight here.
                    if (!Object.Equals(this.Entity.TslSg, value))
                    {
                        this.Entity.TslSg = value;

                        this.AddConditionalIsDirty();

                        this.OnTslSgChanged();
                    }
                    this.RaisePropertyChanged(() => this.TslSg);
                }
            }
        }
        #endregion

        #region TslVolume
        public decimal? TslVolume
        {
            get
            {
                return this.Entity == null ? null : this.Entity.TslVolume;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnTslVolumeChanging(ref value);
                    if (!Object.Equals(this.Entity.TslVolume, value))
                    {
                        this.Entity.TslVolume = value;

                        this.AddConditionalIsDirty();

                        // Calls the public OnTslVolumeChanged, which rounds the value and
                        // recomputes TslWeight, so TslWeight's notification comes before this
                        // property's own.
                        this.OnTslVolumeChanged();
                    }
                    this.RaisePropertyChanged(() => this.TslVolume);
                }
            }
        }
        #endregion

        #region TslWeight
        /// <summary>
        /// Publicly settable as well as computed, so a direct assignment stands until the next
        /// volume change recalculates it.
        /// </summary>
        public decimal? TslWeight
        {
            get
            {
                return this.Entity == null ? null : this.Entity.TslWeight;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnTslWeightChanging(ref value);
                    if (!Object.Equals(this.Entity.TslWeight, value))
                    {
                        this.Entity.TslWeight = value;

                        this.AddConditionalIsDirty();

                        this.OnTslWeightChanged();
                    }
                    this.RaisePropertyChanged(() => this.TslWeight);
                }
            }
        }
        #endregion

        #endregion
        /// <summary>
        /// Optional hooks; a call to one with no implementation in another part of the class does
        /// nothing. TslVolume declares only a Changing hook, because its after-change work is the
        /// public OnTslVolumeChanged.
        /// </summary>
        partial void OnTslIdChanging(ref string value);
        partial void OnTslIdChanged();
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnTslCompartChanging(ref string value);
        partial void OnTslCompartChanged();
        partial void OnTslRemarksChanging(ref string value);
        partial void OnTslRemarksChanged();
        partial void OnTslIsIoppTankChanging(ref bool? value);
        partial void OnTslIsIoppTankChanged();
        partial void OnTslDeletedChanging(ref bool value);
        partial void OnTslDeletedChanged();
        partial void OnTslSgChanging(ref decimal? value);
        partial void OnTslSgChanged();
        partial void OnTslVolumeChanging(ref decimal? value);
        partial void OnTslWeightChanging(ref decimal? value);
        partial void OnTslWeightChanged();
    }
}
