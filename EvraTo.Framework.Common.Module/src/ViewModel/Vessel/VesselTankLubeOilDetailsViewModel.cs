/*
 * Wraps a lube oil tank entity for editing. Each property reads through to the entity, stores only
 * real changes, calls AddConditionalIsDirty and raises change notification. Editing the capacity
 * rounds the stored value to two places and then derives TloWeight from capacity and density,
 * assigning it through the weight property. Every constructor registers four validation rules, and
 * the name rule also reads the IsDuplicate flag each time it runs. Partial Changing and Changed
 * hooks around the setters let another part of the class adjust a value before it is stored or
 * react after.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Vessel
{
    public partial class VesselTankLubeOilDetailsViewModel : BaseEntityWrapper<VesselTankLubeOilDetails>
    {
        #region Private Members
        /// <summary>
        /// Read by the TloName rule, which reports a clash only when the name is not blank. It is
        /// stored through the base Set helper with its backing field.
        /// </summary>
        private bool _isDuplicate;
        public bool IsDuplicate { get { return _isDuplicate; } set { Set(() => IsDuplicate, ref _isDuplicate, value); } }
        #endregion
        #region Constructors
        /// <summary>
        /// Builds a new, empty entity and passes true for isStartMarkingDirty.
        /// </summary>
        public VesselTankLubeOilDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public VesselTankLubeOilDetailsViewModel(VesselTankLubeOilDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity. Unlike the new-entity constructor it passes false as the third
        /// base argument and skips OnCreated, but it still registers the validation rules.
        /// </summary>
        public VesselTankLubeOilDetailsViewModel(VesselTankLubeOilDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// OnCreated runs before OnInitialised, so whatever it sets up is already in place when the
        /// validation rules are added.
        /// </summary>
        public VesselTankLubeOilDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesselTankLubeOilDetails(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();

            OnInitialised();
        }
        /// <summary>
        /// A null or whitespace id leaves VesId null. A real id goes through the VesId setter, so
        /// the hooks, AddConditionalIsDirty and notification run just as for a user edit.
        /// </summary>
        public VesselTankLubeOilDetailsViewModel(INavigationContext context, string vesselId) : this(context)
        {
            if (!string.IsNullOrWhiteSpace(vesselId))
            {
                VesId = vesselId;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// OnTloCapacityChanged
        /// </summary>
        public void OnTloCapacityChanged()
        {
            // Called by the TloCapacity setter after the new value is stored. The rounding writes
            // the entity directly rather than through the property, so the setter is not
            // re-entered. The setter's later RaisePropertyChanged then shows the rounded value.
            // Decimal Math.Round rounds half to even by default, so 12.345 becomes 12.34 and
            // 12.355 becomes 12.36.
            if (Entity.TloCapacity != null)
                Entity.TloCapacity = Math.Round((decimal)Entity.TloCapacity, 2);

            // Also runs when the capacity is null, and in that case the weight is set to 0.
            CalculateWeight();
        }

        private void CalculateWeight()
        {
            // A null capacity or density counts as 0, so the weight becomes 0 rather than null.
            // Both values are rounded as decimals first, capacity to 2 places and density to 4,
            // and only then converted to float, which can add small binary error.
            float tloCapacity = Entity.TloCapacity == null ? 0 : (float)Math.Round((decimal)Entity.TloCapacity, 2);
            float tloSg = Entity.TloSg == null ? 0 : (float)Math.Round((decimal)Entity.TloSg, 4);
            // Weight is capacity times density times 0.98, computed in double and rounded to 4
            // places. For example, capacity 100 and density 0.9 give 100 × 0.9 × 0.98 = 88.2.
            double tloWeight = Math.Round(tloCapacity * tloSg * 0.98, 4);

            // Assigned through the TloWeight property so its hooks, dirty marking and notification
            // all run. A result equal to the stored weight skips the dirty step.
            TloWeight = (decimal)tloWeight;
        }

        private void OnInitialised()
        {
            CreateValidations();
        }

        private void CreateValidations()
        {
            #region Validation for TloName
            // Each rule returns an empty string when valid and a message otherwise. The blank
            // check comes first, so a blank name never reports a duplicate.
            AddPropertyValidation(() => TloName, () =>
            {
                return String.IsNullOrWhiteSpace(TloName) ? "Compartment name cannot be blank." : (IsDuplicate ? "Compartment name already exists." : string.Empty);
            });
            #endregion

            #region Validation for VlkIdLubOiltype
            AddPropertyValidation(() => VlkIdLubOiltype, () =>
            {
                return String.IsNullOrWhiteSpace(VlkIdLubOiltype) ? "Lube oil type cannot be blank." : string.Empty;
            });
            #endregion

            #region Validation for TloCapacity
            // Null is reported before the range check. Both bounds are inclusive, so 0.01 and 9999
            // pass while 9999.01 fails. The rule reads the stored value, which the setter has
            // already rounded, so an entry of 0.004 is held as 0.00 and fails.
            AddPropertyValidation(() => TloCapacity, () =>
            {
                return TloCapacity == null ? "Volume cannot be blank." : (TloCapacity < 0.01m || TloCapacity > 9999 ? string.Format("Volume should be between {0} to {1}.", "0.01", "9999") : string.Empty);
            });
            #endregion

            #region Validation for TloSg
            // The inclusive range 0.0001 to 5.0000 matches the four decimal places CalculateWeight
            // keeps for density.
            AddPropertyValidation(() => TloSg, () =>
            {
                return TloSg == null ? "Density cannot be blank." : (TloSg < 0.0001m || TloSg > 5.0000m ? string.Format("Density should be between {0} and {1}.", "0.0001", "5.0000") : string.Empty);
            });
            #endregion
        }
        #endregion

        #region AssociatedExpOps
        #region TloId
        /// <summary>
        /// Every property below follows one pattern. With no entity, reads return null (false for
        /// TloDeleted) and writes are silently dropped.
        /// </summary>
        public string TloId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.TloId;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The Changing hook takes the value by ref, so an implementation can replace
                    // it before it is compared and stored.
                    this.OnTloIdChanging(ref value);
                    // Object.Equals compares by value, so assigning the current value again skips
                    // the store, AddConditionalIsDirty and the Changed hook.
                    if (!Object.Equals(this.Entity.TloId, value))
                    {
                        this.Entity.TloId = value;

                        this.AddConditionalIsDirty();

                        this.OnTloIdChanged();
                    }
                    // Notification is raised even when the value was unchanged, as long as an
                    // entity exists.
                    this.RaisePropertyChanged(() => this.TloId);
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

        #region GrdId
        public string GrdId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.GrdId;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnGrdIdChanging(ref value);
                    if (!Object.Equals(this.Entity.GrdId, value))
                    {
                        this.Entity.GrdId = value;

                        this.AddConditionalIsDirty();

                        this.OnGrdIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.GrdId);
                }
            }
        }
        #endregion

        #region TloName
        public string TloName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.TloName;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnTloNameChanging(ref value);
                    if (!Object.Equals(this.Entity.TloName, value))
                    {
                        this.Entity.TloName = value;

                        this.AddConditionalIsDirty();

                        this.OnTloNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.TloName);
                }
            }
        }
        #endregion

        #region TloService
        public string TloService
        {
            get
            {
                return this.Entity == null ? null : this.Entity.TloService;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnTloServiceChanging(ref value);
                    if (!Object.Equals(this.Entity.TloService, value))
                    {
                        this.Entity.TloService = value;

                        this.AddConditionalIsDirty();

                        this.OnTloServiceChanged();
                    }
                    this.RaisePropertyChanged(() => this.TloService);
                }
            }
        }
        #endregion

        #region VctId
        public string VctId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.VctId;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVctIdChanging(ref value);
                    if (!Object.Equals(this.Entity.VctId, value))
                    {
                        this.Entity.VctId = value;

                        this.AddConditionalIsDirty();

                        this.OnVctIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.VctId);
                }
            }
        }
        #endregion

        #region VlkIdLubOiltype
        public string VlkIdLubOiltype
        {
            get
            {
                return this.Entity == null ? null : this.Entity.VlkIdLubOiltype;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVlkIdLubOiltypeChanging(ref value);
                    if (!Object.Equals(this.Entity.VlkIdLubOiltype, value))
                    {
                        this.Entity.VlkIdLubOiltype = value;

                        this.AddConditionalIsDirty();

                        this.OnVlkIdLubOiltypeChanged();
                    }
                    this.RaisePropertyChanged(() => this.VlkIdLubOiltype);
                }
            }
        }
        #endregion

        #region TloDeleted
        public bool TloDeleted
        {
            get
            {
                return this.Entity == null ? false : this.Entity.TloDeleted;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnTloDeletedChanging(ref value);
                    if (!Object.Equals(this.Entity.TloDeleted, value))
                    {
                        this.Entity.TloDeleted = value;

                        this.AddConditionalIsDirty();

                        this.OnTloDeletedChanged();
                    }
                    this.RaisePropertyChanged(() => this.TloDeleted);
                }
            }
        }
        #endregion

        #region TloSg
        public decimal? TloSg
        {
            get
            {
                return this.Entity == null ? null : this.Entity.TloSg;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnTloSgChanging(ref value);
                    // This setter does not recompute TloWeight. Only the capacity path here calls
                    // CalculateWeight.
                    if (!Object.Equals(this.Entity.TloSg, value))
                    {
                        this.Entity.TloSg = value;

                        this.AddConditionalIsDirty();

                        this.OnTloSgChanged();
                    }
                    this.RaisePropertyChanged(() => this.TloSg);
                }
            }
        }
        #endregion

        #region TloCapacity
        public decimal? TloCapacity
        {
            get
            {
                return this.Entity == null ? null : this.Entity.TloCapacity;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnTloCapacityChanging(ref value);
                    if (!Object.Equals(this.Entity.TloCapacity, value))
                    {
                        this.Entity.TloCapacity = value;

                        this.AddConditionalIsDirty();

                        // Calls the public OnTloCapacityChanged, which rounds the value and
                        // recomputes TloWeight. As a result, TloWeight's notification is raised
                        // before TloCapacity's own.
                        this.OnTloCapacityChanged();
                    }
                    this.RaisePropertyChanged(() => this.TloCapacity);
                }
            }
        }
        #endregion

        #region TloWeight
        /// <summary>
        /// Computed by CalculateWeight but also publicly settable, so a direct assignment stands
        /// until the next capacity change recalculates it.
        /// </summary>
        public decimal? TloWeight
        {
            get
            {
                return this.Entity == null ? null : this.Entity.TloWeight;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnTloWeightChanging(ref value);
                    if (!Object.Equals(this.Entity.TloWeight, value))
                    {
                        this.Entity.TloWeight = value;

                        this.AddConditionalIsDirty();

                        this.OnTloWeightChanged();
                    }
                    this.RaisePropertyChanged(() => this.TloWeight);
                }
            }
        }
        #endregion

        #endregion
        /// <summary>
        /// Optional hooks for the setters above; a call to one with no implementation in another
        /// part of the class does nothing. TloCapacity declares only a Changing hook, because its
        /// after-change step is the public OnTloCapacityChanged method.
        /// </summary>
        partial void OnTloIdChanging(ref string value);
        partial void OnTloIdChanged();
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnGrdIdChanging(ref string value);
        partial void OnGrdIdChanged();
        partial void OnTloNameChanging(ref string value);
        partial void OnTloNameChanged();
        partial void OnTloServiceChanging(ref string value);
        partial void OnTloServiceChanged();
        partial void OnVctIdChanging(ref string value);
        partial void OnVctIdChanged();
        partial void OnVlkIdLubOiltypeChanging(ref string value);
        partial void OnVlkIdLubOiltypeChanged();
        partial void OnTloDeletedChanging(ref bool value);
        partial void OnTloDeletedChanged();
        partial void OnTloSgChanging(ref decimal? value);
        partial void OnTloSgChanged();
        partial void OnTloCapacityChanging(ref decimal? value);
        partial void OnTloWeightChanging(ref decimal? value);
        partial void OnTloWeightChanged();
    }
}
