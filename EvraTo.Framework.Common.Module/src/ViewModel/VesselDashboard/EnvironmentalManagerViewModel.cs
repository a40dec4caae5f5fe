/*
 * Wraps an EnvironmentalManager entity for data binding and exposes its emission figures and
 * emission-efficiency decimals as notifying properties. Each property reads through to the entity,
 * or gives zero when no entity is attached. Each entity-backed setter runs a partial "changing"
 * hook that may rewrite the value. It then writes to the entity and marks dirty only when the
 * value differs, runs a "changed" hook, and raises change notification either way. Four separate
 * double properties hold copies of the float emissions rounded to four places, which OnInitialised
 * fills during construction.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselDashboard {
    public partial class EnvironmentalManagerViewModel : BaseEntityWrapper<EnvironmentalManager> {
        /// <summary>
        /// Rounded copies of the entity's float emissions, held on the view model rather than on
        /// the entity. Setting them does not call AddConditionalIsDirty.
        /// </summary>
        private double _co2EmissionValue;
        private double _noEmissionValue;
        private double _soxEmissionValue;
        private double _pmEmissionValue;

        public float NoEmission {
            // With no entity attached, reads fall back to 0, so bindings still get a value from an
            // empty wrapper.
            get { return (Entity != null)? Entity.NoEmission : 0f; }
            set {
                // With no entity, the assignment is dropped and no notification is raised.
                if (Entity != null) {
                    // The hook runs before the comparison, so any value it substitutes is the one
                    // compared and stored. With no implementation, the call does nothing.
                    this.OnNoEmissionChanging(ref value);
                    // object.Equals boxes both floats and compares them by value. For example, NaN
                    // equals NaN here, so assigning NaN over a stored NaN neither writes nor marks
                    // dirty.
                    if (!object.Equals(Entity.NoEmission, value)) {
                        Entity.NoEmission = value; AddConditionalIsDirty();
                        this.OnNoEmissionChanged();
                    }
                    // This is raised even when nothing was written. If the changing hook rewrote
                    // the input, listeners then reread the entity's stored value.
                    this.RaisePropertyChanged(() => this.NoEmission);
               }
            }
        }

        public float SoxEmission {
            get { return (Entity != null)? Entity.SoxEmission : 0f; }
            set {
                if (Entity != null) {
                    this.OnSoxEmissionChanging(ref value);
                    if (!object.Equals(Entity.SoxEmission, value)) {
                        Entity.SoxEmission = value; AddConditionalIsDirty();
                        this.OnSoxEmissionChanged();
                    }
                    this.RaisePropertyChanged(() => this.SoxEmission);
               }
            }
        }

        public float Co2Emission {
            get { return (Entity != null)? Entity.Co2Emission : 0f; }
            set {
                if (Entity != null) {
                    this.OnCo2EmissionChanging(ref value);
                    if (!object.Equals(Entity.Co2Emission, value)) {
                        Entity.Co2Emission = value; AddConditionalIsDirty();
                        this.OnCo2EmissionChanged();
                    }
                    this.RaisePropertyChanged(() => this.Co2Emission);
               }
            }
        }

        public float Pmemission {
            get { return (Entity != null)? Entity.Pmemission : 0f; }
            set {
                if (Entity != null) {
                    this.OnPmemissionChanging(ref value);
                    if (!object.Equals(Entity.Pmemission, value)) {
                        Entity.Pmemission = value; AddConditionalIsDirty();
                        this.OnPmemissionChanged();
                    }
                    this.RaisePropertyChanged(() => this.Pmemission);
               }
            }
        }

        public decimal EEOI {
            get { return (Entity != null)? Entity.EEOI : decimal.Zero; }
            set {
                if (Entity != null) {
                    this.OnEEOIChanging(ref value);
                    // For decimals, object.Equals compares numerically. For example, 1.00m over a
                    // stored 1.0m counts as equal, so the new scale is not stored and dirty is not
                    // marked.
                    if (!object.Equals(Entity.EEOI, value)) {
                        Entity.EEOI = value; AddConditionalIsDirty();
                        this.OnEEOIChanged();
                    }
                    this.RaisePropertyChanged(() => this.EEOI);
               }
            }
        }

        public decimal DerivedEmission {
            get { return (Entity != null)? Entity.DerivedEmission : decimal.Zero; }
            set {
                if (Entity != null) {
                    this.OnDerivedEmissionChanging(ref value);
                    if (!object.Equals(Entity.DerivedEmission, value)) {
                        Entity.DerivedEmission = value; AddConditionalIsDirty();
                        this.OnDerivedEmissionChanged();
                    }
                    this.RaisePropertyChanged(() => this.DerivedEmission);
               }
            }
        }

        public decimal DerivedEEOI {
            get { return (Entity != null)? Entity.DerivedEEOI : decimal.Zero; }
            set {
                if (Entity != null) {
                    this.OnDerivedEEOIChanging(ref value);
                    if (!object.Equals(Entity.DerivedEEOI, value)) {
                        Entity.DerivedEEOI = value; AddConditionalIsDirty();
                        this.OnDerivedEEOIChanged();
                    }
                    this.RaisePropertyChanged(() => this.DerivedEEOI);
               }
            }
        }

        public decimal Transportation {
            get { return (Entity != null)? Entity.Transportation : decimal.Zero; }
            set {
                if (Entity != null) {
                    this.OnTransportationChanging(ref value);
                    if (!object.Equals(Entity.Transportation, value)) {
                        Entity.Transportation = value; AddConditionalIsDirty();
                        this.OnTransportationChanged();
                    }
                    this.RaisePropertyChanged(() => this.Transportation);
               }
            }
        }

        /// <summary>
        /// Set stores the value and raises PropertyChanged only when it differs from the field; no
        /// dirty flag is involved.
        /// </summary>
        public double Co2EmissionValue {
            get { return this._co2EmissionValue; }
            set { this.Set(() => this.Co2EmissionValue, ref this._co2EmissionValue, value); }
        }

        public double NoEmissionValue {
            get { return this._noEmissionValue; }
            set { this.Set(() => this.NoEmissionValue, ref this._noEmissionValue, value); }
        }

        public double SoxEmissionValue {
            get { return this._soxEmissionValue; }
            set { this.Set(() => this.SoxEmissionValue, ref this._soxEmissionValue, value); }
        }

        public double PmEmissionValue {
            get { return this._pmEmissionValue; }
            set { this.Set(() => this.PmEmissionValue, ref this._pmEmissionValue, value); }
        }

        /// <summary>
        /// Passes a newly created EnvironmentalManager to the base as the wrapped entity and
        /// forwards isStartMarkingDirty unchanged.
        /// </summary>
        public EnvironmentalManagerViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EnvironmentalManager(), context, true, isStartMarkingDirty, true) {
            // OnCreated runs before OnInitialised, so anything it changes on the entity shows up
            // in the rounded copies.
            this.OnCreated();
            this.OnInitialised();
        }

        private void OnInitialised() {
            // Widening the float to double keeps its binary error; for example, 12.345678f becomes
            // about 12.3456783295. Rounding to four places gives 12.3457. Math.Round here uses
            // to-even rounding at exact midpoints.
            this.Co2EmissionValue = Math.Round((double)this.Co2Emission, 4);
            this.NoEmissionValue = Math.Round((double)this.NoEmission, 4);
            this.SoxEmissionValue = Math.Round((double)this.SoxEmission, 4);
            this.PmEmissionValue = Math.Round((double)this.Pmemission, 4);
        }
        /// <summary>
        /// These are optional partial hooks. Changing receives the value by ref and may replace it
        /// before the comparison. Changed runs only after the entity was actually written.
        /// </summary>
        partial void OnNoEmissionChanging(ref float value);
        partial void OnNoEmissionChanged();
        partial void OnSoxEmissionChanging(ref float value);
        partial void OnSoxEmissionChanged();
        partial void OnCo2EmissionChanging(ref float value);
        partial void OnCo2EmissionChanged();
        partial void OnPmemissionChanging(ref float value);
        partial void OnPmemissionChanged();
        partial void OnEEOIChanging(ref decimal value);
        partial void OnEEOIChanged();
        partial void OnDerivedEmissionChanging(ref decimal value);
        partial void OnDerivedEmissionChanged();
        partial void OnDerivedEEOIChanging(ref decimal value);
        partial void OnDerivedEEOIChanged();
        partial void OnTransportationChanging(ref decimal value);
        partial void OnTransportationChanged();
    }
}
