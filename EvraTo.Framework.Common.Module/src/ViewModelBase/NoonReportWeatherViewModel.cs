/*
 * Wraps a NoonReportWeather entity for data binding. Most properties read and write straight
 * through to Entity, call AddConditionalIsDirty only when the value really differs, and raise
 * PropertyChanged on every set while an entity is present. Setting WindSpeed starts a chain: it
 * raises WindSpeedChanged, recomputes SpaTrueWindSpeed from WindSpeed, WindDirInDegs and
 * SpeedOverGround, and a changed true wind speed then recomputes SpaTrueWindDirection.
 * WindDirInDegs, SpeedOverGround and the swell graph values live only in this view model, and a
 * caller supplies the passage distance through the GetDistanceOnPassage delegate. Four methods
 * each reset validation and register a different rule set: full, draft, weather-only and sea-only.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class NoonReportWeatherViewModel : BaseEntityWrapper<NoonReportWeather>
    {
        #region Public Properties
        /// <summary>
        /// Same pattern as every entity-backed property here. With no Entity the getter yields null
        /// and the setter does nothing. Otherwise a differing value is written and
        /// AddConditionalIsDirty called, while PropertyChanged is raised even when the value was
        /// equal, so re-setting the same value still notifies listeners.
        /// </summary>
        public decimal? SpaAirTemp
        {
            get => Entity?.SpaAirTemp;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaAirTemp, value))
                    {
                        Entity.SpaAirTemp = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SpaAirTemp);
                }
            }
        }

        /// <summary>
        /// Compared against DistanceOnPassage by the bad-weather-distance rules;
        /// RefreshBadWeatherDistValidation re-raises this property without changing it.
        /// </summary>
        public decimal? SpaBadWeatherDist
        {
            get => Entity?.SpaBadWeatherDist;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaBadWeatherDist, value))
                    {
                        Entity.SpaBadWeatherDist = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SpaBadWeatherDist);
                }
            }
        }

        public decimal? SpaBadWeatherHrs
        {
            get => Entity?.SpaBadWeatherHrs;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaBadWeatherHrs, value))
                    {
                        Entity.SpaBadWeatherHrs = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SpaBadWeatherHrs);
                }
            }
        }

        public decimal? SpaBarPressure
        {
            get => Entity?.SpaBarPressure;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaBarPressure, value))
                    {
                        Entity.SpaBarPressure = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SpaBarPressure);
                }
            }
        }

        public decimal? SpaSeaTemp
        {
            get => Entity?.SpaSeaTemp;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaSeaTemp, value))
                    {
                        Entity.SpaSeaTemp = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SpaSeaTemp);
                }
            }
        }

        /// <summary>
        /// Besides direct edits, OnSpaTrueWindSpeedChanged writes this property through the setter,
        /// so a recomputed direction also marks the wrapper dirty.
        /// </summary>
        public decimal? SpaTrueWindDirection
        {
            get => Entity?.SpaTrueWindDirection;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaTrueWindDirection, value))
                    {
                        Entity.SpaTrueWindDirection = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SpaTrueWindDirection);
                }
            }
        }

        /// <summary>
        /// Setting this directly, or through CalculateTrueWindSpeed, recomputes
        /// SpaTrueWindDirection, but only when the value differs; re-setting an equal speed leaves
        /// the direction untouched.
        /// </summary>
        public decimal? SpaTrueWindSpeed
        {
            get => Entity?.SpaTrueWindSpeed;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaTrueWindSpeed, value))
                    {
                        Entity.SpaTrueWindSpeed = value;
                        AddConditionalIsDirty();
                        // Runs after the entity holds the new speed, because
                        // OnSpaTrueWindSpeedChanged reads SpaTrueWindSpeed back through the
                        // getter.
                        OnSpaTrueWindSpeedChanged();
                    }
                    RaisePropertyChanged(() => SpaTrueWindSpeed);

                }
            }
        }

        /// <summary>
        /// Held as float? unlike the decimal? Spa properties; a real change here drives the whole
        /// true wind recalculation.
        /// </summary>
        public float? WindSpeed
        {
            get => Entity?.WindSpeed;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WindSpeed, value))
                    {
                        Entity.WindSpeed = value;
                        AddConditionalIsDirty();
                        // Only a real change triggers recalculation. Subscribers to
                        // WindSpeedChanged are notified before SpaTrueWindSpeed is recomputed, so
                        // if they read it they still see the old value.
                        OnWindSpeedChanged();
                    }

                    RaisePropertyChanged(() => WindSpeed);
                }
            }
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Derives the true wind direction from speed over ground, the measured WindSpeed,
        /// WindDirInDegs and the just-updated SpaTrueWindSpeed. Each missing input counts as 0:
        /// with no SpeedOverGround and no WindDirInDegs the helper receives 0 for both.
        /// </summary>
        private void OnSpaTrueWindSpeedChanged()
        {
            var trueWind = EvraTo.DataServices.Shared.Helpers.StaticMethods.Calculate_TrueWindDirection((double)(SpeedOverGround ?? 0),WindSpeed ?? 0,WindDirInDegs??0,(double)(SpaTrueWindSpeed ?? 0));

            // A non-finite helper result (NaN or infinity) is stored as null instead of being
            // cast, because converting such a double to decimal throws OverflowException.
            SpaTrueWindDirection = double.IsInfinity(trueWind)||double.IsNaN(trueWind) ? null : (decimal?)trueWind;
        }

        /// <summary>
        /// Raises WindSpeedChanged, then recomputes the true wind speed. Nothing here recomputes it
        /// when only WindDirInDegs or SpeedOverGround changes, so those are used as they stand at
        /// the moment WindSpeed is set.
        /// </summary>
        private void OnWindSpeedChanged()
        {
            // Skips raising when no handler is attached, since invoking a null delegate would
            // throw.
            if (WindSpeedChanged != null)
            {
                WindSpeedChanged(this, EventArgs.Empty);
            }
            CalculateTrueWindSpeed();

        }
        #endregion
        #region Data Members
        /// <summary>
        /// Set by a caller to provide the passage distance. When several functions are combined,
        /// Invoke returns the last one's result; with none attached DistanceOnPassage is null.
        /// </summary>
        public Func<decimal?> GetDistanceOnPassage;
        /// <summary>
        /// Raised from OnWindSpeedChanged only when WindSpeed actually changes; Cleanup removes all
        /// handlers.
        /// </summary>
        public event EventHandler WindSpeedChanged;
        private bool _isInitialise = false;
        /// <summary>
        /// Read afresh on every access, so each validation run compares against the current passage
        /// distance rather than a cached one.
        /// </summary>
        private decimal? DistanceOnPassage
        {
            get { return GetDistanceOnPassage?.Invoke(); }
        }
        /// <summary>
        /// Backing fields for view-model-only values that are not stored on Entity and do not mark
        /// the wrapper dirty.
        /// </summary>
        private double? _windDirInDegs;
        private decimal? _speedOverGround;
        private double? _angle;
        private double _waveAngle;
        private bool? _isDiagonalWave;
        private bool? _isEastWestWave;


        #endregion

        /// <summary>
        /// Calculate True Wind Speed from ship running condition vs wind speed.
        /// </summary>
        private void CalculateTrueWindSpeed()
        {
            // Converts the nullable inputs to double, with 0 for missing ones (no WindDirInDegs
            // passes 0 degrees). The decimal result goes through the SpaTrueWindSpeed setter,
            // which in turn recomputes the direction if the value changed.
            SpaTrueWindSpeed = Convert.ToDecimal(EvraTo.DataServices.Shared.Helpers.StaticMethods.Calculate_TrueWindSpeed(Convert.ToDouble(WindSpeed ?? 0), WindDirInDegs.HasValue ? (double)(WindDirInDegs) : 0, Convert.ToDouble(SpeedOverGround ?? 0)));
        }

        /// <summary>
        /// Maps SwellDir to graph parameters. EnumsHelper translates the stored key to a
        /// PositionDirectionTypes member name, which is parsed. That member's
        /// WindDirectionGraphParametersAttribute then supplies the angles and wave flags.
        /// </summary>
        private void PlotGraph()
        {
            if (!String.IsNullOrWhiteSpace(SwellDir))
            {
                // Enum.Parse throws, rather than returning a default, if the name returned for
                // SwellDir is not a PositionDirectionTypes member.
                PositionDirectionTypes positionDirectionTypes = 
                    (PositionDirectionTypes)Enum.Parse(typeof(PositionDirectionTypes),
                        EnumsHelper.GetEnumItemFromKeyValue(typeof(PositionDirectionTypes), SwellDir));
                var attribute =
                    EnumsHelper.GetEnumMetadata<PositionDirectionTypes,
                        WindDirectionGraphParametersAttribute>(positionDirectionTypes);

                // A member without the attribute leaves the previous Angle, WaveAngle and wave
                // flags in place instead of clearing them.
                if (attribute != null)
                {
                    Angle = attribute.WindAngleValue;
                    WaveAngle = attribute.WaveAngle;
                    IsDiagonalWave = attribute.IsDiagonalWaveValue;
                    IsEastWestWave = attribute.IsEastWestWaveValue;
                }
            }
            else
            {
                // A blank swell direction clears the graph; WaveAngle is non-nullable, so it falls
                // back to 0 rather than null.
                Angle = null;
                WaveAngle = 0;
                IsDiagonalWave = null;
                IsEastWestWave = null;
            }
        }

        /// <summary>
        /// Same key-to-enum lookup as PlotGraph, but for WindDir and WindDirectionAttribute. It
        /// only sets WindDirInDegs and does not by itself recompute the true wind values.
        /// </summary>
        private void CalculateWindDirectionInDegs()
        {
            if (!String.IsNullOrWhiteSpace(WindDir))
            {
                PositionDirectionTypes positionDirectionTypes = (PositionDirectionTypes)Enum.Parse(typeof(PositionDirectionTypes), EnumsHelper.GetEnumItemFromKeyValue(typeof(PositionDirectionTypes), WindDir));
                var attribute =
                    EnumsHelper.GetEnumMetadata<PositionDirectionTypes,
                        WindDirectionAttribute>(positionDirectionTypes);
                // A member without WindDirectionAttribute keeps the previous WindDirInDegs.
                if (attribute != null)
                {
                    WindDirInDegs = attribute.WindDirectionDeg;
                }
            }
            else
            {
                WindDirInDegs = null;
            }
        }

        /// <summary>
        /// This method refresh bad weather distance based on distance on passage
        /// so that if the validation executed.
        /// </summary>
        public void RefreshBadWeatherDistValidation()
        {
            // No entity write and no AddConditionalIsDirty here, so refreshing never marks the
            // wrapper dirty.
            RaisePropertyChanged(() => SpaBadWeatherDist);
        }

        /// <summary>
        /// This method resets and add validation again
        /// </summary>
        public void ResetAndAddValidations()
        {
            // Calls ResetValidation first, as each rule-set method here does, before registering
            // the full set. In it, each registered field except SpaBadWeatherDist must be filled
            // in.
            ResetValidation();

            // String fields use IsNullOrWhiteSpace, so an entry of only spaces counts as blank,
            // not just null or empty.
            AddPropertyValidation(() => SwellDir,
                () =>
                {
                    if (String.IsNullOrWhiteSpace(SwellDir))
                    {
                        return "Swell direction cannot be blank.";
                    }
                    return null;
                });
            AddPropertyValidation(()=>SwellHeig,
                () =>
                {
                    if (String.IsNullOrWhiteSpace(SwellHeig))
                    {
                        return "Swell height cannot be blank.";
                    }

                    return null;
                });
            AddPropertyValidation(()=>SwellLen,
                () =>
                {
                    if (String.IsNullOrWhiteSpace(SwellLen))
                    {
                        return "Swell length cannot be blank.";
                    }
                    return null;
                });
            AddPropertyValidation(() => SpaSeaTemp,
                () =>
                {
                    // Bounds are inclusive: -2 and 60 pass, 60.5 fails; null is caught first with
                    // its own message.
                    var min = -2;
                    var max = 60;
                    if (SpaSeaTemp == null)
                    {
                        return "Sea temperature cannot be blank";
                    }
                    if ((SpaSeaTemp < min ||
                         SpaSeaTemp > max))
                    {
                        return $"Sea temperature should be between {min} to {max}.";
                    }

                    return null;
                });
            AddPropertyValidation(() => WindDir,
               () =>
               {
                   if (String.IsNullOrWhiteSpace(WindDir))
                   {
                       return "Wind direction cannot be blank.";
                   }

                   return null;
               });
            AddPropertyValidation(() => WindSpeed,
                () =>
                {
                    if (WindSpeed == null)
                    {
                        return "Wind speed cannot be blank.";
                    }

                    // The limit is inclusive: 120 passes, 120.1 fails.
                    if (WindSpeed != null && WindSpeed > 120)
                    {
                        return $"Wind speed cannot be greater than {120}.";
                    }

                    return null;
                });
            AddPropertyValidation(()=>WaveDir,
                () =>
                {
                    if (String.IsNullOrWhiteSpace(WaveDir))
                    {
                        return "Waves cannot be blank";
                    }

                    return null;
                });
            AddPropertyValidation(()=>SpaCurrent,
                () =>
                {
                    if (String.IsNullOrWhiteSpace(SpaCurrent))
                    {
                        return "Current waves cannot be blank";
                    }

                    return null;
                });
            AddPropertyValidation(()=>SpaAirTemp,
                () =>
                {
                    // Inclusive range: -30 and 90 pass, 90.5 fails.
                    var min = -30;
                    var max = 90;
                    if (SpaAirTemp == null)
                    {
                        return "Air temperature cannot be blank";
                    }
                    if ((SpaAirTemp < min ||
                         SpaAirTemp > max))
                    {
                        return $"Air temperature should be between {min} to {max}.";
                        
                    }
                    return null;
                });
            AddPropertyValidation(()=>SpaBarPressure,
                () =>
                {
                    // Written as fractions so the decimal bounds are exactly 800.999 and 1080.999;
                    // 800.5 fails, 1080.999 passes, and the interpolated message shows these same
                    // values.
                    var min = 800999M/1000;
                    var max = 1080999M/1000;
                    if (SpaBarPressure == null)
                    {
                        return "Atmospheric pressure cannot be blank";
                    }
                    if ((SpaBarPressure < min ||
                         SpaBarPressure > max))
                    {
                        return $"Atmospheric pressure should be between {min} to {max}.";
                    }

                    return null;
                });
            AddPropertyValidation(()=>SpaPitchRoll,
                () =>
                {
                    if (String.IsNullOrWhiteSpace(SpaPitchRoll))
                    {
                        return "Pitch and roll cannot be blank";
                    }

                    return null;
                });
            AddPropertyValidation(() => SpaBadWeatherDist,
                () =>
                {


                    // Lifted comparison: if either SpaBadWeatherDist or DistanceOnPassage is null
                    // the result is false. A blank distance or an unset GetDistanceOnPassage
                    // therefore produces no error. A value of 12.5 against a passage of 10 fails,
                    // with 10 in the message.
                    if (SpaBadWeatherDist > DistanceOnPassage)
                    {
                        return $"Bad weather distance cannot be greater than {DistanceOnPassage}.";
                    }
                    return null;
                });
        }

        /// <summary>
        /// This method resets and add validation again
        /// </summary>
        public void ResetAndAddValidationsForSaveAsDraft()
        {
            // Draft rules check ranges only; none of them reports a missing value.
            ResetValidation();
            AddPropertyValidation(() => SpaSeaTemp,
                () =>
                {

                    var min = -2;
                    var max = 60;
                    // With SpaSeaTemp null both lifted comparisons are false, so an empty value
                    // passes here although the full set rejects it.
                    if ((SpaSeaTemp < min ||
                         SpaSeaTemp > max))
                    {
                        return $"Sea temperature should be between {min} to {max}.";
                    }
                    return null;
                });
            AddPropertyValidation(() => WindSpeed,
                () =>
                {


                    if (WindSpeed != null && WindSpeed > 120)
                    {
                        return $"Wind speed cannot be greater than {120}.";
                    }

                    return null;
                });
            AddPropertyValidation(()=>SpaAirTemp,
                () =>
                {
                    var min = -30;
                    var max = 90;
                   
                    // A null air temperature passes for the same reason; only a value outside -30
                    // to 90 fails.
                    if ((SpaAirTemp < min ||
                         SpaAirTemp > max))
                    {
                        return $"Air temperature should be between {min} to {max}.";

                    }
                    return null;
                });
            AddPropertyValidation(()=>SpaBarPressure,
                () =>
                {
                    // Integer bounds 800 and 1080 here, inclusive. So 1080.5 passes the full
                    // rule's range but fails this one, and 800.5 fails the full rule but passes
                    // this one.
                    var min = 800;
                    var max = 1080;
                    
                    if ((SpaBarPressure < min ||
                         SpaBarPressure > max))
                    {
                        return "Atmospheric pressure should be between 800.999 to 1080.999.";
                    }

                    return null;
                });
           
            // Same rule as in the full set, which also allows a blank distance.
            AddPropertyValidation(() => SpaBadWeatherDist,
                () =>
                {


                    if (SpaBadWeatherDist > DistanceOnPassage)
                    {
                        return $"Bad weather distance cannot be greater than {DistanceOnPassage}.";
                    }
                    return null;
                });
        }

        public void AddWeatherConditionValidations()
        {
            // Weather subset: wind speed, air temperature and pressure with the draft ranges;
            // blank values pass.
            ResetValidation();
            AddPropertyValidation(() => WindSpeed,
                () =>
                {


                    if (WindSpeed != null && WindSpeed > 120)
                    {
                        return $"Wind speed cannot be greater than {120}.";
                    }

                    return null;
                });
            AddPropertyValidation(()=>SpaAirTemp,
                () =>
                {
                    var min = -30;
                    var max = 90;

                    if ((SpaAirTemp < min ||
                         SpaAirTemp > max))
                    {
                        return $"Air temperature should be between {min} to {max}.";

                    }
                    return null;
                });
            AddPropertyValidation(()=>SpaBarPressure,
                () =>
                {
                    var min = 800;
                    var max = 1080;

                    if ((SpaBarPressure < min ||
                         SpaBarPressure > max))
                    {
                        return "Atmospheric pressure should be between 800.999 to 1080.999.";
                    }

                    return null;
                });
        }

        public void AddSeaConditionValidations()
        {
            // Sea subset: only the sea temperature range, with a blank value allowed.
            ResetValidation();
            AddPropertyValidation(() => SpaSeaTemp,
                () =>
                {

                    var min = -2;
                    var max = 60;
                    if ((SpaSeaTemp < min ||
                         SpaSeaTemp > max))
                    {
                        return $"Sea temperature should be between {min} to {max}.";
                    }
                    return null;
                });
        }


        /// <summary>
        /// Detaches every handler of WindSpeedChanged and every function in GetDistanceOnPassage
        /// before base cleanup, so this view model stops holding references to its subscribers and
        /// distance provider.
        /// </summary>
        public override void Cleanup()
        {
            if (WindSpeedChanged != null)
            {
                // GetInvocationList returns a separate array, so removing handlers while looping
                // over it is allowed; the field is then set to null anyway.
                foreach (var d in WindSpeedChanged.GetInvocationList())
                {
                    WindSpeedChanged -= (EventHandler) d;
                }

                WindSpeedChanged = null;
            }

            if (GetDistanceOnPassage != null)
            {
                foreach (var d in GetDistanceOnPassage.GetInvocationList())
                {
                    GetDistanceOnPassage -= (Func<decimal?>)d;
                }

                GetDistanceOnPassage = null;
            }
            base.Cleanup();

        }

        /// <summary>
        /// These view-model-only setters raise PropertyChanged on every assignment, even when the
        /// value is unchanged, and never call AddConditionalIsDirty.
        /// </summary>
        public double? WindDirInDegs
        {
            get { return _windDirInDegs; }
            set
            {
                _windDirInDegs = value;
                RaisePropertyChanged(() => WindDirInDegs);
            }
        }

        /// <summary>
        /// Setting SpeedOverGround does not recompute the true wind values; they use it at the next
        /// WindSpeed change.
        /// </summary>
        public decimal? SpeedOverGround
        {
            get { return _speedOverGround; }
            set
            {
                _speedOverGround = value;
                RaisePropertyChanged(() => SpeedOverGround);
            }
        }

        public double? Angle
        {
            get { return _angle; }
            set
            {
                _angle = value;
                RaisePropertyChanged(() => Angle);
            }
        }

        /// <summary>
        /// Non-nullable, so a cleared graph shows 0 rather than no value.
        /// </summary>
        public double WaveAngle
        {
            get { return _waveAngle; }
            set
            {
                _waveAngle = value;
                RaisePropertyChanged(() => WaveAngle);
            }
        }

        public bool? IsDiagonalWave
        {
            get { return _isDiagonalWave; }
            set
            {
                _isDiagonalWave = value;
                RaisePropertyChanged(() => IsDiagonalWave);
            }
        }

        public bool? IsEastWestWave
        {
            get { return _isEastWestWave; }
            set
            {
                _isEastWestWave = value;
                RaisePropertyChanged(() => IsEastWestWave);
            }
        }

        /// <summary>
        /// String properties follow the same entity pattern. object.Equals compares by value, so
        /// null and an empty string count as different, and switching between them marks the
        /// wrapper dirty.
        /// </summary>
        public string SpaCurrent
        {
            get { return Entity != null ? Entity.SpaCurrent : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpaCurrent, value))
                    {
                        Entity.SpaCurrent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaCurrent);
                }
            }
        }

        public string SpaPitchRoll
        {
            get { return Entity != null ? Entity.SpaPitchRoll : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpaPitchRoll, value))
                    {
                        Entity.SpaPitchRoll = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaPitchRoll);
                }
            }
        }

        /// <summary>
        /// PlotGraph reads this key, but this setter does not call it, so the graph values stay as
        /// they were until PlotGraph runs.
        /// </summary>
        public string SwellDir
        {
            get { return Entity != null ? Entity.SwellDir : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SwellDir, value))
                    {
                        Entity.SwellDir = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SwellDir);
                }
            }
        }

        public string SwellHeig
        {
            get { return Entity != null ? Entity.SwellHeig : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SwellHeig, value))
                    {
                        Entity.SwellHeig = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SwellHeig);
                }
            }
        }

        public string SwellLen
        {
            get { return Entity != null ? Entity.SwellLen : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SwellLen, value))
                    {
                        Entity.SwellLen = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SwellLen);
                }
            }
        }

        public string WaveDir
        {
            get { return Entity != null ? Entity.WaveDir : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WaveDir, value))
                    {
                        Entity.WaveDir = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WaveDir);
                }
            }
        }

        /// <summary>
        /// CalculateWindDirectionInDegs reads this key, but this setter does not call it, so
        /// WindDirInDegs stays as it was until that method runs.
        /// </summary>
        public string WindDir
        {
            get { return Entity != null ? Entity.WindDir : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WindDir, value))
                    {
                        Entity.WindDir = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WindDir);
                }
            }
        }
    }
}
