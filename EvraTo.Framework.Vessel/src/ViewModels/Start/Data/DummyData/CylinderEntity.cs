/*
 * Exposes one cylinder performance record to a bindable view model. Nearly every getter rereads
 * its record field on each access, turning null into zero and refreshing its backing field, so the
 * record stays authoritative. Setters go through Set and act only when it reports a change: they
 * copy the value into the record and, for most measured values, call ValueChanged so a listener
 * can recompute. MeanEffectivePressure is the exception on read, derived from
 * IndicativePressureBar instead of the record. The constructor must receive a non-null record,
 * since most getters dereference Entity.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using VesPerformanceCylinder = EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance.VesPerformanceCylinder;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data.DummyData
{
    /// <summary>
    /// Wraps a cylinder record; most edits are copied into the record and raise ValueChanged, while
    /// the corrected and power values write through silently.
    /// </summary>
    public class CylinderEntity : BaseEntityWrapper<VesPerformanceCylinder>
    {
        /// <summary>
        /// A public delegate field rather than an event, so assigning it with = replaces any
        /// earlier handler; only one listener is effectively kept unless callers combine delegates
        /// themselves.
        /// </summary>
        public Action ValueChanged;

        #region Properties

        private int _index;
        /// <summary>
        /// Held only in the wrapper, so it can order or label cylinders without affecting the
        /// stored record.
        /// </summary>
        public int Index
        {
            get { return _index; }
            set
            {
                // Changing the index raises ValueChanged even though nothing is written to the
                // record.
                if (Set(() => Index, ref _index, value))
                {
                    RaiseValueChanged();
                }
            }
        }

        private decimal _meanEffectivePressure;
        public decimal MeanEffectivePressure
        {
            get
            {
                // Derived as the indicative pressure minus one, floored at zero: 15.4 gives 14.4,
                // while 0.6 or a null reading gives 0. The getter ignores whatever the setter
                // stored.
                return IndicativePressureBar.GetValueOrDefault() - 1 < 0 ? _meanEffectivePressure = 0 : _meanEffectivePressure = (IndicativePressureBar.GetValueOrDefault() - 1);
            }
            // The setter stores the value in the record, but the getter recomputes from
            // IndicativePressureBar, so reads never show a set value that differs from the derived
            // one. Because each read overwrites the backing field, Set compares against the last
            // derived value.
            set
            {
                if (Set(() => MeanEffectivePressure, ref _meanEffectivePressure, value))
                {
                    Entity.MeanEffectivePressure = value;
                    RaiseValueChanged();
                }
            }
        }

        private decimal _meanEffectivePower;
        /// <summary>
        /// Not backed by the record on read; it returns only what was last set here.
        /// </summary>
        public decimal MeanEffectivePower
        {
            get
            {
                // The backing field starts at zero, so a value already present in the record is
                // not shown until something sets this property.
                return _meanEffectivePower;
            }
            set
            {
                if (Set(() => MeanEffectivePower, ref _meanEffectivePower, value))
                {
                    Entity.MeanEffectivePower = value;
                }
            }
        }

        private decimal _compPressureCorrected;
        /// <summary>
        /// Corrected values below write to the record without raising ValueChanged, so setting them
        /// does not trigger dependants.
        /// </summary>
        public decimal CompPressureCorrected
        {
            get
            {
                // The backing field is refreshed only on a read, so Set compares the new value
                // against whatever the record held at the last read, not against a value set
                // through the record directly.
                return _compPressureCorrected = Entity.CompPressureCorrected ?? 0;
            }
            set
            {
                if (Set(() => CompPressureCorrected, ref _compPressureCorrected, value))
                {
                    Entity.CompPressureCorrected = value;
                }
            }
        }

        private decimal _maxPressureCorrected;
        public decimal MaxPressureCorrected
        {
            get
            {
                return _maxPressureCorrected = Entity.MaxPressureCorrected ?? 0;
            }
            set
            {
                if (Set(() => MaxPressureCorrected, ref _maxPressureCorrected, value))
                {

                    Entity.MaxPressureCorrected = value;
                }
            }
        }

        private decimal _tcexhaustCorrected;
        public decimal TcexhaustCorrected
        {
            get
            {
                return _tcexhaustCorrected = Entity.TcexhaustCorrected ?? 0;
            }
            set
            {
                if (Set(() => TcexhaustCorrected, ref _tcexhaustCorrected, value))
                {

                    Entity.TcexhaustCorrected = value;
                }
            }
        }

        private decimal? _maxPressure;
        /// <summary>
        /// MaxPressure and FiringPressure both read and write the record's MaxPressure, so an edit
        /// to either changes what the other reads.
        /// </summary>
        public decimal? MaxPressure
        {
            get
            {
                // Assigning a changed value here updates the record, and the next read of
                // FiringPressure returns it too, because that getter reads the same record field;
                // for example, setting 50 here makes FiringPressure read 50.
                return _maxPressure = Entity.MaxPressure ?? 0;
            }
            set
            {
                if (Set(() => MaxPressure, ref _maxPressure, value))
                {
                    Entity.MaxPressure = value;
                    RaiseValueChanged();
                }
            }
        }

        private decimal? _compPressure;
        public decimal? CompPressure
        {
            get
            {
                return _compPressure = Entity.CompPressure ?? 0;
            }
            set
            {
                if (Set(() => CompPressure, ref _compPressure, value))
                {
                    Entity.CompPressure = value;
                    RaiseValueChanged();
                }
            }
        }

        private decimal? _areaOfDiagram;
        public decimal? AreaOfDiagram
        {
            get
            {
                return _areaOfDiagram = Entity.AreaOfDiagram ?? 0;
            }
            set
            {
                if (Set(() => AreaOfDiagram, ref _areaOfDiagram, value))
                {
                    Entity.AreaOfDiagram = value;
                    RaiseValueChanged();
                }
            }
        }

        /// <summary>
        /// The zero initializer matters only until the first read, which replaces it with the
        /// record value or zero.
        /// </summary>
        private decimal? _lengthOfDiagram = 0;
        public decimal? LengthOfDiagram
        {
            get
            {
                return _lengthOfDiagram = Entity.LengthOfDiagram ?? 0;
            }
            set
            {
                if (Set(() => LengthOfDiagram, ref _lengthOfDiagram, value))
                {
                    Entity.LengthOfDiagram = value;
                    RaiseValueChanged();
                }
            }
        }

        private decimal? _indicativePressureBar = 0;
        public decimal? IndicativePressureBar
        {
            get
            {
                // Maps to the record's IndicativePressure; this value also feeds
                // MeanEffectivePressure.
                return _indicativePressureBar = Entity.IndicativePressure ?? 0;
            }
            set
            {
                if (Set(() => IndicativePressureBar, ref _indicativePressureBar, value))
                {
                    // After this write the next read of MeanEffectivePressure changes as well:
                    // setting 12 makes it read 11, while setting 0.5 makes it read 0.
                    Entity.IndicativePressure = value;
                    RaiseValueChanged();
                }
            }
        }

        private decimal _indicativePower;
        /// <summary>
        /// Non-nullable, so a null record value always shows as zero.
        /// </summary>
        public decimal IndicativePower
        {
            get
            {
                return _indicativePower = Entity.IndicativePower ?? 0;
            }
            set
            {
                if (Set(() => IndicativePower, ref _indicativePower, value))
                {
                    Entity.IndicativePower = value;
                    RaiseValueChanged();
                }
            }
        }

        private decimal? _exhaustGasTemp;
        public decimal? ExhaustGasTemp
        {
            get
            {
                return _exhaustGasTemp = Entity.ExhaustGasTemperature ?? 0;
            }
            set
            {
                if (Set(() => ExhaustGasTemp, ref _exhaustGasTemp, value))
                {
                    Entity.ExhaustGasTemperature = value;
                    RaiseValueChanged();
                }
            }
        }

        private decimal? _fuelRack = 0;
        public decimal? FuelRack
        {
            get
            {
                return _fuelRack = Entity.FuelRack ?? 0;
            }
            set
            {
                if (Set(() => FuelRack, ref _fuelRack, value))
                {
                    Entity.FuelRack = value;
                    RaiseValueChanged();
                }
            }
        }

        private decimal? _firingPressure;
        public decimal? FiringPressure
        {
            get
            {
                return _firingPressure = Entity.MaxPressure ?? 0;
            }
            set
            {
                // The comparison uses this wrapper's own backing field, which can lag behind a
                // change made through MaxPressure until FiringPressure is read again.
                if (Set(() => FiringPressure, ref _firingPressure, value))
                {
                    Entity.MaxPressure = value;
                    RaiseValueChanged();
                }
            }
        }

        private decimal? _jCWOutlet;
        public decimal? JCWOutlet
        {
            get
            {
                return _jCWOutlet = Entity.JacketCoolingWaterOutlet ?? 0;
            }
            set
            {
                if (Set(() => JCWOutlet, ref _jCWOutlet, value))
                {
                    Entity.JacketCoolingWaterOutlet = value;
                    RaiseValueChanged();
                }
            }
        }

        private int? _cylinderFreshWaterTemp;
        /// <summary>
        /// Held only in this wrapper; it is never copied to the record and raises no ValueChanged.
        /// </summary>
        public int? CylinderFreshWaterTemp
        {
            get
            {
                return _cylinderFreshWaterTemp;
            }
            set
            {
                // The result of Set is ignored because no record write or callback depends on
                // whether the value changed.
                Set(() => CylinderFreshWaterTemp, ref _cylinderFreshWaterTemp, value);
            }
        }

        #endregion Properties

        /// <summary>
        /// No validation rules are registered here, unlike the air cooler wrapper, so any value,
        /// including negatives, is accepted and written to the record.
        /// </summary>
        public CylinderEntity(VesPerformanceCylinder entity)
        {
            Entity = entity;
        }

        /// <summary>
        /// The null check lets a wrapper work without a listener; edits still reach the record, and
        /// only the notification is skipped.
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
