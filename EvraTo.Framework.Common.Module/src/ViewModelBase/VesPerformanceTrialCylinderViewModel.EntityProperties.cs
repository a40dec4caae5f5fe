/*
 * Exposes the LpdId and VcpId strings of a VesPerformanceTrialCylinder model as bindable
 * properties that read and write through the wrapped entity. Each setter lets a public Changing
 * hook adjust the value by reference, then writes and calls AddIsDirty only when object.Equals
 * reports a difference, and then calls the Changed hook. It raises a notification on every
 * assignment made while an entity is present. The constructors either wrap a supplied entity or
 * build a new one, running OnCreated before OnInitialised in the latter case, and the other public
 * hook pairs have empty bodies.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using VesPerformanceTrialCylinder = EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance.VesPerformanceTrialCylinder;

namespace EvraTo.Framework.Common.Module.ViewModelBase 
{
    public partial class VesPerformanceTrialCylinderViewModel : BaseEntityWrapper<VesPerformanceTrialCylinder>
    {

        #region Public Properties

        public string LpdId
        {
            get { return Entity != null ? Entity.LpdId : null; }
            set
            {
                // Without an entity the assignment is ignored entirely, with no dirty mark and no
                // notification.
                if (Entity != null)
                {
                    OnLpdIdChanging(ref value);
                    if (!object.Equals(Entity.LpdId, value))
                    {
                        Entity.LpdId = value;
                        // Unlike StaffDetailViewModel, which calls AddConditionalIsDirty, this
                        // wrapper calls AddIsDirty on each real change.
                        AddIsDirty();
                        OnLpdIdChanged();
                    }
                    // Raised even when the new value equals the stored one, as long as an entity
                    // is wrapped.
                    this.RaisePropertyChanged(() => LpdId);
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
        /// Passes false as the third of four base arguments, against true in the creating
        /// constructor; only OnInitialised runs on this path.
        /// </summary>
        public VesPerformanceTrialCylinderViewModel(VesPerformanceTrialCylinder entity, INavigationContext context)
            : base(entity, context, false, true)
        {
            OnInitialised();
        }

        public VesPerformanceTrialCylinderViewModel(INavigationContext context)
            : base(new VesPerformanceTrialCylinder(), context, true, true)
        {
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// Runs no hook and relies on the base parameterless constructor for Entity.
        /// </summary>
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
        /// These hooks are public, unlike the private ones in StaffDetailViewModel, so code outside
        /// the class can call them; the nullable types let a hook set null by reference.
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
        #endregion
    }
}
