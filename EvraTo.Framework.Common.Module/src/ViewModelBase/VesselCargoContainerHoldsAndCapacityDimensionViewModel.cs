/*
 * Wraps a vessel cargo hold entity for data binding. Its capacity, dimension and container-count
 * fields are exposed as change-notifying properties that write straight through to the entity.
 * Each setter ignores writes while no entity is wrapped. When the value actually differs, the
 * setter marks the wrapper dirty and runs a per-field hook, and it raises the change either way.
 * The NotDeleted properties read as zero once the entity is flagged deleted, and a change to
 * IsDeleted reassigns them to push fresh notifications. Constructor flags choose which validation
 * rule sets are registered, so Length, Bale, Grain and VchVolume are checked under different
 * meanings and ranges per screen.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselCargoContainerHoldsAndCapacityDimensionViewModel :
        BaseEntityWrapper<VesselCargoContainerHoldsAndCapacityDimension>
    {
        /// <summary>
        /// Optional callback run by RaiseCommandChanges before the base refresh; null is allowed
        /// because it is invoked with a null check.
        /// </summary>
        public Action RaiseExternalCommandChanges;
        /// <summary>
        /// Backing field for IsDuplicate; it is read by the HoldName rules in all three validation
        /// sets.
        /// </summary>
        private bool _isDuplicate;

        #region Properties

        #region "Capacity And Dimension"       
        /// <summary>
        /// Pattern shared by the properties below: a null Entity returns without notifying, and an
        /// unchanged value skips dirty marking and the hook but still raises PropertyChanged.
        /// </summary>
        public float? Bale
        {
            get => Entity?.Bale;
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Equals(Entity.Bale, value))
                {
                    Entity.Bale = value;
                    AddConditionalIsDirty();
                    // OnBaleChanged is a partial hook declared further down; if no implementation
                    // exists, the call does nothing.
                    OnBaleChanged();
                }

                RaisePropertyChanged(() => Bale);
            }
        }

        public decimal? Breadth
        {
            get => Entity?.Breadth;
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Equals(Entity.Breadth, value))
                {
                    Entity.Breadth = value;
                    AddConditionalIsDirty();
                    // Rounding re-enters this setter once. For example, 12.3456 becomes 12.35,
                    // which differs, so it is stored and rounded again; 12.35 then rounds to
                    // itself, Equals matches, and the recursion stops.
                    OnBreadthChanged();
                }

                RaisePropertyChanged(() => Breadth);
            }
        }

        public short? Contain20
        {
            get => Entity?.Contain20;
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Equals(Entity.Contain20, value))
                {
                    Entity.Contain20 = value;
                    AddConditionalIsDirty();
                    // HoldName is re-notified because its container-hold rule reads the 20, 40 and
                    // 45 ft counts.
                    OnContain20Changed();
                }

                RaisePropertyChanged(() => Contain20);
            }
        }

        public short? Contain40
        {
            get => Entity?.Contain40;
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Equals(Entity.Contain40, value))
                {
                    Entity.Contain40 = value;
                    AddConditionalIsDirty();
                    OnContain40Changed();
                }

                RaisePropertyChanged(() => Contain40);
            }
        }

        public int? Contain45
        {
            get => Entity?.Contain45;
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Equals(Entity.Contain45, value))
                {
                    Entity.Contain45 = value;
                    AddConditionalIsDirty();
                    OnContain45Changed();
                }

                RaisePropertyChanged(() => Contain45);
            }
        }

        public float? Grain
        {
            get => Entity?.Grain;
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Equals(Entity.Grain, value))
                {
                    Entity.Grain = value;
                    AddConditionalIsDirty();
                    OnGrainChanged();
                }

                RaisePropertyChanged(() => Grain);
            }
        }

        public bool? IsDeleted
        {
            get => Entity?.IsDeleted;
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Equals(Entity.IsDeleted, value))
                {
                    Entity.IsDeleted = value;
                    AddConditionalIsDirty();
                    // Toggling the flag refreshes every NotDeleted view, so values drop to zero or
                    // reappear.
                    OnIsDeletedChanged();
                }

                RaisePropertyChanged(() => IsDeleted);
            }
        }

        public decimal? Length
        {
            get => Entity?.Length;
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Equals(Entity.Length, value))
                {
                    Entity.Length = value;
                    AddConditionalIsDirty();
                    OnLengthChanged();
                }

                RaisePropertyChanged(() => Length);
            }
        }

        /// <summary>
        /// ReeferPlugs and VchVolume have no post-change hook, unlike the fields above.
        /// </summary>
        public int? ReeferPlugs
        {
            get => Entity?.ReeferPlugs;
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Equals(Entity.ReeferPlugs, value))
                {
                    Entity.ReeferPlugs = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ReeferPlugs);
            }
        }

        public float? VchVolume
        {
            get => Entity?.VchVolume;
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Equals(Entity.VchVolume, value))
                {
                    Entity.VchVolume = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => VchVolume);
            }
        }

        /// <summary>
        /// The value passes through double and Math.Round to two places before being cast back and
        /// assigned, which re-enters the Breadth setter.
        /// </summary>
        private void OnBreadthChanged() => Breadth = (decimal)Math.Round(Convert.ToDouble(Breadth), 2);

        private void OnContain20Changed() => RaisePropertyChanged(() => HoldName);
        private void OnContain40Changed() => RaisePropertyChanged(() => HoldName);

        private void OnContain45Changed() => RaisePropertyChanged(() => HoldName);
        private void OnIsDeletedChanged()
        {
            // The NotDeleted setters do not use the assigned zero. Each assignment writes the
            // current plain value back to the entity and raises that property's change, so
            // bindings reread getters that now return 0 for a deleted entity.
            BaleNotDeleted = 0;
            BreadthNotDeleted = 0;
            GrainNotDeleted = 0;
            LengthNotDeleted = 0;
            Contain20NotDeleted = 0;
            Contain40NotDeleted = 0;
            Contain45NotDeleted = 0;
            ReeferPlugsNotDeleted = 0;
            VolumeNotDeleted = 0;
        }

        private void OnLengthChanged() => Length = (decimal)Math.Round(Convert.ToDouble(Length), 2);

        #endregion

        #region Loading Conditions

        /// <summary>
        /// Reads 0 when there is no entity or IsDeleted is true, otherwise the live entity value. A
        /// null IsDeleted counts as not deleted, the same as false; every NotDeleted getter below
        /// follows this rule.
        /// </summary>
        public float? BaleNotDeleted
        {
            get => (Entity == null || Entity.IsDeleted == true) ? 0 : Entity.Bale;
            set
            {
                if (Entity != null && Entity.IsDeleted != true)
                {
                    // Writes Bale back to itself rather than storing value, so this setter changes
                    // no data and only notifies.
                    Entity.Bale = Bale;
                }

                RaisePropertyChanged(() => BaleNotDeleted);
            }
        }

        public decimal? BreadthNotDeleted
        {
            get => (Entity == null || Entity.IsDeleted == true) ? 0 : Entity.Breadth;
            set
            {
                if (Entity != null && Entity.IsDeleted != true)
                {
                    Entity.Breadth = Breadth;
                }

                RaisePropertyChanged(() => BreadthNotDeleted);
            }
        }

        public float? GrainNotDeleted
        {
            get => (Entity == null || Entity.IsDeleted == true) ? 0 : Entity.Grain;
            set
            {
                if (Entity != null && Entity.IsDeleted != true)
                {
                    Entity.Grain = Grain;
                }

                RaisePropertyChanged(() => GrainNotDeleted);
            }
        }

        public decimal? LengthNotDeleted
        {
            get => (Entity == null || Entity.IsDeleted == true) ? 0 : Entity.Length;
            set
            {
                if (Entity != null && Entity.IsDeleted != true)
                {
                    Entity.Length = Length;
                }

                RaisePropertyChanged(() => LengthNotDeleted);
            }
        }

        public short? Contain20NotDeleted
        {
            get => (Entity == null || Entity.IsDeleted == true) ? 0 : Entity.Contain20;
            set
            {
                if (Entity != null && Entity.IsDeleted != true)
                {
                    Entity.Contain20 = Contain20;
                }

                RaisePropertyChanged(() => Contain20NotDeleted);
            }
        }

        public short? Contain40NotDeleted
        {
            get => (Entity == null || Entity.IsDeleted == true) ? 0 : Entity.Contain40;
            set
            {
                if (Entity != null && Entity.IsDeleted != true)
                {
                    Entity.Contain40 = Contain40;
                }

                RaisePropertyChanged(() => Contain40NotDeleted);
            }
        }

        public int? Contain45NotDeleted
        {
            get => (Entity == null || Entity.IsDeleted == true) ? 0 : Entity.Contain45;
            set
            {
                if (Entity != null && Entity.IsDeleted != true)
                {
                    Entity.Contain45 = Contain45;
                }

                RaisePropertyChanged(() => Contain45NotDeleted);
            }
        }

        public int? ReeferPlugsNotDeleted
        {
            get => (Entity == null || Entity.IsDeleted == true) ? 0 : Entity.ReeferPlugs;
            set
            {
                if (Entity != null && Entity.IsDeleted != true)
                {
                    Entity.ReeferPlugs = ReeferPlugs;
                }

                RaisePropertyChanged(() => ReeferPlugsNotDeleted);
            }
        }

        public float? VolumeNotDeleted
        {
            get => (Entity == null || Entity.IsDeleted == true) ? 0 : Entity.VchVolume;
            set
            {
                if (Entity != null && Entity.IsDeleted != true)
                {
                    Entity.VchVolume = VchVolume;
                }

                RaisePropertyChanged(() => VolumeNotDeleted);
            }
        }

        #endregion
        #endregion

        public string UniqueIdentifier
        {
            // Returns null when no entity is wrapped.
            get { return Entity != null ? Entity.UniqueIdentifier : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UniqueIdentifier, value))
                    {
                        Entity.UniqueIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UniqueIdentifier);
                }
            }
        }

        /// <summary>
        /// Stored as an int on the entity; reads 0 when no entity is wrapped.
        /// </summary>
        public int IsUpperWingTankFeeding
        {
            get { return Entity != null ? Entity.IsUpperWingTankFeeding : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsUpperWingTankFeeding, value))
                    {
                        Entity.IsUpperWingTankFeeding = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsUpperWingTankFeeding);
                }
            }
        }

        /// <summary>
        /// Wraps an existing entity. Each true flag registers one rule set, and OnInitialised runs
        /// before any of them.
        /// </summary>
        public VesselCargoContainerHoldsAndCapacityDimensionViewModel(VesselCargoContainerHoldsAndCapacityDimension entity,
        INavigationContext context, bool isCapacityAndDimensionVisible, bool isContainerHoldVisible = false, bool isCarDeckLoadAndDeckArea = false) :
        base(entity, context, false, isStartMarkingDirty: true)
        {
            // Needed for Intialised property to be triggered when the model object is complete.
            OnInitialised();
            if (isCapacityAndDimensionVisible)
            {
                CreateCargoCapacityAndDimensionValidation();
            }

            if (isContainerHoldVisible)
            {
                CreateContainerHoldsValidations();
            }

            if (isCarDeckLoadAndDeckArea)
            {
                CreateCarDeckLoadAndDeckAreaValidation();
            }
        }

        /// <summary>
        /// Same as the constructor above, but builds a fresh entity and passes true instead of
        /// false as the base's third argument.
        /// </summary>
        public VesselCargoContainerHoldsAndCapacityDimensionViewModel(INavigationContext context, bool isCapacityAndDimensionVisible,
        bool isContainerHoldVisible = false, bool isCarDeckLoadAndDeckArea = false) :
        base(new VesselCargoContainerHoldsAndCapacityDimension(), context, true, isStartMarkingDirty: true)
        {
            // Needed for Intialised property to be triggered when the model object is complete.
            OnInitialised();

            if (isCapacityAndDimensionVisible)
            {
                CreateCargoCapacityAndDimensionValidation();
            }

            if (isContainerHoldVisible)
            {
                CreateContainerHoldsValidations();
            }

            if (isCarDeckLoadAndDeckArea)
            {
                CreateCarDeckLoadAndDeckAreaValidation();
            }
        }

        private void CreateCargoCapacityAndDimensionValidation()
        {
            // Capacity screen: the blank check comes before the duplicate check, so a blank name
            // never reports a duplicate.
            AddPropertyValidation(() => HoldName, () =>
                string.IsNullOrWhiteSpace(HoldName) ? "Hold name cannot be blank" :
                IsDuplicate ? "Hold name already exists" : string.Empty);

            // A value such as 9.99 or 200.01 gets the range message; only null gets the blank
            // message.
            AddPropertyValidation(() => Length, () => Length.HasValue && Length >= 10 && Length <= 200 ? string.Empty : Length == null ? "Length cannot be blank" : "Length should be between 10.00 to 200.00");

            AddPropertyValidation(() => Breadth, () => Breadth.HasValue && Breadth >= 10 && Breadth <= 100 ? string.Empty : Breadth == null ? "Breadth cannot be blank" : "Breadth should be between 10.00 to 100.00");

            // Lifted comparisons against null are false, so a null Grain passes, while 0.5 fails
            // because 0.5 < 1. Bale below follows the same rule.
            AddPropertyValidation(() => Grain, () => !(Grain < 1) && !(Grain > 999999) ? string.Empty : "Grains should be between 1.00 to 999999.00");

            AddPropertyValidation(() => Bale, () => !(Bale < 1) && !(Bale > 999999) ? string.Empty : "Bale should be between 1.00 to 999999.00");
        }

        private void CreateContainerHoldsValidations()
        {
            // Checks run in order: blank name, then duplicate, then quantities. With Contain20 =
            // 0, Contain40 = null and Contain45 = 0, every > 0 test is false, so the quantity
            // message is returned.
            AddPropertyValidation(() => HoldName, () =>
                !string.IsNullOrWhiteSpace(HoldName) ? IsDuplicate ? "Compartment name already exists.":
                (Contain20 > 0 || Contain40 > 0|| Contain45 > 0) ? string.Empty : "Quantity required in any one 20ft, 40ft or 45ft size." : "Hold name cannot be blank");
            // Unlike the 40 ft and 45 ft counts, a null 20 ft count fails here, and zero is
            // accepted.
            AddPropertyValidation(() => Contain20, () => Contain20 != null && Contain20 >= 0 && Contain20 <= 10000 ? string.Empty : Contain20 == null ? "20 ft cannot be blank" : "20 ft should be between 1 to 10000");

            // A null count passes, as with Grain, because both comparisons are false.
            AddPropertyValidation(() => Contain40, () => !(Contain40 < 0) && !(Contain40 > 10000) ? string.Empty : "40 ft should be between 0 to 10000");

            AddPropertyValidation(() => Contain45, () => !(Contain45 < 0) && !(Contain45 > 10000) ? string.Empty : "45 ft should be between 0 to 10000");

            // The range is 0 to 500 inclusive, and null passes.
            AddPropertyValidation(() => ReeferPlugs, () => !(ReeferPlugs < 0) && !(ReeferPlugs > 500) ? string.Empty : "Reefer plugs should be between 0 to 500.");
        }

        /// <summary>
        /// The car deck screen reuses the entity fields under other labels: Length as clear height,
        /// Bale as uniform load, Grain as axle load and VchVolume as deck area. All four must be
        /// non-null and at least 0.01.
        /// </summary>
        private void CreateCarDeckLoadAndDeckAreaValidation()
        {
            AddPropertyValidation(() => HoldName, () =>
                string.IsNullOrWhiteSpace(HoldName) ? "Deck no. cannot be blank" :
                IsDuplicate ? "Deck no. already exists" : string.Empty);

            // Length is decimal, so the 0.01m bound is exact; a value of 0.001 gets the range
            // message and null gets the blank one.
            AddPropertyValidation(() => Length, () => Length.HasValue && Length >= 0.01m && Length <= 9999999999999999.99m ? string.Empty : 
                Length == null ? "Clear height cannot be blank" : $"Clear height should be between {0.01m} to {9999999999999999.99m}");
            // The bounds appear in the message through string interpolation, so their text follows
            // the current culture's number formatting.
            AddPropertyValidation(() => Bale, () => Bale.HasValue && Bale >= 0.01f && Bale <= 9999999999999999f ? 
                string.Empty : Bale == null ? "Uniform load cannot be blank" : $"Uniform load should be between {0.01f} to {9999999999999999f}");

            AddPropertyValidation(() => Grain, () => Grain.HasValue && Grain >= 0.01f && Grain <= 9999999999999999f ? 
                string.Empty : Grain == null ? "Axle load cannot be blank" : $"Axle load should be between {0.01f} to {9999999999999999f}");

            AddPropertyValidation(() => VchVolume, () => VchVolume.HasValue && VchVolume >= 0.01f && VchVolume <= 9999999999999999f ? 
                string.Empty : VchVolume == null ? "Deck area cannot be blank" : $"Deck area should be between {0.01f} to {9999999999999999f}");
        }

        /// <summary>
        /// The external callback runs first, then the base refresh.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            RaiseExternalCommandChanges?.Invoke();
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Partial hooks called by the Bale and Grain setters after a change; if no implementation
        /// exists, the calls do nothing.
        /// </summary>
        partial void OnBaleChanged();
        partial void OnGrainChanged();

        /// <summary>
        /// The setter notifies on every assignment, even when the value is unchanged.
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
        /// Key for the name rule in all three rule sets, labelled hold, compartment or deck number
        /// depending on the screen.
        /// </summary>
        public string HoldName
        {
            get { return Entity != null ? Entity.HoldName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HoldName, value))
                    {
                        Entity.HoldName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HoldName);
                }
            }
        }

        /// <summary>
        /// Identifier strings are copied straight to the entity, and the wrapper is marked dirty
        /// only when the value differs.
        /// </summary>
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

        public string VchId
        {
            get { return Entity != null ? Entity.VchId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VchId, value))
                    {
                        Entity.VchId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VchId);
                }
            }
        }

    }
}
