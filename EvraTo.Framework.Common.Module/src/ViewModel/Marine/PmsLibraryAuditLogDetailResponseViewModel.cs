/*
 * Wraps one audit-log detail response entity so a view can bind to it. Every property reads
 * straight from the wrapped entity, and each setter follows the same sequence: the changing hook
 * may rewrite the value by ref, the value is compared with the stored one, and only on a
 * difference is it stored, the record conditionally marked dirty and the changed hook called; the
 * property-changed event is raised in every case. The changing and changed hooks are partial
 * methods that other parts of the class may implement to adjust or react to values. The
 * constructor here creates a new empty response entity and then calls OnCreated before
 * OnInitialised.
 */
#region Using Directives

using System;

using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModel.Marine {
    public partial class PmsLibraryAuditLogDetailResponseViewModel : BaseEntityWrapper<PmsLibraryAuditLogDetailResponse> 
	{  
		public DateTime? LogDateLocal
        {
            // Getters return null when no entity is wrapped, so date columns show blank instead of
            // failing.
            get { return Entity == null ? default(DateTime?) : Entity.LogDateLocal; }
            set
            {
                // Writes are dropped without notification while Entity is null.
                if (Entity != null)
                {
                    // The changing hook may rewrite the incoming value through ref before it is
                    // compared and stored.
                    OnLogDateLocalChanging(ref value);
                    // object.Equals compares nullable dates by value, so assigning the same
                    // timestamp does not flag the row dirty.
                    if (!object.Equals(Entity.LogDateLocal, value))
                    {
                        Entity.LogDateLocal = value;
                        AddConditionalIsDirty();
                        OnLogDateLocalChanged();
                    }
                    // Notification is sent regardless of whether the stored value changed.
                    RaisePropertyChanged(() => LogDateLocal);
                 }
            }
        }
		
		/// <summary>
		/// Kept apart from LogDateLocal: each is stored and compared on its own, and setting one
		/// never updates or converts the other.
		/// </summary>
		public DateTime? LogDateUTC
        {
            get { return Entity == null ? default(DateTime?) : Entity.LogDateUTC; }
            set
            {
                if (Entity != null)
                {
                    OnLogDateUTCChanging(ref value);
                    // DateTime equality compares ticks only and ignores Kind, so the same clock
                    // time tagged Utc instead of Unspecified counts as unchanged; the store, the
                    // dirty mark and OnLogDateUTCChanged are skipped, but the notification still
                    // fires.
                    if (!object.Equals(Entity.LogDateUTC, value))
                    {
                        Entity.LogDateUTC = value;
                        AddConditionalIsDirty();
                        OnLogDateUTCChanged();
                    }
                    RaisePropertyChanged(() => LogDateUTC);
                 }
            }
        }
		
		/// <summary>
		/// String values are compared ordinally and case-sensitively by object.Equals, so changing
		/// "Edit" to "edit" counts as a change and marks the record dirty.
		/// </summary>
		public String Event
        {
            get { return Entity == null ? default(String) : Entity.Event; }
            set
            {
                if (Entity != null)
                {
                    OnEventChanging(ref value);
                    // null and an empty string are not equal here, so replacing a null Event with
                    // "" stores it, marks dirty and fires OnEventChanged.
                    if (!object.Equals(Entity.Event, value))
                    {
                        Entity.Event = value;
                        AddConditionalIsDirty();
                        OnEventChanged();
                    }
                    // The lambda form names the property through an expression rather than a
                    // string literal, so a rename keeps the notification in step.
                    RaisePropertyChanged(() => Event);
                 }
            }
        }
		
		public String FieldDescription
        {
            get { return Entity == null ? default(String) : Entity.FieldDescription; }
            set
            {
                if (Entity != null)
                {
                    OnFieldDescriptionChanging(ref value);
                    if (!object.Equals(Entity.FieldDescription, value))
                    {
                        Entity.FieldDescription = value;
                        AddConditionalIsDirty();
                        OnFieldDescriptionChanged();
                    }
                    RaisePropertyChanged(() => FieldDescription);
                 }
            }
        }
		
		public String UserName
        {
            get { return Entity == null ? default(String) : Entity.UserName; }
            set
            {
                if (Entity != null)
                {
                    OnUserNameChanging(ref value);
                    if (!object.Equals(Entity.UserName, value))
                    {
                        Entity.UserName = value;
                        AddConditionalIsDirty();
                        OnUserNameChanged();
                    }
                    RaisePropertyChanged(() => UserName);
                 }
            }
        }
		
		/// <summary>
		/// OldValue and NewValue are independent strings; nothing here compares them with each
		/// other or requires them to differ.
		/// </summary>
		public String OldValue
        {
            get { return Entity == null ? default(String) : Entity.OldValue; }
            set
            {
                if (Entity != null)
                {
                    OnOldValueChanging(ref value);
                    if (!object.Equals(Entity.OldValue, value))
                    {
                        Entity.OldValue = value;
                        AddConditionalIsDirty();
                        OnOldValueChanged();
                    }
                    RaisePropertyChanged(() => OldValue);
                 }
            }
        }
		
		public String NewValue
        {
            get { return Entity == null ? default(String) : Entity.NewValue; }
            set
            {
                if (Entity != null)
                {
                    OnNewValueChanging(ref value);
                    if (!object.Equals(Entity.NewValue, value))
                    {
                        Entity.NewValue = value;
                        AddConditionalIsDirty();
                        OnNewValueChanged();
                    }
                    RaisePropertyChanged(() => NewValue);
                 }
            }
        }
		
		/// <summary>
		/// Follows the same changing, compare, store, dirty and notify sequence as the other
		/// setters; the role text is stored exactly as the changing hook leaves it.
		/// </summary>
		public String UserRole
        {
            get { return Entity == null ? default(String) : Entity.UserRole; }
            set
            {
                if (Entity != null)
                {
                    OnUserRoleChanging(ref value);
                    if (!object.Equals(Entity.UserRole, value))
                    {
                        Entity.UserRole = value;
                        AddConditionalIsDirty();
                        OnUserRoleChanged();
                    }
                    RaisePropertyChanged(() => UserRole);
                 }
            }
        }

        #region Constructors
        /// <summary>
        /// Each instance starts with its own new response entity; callers fill fields through the
        /// setters.
        /// </summary>
        public PmsLibraryAuditLogDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PmsLibraryAuditLogDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            // Created is called before Initialised, matching the other wrappers in this namespace.
            OnCreated();
            OnInitialised();
        }
        #endregion
        /// <summary>
        /// Under C# partial-method rules, a hook with no implementing declaration elsewhere does
        /// nothing, so its ref argument passes through unchanged and the setter behaves as if it
        /// were absent.
        /// </summary>
        partial void OnLogDateLocalChanging(ref DateTime? value);
        partial void OnLogDateLocalChanged();
        partial void OnLogDateUTCChanging(ref DateTime? value);
        partial void OnLogDateUTCChanged();
        partial void OnEventChanging(ref String value);
        partial void OnEventChanged();
        partial void OnFieldDescriptionChanging(ref String value);
        partial void OnFieldDescriptionChanged();
        partial void OnUserNameChanging(ref String value);
        partial void OnUserNameChanged();
        partial void OnOldValueChanging(ref String value);
        partial void OnOldValueChanged();
        partial void OnNewValueChanging(ref String value);
        partial void OnNewValueChanged();
        partial void OnUserRoleChanging(ref String value);
        partial void OnUserRoleChanged();
    }
}
