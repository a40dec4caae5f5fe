/*
 * Wraps one OfficeHazOccAuditLog entity so that each of its twelve fields can be bound as a
 * property that reads from and writes to the Entity held by BaseEntityWrapper. Every setter runs
 * the same steps in the same order. It returns at once if there is no entity, then lets a partial
 * Changing hook adjust the incoming value. It writes the value and calls AddConditionalIsDirty and
 * the Changed hook only when the value differs, and then it raises a property-changed
 * notification. The constructor gives the base a new, empty entity and then calls OnCreated and
 * then OnInitialised. The partial hooks declared at the end are compiled away unless another part
 * of the class implements them.
 */
using EvraTo.Framework.Common.Model.Marine.OfficeHazOcc;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeHazOcc
{
    public partial class OfficeHazOccAuditLogViewModel : BaseEntityWrapper<OfficeHazOccAuditLog>
    {
        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccAuditLog.IalId"/>
        /// </summary>
        public string IalId
        {
            get
            {
                // With no entity the getter returns the type default, which is null for a string,
                // and does not throw.
                return this.Entity != null ? this.Entity.IalId : default;
            }
            set
            {
                // A null Entity makes the whole setter do nothing: the value is dropped and no
                // notification is raised.
                if (this.Entity != null)
                {
                    // The value is passed by ref, so an implementation of this hook can replace
                    // it, and the equality check and the write below then use the replaced value.
                    this.OnIalIdChanging(ref value);
                    // object.Equals compares strings by content and treats two nulls as equal, so
                    // assigning "A" over "A" skips the write, the dirty call and OnIalIdChanged.
                    if (!object.Equals(this.Entity.IalId, value))
                    {
                        this.Entity.IalId = value;
                        // AddConditionalIsDirty is reached only on a real change, so assigning the
                        // same data again does not call it.
                        this.AddConditionalIsDirty();
                        this.OnIalIdChanged();
                    }
                    // This runs even when the value was unchanged, so listeners are notified on
                    // every assignment made while an entity exists.
                    this.RaisePropertyChanged(() => this.IalId);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccAuditLog.LogDate"/>
        /// </summary>
        public System.DateTime LogDate
        {
            get
            {
                // default(DateTime) is DateTime.MinValue, so with no entity this property reads as
                // that minimum value and not as an empty date.
                return this.Entity != null ? this.Entity.LogDate : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLogDateChanging(ref value);
                    // Both DateTime values are boxed, and DateTime equality compares only ticks,
                    // so two values with the same ticks but a different Kind count as equal and no
                    // change is recorded.
                    if (!object.Equals(this.Entity.LogDate, value))
                    {
                        this.Entity.LogDate = value;
                        this.AddConditionalIsDirty();
                        this.OnLogDateChanged();
                    }
                    this.RaisePropertyChanged(() => this.LogDate);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccAuditLog.Type"/>
        /// </summary>
        public string Type
        {
            get
            {
                return this.Entity != null ? this.Entity.Type : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnTypeChanging(ref value);
                    if (!object.Equals(this.Entity.Type, value))
                    {
                        this.Entity.Type = value;
                        // The entity already holds the new value when AddConditionalIsDirty is
                        // called, and OnTypeChanged runs after both, so that hook sees the updated
                        // field.
                        this.AddConditionalIsDirty();
                        this.OnTypeChanged();
                    }
                    this.RaisePropertyChanged(() => this.Type);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccAuditLog.UpdatedBy"/>
        /// </summary>
        public string UpdatedBy
        {
            get
            {
                return this.Entity != null ? this.Entity.UpdatedBy : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnUpdatedByChanging(ref value);
                    if (!object.Equals(this.Entity.UpdatedBy, value))
                    {
                        this.Entity.UpdatedBy = value;
                        this.AddConditionalIsDirty();
                        // Changed hooks fire only on an actual change, so logic placed in them
                        // does not run when the same text is assigned again.
                        this.OnUpdatedByChanged();
                    }
                    this.RaisePropertyChanged(() => this.UpdatedBy);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccAuditLog.UserName"/>
        /// </summary>
        public string UserName
        {
            get
            {
                return this.Entity != null ? this.Entity.UserName : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnUserNameChanging(ref value);
                    if (!object.Equals(this.Entity.UserName, value))
                    {
                        this.Entity.UserName = value;
                        this.AddConditionalIsDirty();
                        this.OnUserNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.UserName);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccAuditLog.OldValue"/>
        /// </summary>
        public string OldValue
        {
            get
            {
                return this.Entity != null ? this.Entity.OldValue : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnOldValueChanging(ref value);
                    if (!object.Equals(this.Entity.OldValue, value))
                    {
                        // OldValue and NewValue are independent string fields here, and setting
                        // one never touches the other.
                        this.Entity.OldValue = value;
                        this.AddConditionalIsDirty();
                        this.OnOldValueChanged();
                    }
                    this.RaisePropertyChanged(() => this.OldValue);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccAuditLog.NewValue"/>
        /// </summary>
        public string NewValue
        {
            get
            {
                return this.Entity != null ? this.Entity.NewValue : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnNewValueChanging(ref value);
                    if (!object.Equals(this.Entity.NewValue, value))
                    {
                        this.Entity.NewValue = value;
                        this.AddConditionalIsDirty();
                        this.OnNewValueChanged();
                    }
                    this.RaisePropertyChanged(() => this.NewValue);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccAuditLog.UserRole"/>
        /// </summary>
        public string UserRole
        {
            get
            {
                return this.Entity != null ? this.Entity.UserRole : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnUserRoleChanging(ref value);
                    if (!object.Equals(this.Entity.UserRole, value))
                    {
                        this.Entity.UserRole = value;
                        this.AddConditionalIsDirty();
                        this.OnUserRoleChanged();
                    }
                    this.RaisePropertyChanged(() => this.UserRole);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccAuditLog.FieldName"/>
        /// </summary>
        public string FieldName
        {
            get
            {
                return this.Entity != null ? this.Entity.FieldName : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFieldNameChanging(ref value);
                    if (!object.Equals(this.Entity.FieldName, value))
                    {
                        this.Entity.FieldName = value;
                        this.AddConditionalIsDirty();
                        this.OnFieldNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.FieldName);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccAuditLog.Action"/>
        /// </summary>
        public string Action
        {
            get
            {
                return this.Entity != null ? this.Entity.Action : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnActionChanging(ref value);
                    if (!object.Equals(this.Entity.Action, value))
                    {
                        this.Entity.Action = value;
                        this.AddConditionalIsDirty();
                        this.OnActionChanged();
                    }
                    this.RaisePropertyChanged(() => this.Action);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccAuditLog.UpdatedUTC"/>
        /// </summary>
        public System.Nullable<System.DateTime> UpdatedUTC
        {
            get
            {
                // For this nullable field, both a missing entity and a stored null read as null,
                // so the getter alone cannot tell the two cases apart.
                return this.Entity != null ? this.Entity.UpdatedUTC : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnUpdatedUTCChanging(ref value);
                    // Boxing a Nullable<DateTime> that has no value gives null, so null over null
                    // counts as equal, while a value over null, or null over a value, counts as a
                    // change.
                    if (!object.Equals(this.Entity.UpdatedUTC, value))
                    {
                        this.Entity.UpdatedUTC = value;
                        this.AddConditionalIsDirty();
                        this.OnUpdatedUTCChanged();
                    }
                    this.RaisePropertyChanged(() => this.UpdatedUTC);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccAuditLog.EventDescription"/>
        /// </summary>
        public string EventDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.EventDescription : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnEventDescriptionChanging(ref value);
                    if (!object.Equals(this.Entity.EventDescription, value))
                    {
                        this.Entity.EventDescription = value;
                        this.AddConditionalIsDirty();
                        this.OnEventDescriptionChanged();
                    }
                    // This is the last wrapped field, and it follows the same order as the others:
                    // hook, compare, write, dirty call, Changed hook, notify.
                    this.RaisePropertyChanged(() => this.EventDescription);
                }
            }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="OfficeHazOccAuditLogViewModel" /> class.
        /// </summary>
        public OfficeHazOccAuditLogViewModel(INavigationContext context, bool isStartMarkingDirty) : 
                base(new OfficeHazOccAuditLog(), context, true, isStartMarkingDirty, true)
        {
            // Both calls run after the base constructor has received the new entity, so either one
            // can read or set the wrapped properties through Entity.
            this.OnCreated();
            this.OnInitialised();
        }
        /// <summary>
        /// A partial method with no implementing declaration is removed together with every call to
        /// it, so without an implementation the setters only compare, assign, call
        /// AddConditionalIsDirty and notify.
        /// </summary>
        partial void OnIalIdChanging(ref string value);
        partial void OnIalIdChanged();
        partial void OnLogDateChanging(ref System.DateTime value);
        partial void OnLogDateChanged();
        partial void OnTypeChanging(ref string value);
        partial void OnTypeChanged();
        partial void OnUpdatedByChanging(ref string value);
        partial void OnUpdatedByChanged();
        partial void OnUserNameChanging(ref string value);
        partial void OnUserNameChanged();
        partial void OnOldValueChanging(ref string value);
        partial void OnOldValueChanged();
        partial void OnNewValueChanging(ref string value);
        partial void OnNewValueChanged();
        partial void OnUserRoleChanging(ref string value);
        partial void OnUserRoleChanged();
        partial void OnFieldNameChanging(ref string value);
        partial void OnFieldNameChanged();
        partial void OnActionChanging(ref string value);
        partial void OnActionChanged();
        /// <summary>
        /// This hook takes the nullable value by ref, so an implementation can also turn the
        /// incoming value into null or give it a value.
        /// </summary>
        partial void OnUpdatedUTCChanging(ref System.Nullable<System.DateTime> value);
        partial void OnUpdatedUTCChanged();
        partial void OnEventDescriptionChanging(ref string value);
        partial void OnEventDescriptionChanged();
    }
}
