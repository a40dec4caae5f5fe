/*
 * Exposes emission and efficiency figures from an environmental-manager entity as bindable
 * properties, plus four rounded double copies of the emission values for display. The
 * entity-backed properties read as 0 when there is no entity, and their setters write, mark dirty
 * and notify only while an entity exists. The rounded copies live in fields of this wrapper, not
 * in the entity, and are filled by OnInitialised. Changing an emission property later does not
 * update its rounded copy unless OnInitialised runs again or the copy is set directly.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.VesselDashboard;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EnvironmentalManagerViewModel : BaseEntityWrapper<EnvironmentalManager>
    {
        #region Group Entity Property

        /// <summary>
        /// Reads 0 without an entity. object.Equals compares the boxed floats by value, so
        /// assigning the same number leaves the dirty state alone.
        /// </summary>
        public float NoEmission
        {
            get
            {
                return this.Entity != null ? this.Entity.NoEmission : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NoEmission, value))
                    {
                        this.Entity.NoEmission = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.NoEmission);
                }
            }
        }

        public float SoxEmission
        {
            get
            {
                return this.Entity != null ? this.Entity.SoxEmission : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SoxEmission, value))
                    {
                        this.Entity.SoxEmission = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SoxEmission);
                }
            }
        }

        public float Co2Emission
        {
            get
            {
                return this.Entity != null ? this.Entity.Co2Emission : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Co2Emission, value))
                    {
                        this.Entity.Co2Emission = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Co2Emission);
                }
            }
        }
        public float Pmemission
        {
            get
            {
                return this.Entity != null ? this.Entity.Pmemission : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Pmemission, value))
                    {
                        this.Entity.Pmemission = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Pmemission);
                }
            }
        }

        /// <summary>
        /// The decimal figures use the same pattern as the float ones. Boxed decimals compare by
        /// numeric value, so 1.0m and 1.00m count as equal and do not mark the wrapper dirty.
        /// </summary>
        public decimal EEOI
        {
            get
            {
                return this.Entity != null ? this.Entity.EEOI : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EEOI, value))
                    {
                        this.Entity.EEOI = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EEOI);
                }
            }
        }

        public decimal DerivedEmission
        {
            get
            {
                return this.Entity != null ? this.Entity.DerivedEmission : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DerivedEmission, value))
                    {
                        this.Entity.DerivedEmission = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DerivedEmission);
                }
            }
        }

        public decimal DerivedEEOI
        {
            get
            {
                return this.Entity != null ? this.Entity.DerivedEEOI : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DerivedEEOI, value))
                    {
                        this.Entity.DerivedEEOI = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DerivedEEOI);
                }
            }
        }

        public decimal Transportation
        {
            get
            {
                return this.Entity != null ? this.Entity.Transportation : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Transportation, value))
                    {
                        this.Entity.Transportation = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Transportation);
                }
            }
        }
        #endregion

        #region Variable

        /// <summary>
        /// These fields hold the display values set by OnInitialised. They are never written back
        /// to the entity.
        /// </summary>
        double _co2EmissionValue;
        double _noEmissionValue;
        double _soxEmissionValue;
        double _pmEmissionValue;
        #endregion

        #region Methods

        /// <summary>
        /// Each float is widened to double and rounded to four decimal places, for example a
        /// Co2Emission of 12.345678 gives about 12.3457. With no entity, every getter returns 0, so
        /// all four values become 0.
        /// </summary>
        private void OnInitialised()
        {
            Co2EmissionValue = Math.Round(Co2Emission, 4);
            NoEmissionValue = Math.Round(NoEmission, 4);
            SoxEmissionValue = Math.Round(SoxEmission, 4);
            PmEmissionValue = Math.Round(Pmemission, 4);
        }
        #endregion

        /// <summary>
        /// The setter always raises PropertyChanged and never calls AddConditionalIsDirty, so
        /// changing a display value does not count as an edit of the entity.
        /// </summary>
        public double Co2EmissionValue
        {
            get { return _co2EmissionValue; }
            set
            {
                _co2EmissionValue = value;
                RaisePropertyChanged(() => Co2EmissionValue);
            }
        }

        public double NoEmissionValue
        {
            get { return _noEmissionValue; }
            set
            {
                _noEmissionValue = value;
                RaisePropertyChanged(() => NoEmissionValue);
            }
        }

        public double PmEmissionValue
        {
            get { return _pmEmissionValue; }
            set
            {
                _pmEmissionValue = value;
                RaisePropertyChanged(() => PmEmissionValue);
            }
        }

        /// <summary>
        /// Like the other display values, it has no link to SoxEmission after OnInitialised runs,
        /// and a later change to SoxEmission leaves it stale until it is recomputed.
        /// </summary>
        public double SoxEmissionValue
        {
            get { return _soxEmissionValue; }
            set
            {
                _soxEmissionValue = value;
                RaisePropertyChanged(() => SoxEmissionValue);
            }
        }
    }
}
