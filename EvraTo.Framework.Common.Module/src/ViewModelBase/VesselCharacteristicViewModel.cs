/*
 * Wraps a VesselCharacteristic entity for editing. Each property reads through to the entity; when
 * a changed value is written, it updates the entity and marks the model dirty, and it raises
 * change notification whenever an entity is present. The alcohol flag is the exception: a bool is
 * derived once from the stored byte and kept in a local field. Every constructor ends in
 * OnInitialised, which derives that flag and then registers validators for the engine count, the
 * engine RPM (limited per engine) and the main engine power.
 */
using System;
using EvraTo.Contracts.DtoClasses.VesselCrewTabDetailTypes;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselCharacteristicViewModel : BaseEntityWrapper<VesselCharacteristic>
    {
        #region Private Fields

        /// <summary>
        /// Starts null and is filled only in OnInitialised, and only when the stored byte has a
        /// value; AlcoholProhibited reads and writes it.
        /// </summary>
        private Nullable<bool> _alcoholProhibited;
        /// <summary>
        /// A copy of Entity.MmcId taken once in OnInitialised, so a later reassignment of
        /// Entity.MmcId does not reach this field.
        /// </summary>
        private string _mmcId;

        #endregion

        #region Public Properties

        /// <summary>
        /// Every entity-backed property here follows the same rules. Reads give null while Entity
        /// is null. Writes are dropped, with no notification, while Entity is null. Only a value
        /// that differs from the stored one is written and marks the model dirty.
        /// </summary>
        public Nullable<int> DailyFuelConsumption
        {
            get
            {
                return this.Entity == null ? null : this.Entity.DailyFuelConsumption;
            }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals on the boxed values treats two nulls as equal, so setting null
                    // over null neither writes nor marks dirty, while null against 5 counts as a
                    // change.
                    if (!object.Equals(this.Entity.DailyFuelConsumption, value))
                    {
                        this.Entity.DailyFuelConsumption = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised outside the change check, so a bound view is notified even when the
                    // value written equals the stored one.
                    this.RaisePropertyChanged<Nullable<int>>(() => this.DailyFuelConsumption);
                }
            }
        }

        public Nullable<int> EngineRpm
        {
            get
            {
                return this.Entity == null ? null : this.Entity.EngineRpm;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EngineRpm, value))
                    {
                        this.Entity.EngineRpm = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<Nullable<int>>(() => this.EngineRpm);
                }
            }
        }

        /// <summary>
        /// Holds the stored byte form of the flag. AlcoholProhibited is the bool form that the
        /// screen edits.
        /// </summary>
        public Nullable<byte> IsAlcoholProhibited
        {
            get
            {
                return this.Entity == null ? null : this.Entity.IsAlcoholProhibited;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsAlcoholProhibited, value))
                    {
                        this.Entity.IsAlcoholProhibited = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<Nullable<byte>>(() => this.IsAlcoholProhibited);
                }
            }
        }

        /// <summary>
        /// Backed by a local field, not by Entity. Editing it does not change
        /// Entity.IsAlcoholProhibited, yet it still marks the model dirty. It returns null while
        /// Entity is null.
        /// </summary>
        public Nullable<bool> AlcoholProhibited
        {
            get
            {
                return this.Entity == null ? null : this._alcoholProhibited;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this._alcoholProhibited, value))
                    {
                        this._alcoholProhibited = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<Nullable<bool>>(() => this.AlcoholProhibited);
                }
            }
        }

        public Nullable<int> MainEnginePower
        {
            get
            {
                return this.Entity == null ? null : this.Entity.MainEnginePower;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MainEnginePower, value))
                    {
                        this.Entity.MainEnginePower = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<Nullable<int>>(() => this.MainEnginePower);
                }
            }
        }

        public Nullable<int> NoOfEngines
        {
            get
            {
                return this.Entity == null ? null : this.Entity.NoOfEngines;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NoOfEngines, value))
                    {
                        this.Entity.NoOfEngines = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<Nullable<int>>(() => this.NoOfEngines);
                }
            }
        }

        public Nullable<int> ServiceSpeed
        {
            get
            {
                return this.Entity == null ? null : this.Entity.ServiceSpeed;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ServiceSpeed, value))
                    {
                        this.Entity.ServiceSpeed = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<Nullable<int>>(() => this.ServiceSpeed);
                }
            }
        }

        public Nullable<bool> Umsfitted
        {
            get
            {
                return this.Entity == null ? null : this.Entity.Umsfitted;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Umsfitted, value))
                    {
                        this.Entity.Umsfitted = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<Nullable<bool>>(() => this.Umsfitted);
                }
            }
        }

        public Nullable<bool> UmsWorking
        {
            get
            {
                return this.Entity == null ? null : this.Entity.UmsWorking;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UmsWorking, value))
                    {
                        this.Entity.UmsWorking = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<Nullable<bool>>(() => this.UmsWorking);
                }
            }
        }

        public Nullable<decimal> NewDailyFuelConsump
        {
            get
            {
                return this.Entity == null ? null : this.Entity.NewDailyFuelConsump;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Decimals compare by value, so writing 1.00 while 1.0 is stored is no change:
                    // the entity keeps 1.0 and nothing is marked dirty.
                    if (!object.Equals(this.Entity.NewDailyFuelConsump, value))
                    {
                        this.Entity.NewDailyFuelConsump = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<Nullable<decimal>>(() => this.NewDailyFuelConsump);
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Derives the bool from the stored byte: only 1 counts as true, and any other value counts
        /// as false. Setting it here goes through the setter and can mark the model dirty.
        /// </summary>
        private void OnInitialised()
        {
            // A null stored byte leaves the local flag null. The value goes through the property
            // setter, so its change check applies: a stored 0 gives false, which differs from the
            // initial null and so counts as a change.
            if (this.Entity != null && this.Entity.IsAlcoholProhibited.HasValue)
                this.AlcoholProhibited = new Nullable<bool>(Entity.IsAlcoholProhibited.Value == 1);
            if (this.Entity != null && this.Entity.MmcId != null)
                this._mmcId = this.Entity.MmcId;
            // Runs after the flag is derived, so the validators are registered once per instance,
            // at the end of construction.
            this.CreateValidations();
        }

        /// <summary>
        /// Each validator is a lambda attached to one property. It returns an empty string when the
        /// value is valid and a message otherwise.
        /// </summary>
        private void CreateValidations()
        {
            this.AddPropertyValidation<Nullable<int>>(() => this.NoOfEngines, () =>
            {
                // A null value passes. Only values above 4 fail.
                if (!this.NoOfEngines.HasValue || !this.NoOfEngines.HasValue || this.NoOfEngines.Value <= 4)
                    return string.Empty;
                return "No. of engines cannot be greater than 4.";
            });
            // This rule reads NoOfEngines as well, so its result depends on both values. A null
            // RPM passes. With 0 engines, any RPM above 0 fails and RPM 0 passes. A negative RPM
            // passes whenever the engine count is 0 or more.
            this.AddPropertyValidation<Nullable<int>>(() => this.EngineRpm, () =>
            {
                string rpmError = "Engine RPM must be 1200/engine.";
                string engineError = "No. of engines cannot be greater than 4.";
                // The RPM limit grows with the number of engines. Example: 3 engines allow up to
                // 3600.
                if (this.EngineRpm.HasValue && this.NoOfEngines.HasValue && this.EngineRpm.Value > 1200 * this.NoOfEngines.Value)
                    return rpmError;
                // An RPM value with no engine count is flagged on the engine-count message,
                // because the limit cannot be worked out without it.
                if (this.EngineRpm.HasValue && !this.NoOfEngines.HasValue)
                    return engineError;
                return string.Empty;
            });
            // Example: 0 and 101641 fail, while 1 and 101640 pass.
            this.AddPropertyValidation<Nullable<int>>(() => this.MainEnginePower, () =>
            {
                // A null value passes. Any other value must fall within 1 to 101640, both ends
                // included.
                if (!this.MainEnginePower.HasValue || !this.MainEnginePower.HasValue || this.MainEnginePower.Value >= 1 && this.MainEnginePower.Value <= 101640)
                    return string.Empty;
                return "Main engine power should be between 1 and 101640.";
            });
        }

        #endregion

        /// <summary>
        /// Defaults isStartMarkingDirty to true and chains to the next constructor.
        /// </summary>
        public VesselCharacteristicViewModel(VesselCharacteristic entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument for a supplied entity. OnInitialised runs only
        /// after the base constructor has received the entity.
        /// </summary>
        public VesselCharacteristicViewModel(VesselCharacteristic entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Same defaulting as the entity overload: isStartMarkingDirty becomes true.
        /// </summary>
        public VesselCharacteristicViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a newly created VesselCharacteristic and passes true, rather than false, as the
        /// third base argument. The rest matches the entity overload.
        /// </summary>
        public VesselCharacteristicViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselCharacteristic(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
}
