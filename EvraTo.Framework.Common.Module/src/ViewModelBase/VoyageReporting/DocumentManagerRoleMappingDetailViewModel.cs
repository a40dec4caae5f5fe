/*
 * Wraps a voyage-reporting role-mapping detail entity so a view can bind to its role identifier,
 * ids, action type, role name and deleted and checked flags. Every property reads through to the
 * wrapped Entity and yields the type's default while no entity is set. Each setter runs a changing
 * hook that may rewrite the value, writes and marks dirty only when the value differs, then raises
 * PropertyChanged regardless. An IsChecked change made through the setter also invokes the public
 * IsCheckedChanged callback, SetIsChecked updates the flag without it, and Cleanup detaches it.
 */
using System;
using System.Linq;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting
{
    public partial class DocumentManagerRoleMappingDetailViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.VoyageReporting.DocumentManagerRoleMappingDetail>
    {
                /// <summary>
        /// RoleIdentifier
        /// </summary>
          public string RoleIdentifier
          { 
            // With no Entity the getter yields null rather than throwing, so bindings can evaluate
            // before an entity is attached.
            get { return Entity == null ? default(string) : Entity.RoleIdentifier; } 
            set
            {
                // A set made while Entity is null is dropped entirely: no hook runs and no
                // notification is raised.
                if (Entity != null)
                {
                    // The hook receives the value by reference and runs before the comparison, so
                    // any replacement it makes is what gets compared and stored.
                    OnRoleIdentifierChanging(ref value);
                    // object.Equals compares strings by value and treats two nulls as equal; for
                    // example setting "A" over an existing "A" skips the write, the dirty marking
                    // and the changed hook.
                    if (!object.Equals(Entity.RoleIdentifier, value))
                    {
                        Entity.RoleIdentifier = value;
                        // Called only after a real change, so re-assigning an identical value
                        // never reaches it.
                        AddConditionalIsDirty(); 
                        OnRoleIdentifierChanged();
                    }
                    // Sits outside the equality check, so listeners are notified on every set
                    // while an entity is present, including sets that changed nothing.
                    RaisePropertyChanged(() => RoleIdentifier);
                }
            }
        }
        
        /// <summary>
        /// DfrId
        /// </summary>
          public string DfrId
          { 
            get { return Entity == null ? default(string) : Entity.DfrId; } 
            set
            {
                if (Entity != null)
                {
                    OnDfrIdChanging(ref value);
                    if (!object.Equals(Entity.DfrId, value))
                    {
                        Entity.DfrId = value;
                        AddConditionalIsDirty(); 
                        OnDfrIdChanged();
                    }
                    RaisePropertyChanged(() => DfrId);
                }
            }
        }
        
        /// <summary>
        /// DmId
        /// </summary>
          public string DmId
          { 
            get { return Entity == null ? default(string) : Entity.DmId; } 
            set
            {
                if (Entity != null)
                {
                    OnDmIdChanging(ref value);
                    if (!object.Equals(Entity.DmId, value))
                    {
                        Entity.DmId = value;
                        AddConditionalIsDirty(); 
                        OnDmIdChanged();
                    }
                    RaisePropertyChanged(() => DmId);
                }
            }
        }
        
        /// <summary>
        /// VlkIdActionType
        /// </summary>
          public string VlkIdActionType
          { 
            get { return Entity == null ? default(string) : Entity.VlkIdActionType; } 
            set
            {
                if (Entity != null)
                {
                    OnVlkIdActionTypeChanging(ref value);
                    if (!object.Equals(Entity.VlkIdActionType, value))
                    {
                        Entity.VlkIdActionType = value;
                        AddConditionalIsDirty(); 
                        OnVlkIdActionTypeChanged();
                    }
                    RaisePropertyChanged(() => VlkIdActionType);
                }
            }
        }
        
        /// <summary>
        /// RoleName
        /// </summary>
          public string RoleName
          { 
            get { return Entity == null ? default(string) : Entity.RoleName; } 
            set
            {
                if (Entity != null)
                {
                    OnRoleNameChanging(ref value);
                    if (!object.Equals(Entity.RoleName, value))
                    {
                        Entity.RoleName = value;
                        AddConditionalIsDirty(); 
                        OnRoleNameChanged();
                    }
                    RaisePropertyChanged(() => RoleName);
                }
            }
        }
        
        /// <summary>
        /// IsDeleted
        /// </summary>
          public bool IsDeleted
          { 
            get { return Entity == null ? default(bool) : Entity.IsDeleted; } 
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    // For bool, object.Equals compares the boxed values, so setting true over true
                    // only raises the notification below.
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty(); 
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        
        /// <summary>
        /// IsChecked
        /// </summary>
          public bool IsChecked
          { 
            get { return Entity == null ? default(bool) : Entity.IsChecked; } 
            set
            {
                if (Entity != null)
                {
                    OnIsCheckedChanging(ref value);
                    if (!object.Equals(Entity.IsChecked, value))
                    {
                        Entity.IsChecked = value;
                        AddConditionalIsDirty(); 
                        // OnIsCheckedChanged forwards this change to the IsCheckedChanged
                        // callback; no other property's change reaches code outside the class this
                        // way.
                        OnIsCheckedChanged();
                    }
                    RaisePropertyChanged(() => IsChecked);
                }
            }
        }
             
          
        /// <summary>
        /// ¿Constructor
        /// </summary>
        /// <param name="entity">The entity for which a viewmodel has to be build.</param>
        /// <param name="context">A related navigation context</param>
        public DocumentManagerRoleMappingDetailViewModel (EvraTo.Framework.Common.Model.Marine.VoyageReporting.DocumentManagerRoleMappingDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // An existing entity is wrapped with false as the base's third argument and OnCreated
            // is skipped, unlike the constructor that builds its own entity with true.
            OnInitialised();
        }
        
        /// <summary>
        /// ¿Constructor
        /// </summary>
        /// <param name="entity">The entity for which a viewmodel has to be build.</param>
        public DocumentManagerRoleMappingDetailViewModel(EvraTo.Framework.Common.Model.Marine.VoyageReporting.DocumentManagerRoleMappingDetail entity, INavigationContext context) : this(entity, context, true){}
        
        /// <summary>
        /// ¿Constructor
        /// </summary>
        /// <param name="context">A related navigation context</param>
        public DocumentManagerRoleMappingDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Framework.Common.Model.Marine.VoyageReporting.DocumentManagerRoleMappingDetail(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs only here, before OnInitialised; the context-only constructor passes
            // its new entity through the entity constructor instead, so it never reaches this
            // line.
            OnCreated();
            OnInitialised();
        }
       
        /// <summary>
        /// ¿Constructor
        /// </summary>
        /// <param name="context">A related navigation context</param>
        public DocumentManagerRoleMappingDetailViewModel(INavigationContext context) : this(new EvraTo.Framework.Common.Model.Marine.VoyageReporting.DocumentManagerRoleMappingDetail (), context, true){}

        /// <summary>
        /// ¿Constructor
        /// </summary>
        public DocumentManagerRoleMappingDetailViewModel()
        {

        }           
        /// <summary>
        /// Invoked only from the constructor taking a context and a dirty flag, and it has no body.
        /// </summary>
        private void OnCreated()
        {
        }
        
        private void OnInitialised()
        {

        }

        /// <summary>
        /// The ref parameter lets this hook substitute the value the RoleIdentifier setter then
        /// compares and stores; the other Changing hooks below work the same way for their
        /// properties.
        /// </summary>
        private void OnRoleIdentifierChanging(ref string value)
        {

        }
        
        private void OnRoleIdentifierChanged()
        {

        }

        private void OnDfrIdChanging(ref string value)
        {

        }
        
        private void OnDfrIdChanged()
        {

        }

        private void OnDmIdChanging(ref string value)
        {

        }
        
        private void OnDmIdChanged()
        {

        }

        private void OnVlkIdActionTypeChanging(ref string value)
        {

        }
        
        private void OnVlkIdActionTypeChanged()
        {

        }

        private void OnRoleNameChanging(ref string value)
        {

        }
        
        private void OnRoleNameChanged()
        {

        }

        private void OnIsDeletedChanging(ref bool value)
        {

        }
        
        private void OnIsDeletedChanged()
        {

        }

        /// <summary>
        /// Runs before the IsChecked comparison, so a value it changes decides whether
        /// OnIsCheckedChanged fires.
        /// </summary>
        private void OnIsCheckedChanging(ref bool value)
        {

        }
        
        private void OnIsCheckedChanged()
        {
            // The field is null when nothing was assigned or after Cleanup, so the check keeps the
            // call from throwing.
            if (IsCheckedChanged != null)
                IsCheckedChanged();
        }
        // Raised when IsChecked needs to be modified from outside;
        public void SetIsChecked(bool isChecked)
        {
            // Writes the entity directly, bypassing the changing hook, the equality check, dirty
            // marking and the IsCheckedChanged callback, so an outside update is not reported back
            // to that callback.
            Entity.IsChecked = isChecked;
            // Still raised so bound views show the new flag even though the setter was bypassed.
            RaisePropertyChanged(()=> IsChecked);
        }
        // Delegate that will be called when IsChecked gets changed
        public Action IsCheckedChanged;
        // Release any resources used by this object.
        public override void Cleanup()
        {
            // Clearing the delegate drops the references it holds to subscriber targets before
            // base cleanup, and later IsChecked sets no longer call them.
            IsCheckedChanged = null;
            base.Cleanup();
        }
     
    }
}
