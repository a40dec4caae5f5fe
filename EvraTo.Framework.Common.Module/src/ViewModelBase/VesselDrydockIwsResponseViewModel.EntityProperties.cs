/*
 * Exposes a VesselDrydockIwsResponse entity to the view through properties that read from the
 * entity and write back into it. Each entity-backed setter ignores writes while Entity is null. It
 * marks the wrapper dirty through AddConditionalIsDirty only when the value differs, and it raises
 * PropertyChanged either way. From VdiId onward, setters also pass the value through a Changing
 * hook before comparing it and call a Changed hook after storing it. VesselId is the only property
 * held in the view model itself, and CanViewYardDetails reports whether a yard id is present.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselDrydockIwsResponseViewModel : BaseEntityWrapper<VesselDrydockIwsResponse>
    {

        #region Private Members
        
        #endregion
        
        #region Dynamic Properties
        
        /// <summary>
        /// Getter and setter both go to Entity; with no entity the getter yields null and the
        /// setter drops the value without raising any notification.
        /// </summary>
        public string VesselMaintenanceTypeId
        {
            get { return this.Entity != null ? this.Entity.VesselMaintenanceTypeId : null; }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals handles null on either side, so setting null over null or "A"
                    // over "A" leaves the dirty state alone, while null to "A" marks it.
                    if (!object.Equals(this.Entity.VesselMaintenanceTypeId, value))
                    {
                        this.Entity.VesselMaintenanceTypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised outside the equality check, so bindings are notified even when the
                    // assigned value equals the stored one.
                    this.RaisePropertyChanged(() => VesselMaintenanceTypeId);
                }
            }
        }
        
        public string VesselMaintenanceType
        {
            get { return this.Entity != null ? this.Entity.VesselMaintenanceType : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselMaintenanceType, value))
                    {
                        this.Entity.VesselMaintenanceType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesselMaintenanceType);
                }
            }
        }
        
        public EvraTo.Contracts.DtoClasses.VesselDryDockIwsdetail NextEventDetail
        {
            get { return this.Entity != null ? this.Entity.NextEventDetail : null; }
            set
            {
                if (this.Entity != null)
                {
                    // The DTO is compared with its own Equals, so assigning the same instance
                    // again counts as no change and does not mark the wrapper dirty.
                    if (!object.Equals(this.Entity.NextEventDetail, value))
                    {
                        this.Entity.NextEventDetail = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => NextEventDetail);
                }
            }
        }
        
        public EvraTo.Contracts.DtoClasses.VesselDryDockIwsdetail PreviousEventDetail
        {
            get { return this.Entity != null ? this.Entity.PreviousEventDetail : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PreviousEventDetail, value))
                    {
                        this.Entity.PreviousEventDetail = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PreviousEventDetail);
                }
            }
        }
        
        public string VdiId
        {
            get { return this.Entity != null ? this.Entity.VdiId : null; }
            set
            {
                if (this.Entity != null)
                {
                    // The Changing hook takes the value by ref and runs before the comparison, so
                    // any replacement it makes is what gets compared, stored and announced.
                    OnVdiIdChanging(ref value);
                    if (!object.Equals(this.Entity.VdiId, value))
                    {
                        this.Entity.VdiId = value;
                        this.AddConditionalIsDirty();
                        // The Changed hook runs only after the entity holds the new value and
                        // dirtiness is recorded, and never when the value was equal.
                        OnVdiIdChanged();
                    }
                    this.RaisePropertyChanged(() => VdiId);
                }
            }
        }
        
        public string CpoId
        {
            get { return this.Entity != null ? this.Entity.CpoId : null; }
            set
            {
                if (this.Entity != null)
                {
                    OnCpoIdChanging(ref value);
                    if (!object.Equals(this.Entity.CpoId, value))
                    {
                        this.Entity.CpoId = value;
                        this.AddConditionalIsDirty();
                        OnCpoIdChanged();
                    }
                    this.RaisePropertyChanged(() => CpoId);
                }
            }
        }
        
        public string YardName
        {
            get { return this.Entity != null ? this.Entity.YardName : null; }
            set
            {
                if (this.Entity != null)
                {
                    OnYardNameChanging(ref value);
                    if (!object.Equals(this.Entity.YardName, value))
                    {
                        this.Entity.YardName = value;
                        this.AddConditionalIsDirty();
                        OnYardNameChanged();
                    }
                    this.RaisePropertyChanged(() => YardName);
                }
            }
        }
        
        public string CmpIdYard
        {
            get { return this.Entity != null ? this.Entity.CmpIdYard : null; }
            set
            {
                if (this.Entity != null)
                {
                    OnCmpIdYardChanging(ref value);
                    if (!object.Equals(this.Entity.CmpIdYard, value))
                    {
                        this.Entity.CmpIdYard = value;
                        this.AddConditionalIsDirty();
                        OnCmpIdYardChanged();
                    }
                    this.RaisePropertyChanged(() => CmpIdYard);
                }
            }
        }
        
        public string YrdId
        {
            get { return this.Entity != null ? this.Entity.YrdId : null; }
            set
            {
                if (this.Entity != null)
                {
                    OnYrdIdChanging(ref value);
                    if (!object.Equals(this.Entity.YrdId, value))
                    {
                        this.Entity.YrdId = value;
                        this.AddConditionalIsDirty();
                        OnYrdIdChanged();
                    }
                    this.RaisePropertyChanged(() => YrdId);
                }
            }
        }
        
        public string VdiRemark
        {
            get { return this.Entity != null ? this.Entity.VdiRemark : null; }
            set
            {
                if (this.Entity != null)
                {
                    OnVdiRemarkChanging(ref value);
                    if (!object.Equals(this.Entity.VdiRemark, value))
                    {
                        this.Entity.VdiRemark = value;
                        this.AddConditionalIsDirty();
                        OnVdiRemarkChanged();
                    }
                    this.RaisePropertyChanged(() => VdiRemark);
                }
            }
        }
        
        /// <summary>
        /// Held in a view model field rather than on Entity; MvvmLight's Set stores it and raises
        /// PropertyChanged only when the value differs, and it never calls AddConditionalIsDirty,
        /// so changing it does not make the wrapper dirty.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }
        
        #endregion
        
        #region Constructors
        
        /// <summary>
        /// Wraps an existing entity, with isStartMarkingDirty defaulting to true.
        /// </summary>
        public VesselDrydockIwsResponseViewModel(VesselDrydockIwsResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }
        
        /// <summary>
        /// Passes false as the third base argument, where the context-only overload below passes
        /// true together with a freshly created entity.
        /// </summary>
        public VesselDrydockIwsResponseViewModel(VesselDrydockIwsResponse entity, INavigationContext context, bool isStartMarkingDirty) : base (entity, context, false, isStartMarkingDirty, true)
        {
        }
        
        public VesselDrydockIwsResponseViewModel(INavigationContext context) : this(context, true)
        {
        }
        
        /// <summary>
        /// Builds a new, empty VesselDrydockIwsResponse as the wrapped entity, so property setters
        /// store values instead of discarding them.
        /// </summary>
        public VesselDrydockIwsResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base (new VesselDrydockIwsResponse(), context, true, isStartMarkingDirty, true)
        {
        }
        
        /// <summary>
        /// Supplies no entity or context of its own; while Entity is null, every entity-backed
        /// property reads null and discards writes.
        /// </summary>
        public VesselDrydockIwsResponseViewModel()
        {
            // hack due to XamlParser bug.
        }
        
        #endregion
        
        #region Methods
        
        /// <summary>
        /// Changing methods receive the incoming value by ref before it is compared, and Changed
        /// methods run after a real change; with these empty bodies, values pass through untouched.
        /// </summary>
        private void OnYardNameChanged() { }
        private void OnYardNameChanging(ref string value) { }
        private void OnCmpIdYardChanged() { }
        private void OnCmpIdYardChanging(ref string value) { }
        private void OnStartDateChanged() { }
        private void OnStartDateChanging(ref DateTime? value) { }
        private void OnVdiIdChanged() { }
        private void OnCpoIdChanged() { }
        private void OnVdiIdChanging(ref string value) { }
        private void OnCpoIdChanging(ref string value) { }
        private void OnYrdIdChanged() { }
        private void OnYrdIdChanging(ref string value) { }
        private void OnVdiRemarkChanged() { }
        private void OnVdiRemarkChanging(ref string value) { }
        private void OnEndDateChanged() { }
        private void OnEndDateChanging(ref DateTime? value) { }
        
        /// <summary>
        /// True only when YrdId holds a non-whitespace character: null, "" and "  " all give false.
        /// With no entity YrdId reads null, so the result is false.
        /// </summary>
        private bool CanViewYardDetails()
        {
            return !string.IsNullOrWhiteSpace(YrdId);
        }
        #endregion
    }
}
