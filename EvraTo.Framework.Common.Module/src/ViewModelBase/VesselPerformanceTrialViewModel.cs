/*
 * Exposes a vessel performance trial entity to data-bound views. Each property reads through to
 * the wrapped `Entity` and returns null when no entity is set. Each setter writes to the entity
 * only when the value differs, and flags that change with `AddConditionalIsDirty`. While an entity
 * is present, a setter raises a change notification even when the value is unchanged; with no
 * entity it does nothing. Saving goes through `ExecuteSave`, which passes the entity to the vessel
 * service API. `AddValidations` registers blank checks for the trial date and the place.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Enums;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using VesselPerformanceTrial = EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance.VesselPerformanceTrial;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselPerformanceTrialViewModel : BaseEntityWrapper<VesselPerformanceTrial>
    {
        /// <summary>
        /// Every numeric and flag property below follows one pattern. The getter yields null when
        /// no entity is wrapped. The setter silently drops the value, without notification, until
        /// an entity exists.
        /// </summary>
        public decimal? AfterShiftDraft
        {
            get => Entity?.AfterShiftDraft;
            set
            {
                if (Entity != null)
                {
                    // `object.Equals` compares the boxed nullable values, so null against null
                    // counts as unchanged. Decimal equality compares numeric value, so replacing
                    // 1.0 with 1.00 is also unchanged and leaves the dirty state alone.
                    if (!object.Equals(Entity.AfterShiftDraft, value))
                    {
                        Entity.AfterShiftDraft = value;
                        // This runs only on a real change, so re-entering the current value does
                        // not add to the dirty tracking.
                        AddConditionalIsDirty();
                    }
                    // This sits outside the change check, so bound controls are told to re-read
                    // even when the entity kept its old value. That lets a control that
                    // reformatted input show the stored value again.
                    RaisePropertyChanged(() => AfterShiftDraft);
                }
            }
        }

        public decimal? AirTemperature
        {
            get => Entity?.AirTemperature;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AirTemperature, value))
                    {
                        Entity.AirTemperature = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AirTemperature);
                }
            }
        }

        /// <summary>
        /// Same read-through and change-check pattern as the other decimal fields. No range or sign
        /// check is applied, so negative values are stored as given.
        /// </summary>
        public decimal? CoTemperature
        {
            get => Entity?.CoTemperature;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoTemperature, value))
                    {
                        Entity.CoTemperature = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoTemperature);
                }
            }
        }

        public decimal? CoViscosity
        {
            get => Entity?.CoViscosity;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoViscosity, value))
                    {
                        Entity.CoViscosity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoViscosity);
                }
            }
        }

        /// <summary>
        /// `Deleted` is a three-state flag. Going from false to null compares unequal under
        /// `object.Equals`, so it counts as a change and marks the wrapper dirty.
        /// </summary>
        public bool? Deleted
        {
            get => Entity?.Deleted;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Deleted, value))
                    {
                        Entity.Deleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Deleted);
                }
            }
        }

        /// <summary>
        /// Decimal values pass through unrounded. 12.345 is stored exactly as entered, and a later
        /// 12.3450 counts as equal and is not re-marked dirty.
        /// </summary>
        public decimal? Displacement
        {
            get => Entity?.Displacement;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Displacement, value))
                    {
                        Entity.Displacement = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Displacement);
                }
            }
        }

        public decimal? EngineRoomTemperature
        {
            get => Entity?.EngineRoomTemperature;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EngineRoomTemperature, value))
                    {
                        Entity.EngineRoomTemperature = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EngineRoomTemperature);
                }
            }
        }

        /// <summary>
        /// The draft properties are independent. Changing one neither recalculates nor notifies any
        /// other property, such as the after, mid or displacement values.
        /// </summary>
        public decimal? ForwardDraft
        {
            get => Entity?.ForwardDraft;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ForwardDraft, value))
                    {
                        Entity.ForwardDraft = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ForwardDraft);
                }
            }
        }

        public decimal? FoTemperature
        {
            get => Entity?.FoTemperature;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FoTemperature, value))
                    {
                        Entity.FoTemperature = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FoTemperature);
                }
            }
        }

        public decimal? FoViscosity
        {
            get => Entity?.FoViscosity;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FoViscosity, value))
                    {
                        Entity.FoViscosity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FoViscosity);
                }
            }
        }


        /// <summary>
        /// Position is held as separate integer degree and minute fields. The setter applies no
        /// range check, so a value such as 95 is stored and marked dirty exactly as given.
        /// </summary>
        public int? LatitudeDegrees
        {
            get => Entity?.LatitudeDegrees;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LatitudeDegrees, value))
                    {
                        Entity.LatitudeDegrees = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LatitudeDegrees);
                }
            }
        }


        /// <summary>
        /// Minutes are kept apart from degrees and are not carried over. Setting 75 here leaves
        /// `LatitudeDegrees` untouched.
        /// </summary>
        public int? LatitudeMinutes
        {
            get => Entity?.LatitudeMinutes;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LatitudeMinutes, value))
                    {
                        Entity.LatitudeMinutes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LatitudeMinutes);
                }
            }
        }


        /// <summary>
        /// Same integer pattern as latitude. No sign convention for east or west is applied in this
        /// wrapper.
        /// </summary>
        public int? LongitudeDegrees
        {
            get => Entity?.LongitudeDegrees;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LongitudeDegrees, value))
                    {
                        Entity.LongitudeDegrees = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LongitudeDegrees);
                }
            }
        }


        public int? LongitudeMinutes
        {
            get => Entity?.LongitudeMinutes;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LongitudeMinutes, value))
                    {
                        Entity.LongitudeMinutes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LongitudeMinutes);
                }
            }
        }

        public decimal? MidShiftDraft
        {
            get => Entity?.MidShiftDraft;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MidShiftDraft, value))
                    {
                        Entity.MidShiftDraft = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MidShiftDraft);
                }
            }
        }

        public decimal? PropellerImmersion
        {
            get => Entity?.PropellerImmersion;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PropellerImmersion, value))
                    {
                        Entity.PropellerImmersion = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PropellerImmersion);
                }
            }
        }

        /// <summary>
        /// `SeaWaterDepth`, `SeaWaterSpecificGravity` and `SeaWaterTemp` each map one to one onto
        /// the entity field of the same name, with no conversion.
        /// </summary>
        public decimal? SeaWaterDepth
        {
            get => Entity?.SeaWaterDepth;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SeaWaterDepth, value))
                    {
                        Entity.SeaWaterDepth = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SeaWaterDepth);
                }
            }
        }

        public decimal? SeaWaterSpecificGravity
        {
            get => Entity?.SeaWaterSpecificGravity;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SeaWaterSpecificGravity, value))
                    {
                        Entity.SeaWaterSpecificGravity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SeaWaterSpecificGravity);
                }
            }
        }

        public decimal? SeaWaterTemp
        {
            get => Entity?.SeaWaterTemp;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SeaWaterTemp, value))
                    {
                        Entity.SeaWaterTemp = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SeaWaterTemp);
                }
            }
        }

        /// <summary>
        /// Raises notification under its own name, `TrailDate`, which is also the name the date
        /// validation targets.
        /// </summary>
        public DateTime? TrailDate
        {
            get => Entity?.TrailDate;
            set
            {
                if (Entity != null)
                {
                    // `DateTime` equality compares ticks only. Two values with the same ticks but
                    // different `Kind` count as unchanged, so that switch is neither stored nor
                    // marked dirty.
                    if (!object.Equals(Entity.TrailDate, value))
                    {
                        Entity.TrailDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TrailDate);
                }
            }
        }

        /// <summary>
        /// Called by the base wrapper to persist the entity. It awaits the vessel service call and
        /// returns the service's `UpdateResponse` unchanged, so the base class handles success or
        /// failure. The cancellation token is forwarded as received.
        /// </summary>
        protected override async Task<UpdateResponse<VesselPerformanceTrial>> ExecuteSave(VesselPerformanceTrial entity, System.Threading.CancellationToken token)
        {
            // The second argument is fixed at false for every save made from this view model.
            return await VMService.DataService.VesselServiceCoreAPI.SaveVesselPerformanceTrial(entity, false, token);
        }

        /// <summary>
        /// Each rule returns an empty string when the value is acceptable and a message otherwise.
        /// The property expression ties each message to its bound field.
        /// </summary>
        private void AddValidations()
        {
            // Only presence is checked. Any date, past or future, passes once `TrailDate` has a
            // value.
            AddPropertyValidation(() => TrailDate, () => !TrailDate.HasValue ? "Trial date cannot be blank." : string.Empty);
            // `IsNullOrWhiteSpace` rejects null, empty and space-only input such as "   ". With no
            // wrapped entity the `Place` getter yields null, so this rule also reports blank in
            // that state.
            AddPropertyValidation(() => Place, () => string.IsNullOrWhiteSpace(Place) ? "Trial place cannot be blank" : string.Empty);
        }            

        /// <summary>
        /// Same pattern as the other properties, written with an explicit conditional.
        /// `default(string)` is null, matching the null the `?.` getters return.
        /// </summary>
        public string Place
        {
            get { return Entity != null ? Entity.Place : default(string); }
            set
            {
                if (Entity != null)
                {
                    // String comparison here is ordinal and case-sensitive. Changing "Port A" to
                    // "port a" counts as a change and marks the wrapper dirty.
                    if (!object.Equals(Entity.Place, value))
                    {
                        Entity.Place = value;
                        AddConditionalIsDirty();
                    }
                    // Notification is raised under `Place`, which is the name the place validation
                    // rule is registered against.
                    RaisePropertyChanged(() => this.Place);
                }
            }
        }
    }
}
