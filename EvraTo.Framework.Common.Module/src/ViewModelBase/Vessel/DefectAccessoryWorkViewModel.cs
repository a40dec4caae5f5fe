using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.DefectManager;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
    /// <summary>
    /// Entity wrapper class for the <see cref="DefectAccessoryWork" />  class. Notifies when properties are changed and tracks when changes happen.
    /// 
    /// These methods are called and can be used when extending the class:
    /// *	OnCreated / this method is called after the class is created.
    /// *	OnInitialised / this method is called when the class is being initialised from an existing entity.
    /// 
    /// These methods are for the "change" events for all public properties in the class (when the property value changes), right 
    /// before the actual value changes:
    /// * 	On&lt;PropertyName&gt;Changing  / this method is called before the primitive property gets the new value.
    /// * 	On&lt;PropertyName&gt;Changed / this method is called after the primitive property gets the new value.
    /// </summary>

    public class DefectAccessoryWorkViewModel : BaseEntityWrapper<DefectAccessoryWork>
    {
        public System.String DawId
        {
            get { return Entity == null ? null : Entity.DawId; }
            set {
                    if (Entity != null)
                    {
                        OnDawIdChanging(ref value);
                        if (!object.Equals(Entity.DawId, value))
                        {
                            Entity.DawId = value;
                            AddConditionalIsDirty();
                            OnDawIdChanged();
                        }
                        RaisePropertyChanged(()=>DawId);
                    }
            }
        }
        public System.String DwoId
        {
            get { return Entity == null ? null : Entity.DwoId; }
            set {
                    if (Entity != null)
                    {
                        OnDwoIdChanging(ref value);
                        if (!object.Equals(Entity.DwoId, value))
                        {
                            Entity.DwoId = value;
                            AddConditionalIsDirty();
                            OnDwoIdChanged();
                        }
                        RaisePropertyChanged(()=>DwoId);
                        // This runs after the notification and outside the equality check, so even
                        // reassigning the same id re-arms the first-load state. A non-blank id
                        // sets it; a blank or whitespace-only one clears it. The field is written
                        // directly, so no IsInitialLoad notification is raised.
                        _isInitialLoad=!string.IsNullOrWhiteSpace(DwoId);
                    }
            }
        }
        public System.String DalId
        {
            get { return Entity == null ? null : Entity.DalId; }
            set {
                    if (Entity != null)
                    {
                        OnDalIdChanging(ref value);
                        if (!object.Equals(Entity.DalId, value))
                        {
                            Entity.DalId = value;
                            AddConditionalIsDirty();
                            OnDalIdChanged();
                        }
                        RaisePropertyChanged(()=>DalId);
                    }
            }
        }
        public System.Boolean IsDeleted
        {
            get { return Entity == null ? false : Entity.IsDeleted; }
            set {
                    if (Entity != null)
                    {
                        OnIsDeletedChanging(ref value);
                        if (!object.Equals(Entity.IsDeleted, value))
                        {
                            Entity.IsDeleted = value;
                            AddConditionalIsDirty();
                            OnIsDeletedChanged();
                        }
                        RaisePropertyChanged(()=>IsDeleted);
                    }
            }
        }
        private System.Boolean _isAccessoryWorkSelected;
        /// <summary>
        /// Held on the wrapper only; the value never reaches the DefectAccessoryWork entity.
        /// </summary>
        public System.Boolean IsAccessoryWorkSelected
        {
            get { return _isAccessoryWorkSelected; }
            set
            {
                // Set returns true only when the value actually changes. Re-binding the same value
                // therefore neither marks dirty nor ends the initial load.
                if (Set(() => IsAccessoryWorkSelected, ref _isAccessoryWorkSelected, value))
                {
                    // Since isAccessoryWorkSelected is a grid binding property and binding will be initialized on every defect selection. To distinguish between a new defect accessory work and existing 
                    // defect accessory work changes, IsInitialLoad property checks for id property, if not only then isAccessoryWorkSelected is set to true. This way either new or existing defect accessory works
                    // will be accurately captured as dirty.
                    if ((!IsInitialLoad && !string.IsNullOrWhiteSpace(DwoId)) || (!IsInitialLoad && string.IsNullOrWhiteSpace(DwoId)))
                    {                        
                        // Both halves of the condition require IsInitialLoad to be false, so DwoId
                        // does not change the outcome here. A record loaded with a DwoId has
                        // IsInitialLoad true, so the grid's first change is skipped and the next
                        // toggle marks dirty. A new record with a blank DwoId is marked dirty on
                        // its first toggle.
                        AddIsDirty();
                    }
                    // Cleared after the first real change, whether or not it marked dirty, so at
                    // most one change per load is skipped.
                    IsInitialLoad = false;
                }
            }
        }
        private System.String _attributeName;
        /// <summary>
        /// Held on the wrapper only, and never written to the entity or counted as a change.
        /// </summary>
        public System.String AttributeName
        {
            get { return _attributeName; }
            set {
                Set(() => AttributeName, ref _attributeName, value);
                    }
        }
        private System.Boolean _isInitialLoad;
        /// <summary>
        /// Also set through the DwoId setter, directly on the field.
        /// </summary>
        public System.Boolean IsInitialLoad
        {
            get { return _isInitialLoad; }
            set {
                Set(() => IsInitialLoad, ref _isInitialLoad, value);
            }     
        }
        #region Constructors
        public DefectAccessoryWorkViewModel(DefectAccessoryWork entity, INavigationContext context) : this(entity,context,true)
        {
        }

        public DefectAccessoryWorkViewModel(DefectAccessoryWork entity, INavigationContext context, Boolean isStartMarkingDirty) : base(entity,context, false, isStartMarkingDirty, true)
        {
            // Only OnInitialised runs for an existing record. OnCreated runs only in the
            // constructor that builds a new DefectAccessoryWork.
            this.OnInitialised();
        }

        public DefectAccessoryWorkViewModel(INavigationContext context) : this(context, true)
        {
        }

        public DefectAccessoryWorkViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base(new DefectAccessoryWork(),context, true, isStartMarkingDirty, true)
        {
            this.OnCreated();
            this.OnInitialised();
        }

        public DefectAccessoryWorkViewModel()
        {
        }
        #endregion // Constructors

        #region Methods
        private void OnCreated()
        {
        }
        private void OnInitialised()
        {
        }
        #endregion // Methods

        #region Event caller methods
        private void OnDawIdChanging(ref System.String value)
        {
        }
        private void OnDawIdChanged()
        {
        }
        private void OnDwoIdChanging(ref System.String value)
        {
        }
        private void OnDwoIdChanged()
        {
        }
        private void OnDalIdChanging(ref System.String value)
        {
        }
        private void OnDalIdChanged()
        {
        }
        private void OnIsDeletedChanging(ref System.Boolean value)
        {
        }
        private void OnIsDeletedChanged()
        {
        }
        #endregion // Event caller methods

    }
}
