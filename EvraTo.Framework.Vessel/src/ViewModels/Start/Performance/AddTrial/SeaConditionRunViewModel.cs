/*
 * Holds the sea and wind readings for one trial run as fifteen parameter view models: ten decimal
 * values and five lookup selections. The constructor builds every parameter, wires its change
 * callbacks and then loads any stored detail rows into it by matching parameter ids. Edits to
 * course, wind or speed inputs recompute relative wind speed and direction in place. Speed changes
 * are passed on to the owner through CalculateAverageAction, and every edit is reported through
 * RaiseCommandChanged. Clearing IsRunApplicable wipes the run, and Cleanup detaches the owner's
 * callbacks before tearing down the parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;
using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance.AddTrial
{
    public class SeaConditionRunViewModel : BaseViewModel
    {
        /// <summary>
        /// Callbacks assigned by the owning view model. Each is null-checked before it is invoked,
        /// so any of them may be left unset. This one fires after IsRunApplicable changes, and
        /// after the run has been reset if it was switched off.
        /// </summary>
        public Action IsRunSelectionChangedAction;
        /// <summary>
        /// Invoked whenever speed over ground or speed over water changes. The averaging itself
        /// happens in the owner, which may write the results back into the two Avg parameters.
        /// </summary>
        public Action CalculateAverageAction;
        /// <summary>
        /// Invoked after a change to any of the fifteen parameters, including changes to the
        /// derived relative wind values.
        /// </summary>
        public Action RaiseCommandChanged;
        /// <summary>
        /// Neither the identifier nor the index is read anywhere in this class. They are kept only
        /// for the owner and for bindings.
        /// </summary>
        private string _runIdentifier;
        private int _runIndex;
        private bool _isRunApplicable;
        private TrialParameterViewModel<decimal> _shipCourse;
        private TrialParameterViewModel _seaConditions;
        private TrialParameterViewModel _tidalOrSwell;
        private TrialParameterViewModel _waveDirection;
        private TrialParameterViewModel _waveHeight;
        private TrialParameterViewModel<decimal> _windDirection;
        private TrialParameterViewModel _windCondition;
        private TrialParameterViewModel<decimal> _windSpeed;
        private TrialParameterViewModel<decimal> _relativeWindSpeed;
        private TrialParameterViewModel<decimal> _relativeWindDirection;
        private TrialParameterViewModel<decimal> _trialRunDistanceNM;
        private TrialParameterViewModel<decimal> _speedOverGround;
        private TrialParameterViewModel<decimal> _avgSpeedOverGround;
        private TrialParameterViewModel<decimal> _speedOverWater;
        private TrialParameterViewModel<decimal> _avgSpeedOverWater;

        public string RunIdentifier
        {
            get => _runIdentifier;
            set => Set(() => RunIdentifier, ref _runIdentifier, value);
        }

        public int RunIndex
        {
            get => _runIndex;
            set => Set(() => RunIndex, ref _runIndex, value);
        }

        /// <summary>
        /// Setting the property to its current value does nothing, because OnRunChanged runs only
        /// when Set reports an actual change.
        /// </summary>
        public bool IsRunApplicable
        {
            get => _isRunApplicable;
            set
            {
                if (Set(() => IsRunApplicable, ref _isRunApplicable, value))
                {
                    OnRunChanged();
                }
            }
        }

        public TrialParameterViewModel<decimal> ShipCourse
        {
            get => _shipCourse;
            set => Set(() => ShipCourse, ref _shipCourse, value);
        }

        public TrialParameterViewModel SeaConditions
        {
            get => _seaConditions;
            set => Set(() => SeaConditions, ref _seaConditions, value);
        }

        public TrialParameterViewModel TidalOrSwell
        {
            get => _tidalOrSwell;
            set => Set(() => TidalOrSwell, ref _tidalOrSwell, value);
        }
        public TrialParameterViewModel WaveDirection
        {
            get => _waveDirection;
            set => Set(() => WaveDirection, ref _waveDirection, value);
        }
        public TrialParameterViewModel WaveHeight
        {
            get => _waveHeight;
            set => Set(() => WaveHeight, ref _waveHeight, value);
        }
        public TrialParameterViewModel<decimal> WindDirection
        {
            get => _windDirection;
            set => Set(() => WindDirection, ref _windDirection, value);
        }
        public TrialParameterViewModel WindCondition
        {
            get => _windCondition;
            set => Set(() => WindCondition, ref _windCondition, value);
        }
        public TrialParameterViewModel<decimal> WindSpeed
        {
            get => _windSpeed;
            set => Set(() => WindSpeed, ref _windSpeed, value);
        }
        public TrialParameterViewModel<decimal> RelativeWindSpeed
        {
            get => _relativeWindSpeed;
            set => Set(() => RelativeWindSpeed, ref _relativeWindSpeed, value);
        }
        public TrialParameterViewModel<decimal> RelativeWindDirection
        {
            get => _relativeWindDirection;
            set => Set(() => RelativeWindDirection, ref _relativeWindDirection, value);
        }

        public TrialParameterViewModel<decimal> TrialRunDistanceNM
        {
            get => _trialRunDistanceNM;
            set => Set(() => TrialRunDistanceNM, ref _trialRunDistanceNM, value);
        }
        public TrialParameterViewModel<decimal> SpeedOverGround
        {
            get => _speedOverGround;
            set => Set(() => SpeedOverGround, ref _speedOverGround, value);
        }
        public TrialParameterViewModel<decimal> AvgSpeedOverGround
        {
            get => _avgSpeedOverGround;
            set => Set(() => AvgSpeedOverGround, ref _avgSpeedOverGround, value);
        }
        public TrialParameterViewModel<decimal> SpeedOverWater
        {
            get => _speedOverWater;
            set => Set(() => SpeedOverWater, ref _speedOverWater, value);
        }
        public TrialParameterViewModel<decimal> AvgSpeedOverWater
        {
            get => _avgSpeedOverWater;
            set => Set(() => AvgSpeedOverWater, ref _avgSpeedOverWater, value);
        }

        public SeaConditionRunViewModel(INavigationContext context, List<VesselPerformanceTrialSeaConditionDetail> trialConditionParams) : base(context)
        {
            SetupRunDetail(trialConditionParams);
        }

        /// <summary>
        /// Combines the checks with &amp;= rather than &amp;&amp;, so Validate is called on every
        /// listed parameter even after one of them fails. The five lookup parameters
        /// (SeaConditions, TidalOrSwell, WaveDirection, WaveHeight, WindCondition) are not part of
        /// this check. All ten parameters must be non-null, and the constructor guarantees that.
        /// </summary>
        public override bool Validate()
        {
            var valid = SpeedOverWater.Validate();
            valid &= SpeedOverGround.Validate();
            valid &= TrialRunDistanceNM.Validate();
            valid &= WindSpeed.Validate();
            valid &= WindDirection.Validate();
            valid &= ShipCourse.Validate();
            valid &= RelativeWindSpeed.Validate();
            valid &= RelativeWindDirection.Validate();
            valid &= AvgSpeedOverGround.Validate();
            valid &= AvgSpeedOverWater.Validate();
            // base.Validate() is the left operand, so it always runs; the result is true only if
            // the base check and every parameter check pass.
            return base.Validate() && valid;
        }

        /// <summary>
        /// Must run before any other member is used, since Validate, ResetRun and the calculators
        /// all dereference these properties without null checks. Handlers are attached before the
        /// stored values are assigned, so any change notifications raised while loading already
        /// reach the calculators and the owner's callbacks.
        /// </summary>
        void SetupRunDetail(List<VesselPerformanceTrialSeaConditionDetail> trialConditionParams)
        {
            // Course feeds the relative wind direction only. Relative wind speed does not read it.
            ShipCourse = new TrialParameterViewModel<decimal>(NavigationContext, false, false)
            {
                ParameterId = SeaConditionParameter.ShipCourse.GetKeyValue()
            };
            ShipCourse.OnParameterValueChangedAction += CalculateRelativeWindDirection;
            ShipCourse.OnParameterValueChangedAction += RaiseCommandChanges;
            // Lookup parameters use the non-generic view model. Only RaiseCommandChanges is
            // attached to them, because no calculation reads them.
            SeaConditions = new TrialParameterViewModel(NavigationContext, false)
            {
                ParameterId = SeaConditionParameter.SeaConditions.GetKeyValue()
            };
            SeaConditions.OnParameterValuehangedAction += RaiseCommandChanges;
            TidalOrSwell = new TrialParameterViewModel(NavigationContext, false)
            {
                ParameterId = SeaConditionParameter.TidalOrSwell.GetKeyValue()
            };
            TidalOrSwell.OnParameterValuehangedAction += RaiseCommandChanges;
            WaveDirection = new TrialParameterViewModel(NavigationContext, false)
            {
                ParameterId = SeaConditionParameter.WaveDirection.GetKeyValue()
            };
            WaveDirection.OnParameterValuehangedAction += RaiseCommandChanges;
            WaveHeight = new TrialParameterViewModel(NavigationContext, false)
            {
                ParameterId = SeaConditionParameter.WaveHeight.GetKeyValue()
            };
            WaveHeight.OnParameterValuehangedAction += RaiseCommandChanges;
            // Wind direction is an input to both derived values, so it triggers both calculators
            // before reporting the change.
            WindDirection = new TrialParameterViewModel<decimal>(NavigationContext, false, false)
            {
                ParameterId = SeaConditionParameter.WindDirection.GetKeyValue()
            };
            WindDirection.OnParameterValueChangedAction += CalculateRelativeWindDirection;
            WindDirection.OnParameterValueChangedAction += CalculateRelativeWindSpeed;
            WindDirection.OnParameterValueChangedAction += RaiseCommandChanges;
            WindCondition = new TrialParameterViewModel(NavigationContext, false)
            {
                ParameterId = SeaConditionParameter.WindCondition.GetKeyValue()
            };
            WindCondition.OnParameterValuehangedAction += RaiseCommandChanges;
            WindSpeed = new TrialParameterViewModel<decimal>(NavigationContext, false, false)
            {
                ParameterId = SeaConditionParameter.WindSpeed.GetKeyValue()
            };
            WindSpeed.OnParameterValueChangedAction += CalculateRelativeWindSpeed;
            WindSpeed.OnParameterValueChangedAction += RaiseCommandChanges;
            // The two relative parameters are written by the calculators, but they still carry
            // their own ParameterId. A stored value loaded below, or an edit through the view
            // model, can therefore replace the computed one until the next input change recomputes
            // it.
            RelativeWindSpeed = new TrialParameterViewModel<decimal>(NavigationContext, false, false)
            {
                ParameterId = SeaConditionParameter.RelativeWindSpeed.GetKeyValue()
            };
            RelativeWindSpeed.OnParameterValueChangedAction += RaiseCommandChanges;
            RelativeWindDirection = new TrialParameterViewModel<decimal>(NavigationContext, false, false)
            {
                ParameterId = SeaConditionParameter.RelativeWindDirection.GetKeyValue()
            };
            RelativeWindDirection.OnParameterValueChangedAction += RaiseCommandChanges;

            TrialRunDistanceNM = new TrialParameterViewModel<decimal>(NavigationContext, false, false)
            {
                ParameterId = SeaConditionParameter.TrialRunDistanceNM.GetKeyValue()
            };
            TrialRunDistanceNM.OnParameterValueChangedAction += RaiseCommandChanges;

            // Speed over ground is used both for relative wind speed and by the owner's averaging.
            // Speed over water takes part only in the averaging.
            SpeedOverGround = new TrialParameterViewModel<decimal>(NavigationContext, false, false)
            {
                ParameterId = SeaConditionParameter.SpeedOverGroundKts.GetKeyValue()
            };
            SpeedOverGround.OnParameterValueChangedAction += CalculateRelativeWindSpeed;
            SpeedOverGround.OnParameterValueChangedAction += CalculateAverage;
            SpeedOverGround.OnParameterValueChangedAction += RaiseCommandChanges;
            AvgSpeedOverGround = new TrialParameterViewModel<decimal>(NavigationContext, false, false)
            {
                ParameterId = SeaConditionParameter.AvgSpeedOverGroundKts.GetKeyValue()
            };
            AvgSpeedOverGround.OnParameterValueChangedAction += RaiseCommandChanges;

            SpeedOverWater = new TrialParameterViewModel<decimal>(NavigationContext, false, false)
            {
                ParameterId = SeaConditionParameter.SpeedOverWaterKts.GetKeyValue()
            };
            SpeedOverWater.OnParameterValueChangedAction += CalculateAverage;
            SpeedOverWater.OnParameterValueChangedAction += RaiseCommandChanges;
            AvgSpeedOverWater = new TrialParameterViewModel<decimal>(NavigationContext, false, false)
            {
                ParameterId = SeaConditionParameter.AvgSpeedOverWaterKts.GetKeyValue()
            };
            AvgSpeedOverWater.OnParameterValueChangedAction += RaiseCommandChanges;

            // A null or empty list leaves every parameter with its default value while still fully
            // wired.
            if (trialConditionParams != null && trialConditionParams.Any())
            {
                // Each detail row is compared against all fifteen ids rather than stopping at the
                // first match. Rows with an unknown id are ignored, and if two rows share an id
                // the later row's values win.
                foreach (VesselPerformanceTrialSeaConditionDetail conditionDetail in trialConditionParams)
                {
                    if (conditionDetail.TalIdSeaConditionName == ShipCourse.ParameterId)
                    {
                        ShipCourse.TrialEngineParameterDetailId = conditionDetail.TscId;
                        // Numeric parameters take SeaConditionValue, while the lookup parameters
                        // below take TalIdSeaConditionLookup. In both cases TscId is kept as
                        // TrialEngineParameterDetailId.
                        ShipCourse.ParameterValue = conditionDetail.SeaConditionValue;
                    }
                    if (conditionDetail.TalIdSeaConditionName == SeaConditions.ParameterId)
                    {
                        SeaConditions.TrialEngineParameterDetailId = conditionDetail.TscId;
                        SeaConditions.ParameterValue = conditionDetail.TalIdSeaConditionLookup;
                    }
                    if (conditionDetail.TalIdSeaConditionName == TidalOrSwell.ParameterId)
                    {
                        TidalOrSwell.TrialEngineParameterDetailId = conditionDetail.TscId;
                        TidalOrSwell.ParameterValue = conditionDetail.TalIdSeaConditionLookup;
                    }
                    if (conditionDetail.TalIdSeaConditionName == WaveDirection.ParameterId)
                    {
                        WaveDirection.TrialEngineParameterDetailId = conditionDetail.TscId;
                        WaveDirection.ParameterValue = conditionDetail.TalIdSeaConditionLookup;
                    }
                    if (conditionDetail.TalIdSeaConditionName == WaveHeight.ParameterId)
                    {
                        WaveHeight.TrialEngineParameterDetailId = conditionDetail.TscId;
                        WaveHeight.ParameterValue = conditionDetail.TalIdSeaConditionLookup;
                    }
                    if (conditionDetail.TalIdSeaConditionName == WindDirection.ParameterId)
                    {
                        WindDirection.TrialEngineParameterDetailId = conditionDetail.TscId;
                        WindDirection.ParameterValue = conditionDetail.SeaConditionValue;
                    }
                    if (conditionDetail.TalIdSeaConditionName == WindCondition.ParameterId)
                    {
                        WindCondition.TrialEngineParameterDetailId = conditionDetail.TscId;
                        WindCondition.ParameterValue = conditionDetail.TalIdSeaConditionLookup;
                    }
                    if (conditionDetail.TalIdSeaConditionName == WindSpeed.ParameterId)
                    {
                        WindSpeed.TrialEngineParameterDetailId = conditionDetail.TscId;
                        WindSpeed.ParameterValue = conditionDetail.SeaConditionValue;
                    }
                    if (conditionDetail.TalIdSeaConditionName == RelativeWindSpeed.ParameterId)
                    {
                        RelativeWindSpeed.TrialEngineParameterDetailId = conditionDetail.TscId;
                        RelativeWindSpeed.ParameterValue = conditionDetail.SeaConditionValue;
                    }
                    if (conditionDetail.TalIdSeaConditionName == RelativeWindDirection.ParameterId)
                    {
                        RelativeWindDirection.TrialEngineParameterDetailId = conditionDetail.TscId;
                        RelativeWindDirection.ParameterValue = conditionDetail.SeaConditionValue;
                    }
                    if (conditionDetail.TalIdSeaConditionName == TrialRunDistanceNM.ParameterId)
                    {
                        TrialRunDistanceNM.TrialEngineParameterDetailId = conditionDetail.TscId;
                        TrialRunDistanceNM.ParameterValue = conditionDetail.SeaConditionValue;
                    }
                    if (conditionDetail.TalIdSeaConditionName == SpeedOverGround.ParameterId)
                    {
                        SpeedOverGround.TrialEngineParameterDetailId = conditionDetail.TscId;
                        SpeedOverGround.ParameterValue = conditionDetail.SeaConditionValue;
                    }
                    if (conditionDetail.TalIdSeaConditionName == AvgSpeedOverGround.ParameterId)
                    {
                        AvgSpeedOverGround.TrialEngineParameterDetailId = conditionDetail.TscId;
                        AvgSpeedOverGround.ParameterValue = conditionDetail.SeaConditionValue;
                    }
                    if (conditionDetail.TalIdSeaConditionName == SpeedOverWater.ParameterId)
                    {
                        SpeedOverWater.TrialEngineParameterDetailId = conditionDetail.TscId;
                        SpeedOverWater.ParameterValue = conditionDetail.SeaConditionValue;
                    }
                    if (conditionDetail.TalIdSeaConditionName == AvgSpeedOverWater.ParameterId)
                    {
                        AvgSpeedOverWater.TrialEngineParameterDetailId = conditionDetail.TscId;
                        AvgSpeedOverWater.ParameterValue = conditionDetail.SeaConditionValue;
                    }
                }
            }
        }

        // Relative Wind Speed
        private void CalculateRelativeWindSpeed()
        {
            if (WindDirection.ParameterValue != null && WindSpeed.ParameterValue != null && SpeedOverGround.ParameterValue != null)
            {
                // The three inputs are each converted with Convert.ToInt32 before use, so any
                // fractional part is rounded to a whole number first. Wind speed goes through
                // ConvertMeterPerSecondToKnots before it is combined with speed over ground in
                // CalculateApparentSpeed.
                var vNaut = new CommonFunctions().ConvertMeterPerSecondToKnots(Convert.ToInt32(WindSpeed.ParameterValue));
                var Vapp = new CommonFunctions().CalculateApparentSpeed(Convert.ToInt32(WindDirection.ParameterValue), vNaut, Convert.ToInt32(SpeedOverGround.ParameterValue));
                // The apparent speed is rounded to zero decimal places using decimal.Round's
                // default midpoint handling, which rounds halves to the even neighbour. For
                // example, 12.5 becomes 12 and 13.5 becomes 14.
                RelativeWindSpeed.ParameterValue = decimal.Round(Convert.ToDecimal(Vapp), 0);
            }
            else
                RelativeWindSpeed.ParameterValue = null;
        }

        #region CalculateRelativeWindDirection
        /// <summary>
        /// Computes the sum of course and wind direction, wrapped into the 0 to 360 range. The
        /// result is cleared when either input is missing.
        /// </summary>
        private void CalculateRelativeWindDirection()
        {
            decimal fullCircle = 360;
            if (ShipCourse.ParameterValue != null && WindDirection.ParameterValue != null)
            {
                // Worked example: a course of 300 and a wind direction of 90 give 390 % 360 = 30.
                // A sum of exactly 360 gives 0, and decimal % keeps any fractional degrees.
                RelativeWindDirection.ParameterValue = (ShipCourse.ParameterValue + WindDirection.ParameterValue) % fullCircle;
            }
            else
            {
                RelativeWindDirection.ParameterValue = null;
            }
        }
        #endregion
        private void CalculateAverage()
        {
            if (CalculateAverageAction != null)
            {
                CalculateAverageAction();
            }
        }
        /// <summary>
        /// Resetting happens before the owner is notified, so the owner's handler already sees the
        /// cleared values when a run is switched off. Switching a run on only notifies the owner.
        /// </summary>
        void OnRunChanged()
        {
            if (!IsRunApplicable)
            {
                ResetRun();
            }
            if (IsRunSelectionChangedAction != null)
            {
                IsRunSelectionChangedAction();
            }
        }

        /// <summary>
        /// Clears every parameter value but keeps the parameter objects and their wiring, so the
        /// run can be filled in again. Clearing the inputs also drives the calculators to null the
        /// relative values.
        /// </summary>
        public void ResetRun()
        {
            ShipCourse.ParameterValue = null;
            SeaConditions.ParameterValue = null;
            TidalOrSwell.ParameterValue = null;
            WaveDirection.ParameterValue = null;
            WaveHeight.ParameterValue = null;
            WindDirection.ParameterValue = null;
            WindCondition.ParameterValue = null;
            WindSpeed.ParameterValue = null;
            RelativeWindSpeed.ParameterValue = null;
            RelativeWindDirection.ParameterValue = null;
            SpeedOverGround.ParameterValue = null;
            TrialRunDistanceNM.ParameterValue = null;
            AvgSpeedOverGround.ParameterValue = null;
            TrialRunDistanceNM.ParameterValue = null;
            SpeedOverWater.ParameterValue = null;
            AvgSpeedOverWater.ParameterValue = null;
        }

        /// <summary>
        /// Single funnel for all parameter change notifications, so the owner only needs to set one
        /// callback.
        /// </summary>
        private void RaiseCommandChanges()
        {

            if (RaiseCommandChanged != null)
            {
                RaiseCommandChanged();
            }
        }

        /// <summary>
        /// The owner's three callbacks are detached first. Any change notification raised while the
        /// parameters are being cleared then stops at the null checks and does not reach the owner.
        /// </summary>
        public override void Cleanup()
        {
            this.IsRunSelectionChangedAction = null;
            this.CalculateAverageAction = null;
            this.RaiseCommandChanged = null;
            // ShipCourse is both cleaned up and detached from this view model. The remaining
            // parameters are cleaned up and have their values cleared, but stay referenced.
            if (ShipCourse != null)
            {
                ShipCourse.Cleanup();
                ShipCourse = null;
            }
            if (SeaConditions != null)
            {
                SeaConditions.Cleanup();
                SeaConditions.ParameterValue = null;
            }
            if (TidalOrSwell != null)
            {
                TidalOrSwell.Cleanup();
                TidalOrSwell.ParameterValue = null;
            }
            if (WaveDirection != null)
            {
                WaveDirection.Cleanup();
                WaveDirection.ParameterValue = null;
            }
            if (WaveHeight != null)
            {
                WaveHeight.Cleanup();
                WaveHeight.ParameterValue = null;
            }
            if (WindDirection != null)
            {
                WindDirection.Cleanup();
                WindDirection.ParameterValue = null;
            }
            if (WindCondition != null)
            {
                WindCondition.Cleanup();
                WindCondition.ParameterValue = null;
            }
            if (WindSpeed != null)
            {
                WindSpeed.Cleanup();
                WindSpeed.ParameterValue = null;
            }
            if (RelativeWindSpeed != null)
            {
                RelativeWindSpeed.Cleanup();
                RelativeWindSpeed.ParameterValue = null;
            }
            if (RelativeWindDirection != null)
            {
                RelativeWindDirection.Cleanup();
                RelativeWindDirection.ParameterValue = null;
            }
            if (TrialRunDistanceNM != null)
            {
                TrialRunDistanceNM.Cleanup();
                TrialRunDistanceNM.ParameterValue = null;
            }
            if (SpeedOverGround != null)
            {
                SpeedOverGround.Cleanup();
                SpeedOverGround.ParameterValue = null;
            }
            if (AvgSpeedOverGround != null)
            {
                AvgSpeedOverGround.Cleanup();
                AvgSpeedOverGround.ParameterValue = null;
            }
            if (SpeedOverWater != null)
            {
                SpeedOverWater.Cleanup();
                SpeedOverWater.ParameterValue = null;
            }
            if (AvgSpeedOverWater != null)
            {
                AvgSpeedOverWater.Cleanup();
                AvgSpeedOverWater.ParameterValue = null;
            }
            // The base cleanup runs last, after all child parameters have been handled.
            base.Cleanup();
        }
    }
}
