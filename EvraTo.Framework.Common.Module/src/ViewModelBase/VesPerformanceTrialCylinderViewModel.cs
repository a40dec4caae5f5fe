/*
 * Exposes the readings and deleted flag of a performance-trial cylinder entity as bindable
 * nullable properties that read from and write through to the wrapped entity. Every setter follows
 * the same sequence: changing hook, comparison with the stored value, write and dirty marking,
 * changed hook, then the property notification. ValueChanges lets callers forward a change to
 * whatever callback the owner placed in ValueChanged.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using VesPerformanceTrialCylinder = EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance.VesPerformanceTrialCylinder;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesPerformanceTrialCylinderViewModel : BaseEntityWrapper<VesPerformanceTrialCylinder>
    {
        /// <summary>
        /// Callback set by the owner; ValueChanges invokes it only when it is not null.
        /// </summary>
        public Action ValueChanged;

        /// <summary>
        /// When Entity is null, the getter returns null and the setter does nothing. Setting 12.5
        /// when the entity already holds 12.5 skips the write, AddIsDirty and
        /// OnCompPressureChanged, but still raises PropertyChanged.
        /// </summary>
        public decimal? CompPressure
        {
            get => Entity?.CompPressure;
            set
            {
                if (Entity != null)
                {
                    // The hook receives the value by ref, so it can replace the value before it is
                    // compared and stored.
                    OnCompPressureChanging(ref value);

                    if (!object.Equals(Entity.CompPressure, value))
                    {
                        Entity.CompPressure = value;
                        AddIsDirty();

                        OnCompPressureChanged();
                    }
                    RaisePropertyChanged(() => CompPressure);
                }
            }
        }

        /// <summary>
        /// Same write-through sequence as CompPressure. Null and a number count as different
        /// values, so clearing a reading still marks the wrapper dirty.
        /// </summary>
        public decimal? CylinderHeadOutletFwtemp
        {
            get => Entity?.CylinderHeadOutletFwtemp;
            set
            {
                if (Entity != null)
                {
                    OnCylinderHeadOutletFwtempChanging(ref value);

                    if (!object.Equals(Entity.CylinderHeadOutletFwtemp, value))
                    {
                        Entity.CylinderHeadOutletFwtemp = value;
                        AddIsDirty();

                        OnCylinderHeadOutletFwtempChanged();
                    }
                    RaisePropertyChanged(() => CylinderHeadOutletFwtemp);
                }
            }
        }

        /// <summary>
        /// Deleted is nullable here, so null, false and true are three distinct stored states.
        /// Moving between any two of them runs the full write path.
        /// </summary>
        public bool? Deleted
        {
            get => Entity?.Deleted;
            set
            {
                if (Entity != null)
                {
                    OnDeletedChanging(ref value);

                    if (!object.Equals(Entity.Deleted, value))
                    {
                        Entity.Deleted = value;
                        AddIsDirty();

                        OnDeletedChanged();
                    }
                    RaisePropertyChanged(() => Deleted);
                }
            }
        }

        /// <summary>
        /// Same write-through sequence; the equality check is on the decimal value, so 10 and 10.0
        /// compare equal and no write happens.
        /// </summary>
        public decimal? ExhaustGasTemperature
        {
            get => Entity?.ExhaustGasTemperature;
            set
            {
                if (Entity != null)
                {
                    OnExhaustGasTemperatureChanging(ref value);

                    if (!object.Equals(Entity.ExhaustGasTemperature, value))
                    {
                        Entity.ExhaustGasTemperature = value;
                        AddIsDirty();

                        OnExhaustGasTemperatureChanged();
                    }
                    RaisePropertyChanged(() => ExhaustGasTemperature);
                }
            }
        }

        /// <summary>
        /// Same sequence: only a real change reaches the entity, AddIsDirty and OnFuelRackChanged.
        /// </summary>
        public decimal? FuelRack
        {
            get => Entity?.FuelRack;
            set
            {
                if (Entity != null)
                {
                    OnFuelRackChanging(ref value);

                    if (!object.Equals(Entity.FuelRack, value))
                    {
                        Entity.FuelRack = value;
                        AddIsDirty();

                        OnFuelRackChanged();
                    }
                    RaisePropertyChanged(() => FuelRack);
                }
            }
        }

        /// <summary>
        /// Same sequence; PropertyChanged fires on every assignment while an entity is present.
        /// </summary>
        public decimal? MaxPressure
        {
            get => Entity?.MaxPressure;
            set
            {
                if (Entity != null)
                {
                    OnMaxPressureChanging(ref value);

                    if (!object.Equals(Entity.MaxPressure, value))
                    {
                        Entity.MaxPressure = value;
                        AddIsDirty();

                        OnMaxPressureChanged();
                    }
                    RaisePropertyChanged(() => MaxPressure);
                }
            }
        }

        /// <summary>
        /// Only invokes ValueChanged; none of the setters above call this method, so a caller has
        /// to invoke it explicitly.
        /// </summary>
        public void ValueChanges()
        {
            this.ValueChanged?.Invoke();
        }
    }
}
