/*
 * Wraps a trial-cylinder measurement entity for editing, and adds three run properties that are
 * kept only on the view model. Entity-backed setters follow a guarded write-through: nothing
 * happens without an entity, and a Changing hook may rewrite the value. The entity and the dirty
 * mark are touched only when the value differs, and PropertyChanged is raised after every
 * assignment. AddMainEngineTrialCylinderValidations registers upper-bound rules on seven of the
 * measurements. Every IsDirty change is forwarded to the RaiseCommandChangeAction callback, and
 * Cleanup drops that callback.
 */
using System;
using System.Linq;

using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance
{
    public partial class VesPerformanceTrialCylinderViewModel: BaseEntityWrapper<VesPerformanceTrialCylinder>
    {
        /// <summary>
        /// Public callback, typically set by an owning screen, that OnIsDirtyChanged invokes on
        /// each dirty-state change. It can be null, and Cleanup sets it back to null.
        /// </summary>
        public Action RaiseCommandChangeAction;

        /// <summary>
        /// Sets and gets the CompPressure property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public decimal? CompPressure
        {
            // Yields null both when no entity is wrapped and when the entity holds no value, so
            // callers cannot tell the two cases apart.
            get { return this.Entity == null? default(decimal?): Entity.CompPressure; }
            set 
            {
                if (this.Entity != null)
                {
                    // The ref parameter lets a Changing implementation replace the value before it
                    // is compared with the stored one.
                    OnCompPressureChanging(ref value);
                    // For decimal?, null and null are equal, while null and 0 differ. Clearing a
                    // reading to null therefore marks the entity dirty, and re-entering the same
                    // number does not.
                    if(!object.Equals(Entity.CompPressure, value))
                    {
                        Entity.CompPressure = value;
                        AddConditionalIsDirty();
                        OnCompPressureChanged();
                    }
                    // Raised whether or not the value changed, as long as an entity is present.
                    RaisePropertyChanged(() => this.CompPressure);
                }
            }
        }
            
        /// <summary>
        /// Sets and gets the CylinderHeadOutletFwtemp property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public decimal? CylinderHeadOutletFwtemp
        {
            get { return this.Entity == null? default(decimal?): Entity.CylinderHeadOutletFwtemp; }
            set 
            {
                if (this.Entity != null)
                {
                    OnCylinderHeadOutletFwtempChanging(ref value);
                    if(!object.Equals(Entity.CylinderHeadOutletFwtemp, value))
                    {
                        Entity.CylinderHeadOutletFwtemp = value;
                        AddConditionalIsDirty();
                        OnCylinderHeadOutletFwtempChanged();
                    }
                    RaisePropertyChanged(() => this.CylinderHeadOutletFwtemp);
                }
            }
        }
            
        /// <summary>
        /// Sets and gets the Deleted property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool? Deleted
        {
            // A three-state flag: null, false or true. It reads null when no entity is wrapped,
            // and null counts as different from false in the setter's comparison.
            get { return this.Entity == null? default(bool?): Entity.Deleted; }
            set 
            {
                if (this.Entity != null)
                {
                    OnDeletedChanging(ref value);
                    if(!object.Equals(Entity.Deleted, value))
                    {
                        Entity.Deleted = value;
                        AddConditionalIsDirty();
                        OnDeletedChanged();
                    }
                    RaisePropertyChanged(() => this.Deleted);
                }
            }
        }
            
        /// <summary>
        /// Sets and gets the ExhaustGasTemperature property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public decimal? ExhaustGasTemperature
        {
            get { return this.Entity == null? default(decimal?): Entity.ExhaustGasTemperature; }
            set 
            {
                if (this.Entity != null)
                {
                    OnExhaustGasTemperatureChanging(ref value);
                    if(!object.Equals(Entity.ExhaustGasTemperature, value))
                    {
                        Entity.ExhaustGasTemperature = value;
                        AddConditionalIsDirty();
                        OnExhaustGasTemperatureChanged();
                    }
                    RaisePropertyChanged(() => this.ExhaustGasTemperature);
                }
            }
        }
            
        /// <summary>
        /// Sets and gets the FuelRack property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public decimal? FuelRack
        {
            get { return this.Entity == null? default(decimal?): Entity.FuelRack; }
            set 
            {
                if (this.Entity != null)
                {
                    OnFuelRackChanging(ref value);
                    if(!object.Equals(Entity.FuelRack, value))
                    {
                        Entity.FuelRack = value;
                        AddConditionalIsDirty();
                        OnFuelRackChanged();
                    }
                    RaisePropertyChanged(() => this.FuelRack);
                }
            }
        }
            
        /// <summary>
        /// Sets and gets the LpdId property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string LpdId
        {
            // A string identifier with the same write-through rules. Assigning an identical string
            // does not mark the entity dirty.
            get { return this.Entity == null? default(string): Entity.LpdId; }
            set 
            {
                if (this.Entity != null)
                {
                    OnLpdIdChanging(ref value);
                    if(!object.Equals(Entity.LpdId, value))
                    {
                        Entity.LpdId = value;
                        AddConditionalIsDirty();
                        OnLpdIdChanged();
                    }
                    RaisePropertyChanged(() => this.LpdId);
                }
            }
        }
            
        /// <summary>
        /// Sets and gets the MaxPressure property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public decimal? MaxPressure
        {
            get { return this.Entity == null? default(decimal?): Entity.MaxPressure; }
            set 
            {
                if (this.Entity != null)
                {
                    OnMaxPressureChanging(ref value);
                    if(!object.Equals(Entity.MaxPressure, value))
                    {
                        Entity.MaxPressure = value;
                        AddConditionalIsDirty();
                        OnMaxPressureChanged();
                    }
                    RaisePropertyChanged(() => this.MaxPressure);
                }
            }
        }
            
        /// <summary>
        /// Sets and gets the VcpId property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string VcpId
        {
            get { return this.Entity == null? default(string): Entity.VcpId; }
            set 
            {
                if (this.Entity != null)
                {
                    OnVcpIdChanging(ref value);
                    if(!object.Equals(Entity.VcpId, value))
                    {
                        Entity.VcpId = value;
                        AddConditionalIsDirty();
                        OnVcpIdChanged();
                    }
                    RaisePropertyChanged(() => this.VcpId);
                }
            }
        }
            
        /// <summary>
        /// Sets and gets the CylinderNumber property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public int? CylinderNumber
        {
            // Nullable cylinder number. It reads null without an entity, and no validation rule is
            // registered for it.
            get { return this.Entity == null? default(int?): Entity.CylinderNumber; }
            set 
            {
                if (this.Entity != null)
                {
                    OnCylinderNumberChanging(ref value);
                    if(!object.Equals(Entity.CylinderNumber, value))
                    {
                        Entity.CylinderNumber = value;
                        AddConditionalIsDirty();
                        OnCylinderNumberChanged();
                    }
                    RaisePropertyChanged(() => this.CylinderNumber);
                }
            }
        }
            
        /// <summary>
        /// Sets and gets the VITIndex property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public decimal? VITIndex
        {
            // VITIndex is one of the seven values given an upper-bound rule in
            // AddMainEngineTrialCylinderValidations.
            get { return this.Entity == null? default(decimal?): Entity.VITIndex; }
            set 
            {
                if (this.Entity != null)
                {
                    OnVITIndexChanging(ref value);
                    if(!object.Equals(Entity.VITIndex, value))
                    {
                        Entity.VITIndex = value;
                        AddConditionalIsDirty();
                        OnVITIndexChanged();
                    }
                    RaisePropertyChanged(() => this.VITIndex);
                }
            }
        }
            
        /// <summary>
        /// Sets and gets the PtrId property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string PtrId
        {
            get { return this.Entity == null? default(string): Entity.PtrId; }
            set 
            {
                if (this.Entity != null)
                {
                    OnPtrIdChanging(ref value);
                    if(!object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                        OnPtrIdChanged();
                    }
                    RaisePropertyChanged(() => this.PtrId);
                }
            }
        }
            
        /// <summary>
        /// Sets and gets the MFIOffset property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public decimal? MFIOffset
        {
            get { return this.Entity == null? default(decimal?): Entity.MFIOffset; }
            set 
            {
                if (this.Entity != null)
                {
                    OnMFIOffsetChanging(ref value);
                    if(!object.Equals(Entity.MFIOffset, value))
                    {
                        Entity.MFIOffset = value;
                        AddConditionalIsDirty();
                        OnMFIOffsetChanged();
                    }
                    RaisePropertyChanged(() => this.MFIOffset);
                }
            }
        }
            
        /// <summary>
        /// Sets and gets the PFIOffset property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public decimal? PFIOffset
        {
            // PFIOffset also carries the 999999999.99 upper bound once validations are added.
            get { return this.Entity == null? default(decimal?): Entity.PFIOffset; }
            set 
            {
                if (this.Entity != null)
                {
                    OnPFIOffsetChanging(ref value);
                    if(!object.Equals(Entity.PFIOffset, value))
                    {
                        Entity.PFIOffset = value;
                        AddConditionalIsDirty();
                        OnPFIOffsetChanged();
                    }
                    RaisePropertyChanged(() => this.PFIOffset);
                }
            }
        }

        /// <summary>
        /// Held only on the view model and never written to the entity. The shown setter does not
        /// call AddConditionalIsDirty, so it does not feed the entity's dirty tracking.
        /// </summary>
        private string _runIdentifier;
        public string RunIdentifier
        {
            get
            {
                return _runIdentifier;
            }
            set
            {
                Set(() => RunIdentifier, ref _runIdentifier, value);
            }
        }


        /// <summary>
        /// Run position kept on the view model only. It starts at 0 until assigned.
        /// </summary>
        private int _runIndex;
        public int RunIndex
        {
            get
            {
                return _runIndex;
            }
            set
            {
                Set(() => RunIndex, ref _runIndex, value);
            }
        }

        /// <summary>
        /// Starts false until an owner sets it. Like the other run properties, it lives outside the
        /// entity.
        /// </summary>
        private bool _isRunApplicable;
        public bool IsRunApplicable
        {
            get
            {
                return _isRunApplicable;
            }
            set
            {
                Set(() => IsRunApplicable, ref _isRunApplicable, value);
            }
        }

        /// <summary>
        /// Wraps an existing entity and starts dirty marking by default by passing true.
        /// </summary>
        public VesPerformanceTrialCylinderViewModel(VesPerformanceTrialCylinder entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity, passing false as the third base argument. It runs
        /// OnInitialised but not OnCreated.
        /// </summary>
        public VesPerformanceTrialCylinderViewModel(VesPerformanceTrialCylinder entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates a new entity with dirty marking on by default.
        /// </summary>
        public VesPerformanceTrialCylinderViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the VesPerformanceTrialCylinderViewModel class. 
        /// </summary>
        public VesPerformanceTrialCylinderViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesPerformanceTrialCylinder(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs only when a fresh entity was built here, and always before
            // OnInitialised.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Registers one upper-bound rule for each of seven nullable measurements. When rules are
        /// already present, ResetValidation is called first, so a repeat call starts from that
        /// reset rather than stacking new rules on top of the old ones.
        /// </summary>
        public void AddMainEngineTrialCylinderValidations()
        {
            if (ValidationRules != null && ValidationRules.Any())
                ResetValidation();

            // Each rule returns an empty string when the value is valid and a message otherwise.
            // Null passes, exactly 999999999.99 passes, and 1000000000 fails with "Value exceeds
            // 999999999.99." There is no lower bound, so negative values pass. The limit in the
            // message is formatted from a double, using the current culture.
            AddPropertyValidation<decimal?>(() => MaxPressure, () => MaxPressure.HasValue && MaxPressure.Value > 999999999.99m ? string.Format("Value exceeds {0}.", 999999999.99) : string.Empty);
            AddPropertyValidation<decimal?>(() => CompPressure, () => CompPressure.HasValue && CompPressure.Value > 999999999.99m ? string.Format("Value exceeds {0}.", 999999999.99) : string.Empty);
            AddPropertyValidation<decimal?>(() => FuelRack, () => FuelRack.HasValue && FuelRack.Value > 999999999.99m ? string.Format("Value exceeds {0}.", 999999999.99) : string.Empty);
            AddPropertyValidation<decimal?>(() => ExhaustGasTemperature, () => ExhaustGasTemperature.HasValue && ExhaustGasTemperature.Value > 999999999.99m ? string.Format("Value exceeds {0}.", 999999999.99) : string.Empty);
            AddPropertyValidation<decimal?>(() => VITIndex, () => VITIndex.HasValue && VITIndex.Value > 999999999.99m ? string.Format("Value exceeds {0}.", 999999999.99) : string.Empty);
            AddPropertyValidation<decimal?>(() => MFIOffset, () => MFIOffset.HasValue && MFIOffset.Value > 999999999.99m ? string.Format("Value exceeds {0}.", 999999999.99) : string.Empty);
            // CylinderHeadOutletFwtemp, CylinderNumber, Deleted and the string identifiers get no
            // rule from this method.
            AddPropertyValidation<decimal?>(() => PFIOffset, () => PFIOffset.HasValue && PFIOffset.Value > 999999999.99m ? string.Format("Value exceeds {0}.", 999999999.99) : string.Empty);
        }

        /// <summary>
        /// Invokes the owner's callback before the base handling, so the owner can refresh things
        /// such as command states on every dirty-state change.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            // The null check lets the view model work without an owner, and after Cleanup has
            // cleared the callback.
            if (RaiseCommandChangeAction != null)
            {
                RaiseCommandChangeAction();
            }

            base.OnIsDirtyChanged();
        }

        /// <summary>
        /// Drops the callback so the owner is no longer called, or referenced, once this view model
        /// is cleaned up. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (RaiseCommandChangeAction != null)
            {
                RaiseCommandChangeAction = null;
            }

            base.Cleanup();
        }
        /// <summary>
        /// Hook declarations for the setters above. The Changing variants take the value by ref and
        /// may rewrite it. Hooks that are never implemented do nothing, and their calls disappear.
        /// </summary>
        partial void OnCompPressureChanging(ref decimal? value);
        partial void OnCompPressureChanged();
        partial void OnCylinderHeadOutletFwtempChanging(ref decimal? value);
        partial void OnCylinderHeadOutletFwtempChanged();
        partial void OnDeletedChanging(ref bool? value);
        partial void OnDeletedChanged();
        partial void OnExhaustGasTemperatureChanging(ref decimal? value);
        partial void OnExhaustGasTemperatureChanged();
        partial void OnFuelRackChanging(ref decimal? value);
        partial void OnFuelRackChanged();
        partial void OnLpdIdChanging(ref string value);
        partial void OnLpdIdChanged();
        partial void OnMaxPressureChanging(ref decimal? value);
        partial void OnMaxPressureChanged();
        partial void OnVcpIdChanging(ref string value);
        partial void OnVcpIdChanged();
        partial void OnCylinderNumberChanging(ref int? value);
        partial void OnCylinderNumberChanged();
        partial void OnVITIndexChanging(ref decimal? value);
        partial void OnVITIndexChanged();
        partial void OnPtrIdChanging(ref string value);
        partial void OnPtrIdChanged();
        partial void OnMFIOffsetChanging(ref decimal? value);
        partial void OnMFIOffsetChanged();
        partial void OnPFIOffsetChanging(ref decimal? value);
        partial void OnPFIOffsetChanged();
    }
}
