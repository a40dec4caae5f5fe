/*
 * Wraps one entry of an entity maintenance audit log for binding, exposing eight properties that
 * forward to the matching members of the inherited Entity: six strings and two nullable DateTime
 * values. Getters fall back to null while Entity is null, and setters then change nothing and
 * raise nothing. With an entity present, a setter writes the value and calls AddConditionalIsDirty
 * only if Object.Equals finds it different, and it calls RaisePropertyChanged in either case. The
 * properties are independent: setting LogDate does not touch LogDateUTC, and nothing here keeps
 * the two consistent.
 */
#region References

using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class EntityAuxMaintenanceAuditLogDetailViewModel : BaseEntityWrapper<EntityAuxMaintenanceAuditLogDetail>
    {

        public string CoyId
        {

            get
            {
                return this.Entity != null ? this.Entity.CoyId : default(string);
            }

            set
            {
                // Without an entity the assignment is lost silently; no exception and no
                // notification tell the caller.
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public string ActionMessage
        {

            get
            {
                return this.Entity != null ? this.Entity.ActionMessage : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ActionMessage, value))
                    {
                        this.Entity.ActionMessage = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ActionMessage);
                }
            }
        }

        /// <summary>
        /// Free text is compared exactly, so adding a trailing space counts as a change and marks
        /// dirty.
        /// </summary>
        public string ReasonForChange
        {

            get
            {
                return this.Entity != null ? this.Entity.ReasonForChange : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ReasonForChange, value))
                    {
                        this.Entity.ReasonForChange = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ReasonForChange);
                }
            }
        }

        /// <summary>
        /// Event is an ordinary string property, not a C# event; its setter raises nothing beyond
        /// the usual change notification.
        /// </summary>
        public string Event
        {

            get
            {
                return this.Entity != null ? this.Entity.Event : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Event, value))
                    {
                        this.Entity.Event = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Event);
                }
            }
        }

        /// <summary>
        /// UpdatedBy and UpdatorRole accept any text, including null, and are not checked against
        /// each other.
        /// </summary>
        public string UpdatedBy
        {

            get
            {
                return this.Entity != null ? this.Entity.UpdatedBy : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.UpdatedBy, value))
                    {
                        this.Entity.UpdatedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }

        public string UpdatorRole
        {

            get
            {
                return this.Entity != null ? this.Entity.UpdatorRole : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.UpdatorRole, value))
                    {
                        this.Entity.UpdatorRole = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => UpdatorRole);
                }
            }
        }

        /// <summary>
        /// The value is stored as supplied; the setter does not change its DateTimeKind or shift it
        /// by any offset.
        /// </summary>
        public Nullable<DateTime> LogDate
        {

            get
            {
                return this.Entity != null ? this.Entity.LogDate : default(Nullable<DateTime>);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.LogDate, value))
                    {
                        this.Entity.LogDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => LogDate);
                }
            }
        }

        public Nullable<DateTime> LogDateUTC
        {

            get
            {
                return this.Entity != null ? this.Entity.LogDateUTC : default(Nullable<DateTime>);
            }

            set
            {
                if (this.Entity != null)
                {
                    // DateTime equality ignores DateTimeKind: with a Local value stored, assigning
                    // the same ticks marked Utc is seen as equal, so the stored Kind stays Local
                    // and no dirty mark is added.
                    if (!Object.Equals(this.Entity.LogDateUTC, value))
                    {
                        this.Entity.LogDateUTC = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised for LogDateUTC alone, so views bound to LogDate are not told when
                    // this one changes.
                    this.RaisePropertyChanged(() => LogDateUTC);
                }
            }
        }
    }
}
