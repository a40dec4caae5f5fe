/*
 * Wraps one turbocharger performance record and exposes RPM, inlet and outlet readings as nullable
 * decimals bound to the record's fields. Getters read the record, treat null as 0 and cache the
 * value in the backing field. Setters write back to the record and raise ValueChanged only when
 * the value changes. Unlike the air cooler wrapper, it adds no validation.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using VesPerformanceTurboCharger = EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance.VesPerformanceTurboCharger;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data.DummyData
{
    public class TurboChargerEntity : BaseEntityWrapper<VesPerformanceTurboCharger>
    {
        /// <summary>
        /// Public delegate invoked after any reading changes; changing Index does not invoke it.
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

        private decimal? _rPM;
        public decimal? RPM
        {
            get
            {
                // Re-reading the record on each get keeps the backing field in step, so Set
                // compares against the stored value; a null RevolutionPerMinute reads as 0.
                return _rPM = Entity.RevolutionPerMinute ?? 0;
            }
            set
            {
                // When Set reports no change, the record is left untouched and no notification is
                // raised.
                if (Set(() => RPM, ref _rPM, value))
                {
                    Entity.RevolutionPerMinute = value;
                    RaiseValueChanged();
                }
            }
        }

        private decimal? _turbochargerInlet;
        public decimal? TurbochargerInlet
        {
            get
            {
                return _turbochargerInlet = Entity.InletValue ?? 0;
            }
            set
            {
                if (Set(() => TurbochargerInlet, ref _turbochargerInlet, value))
                {
                    Entity.InletValue = value;
                    RaiseValueChanged();
                }
            }
        }

        private decimal? _turbochargerOutlet;
        public decimal? TurbochargerOutlet
        {
            get
            {
                return _turbochargerOutlet = Entity.OutletValue ?? 0;
            }
            set
            {
                if (Set(() => TurbochargerOutlet, ref _turbochargerOutlet, value))
                {
                    Entity.OutletValue = value;
                    RaiseValueChanged();
                }
            }
        }

        public TurboChargerEntity(VesPerformanceTurboCharger entity)
        {
            Entity = entity;
        }

        private void RaiseValueChanged()
        {
            if (ValueChanged != null)
            {
                ValueChanged();
            }
        }
    }
}
