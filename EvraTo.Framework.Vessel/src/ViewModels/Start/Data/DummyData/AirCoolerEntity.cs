/*
 * Wraps one air cooler performance record and exposes three nullable decimal readings bound to its
 * fields. Each getter reads the record, treats null as 0 and copies the value into its backing
 * field. Each setter writes the value back to the record and raises ValueChanged, but only when
 * the value actually changed. Water level also carries a validation rule that rejects zero and
 * negative values.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using VesPerformanceAirCooler = EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance.VesPerformanceAirCooler;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data.DummyData
{
    public class AirCoolerEntity : BaseEntityWrapper<VesPerformanceAirCooler>
    {
        /// <summary>
        /// Public delegate invoked after any of the three readings changes; changing Index does not
        /// invoke it.
        /// </summary>
        public Action ValueChanged;

        private int _index;
        public int Index
        {
            get { return _index; }
            set
            {
                Set(() => Index, ref _index, value);
            }
        }

        private decimal? _miliMeterWater;
        public decimal? MiliMeterWater
        {
            get
            {
                // The backing field is refreshed from the record on every read, so Set compares
                // new values against the record's current value. An unset WaterLevel reads as 0,
                // which the rule below then reports as invalid.
                return _miliMeterWater = Entity.WaterLevel ?? 0;
            }
            set
            {
                // The record is written and listeners are notified only when Set reports a change,
                // so assigning the same value does nothing.
                if (Set(() => MiliMeterWater, ref _miliMeterWater, value))
                {
                    Entity.WaterLevel = value;
                    RaiseValueChanged();
                }
            }
        }

        private decimal? _pressureDrop;
        public decimal? PressureDrop
        {
            get
            {
                return _pressureDrop = Entity.PressureDrop ?? 0;
            }
            set
            {
                if (Set(() => PressureDrop, ref _pressureDrop, value))
                {

                    Entity.PressureDrop = value;
                    RaiseValueChanged();
                }
            }
        }

        private decimal? _scavAirTempOutlet;
        public decimal? ScavAirTempOutlet
        {
            get
            {
                return _scavAirTempOutlet = Entity.ScavAirTempOutlet ?? 0;
            }
            set
            {
                if (Set(() => ScavAirTempOutlet, ref _scavAirTempOutlet, value))
                {

                    Entity.ScavAirTempOutlet = value;
                    RaiseValueChanged();
                }
            }
        }

        public AirCoolerEntity(VesPerformanceAirCooler entity)
        {
            Entity = entity;
            AddValidation();
        }

        private void AddValidation()
        {
            AddPropertyValidation(() => MiliMeterWater, () =>
            {
                // For example, 0 or -1.5 gives the "less than or equal to zero" message, and 2.3
                // gives an empty string, which means valid.
                return MiliMeterWater != null ? (MiliMeterWater <= 0 ? "Water level cannot be less than or equal to zero." : string.Empty) : "Water Level cannot be blank.";
            });
        }

        /// <summary>
        /// Checks for null because no listener may be attached.
        /// </summary>
        private void RaiseValueChanged()
        {
            if (ValueChanged != null)
            {
                ValueChanged();
            }
        }
    }
}
