/*
 * Wraps a MaintainerAuditLogDetail entity for data binding, exposing each column of one audit
 * entry (identifiers, UTC and local timestamps, event, old and new value, user, role and action)
 * as a property that reads and writes the entity directly. Every setter drops the assignment when
 * there is no entity. Otherwise it raises a change notification, and it calls
 * AddConditionalIsDirty only when the value differs from the stored one.
 */
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// No constructor is declared, so only the implicit parameterless one exists and any entity
    /// must come from the base class; the getters fall back to null or default values when there is
    /// none.
    /// </summary>
    public class MaintainerAuditLogDetailViewModel : BaseEntityWrapper<MaintainerAuditLogDetail>
    {
        #region Properties

        /// <summary>
        /// Pattern shared by all properties here: the equality test keeps a repeated assignment
        /// from dirtying the record, while the notification is still raised for it.
        /// </summary>
        public string VmlId
        {
            get { return Entity != null ? Entity.VmlId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VmlId, value))
                    {
                        Entity.VmlId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VmlId);
                }
            }
        }
        public string RecordIdentifier
        {
            get { return Entity != null ? Entity.RecordIdentifier : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RecordIdentifier, value))
                    {
                        Entity.RecordIdentifier = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RecordIdentifier);
                }
            }
        }
        /// <summary>
        /// Not nullable, so with no entity the getter returns default(DateTime), which is
        /// DateTime.MinValue, rather than null. object.Equals compares the boxed values, so writing
        /// the same instant back does not mark the record dirty.
        /// </summary>
        public DateTime UtcDateTime
        {
            get { return Entity != null ? Entity.UtcDateTime : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UtcDateTime, value))
                    {
                        Entity.UtcDateTime = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => UtcDateTime);
                }
            }
        }
        /// <summary>
        /// Stored independently of UtcDateTime; setting one does not change or recompute the other.
        /// </summary>
        public DateTime LocalDateTime
        {
            get { return Entity != null ? Entity.LocalDateTime : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LocalDateTime, value))
                    {
                        Entity.LocalDateTime = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => LocalDateTime);
                }
            }
        }
        public string VatId
        {
            get { return Entity != null ? Entity.VatId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VatId, value))
                    {
                        Entity.VatId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VatId);
                }
            }
        }
        public string Event
        {
            get { return Entity != null ? Entity.Event : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Event, value))
                    {
                        Entity.Event = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Event);
                }
            }
        }
        /// <summary>
        /// OldValue and NewValue are plain strings; this wrapper does no comparison or formatting
        /// between them.
        /// </summary>
        public string OldValue
        {
            get { return Entity != null ? Entity.OldValue : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OldValue, value))
                    {
                        Entity.OldValue = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OldValue);
                }
            }
        }
        public string NewValue
        {
            get { return Entity != null ? Entity.NewValue : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NewValue, value))
                    {
                        Entity.NewValue = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => NewValue);
                }
            }
        }
        /// <summary>
        /// Username and UserRole are stored as separate strings, and setting one leaves the other
        /// unchanged.
        /// </summary>
        public string Username
        {
            get { return Entity != null ? Entity.Username : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Username, value))
                    {
                        Entity.Username = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Username);
                }
            }
        }
        public string UserRole
        {
            get { return Entity != null ? Entity.UserRole : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserRole, value))
                    {
                        Entity.UserRole = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => UserRole);
                }
            }
        }
        /// <summary>
        /// Same pattern as the other string properties: a null entity makes the set a no-op, and an
        /// unchanged value only re-raises the notification.
        /// </summary>
        public string Action
        {
            get { return Entity != null ? Entity.Action : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Action, value))
                    {
                        Entity.Action = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Action);
                }
            }
        }

        #endregion



    }
}
