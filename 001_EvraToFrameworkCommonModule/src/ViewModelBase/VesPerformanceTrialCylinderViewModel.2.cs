using System;
using EvraTo.Contracts.DtoClasses.VesselPerformanceTrialTypes.VesselPerformanceTrialLoadPointDetailTypes;
using EvraTo.DataServices.Interfaces.Services;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using VesPerformanceTrialCylinder = EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance.VesPerformanceTrialCylinder;

namespace EvraTo.Framework.Common.Module.ViewModelBase 
{
    /// <summary>
    /// Screen wrapper over one VesPerformanceTrialCylinder. Unlike StaffDetailViewModel, its
    /// setters call AddIsDirty, and its constructors take no flag for when dirty marking starts.
    /// </summary>
    public class VesPerformanceTrialCylinderViewModel : BaseEntityWrapper<VesPerformanceTrialCylinder>
    {
        /// <summary>
        /// This is a public field, so any holder can replace or clear the subscribers. It is
        /// invoked through ValueChanges.
        /// </summary>
        public Action ValueChanged;
        #region Public Properties
        public decimal? CompPressure
        {
            // For the nullable readings the default is null, so a missing Entity reads the same as
            // an empty reading.
            get { return Entity != null ? Entity.CompPressure : default; }
            set
            {
                if (Entity != null)
                {
                    OnCompPressureChanging(ref value);
                    // Both sides box to a decimal or null, and decimal equality is numeric.
                    // Entering 12.50 over a stored 12.5 therefore counts as no change: the entity
                    // keeps 12.5 and the row is not marked dirty.
                    if (!object.Equals(Entity.CompPressure, value))
                    {
                        Entity.CompPressure = value;
                        AddIsDirty();
                        OnCompPressureChanged();
                    }
                    // Raised even when the comparison found no change, so the screen re-reads the
                    // stored value.
                    this.RaisePropertyChanged(() => CompPressure);
                }
            }
        }

        public decimal? CylinderHeadOutletFwtemp
        {
            get { return Entity != null ? Entity.CylinderHeadOutletFwtemp : default; }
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
                    this.RaisePropertyChanged(() => CylinderHeadOutletFwtemp);
                }
            }
        }

        /// <summary>
        /// Holds three states: null, true or false. Null is also what is reported when there is no
        /// Entity.
        /// </summary>
        public bool? Deleted
        {
            get { return Entity != null ? Entity.Deleted : default; }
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
                    this.RaisePropertyChanged(() => Deleted);
                }
            }
        }

        public decimal? ExhaustGasTemperature
        {
            get { return Entity != null ? Entity.ExhaustGasTemperature : default; }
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
                    this.RaisePropertyChanged(() => ExhaustGasTemperature);
                }
            }
        }

        public decimal? FuelRack
        {
            get { return Entity != null ? Entity.FuelRack : default; }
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
                    this.RaisePropertyChanged(() => FuelRack);
                }
            }
        }

        public string LpdId
        {
            get { return Entity != null ? Entity.LpdId : null; }
            set
            {
                if (Entity != null)
                {
                    OnLpdIdChanging(ref value);
                    // Ordinal, case-sensitive comparison, so ids differing only in letter case
                    // count as a change.
                    if (!object.Equals(Entity.LpdId, value))
                    {
                        Entity.LpdId = value;
                        AddIsDirty();
                        OnLpdIdChanged();
                    }
                    this.RaisePropertyChanged(() => LpdId);
                }
            }
        }

        public decimal? MaxPressure
        {
            get { return Entity != null ? Entity.MaxPressure : default; }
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
                    this.RaisePropertyChanged(() => MaxPressure);
                }
            }
        }

        public string VcpId
        {
            get { return Entity != null ? Entity.VcpId : null; }
            set
            {
                if (Entity != null)
                {
                    OnVcpIdChanging(ref value);
                    if (!object.Equals(Entity.VcpId, value))
                    {
                        Entity.VcpId = value;
                        AddIsDirty();
                        OnVcpIdChanged();
                    }
                    this.RaisePropertyChanged(() => VcpId);
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Wraps an existing entity. The third base argument is false here and true when the
        /// constructor creates the entity itself.
        /// </summary>
        public VesPerformanceTrialCylinderViewModel(VesPerformanceTrialCylinder entity, INavigationContext context)
            : base(entity, context, false, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// OnCreated runs only for a newly created entity, and before OnInitialised.
        /// </summary>
        public VesPerformanceTrialCylinderViewModel(INavigationContext context)
            : base(new VesPerformanceTrialCylinder(), context, true, true)
        {
            OnCreated();
            OnInitialised();
        }
        public VesPerformanceTrialCylinderViewModel()
        {
        }
        public void OnCreated()
        {
        }
        public void OnInitialised()
        {
        }
        #endregion

        #region On Changing/Ed Methods
        #region CompPressure
        /// <summary>
        /// These hooks are public, so outside code can call them directly. The Changing hooks take
        /// the value by ref and may replace it before the comparison.
        /// </summary>
        public void OnCompPressureChanging(ref decimal? value) { }
        public void OnCompPressureChanged() { }
        #endregion

        #region CylinderHeadOutletFwtemp
        public void OnCylinderHeadOutletFwtempChanging(ref decimal? value) { }
        public void OnCylinderHeadOutletFwtempChanged() { }
        #endregion

        #region Deleted
        public void OnDeletedChanging(ref bool? value) { }
        public void OnDeletedChanged() { }
        #endregion

        #region ExhaustGasTemperature
        public void OnExhaustGasTemperatureChanging(ref decimal? value) { }
        public void OnExhaustGasTemperatureChanged() { }
        #endregion

        #region FuelRack
        public void OnFuelRackChanging(ref decimal? value) { }
        public void OnFuelRackChanged() { }
        #endregion

        #region LpdId
        public void OnLpdIdChanging(ref string value) { }
        public void OnLpdIdChanged() { }
        #endregion

        #region MaxPressure
        public void OnMaxPressureChanging(ref decimal? value) { }
        public void OnMaxPressureChanged() { }
        #endregion

        #region VcpId
        public void OnVcpIdChanging(ref string value) { }
        public void OnVcpIdChanged() { }
        #endregion


        /// <summary>
        /// Invokes the ValueChanged subscribers and does nothing when none are attached.
        /// </summary>
        public void ValueChanges()
        {
            if (ValueChanged != null)
            {
                ValueChanged();
            }
        }
        #endregion
    }
}
