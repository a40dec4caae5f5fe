using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.GrossPayroll
{
    /// <summary>
    /// Forms the view model wrapper of the ClientPayScaleItemDetail.
    /// </summary>
    public partial class ClientPayScaleItemDetailViewModel : BaseEntityWrapper<ClientPayScaleItemDetail>
    {
    
    
    /// <summary>
    /// Represents the ClientPayScaleMappingId property of the ClientPayScaleItemDetail
    /// </summary>
    public String ClientPayScaleMappingId
    {
        // With no wrapped entity the getter yields null instead of throwing, so bindings can read
        // it before an entity is attached.
        get { return Entity == null ? default(String) : Entity.ClientPayScaleMappingId; }
        set
        {
            // Without an entity the assignment is dropped and no change notification is raised.
            if(Entity != null)
            {
                // The hook runs before the comparison and may rewrite value by reference, so both
                // the check and the stored value use the rewritten value.
                this.OnClientPayScaleMappingIdChanging(ref value);
                // Assigning the value already held leaves the entity untouched and clean. Only a
                // real difference writes the field, marks the record dirty and runs the Changed
                // hook.
                if(!object.Equals(Entity.ClientPayScaleMappingId, value))
                {
                    Entity.ClientPayScaleMappingId = value;
                    // Dirty marking follows the write, so it reflects the new value. The Changed
                    // hook runs last.
                    this.AddConditionalIsDirty();
                    this.OnClientPayScaleMappingIdChanged();
                }
                // Raised even when nothing changed, so a control whose input was coerced by the
                // Changing hook is refreshed back to the stored value.
                this.RaisePropertyChanged(() => ClientPayScaleMappingId);
            }
        }
    }
    
        
    /// <summary>
    /// Represents the ClientIdentifier property of the ClientPayScaleItemDetail
    /// </summary>
    public String ClientIdentifier
    {
        get { return Entity == null ? default(String) : Entity.ClientIdentifier; }
        set
        {
            if(Entity != null)
            {
                this.OnClientIdentifierChanging(ref value);
                // Strings compare by ordinal, case-sensitive equality, so "abc" to "ABC" counts as
                // a change and marks the record dirty.
                if(!object.Equals(Entity.ClientIdentifier, value))
                {
                    Entity.ClientIdentifier = value;
                    this.AddConditionalIsDirty();
                    this.OnClientIdentifierChanged();
                }
                this.RaisePropertyChanged(() => ClientIdentifier);
            }
        }
    }
    
        
    /// <summary>
    /// Represents the PayScaleItemId property of the ClientPayScaleItemDetail
    /// </summary>
    public String PayScaleItemId
    {
        get { return Entity == null ? default(String) : Entity.PayScaleItemId; }
        set
        {
            if(Entity != null)
            {
                this.OnPayScaleItemIdChanging(ref value);
                if(!object.Equals(Entity.PayScaleItemId, value))
                {
                    Entity.PayScaleItemId = value;
                    this.AddConditionalIsDirty();
                    this.OnPayScaleItemIdChanged();
                }
                this.RaisePropertyChanged(() => PayScaleItemId);
            }
        }
    }
    
        
    /// <summary>
    /// Represents the PayScaleItemName property of the ClientPayScaleItemDetail
    /// </summary>
    public String PayScaleItemName
    {
        get { return Entity == null ? default(String) : Entity.PayScaleItemName; }
        set
        {
            if(Entity != null)
            {
                this.OnPayScaleItemNameChanging(ref value);
                if(!object.Equals(Entity.PayScaleItemName, value))
                {
                    Entity.PayScaleItemName = value;
                    this.AddConditionalIsDirty();
                    this.OnPayScaleItemNameChanged();
                }
                this.RaisePropertyChanged(() => PayScaleItemName);
            }
        }
    }
    
        
    /// <summary>
    /// Represents the IsCancelled property of the ClientPayScaleItemDetail
    /// </summary>
    public Boolean IsCancelled
    {
        // Without an entity this reads as false, the same as a record that is not cancelled.
        get { return Entity == null ? default(Boolean) : Entity.IsCancelled; }
        set
        {
            if(Entity != null)
            {
                this.OnIsCancelledChanging(ref value);
                if(!object.Equals(Entity.IsCancelled, value))
                {
                    Entity.IsCancelled = value;
                    this.AddConditionalIsDirty();
                    this.OnIsCancelledChanged();
                }
                this.RaisePropertyChanged(() => IsCancelled);
            }
        }
    }
    
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientPayScaleItemDetailViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The context.</param>
        public ClientPayScaleItemDetailViewModel(ClientPayScaleItemDetail entity, INavigationContext context): this(entity, context, true){}

		/// <summary>
        /// Initializes a new instance of the <see cref="ClientPayScaleItemDetailViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The context.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public ClientPayScaleItemDetailViewModel(ClientPayScaleItemDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // An existing entity is wrapped, so only OnInitialised runs and OnCreated is skipped.
            this.OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientPayScaleItemDetailViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public ClientPayScaleItemDetailViewModel(INavigationContext context): this(context, true){}

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientPayScaleItemDetailViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public ClientPayScaleItemDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ClientPayScaleItemDetail(), context, true, isStartMarkingDirty, true)
        {
            // A fresh entity is built here. OnCreated runs before OnInitialised, so anything set
            // on creation is in place when initialisation runs.
            this.OnCreated();
            this.OnInitialised();
        }

        #region Constructor

		/// <summary>
		/// Runs neither OnCreated nor OnInitialised and hands the base wrapper no entity.
		/// </summary>
		public ClientPayScaleItemDetailViewModel() {}

		#endregion

        
        /// <summary>
        /// OnInitialised this instance.
        /// </summary>
        private void OnInitialised()
        {
        }
        
        /// <summary>
        /// OnCreated this instance.
        /// </summary>
        private void OnCreated()
        {
        }
        
        


		#region On IsOfficeApprovalRequiredChanged

        /// <summary>
        /// OnIsOfficeApprovalRequiredChanged this instance.
        /// </summary>
        private void OnIsOfficeApprovalRequiredChanged()
        {
        }
        #endregion
        
        
        #region On IsOfficeApprovalRequiredChanging

        /// <summary>
        /// OnIsOfficeApprovalRequiredChanging this instance.
        /// </summary>
        private void OnIsOfficeApprovalRequiredChanging(ref System.Nullable<Boolean> value)
        {
        }
        #endregion
        
        
        #region On IsCancelledChanged

        /// <summary>
        /// OnIsCancelledChanged this instance.
        /// </summary>
        private void OnIsCancelledChanged()
        {
        }
        #endregion
        
        
        #region On IsCancelledChanging

        /// <summary>
        /// OnIsCancelledChanging this instance.
        /// </summary>
        private void OnIsCancelledChanging(ref Boolean value)
        {
        }
        #endregion
        
        
        #region On PayScaleItemNameChanged

        /// <summary>
        /// OnPayScaleItemNameChanged this instance.
        /// </summary>
        private void OnPayScaleItemNameChanged()
        {
        }
        #endregion
        
        
        #region On PayScaleItemNameChanging

        /// <summary>
        /// OnPayScaleItemNameChanging this instance.
        /// </summary>
        private void OnPayScaleItemNameChanging(ref String value)
        {
        }
        #endregion
        
        
        #region On PayScaleItemIdChanged

        /// <summary>
        /// OnPayScaleItemIdChanged this instance.
        /// </summary>
        private void OnPayScaleItemIdChanged()
        {
        }
        #endregion
        
        
        #region On PayScaleItemIdChanging

        /// <summary>
        /// OnPayScaleItemIdChanging this instance.
        /// </summary>
        private void OnPayScaleItemIdChanging(ref String value)
        {
        }
        #endregion
        
        
        #region On ClientIdentifierChanged

        /// <summary>
        /// OnClientIdentifierChanged this instance.
        /// </summary>
        private void OnClientIdentifierChanged()
        {
        }
        #endregion
        
        
        #region On ClientIdentifierChanging

        /// <summary>
        /// OnClientIdentifierChanging this instance.
        /// </summary>
        private void OnClientIdentifierChanging(ref String value)
        {
        }
        #endregion
        
        
        #region On ClientPayScaleMappingIdChanged

        /// <summary>
        /// OnClientPayScaleMappingIdChanged this instance.
        /// </summary>
        private void OnClientPayScaleMappingIdChanged()
        {
        }
        #endregion
        
        
        #region On ClientPayScaleMappingIdChanging

        /// <summary>
        /// OnClientPayScaleMappingIdChanging this instance.
        /// </summary>
        private void OnClientPayScaleMappingIdChanging(ref String value)
        {
        }
        #endregion
        
        
    }
    }
