/*
 * Exposes the fields of a work order history response entity as bindable properties that read and
 * write straight through to the entity held by the base wrapper. Each entity-backed setter runs a
 * private Changing hook that may rewrite the incoming value, and writes only when the value really
 * differs. After a write it flags the wrapper dirty through the base class and runs a Changed
 * hook, then raises a property-change notification. IsAlreadyMapped, IsDeleted and VesselName keep
 * their values in fields of this class rather than on the entity, and of these only IsDeleted
 * marks the wrapper dirty and notifies an external callback. The constructors decide whether a new
 * entity is created and whether dirty tracking starts at once; the vessel constructor runs neither
 * OnCreated nor OnInitialised.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using Action = System.Action;
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance
{
    public partial class WorkOrderHistoryResponseViewModel : BaseEntityWrapper<EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance.WorkOrderHistoryResponse>
    {

        #region Class Members...
        /// <summary>
        /// Flag held in a field of the view model, not on the entity, so setting it never changes
        /// the entity and never marks the wrapper dirty.
        /// </summary>
        public bool IsAlreadyMapped
        {
            get { return _isAlreadyMapped; }
            // MvvmLight's Set assigns the field and raises PropertyChanged only when the new value
            // differs from the current one, so assigning the same flag again is silent.
            set { Set(() => IsAlreadyMapped, ref _isAlreadyMapped, value); }
        }

        public string WorkOrderHistoryId
        {
            get
            {
                // With no wrapped entity the getter yields null instead of throwing, so bindings
                // can be evaluated before an entity is attached.
                return base.Entity != null ? base.Entity.WorkOrderHistoryId : default(string);
            }
            set 
            {
                // A set while the entity is null is dropped silently: no hook runs, nothing is
                // marked dirty and no notification is raised.
                if (base.Entity != null)
                {
                    // The hook receives the value by reference, so it could replace it before the
                    // comparison below; the hook body is empty, so the value currently passes
                    // through unchanged.
                    OnWorkOrderHistoryIdChanging(ref value);
                    // object.Equals accepts null on either side, so null over null counts as no
                    // change. Only a real change writes the entity, calls AddConditionalIsDirty
                    // and then the Changed hook. For example, setting "A" over "A" skips all
                    // three, while setting "B" over "A" runs them in that order.
                    if (!object.Equals(base.Entity.WorkOrderHistoryId, value))  { base.Entity.WorkOrderHistoryId = value; base.AddConditionalIsDirty(); OnWorkOrderHistoryIdChanged(); }
                    // Raised even when the value was equal and nothing was written, so every set
                    // that gets past the null guard refreshes bindings; the expression form names
                    // the property without a string literal.
                    RaisePropertyChanged(() => this.WorkOrderHistoryId);
                    
                }
            }
        }
        

        /// <summary>
        /// Same pass-through pattern as WorkOrderHistoryId: null-entity guard, Changing hook,
        /// equality check, write with conditional dirty marking, Changed hook, then an
        /// unconditional notification.
        /// </summary>
        public string WorkOrderId
        {
            get
            {
                return base.Entity != null ? base.Entity.WorkOrderId : default(string);
            }
            set 
            {
                if (base.Entity != null)
                {
                    OnWorkOrderIdChanging(ref value);
                    // The entity is written before AddConditionalIsDirty is called, so the base
                    // class dirty bookkeeping runs with the new value already stored.
                    if (!object.Equals(base.Entity.WorkOrderId, value))  { base.Entity.WorkOrderId = value; base.AddConditionalIsDirty(); OnWorkOrderIdChanged(); }
                    RaisePropertyChanged(() => this.WorkOrderId);
                    
                }
            }
        }

        /// <summary>
        /// Same pass-through pattern; a null entity makes the getter return null and the setter a
        /// no-op.
        /// </summary>
        public string ScheduleTaskId
        {
            get
            {
                return base.Entity != null ? base.Entity.ScheduleTaskId : default(string);
            }
            set 
            {
                if (base.Entity != null)
                {
                    OnScheduleTaskIdChanging(ref value);
                    if (!object.Equals(base.Entity.ScheduleTaskId, value))  { base.Entity.ScheduleTaskId = value; base.AddConditionalIsDirty(); OnScheduleTaskIdChanged(); }
                    RaisePropertyChanged(() => this.ScheduleTaskId);
                    
                }
            }
        }

        /// <summary>
        /// ComponentId and ComponentName are separate entity fields; setting one never updates the
        /// other, so callers must keep the pair consistent themselves.
        /// </summary>
        public string ComponentId
        {
            get
            {
                return base.Entity != null ? base.Entity.ComponentId : default(string);
            }
            set 
            {
                if (base.Entity != null)
                {
                    OnComponentIdChanging(ref value);
                    if (!object.Equals(base.Entity.ComponentId, value))  { base.Entity.ComponentId = value; base.AddConditionalIsDirty(); OnComponentIdChanged(); }
                    RaisePropertyChanged(() => this.ComponentId);
                    
                }
            }
        }

        /// <summary>
        /// Same pattern as ComponentId; the name is written as given, with no lookup against the
        /// id.
        /// </summary>
        public string ComponentName
        {
            get
            {
                return base.Entity != null ? base.Entity.ComponentName : default(string);
            }
            set 
            {
                if (base.Entity != null)
                {
                    OnComponentNameChanging(ref value);
                    if (!object.Equals(base.Entity.ComponentName, value))  { base.Entity.ComponentName = value; base.AddConditionalIsDirty(); OnComponentNameChanged(); }
                    RaisePropertyChanged(() => this.ComponentName);
                    
                }
            }
        }

        /// <summary>
        /// JobId and JobName, like the component pair, are stored independently of each other.
        /// </summary>
        public string JobId
        {
            get
            {
                return base.Entity != null ? base.Entity.JobId : default(string);
            }
            set 
            {
                if (base.Entity != null)
                {
                    OnJobIdChanging(ref value);
                    if (!object.Equals(base.Entity.JobId, value))  { base.Entity.JobId = value; base.AddConditionalIsDirty(); OnJobIdChanged(); }
                    RaisePropertyChanged(() => this.JobId);
                    
                }
            }
        }

        /// <summary>
        /// Same pass-through pattern; setting an equal name still raises PropertyChanged but does
        /// not mark the wrapper dirty.
        /// </summary>
        public string JobName
        {
            get
            {
                return base.Entity != null ? base.Entity.JobName : default(string);
            }
            set 
            {
                if (base.Entity != null)
                {
                    OnJobNameChanging(ref value);
                    if (!object.Equals(base.Entity.JobName, value))  { base.Entity.JobName = value; base.AddConditionalIsDirty(); OnJobNameChanged(); }
                    RaisePropertyChanged(() => this.JobName);
                    
                }
            }
        }

        /// <summary>
        /// Short code and description of the department are two independent entity fields with
        /// their own hooks.
        /// </summary>
        public string DepartmentShortCode
        {
            get
            {
                return base.Entity != null ? base.Entity.DepartmentShortCode : default(string);
            }
            set 
            {
                if (base.Entity != null)
                {
                    OnDepartmentShortCodeChanging(ref value);
                    if (!object.Equals(base.Entity.DepartmentShortCode, value))  { base.Entity.DepartmentShortCode = value; base.AddConditionalIsDirty(); OnDepartmentShortCodeChanged(); }
                    RaisePropertyChanged(() => this.DepartmentShortCode);
                    
                }
            }
        }

        /// <summary>
        /// Same pattern as DepartmentShortCode.
        /// </summary>
        public string DepartmentDescription
        {
            get
            {
                return base.Entity != null ? base.Entity.DepartmentDescription : default(string);
            }
            set 
            {
                if (base.Entity != null)
                {
                    OnDepartmentDescriptionChanging(ref value);
                    if (!object.Equals(base.Entity.DepartmentDescription, value))  { base.Entity.DepartmentDescription = value; base.AddConditionalIsDirty(); OnDepartmentDescriptionChanged(); }
                    RaisePropertyChanged(() => this.DepartmentDescription);
                    
                }
            }
        }

        /// <summary>
        /// Rank short code and description are stored separately; neither setter derives the other.
        /// </summary>
        public string ResponsibleRankShortCode
        {
            get
            {
                return base.Entity != null ? base.Entity.ResponsibleRankShortCode : default(string);
            }
            set 
            {
                if (base.Entity != null)
                {
                    OnResponsibleRankShortCodeChanging(ref value);
                    if (!object.Equals(base.Entity.ResponsibleRankShortCode, value))  { base.Entity.ResponsibleRankShortCode = value; base.AddConditionalIsDirty(); OnResponsibleRankShortCodeChanged(); }
                    RaisePropertyChanged(() => this.ResponsibleRankShortCode);
                    
                }
            }
        }

        public string ResponsibleRankDescription
        {
            get
            {
                return base.Entity != null ? base.Entity.ResponsibleRankDescription : default(string);
            }
            set 
            {
                if (base.Entity != null)
                {
                    OnResponsibleRankDescriptionChanging(ref value);
                    if (!object.Equals(base.Entity.ResponsibleRankDescription, value))  { base.Entity.ResponsibleRankDescription = value; base.AddConditionalIsDirty(); OnResponsibleRankDescriptionChanged(); }
                    RaisePropertyChanged(() => this.ResponsibleRankDescription);
                    
                }
            }
        }

        /// <summary>
        /// Job type short code and description follow the same independent pair pattern as
        /// department and rank.
        /// </summary>
        public string JobTypeShortCode
        {
            get
            {
                return base.Entity != null ? base.Entity.JobTypeShortCode : default(string);
            }
            set 
            {
                if (base.Entity != null)
                {
                    OnJobTypeShortCodeChanging(ref value);
                    if (!object.Equals(base.Entity.JobTypeShortCode, value))  { base.Entity.JobTypeShortCode = value; base.AddConditionalIsDirty(); OnJobTypeShortCodeChanged(); }
                    RaisePropertyChanged(() => this.JobTypeShortCode);
                    
                }
            }
        }

        public string JobTypeDescription
        {
            get
            {
                return base.Entity != null ? base.Entity.JobTypeDescription : default(string);
            }
            set 
            {
                if (base.Entity != null)
                {
                    OnJobTypeDescriptionChanging(ref value);
                    if (!object.Equals(base.Entity.JobTypeDescription, value))  { base.Entity.JobTypeDescription = value; base.AddConditionalIsDirty(); OnJobTypeDescriptionChanged(); }
                    RaisePropertyChanged(() => this.JobTypeDescription);
                    
                }
            }
        }

        /// <summary>
        /// WorkOrderStatusId and WorkOrderStatus are stored independently, so changing the id here
        /// does not update the status text.
        /// </summary>
        public string WorkOrderStatusId
        {
            get
            {
                return base.Entity != null ? base.Entity.WorkOrderStatusId : default(string);
            }
            set 
            {
                if (base.Entity != null)
                {
                    OnWorkOrderStatusIdChanging(ref value);
                    if (!object.Equals(base.Entity.WorkOrderStatusId, value))  { base.Entity.WorkOrderStatusId = value; base.AddConditionalIsDirty(); OnWorkOrderStatusIdChanged(); }
                    RaisePropertyChanged(() => this.WorkOrderStatusId);
                    
                }
            }
        }

        /// <summary>
        /// Same pass-through pattern as WorkOrderStatusId.
        /// </summary>
        public string WorkOrderStatus
        {
            get
            {
                return base.Entity != null ? base.Entity.WorkOrderStatus : default(string);
            }
            set 
            {
                if (base.Entity != null)
                {
                    OnWorkOrderStatusChanging(ref value);
                    if (!object.Equals(base.Entity.WorkOrderStatus, value))  { base.Entity.WorkOrderStatus = value; base.AddConditionalIsDirty(); OnWorkOrderStatusChanged(); }
                    RaisePropertyChanged(() => this.WorkOrderStatus);
                    
                }
            }
        }

        /// <summary>
        /// Same pass-through pattern; a null description compared with a null entity value counts
        /// as unchanged.
        /// </summary>
        public string WorkOrderDescription
        {
            get
            {
                return base.Entity != null ? base.Entity.WorkOrderDescription : default(string);
            }
            set 
            {
                if (base.Entity != null)
                {
                    OnWorkOrderDescriptionChanging(ref value);
                    if (!object.Equals(base.Entity.WorkOrderDescription, value))  { base.Entity.WorkOrderDescription = value; base.AddConditionalIsDirty(); OnWorkOrderDescriptionChanged(); }
                    RaisePropertyChanged(() => this.WorkOrderDescription);
                    
                }
            }
        }

        /// <summary>
        /// Same pass-through pattern for this identifier.
        /// </summary>
        public string PmsLibraryPjbId
        {
            get
            {
                return base.Entity != null ? base.Entity.PmsLibraryPjbId : default(string);
            }
            set 
            {
                if (base.Entity != null)
                {
                    OnPmsLibraryPjbIdChanging(ref value);
                    if (!object.Equals(base.Entity.PmsLibraryPjbId, value))  { base.Entity.PmsLibraryPjbId = value; base.AddConditionalIsDirty(); OnPmsLibraryPjbIdChanged(); }
                    RaisePropertyChanged(() => this.PmsLibraryPjbId);
                    
                }
            }
        }

        /// <summary>
        /// Same pass-through pattern; the final entity-backed property of the wrapper.
        /// </summary>
        public string VmaId
        {
            get
            {
                return base.Entity != null ? base.Entity.VmaId : default(string);
            }
            set 
            {
                if (base.Entity != null)
                {
                    OnVmaIdChanging(ref value);
                    if (!object.Equals(base.Entity.VmaId, value))  { base.Entity.VmaId = value; base.AddConditionalIsDirty(); OnVmaIdChanged(); }
                    RaisePropertyChanged(() => this.VmaId);
                    
                }
            }
        }

        /// <summary>
        /// Deletion flag kept in a field of the view model rather than on the entity; a change
        /// still marks the wrapper dirty so it is picked up with other edits.
        /// </summary>
        public bool IsDeleted
        {
            get { return this._isDeleted; }
            set
            {
                // Set returns true only when the value actually changed, so assigning true twice
                // marks dirty and fires the callback just once.
                if (Set(() => IsDeleted, ref _isDeleted, value))
                {
                    // Uses AddIsDirty, unlike the entity-backed setters, which call
                    // AddConditionalIsDirty.
                    this.AddIsDirty();
                    // The external callback is optional; the null check lets the flag change when
                    // no listener has been attached.
                    if (OnExternalRaiseChange != null)
                    {
                        this.OnExternalRaiseChange();
                    }
                }
            }
        }
        #endregion Class Members...

        #region Constructors...

        /// <summary>
        /// The default constructor to initialise with entity and not dirty everything.
        /// </summary>
        /// <param name="entity">The entity</param>
        /// <param name="context">The navigation context.</param>
        public WorkOrderHistoryResponseViewModel(EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance.WorkOrderHistoryResponse entity, INavigationContext context)
			: this(entity, context, true)
		{
		}

        /// <summary>
        /// The constructor to initialise with entity and mark dirty as per isStartMarkingDirty
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The navigation context.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> then the entites will be marked dirty before sending it for savings</param>
        public WorkOrderHistoryResponseViewModel(EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance.WorkOrderHistoryResponse entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has wrapped the supplied entity, so the hook can
            // already read the entity-backed properties.
            OnInitialised();
        }

		/// <summary>
		///  The constructor to initialise with context.
		/// </summary>
		/// <param name="context">The navigation context.</param>
		public WorkOrderHistoryResponseViewModel( INavigationContext context)
			: this(context, true)
		{
		}

        /// <summary>
        /// Builds a fresh, empty entity and passes true as the third base argument, where the
        /// entity-taking constructor passes false.
        /// </summary>
        public WorkOrderHistoryResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : 
            base((new EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance.WorkOrderHistoryResponse()), context, 
                true, isStartMarkingDirty, true)
        {
            // OnCreated runs only on this path, and always before OnInitialised.
            OnCreated();
            OnInitialised();
		}

        /// <summary>
		/// The default constructor with empty entity.
		/// </summary>
		public WorkOrderHistoryResponseViewModel()
		{
		}
        
		/// <summary>
		/// The constructor to initialise with entity and mark dirty as per isStartMarkingDirty
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <param name="context">The navigation context.</param>
		/// <param name="isStartMarkingDirty">if set to <c>true</c> then the entites will be marked dirty before sending it for savings</param>
		public WorkOrderHistoryResponseViewModel(EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance.WorkOrderHistoryResponse entity, INavigationContext context, bool isStartMarkingDirty, string vesselId, string VesselName = null)
			: base(entity, context, isStartMarkingDirty, true)
		{
            // This overload uses a different base constructor and runs no initialisation hooks; it
            // only stores the vessel values.
            _vesselId = vesselId;
            // The optional name defaults to null, so VesselName reads null unless a name is passed
            // here or set later.
            _vesselName = VesselName;
		}
        #endregion Constructors...

        #region Methods...
	
        /// <summary>
        /// Called only from the context-only constructor, after the new entity has been created.
        /// </summary>
        private void OnCreated()
        {
            // Called after the entity is instantiated and its dependencies are injected. 
        }

        /// <summary>
        /// Called from the entity-and-context and context-only constructors, not from the vessel
        /// constructor.
        /// </summary>
        private void OnInitialised()
        {
            // Called after the entity has been initialized successfully. 
            // Use this method to initialize any additional properties for UI purpose only after the entity gets initialized.
        }
        /// <summary>
        /// Each Changing hook gets the candidate value by reference before the equality check, so a
        /// value it rewrites is what gets compared and stored; each Changed hook runs only after
        /// the entity was actually written.
        /// </summary>
        private void OnWorkOrderHistoryIdChanging(ref string value)
        {
            // Called before the entity's value changes. 
        }
        
        private void OnWorkOrderHistoryIdChanged()
        {
            // Called after the entity's value changed. 
        }
        
        

        private void OnComponentIdChanging(ref string value)
        {
            // Called before the entity's value changes. 
        }
        
        private void OnComponentIdChanged()
        {
            // Called after the entity's value changed. 
        }
        

        private void OnComponentNameChanging(ref string value)
        {
            // Called before the entity's value changes. 
        }
        
        private void OnComponentNameChanged()
        {
            // Called after the entity's value changed. 
        }
        

        private void OnJobIdChanging(ref string value)
        {
            // Called before the entity's value changes. 
        }
        
        private void OnJobIdChanged()
        {
            // Called after the entity's value changed. 
        }
        

        private void OnJobNameChanging(ref string value)
        {
            // Called before the entity's value changes. 
        }
        
        private void OnJobNameChanged()
        {
            // Called after the entity's value changed. 
        }
        

        private void OnDepartmentShortCodeChanging(ref string value)
        {
            // Called before the entity's value changes. 
        }
        
        private void OnDepartmentShortCodeChanged()
        {
            // Called after the entity's value changed. 
        }
        

        private void OnDepartmentDescriptionChanging(ref string value)
        {
            // Called before the entity's value changes. 
        }
        
        private void OnDepartmentDescriptionChanged()
        {
            // Called after the entity's value changed. 
        }
        

        private void OnResponsibleRankShortCodeChanging(ref string value)
        {
            // Called before the entity's value changes. 
        }
        
        private void OnResponsibleRankShortCodeChanged()
        {
            // Called after the entity's value changed. 
        }
        

        private void OnResponsibleRankDescriptionChanging(ref string value)
        {
            // Called before the entity's value changes. 
        }
        
        private void OnResponsibleRankDescriptionChanged()
        {
            // Called after the entity's value changed. 
        }
        

        private void OnJobTypeShortCodeChanging(ref string value)
        {
            // Called before the entity's value changes. 
        }
        
        private void OnJobTypeShortCodeChanged()
        {
            // Called after the entity's value changed. 
        }
        

        private void OnJobTypeDescriptionChanging(ref string value)
        {
            // Called before the entity's value changes. 
        }
        
        private void OnJobTypeDescriptionChanged()
        {
            // Called after the entity's value changed. 
        }
        

        private void OnWOCompletedDateChanging(ref DateTime? value)
        {
            // Called before the entity's value changes. 
        }
        
        private void OnWOCompletedDateChanged()
        {
            // Called after the entity's value changed. 
        }
        

        private void OnWOClosedDateChanging(ref DateTime? value)
        {
            // Called before the entity's value changes. 
        }
        
        private void OnWOClosedDateChanged()
        {
            // Called after the entity's value changed. 
        }
        

        private void OnWorkOrderStatusIdChanging(ref string value)
        {
            // Called before the entity's value changes. 
        }
        
        private void OnWorkOrderStatusIdChanged()
        {
            // Called after the entity's value changed. 
        }
        

        private void OnWorkOrderStatusChanging(ref string value)
        {
            // Called before the entity's value changes. 
        }
        
        private void OnWorkOrderStatusChanged()
        {
            // Called after the entity's value changed. 
        }
        

        private void OnWorkOrderDescriptionChanging(ref string value)
        {
            // Called before the entity's value changes. 
        }
        
        private void OnWorkOrderDescriptionChanged()
        {
            // Called after the entity's value changed. 
        }
        

        private void OnPmsLibraryPjbIdChanging(ref string value)
        {
            // Called before the entity's value changes. 
        }
        
        private void OnPmsLibraryPjbIdChanged()
        {
            // Called after the entity's value changed. 
        }
        

        private void OnVmaIdChanging(ref string value)
        {
            // Called before the entity's value changes. 
        }
        
        private void OnVmaIdChanged()
        {
            // Called after the entity's value changed. 
        }
        
        /// <summary>
        /// Paired hooks for WorkOrderId, invoked by its setter in the same Changing-then-Changed
        /// order.
        /// </summary>
        private void OnWorkOrderIdChanging(ref string value)
        {
            // Called before the entity's value changes. 
        }
        
        private void OnWorkOrderIdChanged()
        {
            // Called after the entity's value changed. 
        }
        

        /// <summary>
        /// Paired hooks for ScheduleTaskId, invoked by its setter in the same order.
        /// </summary>
        private void OnScheduleTaskIdChanging(ref string value)
        {
            // Called before the entity's value changes. 
        }
        
        private void OnScheduleTaskIdChanged()
        {
            // Called after the entity's value changed. 
        }
        
        private void UnLinkedWorkOrder()
        {
            // Goes through the IsDeleted setter rather than the field, so the first call marks the
            // wrapper dirty and fires the external callback; a later call finds the flag already
            // true and does nothing more.
            IsDeleted = true;
        }
        #endregion Methods...


        /// <summary>
        /// Vessel name kept on the view model, not on the entity; the vessel constructor gives it
        /// its first value.
        /// </summary>
        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                // Assigns without an equality check and without dirty marking, so every set raises
                // PropertyChanged, even for the same name.
                _vesselName = value;
                RaisePropertyChanged(() => VesselName);
            }
        }
    }
}
