using System;
using System.Text;
using System.Windows;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Path = System.IO.Path;
using Encoding = System.Text.Encoding;
using Newtonsoft.Json;

using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

using Directory = System.IO.Directory;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance
{
    /// <summary>
    /// Represents the view model for Ves_PerformanceCylinder.
    /// </summary>
    public partial class VesPerformanceCylinderViewModel : BaseEntityWrapper<VesPerformanceCylinder>
    {
        #region Methods

        /// <summary>
        /// Optional hook run only by the constructor that builds a new record, before
        /// OnInitialised.
        /// </summary>
        partial void OnCreated();

        /// <summary>
        /// Optional hook run by both constructors after the base has wrapped the entity.
        /// </summary>
        partial void OnInitialised();

        #endregion
        #region Private Vars

        /// <summary>
        /// Private cached variable of the cylinder index.
        /// </summary>
        private int _index;

        /// <summary>
        /// Private read only cached vairable of Cylinder Fresh Water temperature
        /// </summary>
        private int? _cylinderFreshWaterTemp;

        #endregion

        #region Properties

        /// <summary>
        /// Action invoked when the index changes.
        /// </summary>
        public System.Action ValueChanged;

        /// <summary>
        /// Gets or sets the index of the cylinder.
        /// </summary>
        public int Index
        {

            // The index lives only in this view model and is never written to the entity, so
            // changing it does not mark the record dirty.
            get { return _index; }
            set
            {
                // Set returns true only when the value really differs, so listeners are told only
                // of a real index change and assigning the same index does nothing.
                if (Set(() => Index, ref _index, value)) { RaiseValueChanged(); }
            }
        }

        /// <summary>
        /// Gets or sets the property Value of Ves_PerformanceCylinder.CylinderFreshWaterTemp.
        /// </summary>
        public int? CylinderFreshWaterTemp
        {
            get
            {
                // This temperature is held only in the view model; it is not read from or saved to
                // the entity and changing it never marks the record dirty.
                return this._cylinderFreshWaterTemp;
            }
            set
            {
                // The setter raises a property change but calls no changing or changed hooks.
                Set(() => CylinderFreshWaterTemp, ref _cylinderFreshWaterTemp, value);
            }
        }

        /// <summary>
        /// Gets or sets the local property for is calculate indicative pressure.
        /// </summary>
        public bool IsCalculateIndicativePressure
        {
            get { return _isCalculateIndicativePressure; }
            // Switching the flag does not raise a change for MeanEffectivePressure, so a bound
            // view shows the other result only after it next reads that property.
            set { Set(() => IsCalculateIndicativePressure, ref _isCalculateIndicativePressure, value); }
        }
        /// <summary>
        /// Defaults to true, so the mean effective pressure is derived from the indicated pressure
        /// unless a caller turns this off.
        /// </summary>
        private bool _isCalculateIndicativePressure = true;

        /// <summary>
        /// Gets or sets the property value of Ves_PerformanceCylinder.AreaOfDiagram.
        /// </summary>
        public decimal? AreaOfDiagram
        {
            set
            {
                // Without an entity the assignment is dropped silently and no notification is
                // raised.
                if (Entity != null)
                {
                    // The changing hook gets the raw input by reference and may replace it before
                    // rounding, so whatever it leaves is what is rounded and stored.
                    this.OnAreaOfDiagramChanging(ref value);
                    // The stored value is compared with the rounded input, so typing 1.234 over a
                    // stored 1.23 counts as no change and leaves the entity clean.
                    if (!Object.Equals(this.Entity.AreaOfDiagram, this.DecimalRoundUp(value)))
                    {
                        this.Entity.AreaOfDiagram = this.DecimalRoundUp(value);
                        // Dirty marking comes before the changed hook, so the hook already sees
                        // the record as changed.
                        this.AddConditionalIsDirty();
                        this.OnAreaOfDiagramChanged();
                    }

                    // Raised even when nothing changed, so a bound editor re-reads the rounded
                    // value and shows 1.23 rather than the 1.234 that was typed.
                    RaisePropertyChanged(() => this.AreaOfDiagram);
                }
            }
            get
            {
                // Reading with no entity gives null instead of throwing, so bindings can read
                // before an entity is attached.
                return this.Entity == null ? null : this.Entity.AreaOfDiagram;
            }
        }

        /// <summary>
        /// Gets or sets the property value of Ves_PerformanceCylinder.CompPressure.
        /// </summary>
        public decimal? CompPressure
        {
            set
            {
                if (Entity != null)
                {
                    this.OnCompPressureChanging(ref value);
                    if (!Object.Equals(this.Entity.CompPressure, this.DecimalRoundUp(value)))
                    {
                        this.Entity.CompPressure = this.DecimalRoundUp(value);
                        this.AddConditionalIsDirty();
                        this.OnCompPressureChanged();
                    }

                    RaisePropertyChanged(() => this.CompPressure);
                }
            }
            get
            {
                return this.Entity == null ? null : this.Entity.CompPressure;
            }
        }

        /// <summary>
        /// Gets or sets the property value of Ves_PerformanceCylinder.CompPressureCorrected.
        /// </summary>
        public decimal? CompPressureCorrected
        {
            set
            {
                if (Entity != null)
                {
                    this.OnCompPressureCorrectedChanging(ref value);
                    if (!Object.Equals(this.Entity.CompPressureCorrected, this.DecimalRoundUp(value)))
                    {
                        this.Entity.CompPressureCorrected = this.DecimalRoundUp(value);
                        this.AddConditionalIsDirty();
                        this.OnCompPressureCorrectedChanged();
                    }

                    RaisePropertyChanged(() => this.CompPressureCorrected);
                }
            }
            get
            {
                return this.Entity == null ? null : this.Entity.CompPressureCorrected;
            }
        }

        /// <summary>
        /// Gets or sets the object of Ves_PerformanceCylinder.CylinderId.
        /// </summary>
        public string CylinderId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.CylinderId;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnCylinderIdChanging(ref value);
                    // Identifiers are stored as given, with no rounding or trimming; only an
                    // unequal value marks the record dirty.
                    if (!Object.Equals(this.Entity.CylinderId, value))
                    {
                        this.Entity.CylinderId = value;
                        this.AddConditionalIsDirty();
                        this.OnCylinderIdChanged();
                    }

                    RaisePropertyChanged(() => this.CylinderId);

                }

            }
        }

        /// <summary>
        /// Gets or sets the property value of Ves_PerformanceCylinder.Deleted.
        /// </summary>
        public bool? Deleted
        {
            set
            {
                if (Entity != null)
                {
                    this.OnDeletedChanging(ref value);
                    // A null value is distinct from false here, so moving between null and false
                    // marks the record dirty.
                    if (!Object.Equals(this.Entity.Deleted, value))
                    {
                        this.Entity.Deleted = value;
                        this.AddConditionalIsDirty();
                        this.OnDeletedChanged();
                    }

                    RaisePropertyChanged(() => this.Deleted);
                }
            }
            get
            {
                return this.Entity == null ? null : this.Entity.Deleted;
            }
        }

        /// <summary>
        /// Gets or sets the property value of Ves_PerformanceCylinder.ExhaustGasTemperature.
        /// </summary>
        public decimal? ExhaustGasTemperature
        {
            set
            {
                if (Entity != null)
                {
                    this.OnExhaustGasTemperatureChanging(ref value);
                    if (!Object.Equals(this.Entity.ExhaustGasTemperature, this.DecimalRoundUp(value)))
                    {
                        this.Entity.ExhaustGasTemperature = this.DecimalRoundUp(value);
                        this.AddConditionalIsDirty();
                        this.OnExhaustGasTemperatureChanged();
                    }

                    RaisePropertyChanged(() => this.ExhaustGasTemperature);
                }
            }
            get
            {
                return this.Entity == null ? null : this.Entity.ExhaustGasTemperature;
            }
        }

        /// <summary>
        /// Gets or sets the property value of Ves_PerformanceCylinder.FuelRack.
        /// </summary>
        public decimal? FuelRack
        {
            set
            {
                if (Entity != null)
                {
                    this.OnFuelRackChanging(ref value);
                    if (!Object.Equals(this.Entity.FuelRack, this.DecimalRoundUp(value)))
                    {
                        this.Entity.FuelRack = this.DecimalRoundUp(value);
                        this.AddConditionalIsDirty();
                        this.OnFuelRackChanged();
                    }

                    RaisePropertyChanged(() => this.FuelRack);
                }
            }
            get
            {
                return this.Entity == null ? null : this.Entity.FuelRack;
            }
        }

        /// <summary>
        /// Gets or sets the property value of Ves_PerformanceCylinder.IndicativePower.
        /// </summary>
        public decimal? IndicativePower
        {
            set
            {
                if (Entity != null)
                {
                    this.OnIndicativePowerChanging(ref value);
                    // Indicated power is only rounded and stored here; nothing in this class
                    // derives it from other readings.
                    if (!Object.Equals(this.Entity.IndicativePower, this.DecimalRoundUp(value)))
                    {
                        this.Entity.IndicativePower = this.DecimalRoundUp(value);
                        this.AddConditionalIsDirty();
                        this.OnIndicativePowerChanged();
                    }

                    RaisePropertyChanged(() => this.IndicativePower);
                }
            }
            get
            {
                return this.Entity == null ? null : this.Entity.IndicativePower;
            }
        }

        /// <summary>
        /// Gets or sets the property value of Ves_PerformanceCylinder.IndicativePressure.
        /// </summary>
        public decimal? IndicativePressure
        {
            set
            {
                if (Entity != null)
                {
                    this.OnIndicativePressureChanging(ref value);
                    // Mean effective pressure is worked out from this value when it is next read,
                    // not when this value is set.
                    if (!Object.Equals(this.Entity.IndicativePressure, this.DecimalRoundUp(value)))
                    {
                        this.Entity.IndicativePressure = this.DecimalRoundUp(value);
                        this.AddConditionalIsDirty();
                        this.OnIndicativePressureChanged();
                    }

                    RaisePropertyChanged(() => this.IndicativePressure);
                }
            }
            get
            {
                return this.Entity == null ? null : this.Entity.IndicativePressure;
            }
        }

        /// <summary>
        /// Gets or sets the property value of Ves_PerformanceCylinder.JacketCoolingWaterOutlet.
        /// </summary>
        public decimal? JacketCoolingWaterOutlet
        {
            set
            {
                if (Entity != null)
                {
                    this.OnJacketCoolingWaterOutletChanging(ref value);
                    if (!Object.Equals(this.Entity.JacketCoolingWaterOutlet, this.DecimalRoundUp(value)))
                    {
                        this.Entity.JacketCoolingWaterOutlet = this.DecimalRoundUp(value);
                        this.AddConditionalIsDirty();
                        this.OnJacketCoolingWaterOutletChanged();
                    }

                    RaisePropertyChanged(() => this.JacketCoolingWaterOutlet);
                }
            }
            get
            {
                return this.Entity == null ? null : this.Entity.JacketCoolingWaterOutlet;
            }
        }

        /// <summary>
        /// Gets or sets the property value of Ves_PerformanceCylinder.LengthOfDiagram.
        /// </summary>
        public decimal? LengthOfDiagram
        {
            set
            {
                if (Entity != null)
                {
                    this.OnLengthOfDiagramChanging(ref value);
                    if (!Object.Equals(this.Entity.LengthOfDiagram, this.DecimalRoundUp(value)))
                    {
                        this.Entity.LengthOfDiagram = this.DecimalRoundUp(value);
                        this.AddConditionalIsDirty();
                        this.OnLengthOfDiagramChanged();
                    }

                    RaisePropertyChanged(() => this.LengthOfDiagram);
                }
            }
            get
            {
                return this.Entity == null ? null : this.Entity.LengthOfDiagram;
            }
        }

        /// <summary>
        /// Gets or sets the property value of Ves_PerformanceCylinder.MaxPressure.
        /// </summary>
        public decimal? MaxPressure
        {
            set
            {
                if (Entity != null)
                {
                    this.OnMaxPressureChanging(ref value);
                    if (!Object.Equals(this.Entity.MaxPressure, this.DecimalRoundUp(value)))
                    {
                        this.Entity.MaxPressure = this.DecimalRoundUp(value);
                        this.AddConditionalIsDirty();
                        this.OnMaxPressureChanged();
                    }

                    RaisePropertyChanged(() => this.MaxPressure);
                }
            }
            get
            {
                return this.Entity == null ? null : this.Entity.MaxPressure;
            }
        }

        /// <summary>
        /// Gets or sets the property value of Ves_PerformanceCylinder.MaxPressureCorrected.
        /// </summary>
        public decimal? MaxPressureCorrected
        {
            set
            {
                if (Entity != null)
                {
                    this.OnMaxPressureCorrectedChanging(ref value);
                    if (!Object.Equals(this.Entity.MaxPressureCorrected, this.DecimalRoundUp(value)))
                    {
                        this.Entity.MaxPressureCorrected = this.DecimalRoundUp(value);
                        this.AddConditionalIsDirty();
                        this.OnMaxPressureCorrectedChanged();
                    }

                    RaisePropertyChanged(() => this.MaxPressureCorrected);
                }
            }
            get
            {
                return this.Entity == null ? null : this.Entity.MaxPressureCorrected;
            }
        }

        /// <summary>
        /// Gets or sets the property value of Ves_PerformanceCylinder.MeanEffectivePower.
        /// </summary>
        public decimal? MeanEffectivePower
        {
            set
            {
                if (Entity != null)
                {
                    this.OnMeanEffectivePowerChanging(ref value);
                    if (!Object.Equals(this.Entity.MeanEffectivePower, this.DecimalRoundUp(value)))
                    {
                        this.Entity.MeanEffectivePower = this.DecimalRoundUp(value);
                        this.AddConditionalIsDirty();
                        this.OnMeanEffectivePowerChanged();
                    }

                    RaisePropertyChanged(() => this.MeanEffectivePower);
                }
            }
            get
            {
                return this.Entity == null ? null : this.Entity.MeanEffectivePower;
            }
        }

        /// <summary>
        /// Gets or sets the property value of Ves_PerformanceCylinder.MeanEffectivePressure.
        /// </summary>
        public decimal? MeanEffectivePressure
        {
            set
            {
                if (Entity != null)
                {
                    this.OnMeanEffectivePressureChanging(ref value);
                    if (!Object.Equals(this.Entity.MeanEffectivePressure, this.DecimalRoundUp(value)))
                    {
                        this.Entity.MeanEffectivePressure = this.DecimalRoundUp(value);
                        this.AddConditionalIsDirty();
                        this.OnMeanEffectivePressureChanged();
                    }

                    RaisePropertyChanged(() => this.MeanEffectivePressure);
                }
            }
            get
            {
                // Only this getter skips the null-entity guard the other getters use, so it relies
                // on Entity being set whenever it is read.
                if (IsCalculateIndicativePressure)
                {
                    // With calculation on, this getter writes the derived value straight into the
                    // entity, so no dirty mark and no change notification come from it, and any
                    // value given to the setter is replaced on the next read. The value is
                    // IndicativePressure less one, floored at zero: 12.35 gives 11.35, 0.60 gives
                    // 0, and a missing IndicativePressure counts as 0 and also gives 0.
                    if (IndicativePressure.GetValueOrDefault() - 1 < 0)
                        return Entity.MeanEffectivePressure = 0;
                    else
                        return Entity.MeanEffectivePressure = IndicativePressure - 1;
                }
                else
                    return Entity.MeanEffectivePressure;
            }
        }

        /// <summary>
        /// Gets or sets the object of Ves_PerformanceCylinder.PerformanceId.
        /// </summary>
        public string PerformanceId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.PerformanceId;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnPerformanceIdChanging(ref value);
                    if (!Object.Equals(this.Entity.PerformanceId, value))
                    {
                        this.Entity.PerformanceId = value;
                        this.AddConditionalIsDirty();
                        this.OnPerformanceIdChanged();
                    }

                    RaisePropertyChanged(() => this.PerformanceId);

                }

            }
        }

        /// <summary>
        /// Gets or sets the object of Ves_PerformanceCylinder.PtrId.
        /// </summary>
        public string PtrId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.PtrId;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnPtrIdChanging(ref value);
                    if (!Object.Equals(this.Entity.PtrId, value))
                    {
                        this.Entity.PtrId = value;
                        this.AddConditionalIsDirty();
                        this.OnPtrIdChanged();
                    }

                    RaisePropertyChanged(() => this.PtrId);

                }

            }
        }

        /// <summary>
        /// Gets or sets the property value of Ves_PerformanceCylinder.TcexhaustCorrected.
        /// </summary>
        public decimal? TcexhaustCorrected
        {
            set
            {
                if (Entity != null)
                {
                    this.OnTcexhaustCorrectedChanging(ref value);
                    if (!Object.Equals(this.Entity.TcexhaustCorrected, this.DecimalRoundUp(value)))
                    {
                        this.Entity.TcexhaustCorrected = this.DecimalRoundUp(value);
                        this.AddConditionalIsDirty();
                        this.OnTcexhaustCorrectedChanged();
                    }

                    RaisePropertyChanged(() => this.TcexhaustCorrected);
                }
            }
            get
            {
                return this.Entity == null ? null : this.Entity.TcexhaustCorrected;
            }
        }

        /// <summary>
        /// Gets or sets the property value of Ves_PerformanceCylinder.TscavengeCorrected.
        /// </summary>
        public decimal? TscavengeCorrected
        {
            set
            {
                if (Entity != null)
                {
                    this.OnTscavengeCorrectedChanging(ref value);
                    if (!Object.Equals(this.Entity.TscavengeCorrected, this.DecimalRoundUp(value)))
                    {
                        this.Entity.TscavengeCorrected = this.DecimalRoundUp(value);
                        this.AddConditionalIsDirty();
                        this.OnTscavengeCorrectedChanged();
                    }

                    RaisePropertyChanged(() => this.TscavengeCorrected);
                }
            }
            get
            {
                return this.Entity == null ? null : this.Entity.TscavengeCorrected;
            }
        }

        /// <summary>
        /// Gets or sets the property value of Ves_PerformanceCylinder.CylinderNumber.
        /// </summary>
        public int? CylinderNumber
        {
            set
            {
                if (Entity != null)
                {
                    this.OnCylinderNumberChanging(ref value);
                    // Whole numbers need no rounding, so the raw value is compared and stored.
                    if (!Object.Equals(this.Entity.CylinderNumber, value))
                    {
                        this.Entity.CylinderNumber = value;
                        this.AddConditionalIsDirty();
                        this.OnCylinderNumberChanged();
                    }

                    RaisePropertyChanged(() => this.CylinderNumber);
                }
            }
            get
            {
                return this.Entity == null ? null : this.Entity.CylinderNumber;
            }
        }

        /// <summary>
        /// Gets or sets the property value of Ves_PerformanceCylinder.CylinderVITIndex.
        /// </summary>
        public decimal? CylinderVITIndex
        {
            set
            {
                if (Entity != null)
                {
                    this.OnCylinderVITIndexChanging(ref value);
                    if (!Object.Equals(this.Entity.CylinderVITIndex, this.DecimalRoundUp(value)))
                    {
                        this.Entity.CylinderVITIndex = this.DecimalRoundUp(value);
                        this.AddConditionalIsDirty();
                        this.OnCylinderVITIndexChanged();
                    }

                    RaisePropertyChanged(() => this.CylinderVITIndex);
                }
            }
            get
            {
                return this.Entity == null ? null : this.Entity.CylinderVITIndex;
            }
        }

        /// <summary>
        /// Gets or sets the property value of Ves_PerformanceCylinder.MFIOffset.
        /// </summary>
        public decimal? MFIOffset
        {
            set
            {
                if (Entity != null)
                {
                    this.OnMFIOffsetChanging(ref value);
                    if (!Object.Equals(this.Entity.MFIOffset, this.DecimalRoundUp(value)))
                    {
                        this.Entity.MFIOffset = this.DecimalRoundUp(value);
                        this.AddConditionalIsDirty();
                        this.OnMFIOffsetChanged();
                    }

                    RaisePropertyChanged(() => this.MFIOffset);
                }
            }
            get
            {
                return this.Entity == null ? null : this.Entity.MFIOffset;
            }
        }

        /// <summary>
        /// Gets or sets the property value of Ves_PerformanceCylinder.PFIOffset.
        /// </summary>
        public decimal? PFIOffset
        {
            set
            {
                if (Entity != null)
                {
                    this.OnPFIOffsetChanging(ref value);
                    if (!Object.Equals(this.Entity.PFIOffset, this.DecimalRoundUp(value)))
                    {
                        this.Entity.PFIOffset = this.DecimalRoundUp(value);
                        this.AddConditionalIsDirty();
                        this.OnPFIOffsetChanged();
                    }

                    RaisePropertyChanged(() => this.PFIOffset);
                }
            }
            get
            {
                return this.Entity == null ? null : this.Entity.PFIOffset;
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the VesPerformanceCylinderViewModel class.
        /// </summary>
        /// <param name="entity">The entity that backs this view model.</param>
        /// <param name="context">The context used to retrieve the entity, which provides access to services.</param>
        /// <param name="isStartMarkingDirty">Value indicating whether this view model should
        /// start marking the underlying entity dirty whenever changes are made.  This is true to support
        /// change tracking and the possible use of Save(), in which the entity is only saved to the database
        /// if it is dirty.  When loading data for read-only purposes only, this should be false as you do not
        /// want the object marked dirty.</param>
        public VesPerformanceCylinderViewModel(VesPerformanceCylinder entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Wraps an existing record; the false passed to the base marks it as not new, and
            // dirty marking starts only if isStartMarkingDirty is true.
            this.OnInitialised();
        }

        public VesPerformanceCylinderViewModel(VesPerformanceCylinder entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the VesPerformanceCylinderViewModel class which wraps a new entity.
        /// </summary>
        /// <param name="context">The context used by this view model, which provides access services.</param>
        /// <param name="isStartMarkingDirty">Value indicating whether this view model should
        /// start marking the underlying entity dirty whenever changes are made.  This is true to support
        /// change tracking and the possible use of Save(), in which the entity is only saved to the database
        /// if it is dirty.  When loading data for read-only purposes only, this should be false as you do not
        /// want the object marked dirty.</param>
        public VesPerformanceCylinderViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesPerformanceCylinder(), context, true, isStartMarkingDirty, true)
        {
            // Wraps a fresh record passed to the base as new; OnCreated runs before OnInitialised
            // so creation defaults are in place before shared setup runs.
            this.OnCreated();
            this.OnInitialised();
        }

        private void RaiseValueChanged()
        {
            // The null test keeps the call from throwing when nothing is subscribed, which is
            // always the case after Cleanup.
            if (ValueChanged != null) { ValueChanged(); }
        }

        /// <summary>
        /// Round a decimal value to 2 decimal places and return new decimal value.
        /// </summary>
        /// <param name="value">Input decimal value</param>
        /// <returns>New decimal value</returns>
        private decimal? DecimalRoundUp(decimal? value)
        {
            // Math.Round with no mode rounds halves to the even neighbour, not upward: 2.345 gives
            // 2.34 and 2.355 gives 2.36. Null passes through unchanged, so clearing a field still
            // stores null.
            return value.HasValue ? Math.Round(value.Value, 2) : value;
        }

        /// <summary>
        /// Run when the view model is closed so that internal resources can be cleaned up.
        /// </summary>
        public override void Cleanup()
        {
            // Listeners are dropped before base cleanup so that no index change raised during or
            // after teardown reaches them, and so this view model stops holding references to its
            // subscribers.
            if (ValueChanged != null)
            {
                ValueChanged = null;
            }
            // Base cleanup runs last, after this class's own delegate has been released.
            base.Cleanup();
        }
        partial void OnAreaOfDiagramChanging(ref decimal? value);
        partial void OnAreaOfDiagramChanged();
        partial void OnCompPressureChanging(ref decimal? value);
        partial void OnCompPressureChanged();
        partial void OnCompPressureCorrectedChanging(ref decimal? value);
        partial void OnCompPressureCorrectedChanged();
        partial void OnCylinderIdChanging(ref string value);
        partial void OnCylinderIdChanged();
        partial void OnDeletedChanging(ref bool? value);
        partial void OnDeletedChanged();
        partial void OnExhaustGasTemperatureChanging(ref decimal? value);
        partial void OnExhaustGasTemperatureChanged();
        partial void OnFuelRackChanging(ref decimal? value);
        partial void OnFuelRackChanged();
        partial void OnIndicativePowerChanging(ref decimal? value);
        partial void OnIndicativePowerChanged();
        partial void OnIndicativePressureChanging(ref decimal? value);
        partial void OnIndicativePressureChanged();
        partial void OnJacketCoolingWaterOutletChanging(ref decimal? value);
        partial void OnJacketCoolingWaterOutletChanged();
        partial void OnLengthOfDiagramChanging(ref decimal? value);
        partial void OnLengthOfDiagramChanged();
        partial void OnMaxPressureChanging(ref decimal? value);
        partial void OnMaxPressureChanged();
        partial void OnMaxPressureCorrectedChanging(ref decimal? value);
        partial void OnMaxPressureCorrectedChanged();
        partial void OnMeanEffectivePowerChanging(ref decimal? value);
        partial void OnMeanEffectivePowerChanged();
        partial void OnMeanEffectivePressureChanging(ref decimal? value);
        partial void OnMeanEffectivePressureChanged();
        partial void OnPerformanceIdChanging(ref string value);
        partial void OnPerformanceIdChanged();
        partial void OnPtrIdChanging(ref string value);
        partial void OnPtrIdChanged();
        partial void OnTcexhaustCorrectedChanging(ref decimal? value);
        partial void OnTcexhaustCorrectedChanged();
        partial void OnTscavengeCorrectedChanging(ref decimal? value);
        partial void OnTscavengeCorrectedChanged();
        partial void OnCylinderNumberChanging(ref int? value);
        partial void OnCylinderNumberChanged();
        partial void OnCylinderVITIndexChanging(ref decimal? value);
        partial void OnCylinderVITIndexChanged();
        partial void OnMFIOffsetChanging(ref decimal? value);
        partial void OnMFIOffsetChanged();
        partial void OnPFIOffsetChanging(ref decimal? value);
        partial void OnPFIOffsetChanged();
    }
}
