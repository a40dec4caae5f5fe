/*
 * Wraps a NoonReportSlipAndPowerOutput entity as a bindable view model. Most properties read and
 * write straight through to Entity, mark the wrapper dirty on real changes and raise change
 * notifications. A second group of properties (passage time and distances, ME consumption, MCR
 * values, load limit) keeps its values in private fields and never writes to the entity. Private
 * helpers derive total revolutions from the counter readings and rollover, RPM and slips from
 * total revolutions, and SFOC from consumption, time and main engine power. Six rule-set methods
 * each start with ResetValidation and register property validations in full, power-output, slips
 * and save-as-draft variants; Cleanup detaches every handler on GetTotalMEConsumption before the
 * base cleanup.
 */
using EvraTo.Contracts.DtoClasses; 
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq.Expressions;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class NoonReportSlipAndPowerOutputViewModel : BaseEntityWrapper<NoonReportSlipAndPowerOutput>
    {
        /// <summary>
        /// Backing fields for values supplied from outside the entity; their properties at the end
        /// of the class store them without writing to Entity or calling AddConditionalIsDirty.
        /// CalculteSpaSfoc reads _timeOnPassage directly, which holds the same value TimeOnPassage
        /// returns.
        /// </summary>
        private float? _timeOnPassage;
        private float? _distanceOnPassage;
        private float? _distanceByEngine;
        private float _totalMEConsumption;
        private float? _mainEngineMCR;
        private decimal? _vesselMainEngineMCR;
        private decimal? _maxElectricalLoad;
        //This property was added to send the newest value to the Noon Report - Slips and power output UI
        public Func<float?> GetTotalMEConsumption;
        #region Constructor
        #endregion

        #region Public properties


        /// <summary>
        /// Pattern shared by the entity-backed properties: the setter does nothing while Entity is
        /// null; otherwise it writes and calls AddConditionalIsDirty only when Equals reports a
        /// different value, so re-entering the same value leaves dirty state alone, yet
        /// RaisePropertyChanged fires either way. The getter yields null while Entity is null.
        /// </summary>
        public decimal? CargoReefer
        {
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CargoReefer, value))
                    {
                        Entity.CargoReefer = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => CargoReefer);
                }
            }
            get { return Entity?.CargoReefer; }
        }

        /// <summary>
        /// Raw rollover flag that IsCounterRollover exposes as a bool. A real change runs
        /// OnCounterRolloverChanged, which clears CounterRolloverAt and recomputes TotRev before
        /// this property's own notification is raised.
        /// </summary>
        public byte? CounterRollover
        {
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CounterRollover, value))
                    {
                        Entity.CounterRollover = value;
                        AddConditionalIsDirty();
                        OnCounterRolloverChanged();
                    }
                    RaisePropertyChanged(() => CounterRollover);
                }
            }
            get { return Entity?.CounterRollover; }
        }

        public float? CounterRolloverAt
        {
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CounterRolloverAt, value))
                    {
                        Entity.CounterRolloverAt = value;
                        AddConditionalIsDirty();
                        OnCounterRolloverAtChanged();
                    }
                    RaisePropertyChanged(() => CounterRolloverAt);
                }
            }
            get { return Entity?.CounterRolloverAt; }
        }

        public decimal? MainEngineLoad
        {
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MainEngineLoad, value))
                    {
                        Entity.MainEngineLoad = value;
                        AddConditionalIsDirty();
                        OnMainEngineLoadChanged();
                    }
                    RaisePropertyChanged(() => MainEngineLoad);
                }
            }
            get { return Entity?.MainEngineLoad; }
        }


        /// <summary>
        /// Written by CalculateObsSlip, so a recomputed slip that differs from the stored one marks
        /// the wrapper dirty just like a typed value.
        /// </summary>
        public float? ObsSlip
        {
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ObsSlip, value))
                    {
                        Entity.ObsSlip = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ObsSlip);
                }
            }
            get { return Entity?.ObsSlip; }
        }

        public float? PowerOutputDieselEng
        {
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PowerOutputDieselEng, value))
                    {
                        Entity.PowerOutputDieselEng = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PowerOutputDieselEng);
                }
            }
            get { return Entity?.PowerOutputDieselEng; }
        }

        public float? PowerOutputMe
        {
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PowerOutputMe, value))
                    {
                        Entity.PowerOutputMe = value;
                        AddConditionalIsDirty();
                        OnPowerOutputMeChanged();
                    }
                    RaisePropertyChanged(() => PowerOutputMe);
                }
            }
            get { return Entity?.PowerOutputMe; }
        }

        public float? PowerOutputShaftGen
        {
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PowerOutputShaftGen, value))
                    {
                        Entity.PowerOutputShaftGen = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PowerOutputShaftGen);
                }
            }
            get { return Entity?.PowerOutputShaftGen; }
        }

        public float? PowerOutputTurbGen
        {
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PowerOutputTurbGen, value))
                    {
                        Entity.PowerOutputTurbGen = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PowerOutputTurbGen);
                }
            }
            get { return Entity?.PowerOutputTurbGen; }
        }

        public float? Rpm
        {
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Rpm, value))
                    {
                        Entity.Rpm = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Rpm);
                }
            }
            get { return Entity?.Rpm; }
        }

        public decimal? SpaAvgBhp
        {
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaAvgBhp, value))
                    {
                        Entity.SpaAvgBhp = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaAvgBhp);
                }
            }
            get { return Entity?.SpaAvgBhp; }
        }

        /// <summary>
        /// Written by CalculteSpaSfoc with either a value rounded to three decimals or null.
        /// </summary>
        public decimal? SpaSfoc
        {
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaSfoc, value))
                    {
                        Entity.SpaSfoc = value;
                    }
                    RaisePropertyChanged(() => SpaSfoc);
                }
            }
            get { return Entity?.SpaSfoc; }
        }

        /// <summary>
        /// The getter spells out the null check that the other getters write with ?.; the result is
        /// the same. Pitch feeds both slip calculations.
        /// </summary>
        public float? VesPropellerPitch
        {
            get { return Entity != null ? Entity.VesPropellerPitch : default(float?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesPropellerPitch, value))
                    {
                        Entity.VesPropellerPitch = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesPropellerPitch);
                }
            }
        }

        /// <summary>
        /// Total revolutions for the period: UpdateTotRev writes it from TotRev1, TotRev2 and the
        /// rollover values, and CalculateRPM, CalculateTrueSlip and CalculateObsSlip read it.
        /// </summary>
        public float? TotRev
        {
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotRev, value))
                    {
                        Entity.TotRev = value;
                        AddConditionalIsDirty();
                        OnTotRevChanged();
                    }
                    RaisePropertyChanged(() => TotRev);
                }
            }
            get { return Entity?.TotRev; }
        }

        /// <summary>
        /// Counter reading that UpdateTotRev subtracts, with null counted as 0; TotRev2 is the
        /// reading it adds.
        /// </summary>
        public float? TotRev1
        {
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotRev1, value))
                    {
                        Entity.TotRev1 = value;
                        AddConditionalIsDirty();
                        OnTotRev1Changed();
                    }
                    RaisePropertyChanged(() => TotRev1);
                }
            }
            get { return Entity?.TotRev1; }
        }

        public float? TotRev2
        {
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotRev2, value))
                    {
                        Entity.TotRev2 = value;
                        AddConditionalIsDirty();
                        OnTotRev2Changed();
                    }
                    RaisePropertyChanged(() => TotRev2);
                }
            }
            get { return Entity?.TotRev2; }
        }

        public float? TrueSlip
        {
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TrueSlip, value))
                    {
                        Entity.TrueSlip = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TrueSlip);
                }
            }
            get { return Entity?.TrueSlip; }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// CounterRolloverAt is cleared before UpdateTotRev runs, so the recomputation never uses a
        /// rollover point left from the previous state; with the point null, the rollover branch
        /// counts it as 0. IsCounterRollover is re-raised because its value is derived from
        /// CounterRollover.
        /// </summary>
        private void OnCounterRolloverChanged()
        {
            CounterRolloverAt = null;
            RaisePropertyChanged(() => IsCounterRollover);
            UpdateTotRev();
        }


        /// <summary>
        /// Refreshes the IsVesCountFitNotZero notification, since that property has no setter to
        /// raise it.
        /// </summary>
        private void OnVesCountFitChanged()
        {
            RaisePropertyChanged(() => IsVesCountFitNotZero);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Bool view of CounterRollover. Setting it writes 1 or 0 through the CounterRollover
        /// setter, so the dirty flag, the rollover hook and the TotRev update all run. Reading
        /// gives true only for a stored value of exactly 1; null, 0, any other byte or a null
        /// Entity give false.
        /// </summary>
        public bool IsCounterRollover
        {
            set
            {
                if (Entity != null)
                {
                    CounterRollover = value ? (byte)1 : (byte)0;
                }

            }
            get
            {
                if (Entity != null && Entity.CounterRollover.HasValue)
                    return CounterRollover.Value == 1;
                return false;
            }
        }

        /// <summary>
        /// True when an entity exists and its VesCountFit differs from 0. With no entity it is
        /// false, which makes UpdateTotRev do nothing and turns off the revolution-counter
        /// validations.
        /// </summary>
        public bool IsVesCountFitNotZero
        {
            get
            {
                return (Entity != null && Entity.VesCountFit != 0);

            }
        }

        /// <summary>
        /// Leaves TotRev untouched while IsVesCountFitNotZero is false. Without rollover, TotRev is
        /// TotRev2 minus TotRev1, e.g. 1500 - 1200 = 300, and a missing TotRev2 gives 0. With
        /// rollover, the span from TotRev1 up to CounterRolloverAt is added to TotRev2: rollover at
        /// 10000, TotRev1 9800 and TotRev2 150 give 10000 - 9800 + 150 = 350. Only when both
        /// TotRev2 and CounterRolloverAt are null is that result 0; any other missing operand
        /// counts as 0.
        /// </summary>
        private void UpdateTotRev()
        {
            if (IsVesCountFitNotZero)
            {
                if (!IsCounterRollover)
                    TotRev = TotRev2 == null ? 0 : TotRev2.Value - (TotRev1 ?? 0);
                else
                {
                    TotRev = TotRev2 == null && CounterRolloverAt == null ? 0 : (CounterRolloverAt ?? 0) - (TotRev1 ?? 0) + (TotRev2 ?? 0);
                }
            }
        }


        /// <summary>
        /// Expresses main engine power as a percentage of the vessel MCR: 8000 over 10000 gives 80.
        /// When either value is null or the MCR is 0, MainEngineMCR keeps its previous value
        /// instead of being cleared.
        /// </summary>
        private void SetMainEngineMCR()
        {
            if (PowerOutputMe != null && VesselMainEngineMCR != null && VesselMainEngineMCR != 0)
                MainEngineMCR = ((float)PowerOutputMe.Value / (float)VesselMainEngineMCR.Value) * 100;
        }

        /// <summary>
        /// Fullest rule set, covering both the slip and the power output fields. Each rule returns
        /// an error message or null. Lifted comparisons on nullable values are false when either
        /// side is null, so an empty field or a null limit (MaxElectricalLoad, VesselMainEngineMCR)
        /// passes every range check, and only the explicit == null and == 0 tests catch missing or
        /// zero input.
        /// </summary>
        public void ResetAndAddValidations()
        {
            ResetValidation();

            // TotRev2 is required and capped only while IsVesCountFitNotZero is true; otherwise
            // any value, including null, passes.
            AddPropertyValidation(() => TotRev2, () =>
            {
                if (IsVesCountFitNotZero && TotRev2 == null)
                {
                    return "Total revolution cannot be blank.";
                }
                return IsVesCountFitNotZero && TotRev2 > 999999999 ? "Total revolution cannot be greater than 999999999." : null;
            });

            AddPropertyValidation(() => MainEngineLoad,
               () => {
                   if (MainEngineLoad < 0) return "Engine load cannot be less than zero.";
                   // No upper bound applies while MaxElectricalLoad is null; negative loads are
                   // rejected either way.
                   return MainEngineLoad > MaxElectricalLoad ? $"Main engine load index value cannot be greater than {MaxElectricalLoad}." : null;
               });

            AddPropertyValidation(() => PowerOutputMe,
               () => {
                  if (PowerOutputMe == 0) return "Main engine (kW/h) cannot be zero.";
                  // PowerOutputMe is cast to decimal? so it can be compared with
                  // VesselMainEngineMCR; a null power passes both checks, since null == 0 is
                  // false.
                  return (decimal?)PowerOutputMe > VesselMainEngineMCR ? $"Main engine (kW/h) cannot be greater than {VesselMainEngineMCR}." : null;
               });

            AddPropertyValidation(() => PowerOutputDieselEng,
               () => {
                   if (PowerOutputDieselEng == 0) return "Diesel engine (kW/h) cannot be zero.";
                   return PowerOutputDieselEng > 99999 ? $"Diesel engine (kW/h) cannot be greater than 99999.00." : null;
               });

            AddPropertyValidation(() => PowerOutputTurbGen,
               () => {
                   return PowerOutputTurbGen > 99999 ? $"Turbo generator (kW/h) cannot be greater than 99999.00." : null;
               });

            AddPropertyValidation(() => PowerOutputShaftGen,
               () => {
                   return PowerOutputShaftGen > 99999 ? $"Shaft generator (kW/h) cannot be greater than 99999.00." : null;
               });

            // The rollover point is required only when the counter is fitted and rollover is set,
            // which is the case where UpdateTotRev's rollover branch uses it.
            AddPropertyValidation(() => CounterRolloverAt,
                () => {
                    if (IsVesCountFitNotZero && IsCounterRollover && CounterRolloverAt == null) return "Counter rollover at cannot be blank";
                    return null;
                });

            AddPropertyValidation(
            () => SpaSfoc,
            () =>
            {
                // (decimal)999_999 / 1_000 is evaluated in decimal and is exactly 999.999, the
                // same limit the full draft set writes as 999.999m.
                return SpaSfoc > (decimal)999_999 / 1_000 ? "SFOC cannot be greater than 999.999." : null;
            });

            AddPropertyValidation(
            () => CargoReefer,
            () =>
            {
                // (decimal)99_999_999 / 100 is exactly 999999.99, matching the message; the
                // SpaAvgBhp rule uses the same bound.
                return CargoReefer > (decimal)99_999_999 / 100 ? "CargoReefer cannot be greater than 999999.99." : null;
            });

            AddPropertyValidation(
            () => SpaAvgBhp,
            () =>
            {
                return SpaAvgBhp > (decimal)99_999_999 / 100 ? "Average (BHP) cannot be greater than 999999.99." : null;
            });
        }
        
        /// <summary>
        /// Power output rule set: the rules of ResetAndAddValidations without the TotRev2 and
        /// CounterRolloverAt checks.
        /// </summary>
        public void PowerOutputResetAndAddValidations()
        {
            ResetValidation();

            AddPropertyValidation(() => MainEngineLoad,
               () => {
                   if (MainEngineLoad < 0) return "Engine load cannot be less than zero.";
                   return MainEngineLoad > MaxElectricalLoad ? $"Main engine load index value cannot be greater than {MaxElectricalLoad}." : null;
               });

            AddPropertyValidation(() => PowerOutputMe,
               () => {
                   if (PowerOutputMe == 0) return "Main engine (kW/h) cannot be zero.";
                   return (decimal?)PowerOutputMe > VesselMainEngineMCR ? $"Main engine (kW/h) cannot be greater than {VesselMainEngineMCR}." : null;
               });

            AddPropertyValidation(() => PowerOutputDieselEng,
               () => {
                   if (PowerOutputDieselEng == 0) return "Diesel engine (kW/h) cannot be zero.";
                   return PowerOutputDieselEng > 99999 ? $"Diesel engine (kW/h) cannot be greater than 99999.00." : null;
               });

            AddPropertyValidation(() => PowerOutputTurbGen,
               () => {
                   return PowerOutputTurbGen > 99999 ? $"Turbo generator (kW/h) cannot be greater than 99999.00." : null;
               });

            AddPropertyValidation(() => PowerOutputShaftGen,
               () => {
                   return PowerOutputShaftGen > 99999 ? $"Shaft generator (kW/h) cannot be greater than 99999.00." : null;
               });

            AddPropertyValidation(
                () => SpaSfoc,
                () =>
                {
                    return SpaSfoc > (decimal)999_999 / 1_000 ? "SFOC cannot be greater than 999.999." : null;
                });

            AddPropertyValidation(
                () => CargoReefer,
                () =>
                {
                    return CargoReefer > (decimal)99_999_999 / 100 ? "CargoReefer cannot be greater than 999999.99." : null;
                });

            AddPropertyValidation(
                () => SpaAvgBhp,
                () =>
                {
                    return SpaAvgBhp > (decimal)99_999_999 / 100 ? "Average (BHP) cannot be greater than 999999.99." : null;
                });
        }
        
        /// <summary>
        /// Slips rule set: just the two revolution-counter rules of the full set, with the same
        /// blank and range checks.
        /// </summary>
        public void SlipsResetAndAddValidations()
        {
            ResetValidation();
            
            AddPropertyValidation(() => TotRev2, () =>
            {
                if (IsVesCountFitNotZero && TotRev2 == null)
                {
                    return "Total revolution cannot be blank.";
                }
                return IsVesCountFitNotZero && TotRev2 > 999999999 ? "Total revolution cannot be greater than 999999999." : null;
            });
            
            AddPropertyValidation(() => CounterRolloverAt,
                () => {
                    if (IsVesCountFitNotZero && IsCounterRollover && CounterRolloverAt == null) return "Counter rollover at cannot be blank";
                    return null;
                });
        }
        
        /// <summary>
        /// Draft variant of the power output set: the zero checks on PowerOutputMe and
        /// PowerOutputDieselEng are gone, so zero or empty power values pass, while every upper
        /// limit remains.
        /// </summary>
        public void PowerOutputResetAndAddValidationsForSaveAsDraft()
        {
            ResetValidation();

            AddPropertyValidation(() => MainEngineLoad,
              () => {
                  if (MainEngineLoad < 0) return "Engine load cannot be less than zero.";
                  return MainEngineLoad > MaxElectricalLoad ? $"Main engine load index value cannot be greater than {MaxElectricalLoad}." : null;
              });

            AddPropertyValidation(() => PowerOutputMe,
              () => {
                  return (decimal?)PowerOutputMe > VesselMainEngineMCR ? $"Main engine (kW/h) cannot be greater than {VesselMainEngineMCR}." : null;
              });

            AddPropertyValidation(() => PowerOutputDieselEng,
              () => {
                  return PowerOutputDieselEng > 99999 ? $"Diesel engine (kW/h) cannot be greater than 99999.00." : null;
              });

            AddPropertyValidation(() => PowerOutputTurbGen,
              () => {
                  return PowerOutputTurbGen > 99999 ? $"Turbo generator (kW/h) cannot be greater than 99999.00." : null;
              });

            AddPropertyValidation(() => PowerOutputShaftGen,
              () => {
                  return PowerOutputShaftGen > 99999 ? $"Shaft generator (kW/h) cannot be greater than 99999.00." : null;
              });

            AddPropertyValidation(
            () => SpaSfoc,
            () =>
            {
                return SpaSfoc > (decimal)999_999 / 1_000 ? "SFOC cannot be greater than 999.999." : null;
            });

            AddPropertyValidation(
            () => CargoReefer,
            () =>
            {
                return CargoReefer > (decimal)99_999_999 / 100 ? "CargoReefer cannot be greater than 999999.99." : null;
            });

            AddPropertyValidation(
            () => SpaAvgBhp,
            () =>
            {
                return SpaAvgBhp > (decimal)99_999_999 / 100 ? "Average (BHP) cannot be greater than 999999.99." : null;
            });
        }
        
        /// <summary>
        /// Draft variant of the slips set: a blank TotRev2 passes, but a blank rollover point is
        /// still reported when the counter is fitted and rollover is on.
        /// </summary>
        public void SlipsResetAndAddValidationsForSaveAsDraft()
        {
            ResetValidation();

            AddPropertyValidation(() => TotRev2, () =>
            {
                return IsVesCountFitNotZero && TotRev2 > 999999999 ? "Total revolution cannot be greater than 999999999." : null;
            });

            AddPropertyValidation(() => CounterRolloverAt,
                () => {
                    if (IsVesCountFitNotZero && IsCounterRollover && CounterRolloverAt == null) return "Counter rollover at cannot be blank";
                    return null;
                });
        }

        /// <summary>
        /// Draft variant of the full set: drops the blank TotRev2 check and the zero checks on the
        /// two engine powers, and keeps every limit and the rollover-point requirement.
        /// </summary>
        public void ResetAndAddValidationsForSaveAsDraft()
        {
            ResetValidation();

            AddPropertyValidation(() => TotRev2, () =>
            {
                return IsVesCountFitNotZero && TotRev2 > 999999999 ? "Total revolution cannot be greater than 999999999." : null;
            });

            AddPropertyValidation(() => MainEngineLoad,
               () => {
                   if (MainEngineLoad < 0) return "Engine load cannot be less than zero.";
                   return MainEngineLoad > MaxElectricalLoad ? $"Main engine load index value cannot be greater than {MaxElectricalLoad}." : null;
               });

            AddPropertyValidation(() => PowerOutputMe,
               () => {
                   return (decimal?)PowerOutputMe > VesselMainEngineMCR ? $"Main engine (kW/h) cannot be greater than {VesselMainEngineMCR}." : null;
               });

            AddPropertyValidation(() => CounterRolloverAt,
                () => {
                    if (IsVesCountFitNotZero && IsCounterRollover && CounterRolloverAt == null) return "Counter rollover at cannot be blank";
                    return null;
                });

            AddPropertyValidation(() => PowerOutputDieselEng,
               () => {
                   return PowerOutputDieselEng > 99999 ? $"Diesel engine (kW/h) cannot be greater than 99999.00." : null;
               });

            AddPropertyValidation(() => PowerOutputTurbGen,
               () => {
                   return PowerOutputTurbGen > 99999 ? $"Turbo generator (kW/h) cannot be greater than 99999.00." : null;
               });

            AddPropertyValidation(() => PowerOutputShaftGen,
               () => {
                   return PowerOutputShaftGen > 99999 ? $"Shaft generator (kW/h) cannot be greater than 99999.00." : null;
               });

            AddPropertyValidation(
            () => SpaSfoc,
            () =>
            {
                // Same value as the (decimal)999_999 / 1_000 limit used by the other sets.
                return SpaSfoc > 999.999m ? "SFOC cannot be greater than 999.999." : null;
            });

            AddPropertyValidation(
            () => CargoReefer,
            () =>
            {
                return CargoReefer > (decimal)99_999_999 / 100 ? "CargoReefer cannot be greater than 999999.99." : null;
            });

            AddPropertyValidation(
            () => SpaAvgBhp,
            () =>
            {
                return SpaAvgBhp > (decimal)99_999_999 / 100 ? "Average (BHP) cannot be greater than 999999.99." : null;
            });
        }

        /// <summary>
        /// Computes slip from total revolutions, DistanceOnPassage and propeller pitch through
        /// StaticMethods.Calculate_SlipForVaoyage. A null or zero TotRev gives 0 without calling
        /// it, whereas a null distance or pitch is passed on as it is.
        /// </summary>
        private void CalculateTrueSlip()
        {
            if (TotRev != null && TotRev != 0.0f)
            {
                TrueSlip = StaticMethods.Calculate_SlipForVaoyage(TotRev.Value, DistanceOnPassage, VesPropellerPitch);
            }
            else
            {
                TrueSlip = 0;
            }
        }

        /// <summary>
        /// Same steps as CalculateTrueSlip but with DistanceByEngine as the distance, writing
        /// ObsSlip instead.
        /// </summary>
        private void CalculateObsSlip()
        {
            if (TotRev != null && TotRev != 0.0f)
            {
                ObsSlip = StaticMethods.Calculate_SlipForVaoyage(TotRev.Value, DistanceByEngine, VesPropellerPitch);

            }
            else
            {
                ObsSlip = 0;
            }
        }

        /// <summary>
        /// Divides TotRev by TimeOnPassage times 60: 72000 revolutions with a time of 24 give 72000
        /// / 1440 = 50. A null TotRev or a null or zero TimeOnPassage gives null, so no division by
        /// zero happens.
        /// </summary>
        private void CalculateRPM()
        {
            Rpm = TotRev == null || TimeOnPassage == null || TimeOnPassage == 0 ? null : TotRev.Value / (TimeOnPassage.Value * 60);
        }

        /// <summary>
        /// Computes TotalMEConsumption * 1,000,000 / time / PowerOutputMe and rounds to three
        /// decimals: consumption 30, time 24 and power 10000 give 30,000,000 / 24 / 10000 = 125.
        /// The guard rules out null or zero time and power, so the ?? 0 fallbacks are never
        /// reached; failing the guard sets SpaSfoc to null. The arithmetic is in float before the
        /// conversion to decimal.
        /// </summary>
        public void CalculteSpaSfoc()
        {
            if (_timeOnPassage != null && _timeOnPassage != 0 && PowerOutputMe != null && PowerOutputMe != 0)
            {
                float result = (TotalMEConsumption * 1_000_000) / (_timeOnPassage ?? 0) / (PowerOutputMe ?? 0);
                SpaSfoc = (decimal)Math.Round(result, 3);
            }
            else
            {
                SpaSfoc = null;
            }
        }
        #endregion

        /// <summary>
        /// Removes each delegate in the invocation list of GetTotalMEConsumption one at a time,
        /// then sets the field to null, before the base cleanup runs. GetInvocationList returns a
        /// separate array, so removing handlers while looping over it is allowed.
        /// </summary>
        public override void Cleanup()
        {
            if (GetTotalMEConsumption != null)
                foreach (Func<float?> getTotalMEConsumption in GetTotalMEConsumption.GetInvocationList())
                    GetTotalMEConsumption -= getTotalMEConsumption;
            GetTotalMEConsumption = null;
            base.Cleanup();
        }
        /// <summary>
        /// Hooks run by the entity-backed setters after a real change; a partial method with no
        /// implementation does nothing when called.
        /// </summary>
        partial void OnCounterRolloverAtChanged();
        partial void OnMainEngineLoadChanged();
        partial void OnPowerOutputMeChanged();
        partial void OnTotRevChanged();
        partial void OnTotRev1Changed();
        partial void OnTotRev2Changed();

        /// <summary>
        /// These passage and vessel properties are plain view-model state: their setters store and
        /// notify on every call, do no equality check, do not touch Entity and do not call
        /// AddConditionalIsDirty. Setting them does not rerun any calculation by itself.
        /// </summary>
        public float? TimeOnPassage
        {
            get { return _timeOnPassage; }
            set
            {
                _timeOnPassage = value;
                RaisePropertyChanged(() => TimeOnPassage);
            }
        }

        public float? DistanceOnPassage
        {
            get { return _distanceOnPassage; }
            set
            {
                _distanceOnPassage = value;
                RaisePropertyChanged(() => DistanceOnPassage);
            }
        }

        public float? DistanceByEngine
        {
            get { return _distanceByEngine; }
            set
            {
                _distanceByEngine = value;
                RaisePropertyChanged(() => DistanceByEngine);
            }
        }

        /// <summary>
        /// Non-nullable, so it reads 0 until set, which makes CalculteSpaSfoc yield 0 rather than
        /// null when time and power are present.
        /// </summary>
        public float TotalMEConsumption
        {
            get { return _totalMEConsumption; }
            set
            {
                _totalMEConsumption = value;
                RaisePropertyChanged(() => TotalMEConsumption);
            }
        }

        /// <summary>
        /// Percentage written by SetMainEngineMCR from PowerOutputMe and VesselMainEngineMCR.
        /// </summary>
        public float? MainEngineMCR
        {
            get { return _mainEngineMCR; }
            set
            {
                _mainEngineMCR = value;
                RaisePropertyChanged(() => MainEngineMCR);
            }
        }

        /// <summary>
        /// Upper limit for PowerOutputMe in every rule set and the divisor in SetMainEngineMCR;
        /// null means no limit and no percentage.
        /// </summary>
        public decimal? VesselMainEngineMCR
        {
            get { return _vesselMainEngineMCR; }
            set
            {
                _vesselMainEngineMCR = value;
                RaisePropertyChanged(() => VesselMainEngineMCR);
            }
        }

        /// <summary>
        /// Upper limit for MainEngineLoad in every rule set, also shown in its message; null means
        /// no limit.
        /// </summary>
        public decimal? MaxElectricalLoad
        {
            get { return _maxElectricalLoad; }
            set
            {
                _maxElectricalLoad = value;
                RaisePropertyChanged(() => MaxElectricalLoad);
            }
        }
    }
}
