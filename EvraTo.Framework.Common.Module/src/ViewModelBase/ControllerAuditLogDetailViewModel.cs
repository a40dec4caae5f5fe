/*
 * Presents one ControllerAuditLogDetail record to bound views as a set of properties over the
 * wrapped entity. Each getter reads the entity's field and returns null when there is no entity.
 * Each setter writes into the entity only when the value differs, flags the wrapper dirty in that
 * case, and raises change notification whenever an entity is present. No check on who made the
 * change or when is applied here; values are stored as given.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ControllerAuditLogDetailViewModel : BaseEntityWrapper<ControllerAuditLogDetail>
    {
        public string CoyId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.CoyId;
            }
            set
            {
                // A missing entity makes the setter a no-op with no notification, so values
                // assigned before an entity is attached are lost.
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        this.AddConditionalIsDirty();
                    }

                    // Notification follows the write so listeners read the new value. It is raised
                    // even when the value already matched.
                    this.RaisePropertyChanged(() => this.CoyId);
                }
            }
        }

        public string ActionMessage
        {
            get
            {
                return this.Entity == null ? null : this.Entity.ActionMessage;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ActionMessage, value))
                    {
                        this.Entity.ActionMessage = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ActionMessage);
                }
            }
        }

        public string Event
        {
            get
            {
                return this.Entity == null ? null : this.Entity.Event;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Event, value))
                    {
                        this.Entity.Event = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Event);
                }
            }
        }

        public string UpdatedBy
        {
            get
            {
                return this.Entity == null ? null : this.Entity.UpdatedBy;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UpdatedBy, value))
                    {
                        this.Entity.UpdatedBy = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UpdatedBy);
                }
            }
        }

        /// <summary>
        /// Stored as its own string; nothing here keeps the role consistent with the user in
        /// UpdatedBy.
        /// </summary>
        public string UpdatorRole
        {
            get
            {
                return this.Entity == null ? null : this.Entity.UpdatorRole;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UpdatorRole, value))
                    {
                        this.Entity.UpdatorRole = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UpdatorRole);
                }
            }
        }

        public DateTime? LogDate
        {
            get
            {
                // Both date properties are DateTime?, so with no entity they return null rather
                // than DateTime.MinValue.
                return this.Entity == null ? null : this.Entity.LogDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Boxed DateTime values compare by ticks only. A local and a UTC value with
                    // equal ticks are equal, and the write is skipped.
                    if (!object.Equals(this.Entity.LogDate, value))
                    {
                        this.Entity.LogDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LogDate);
                }
            }
        }

        /// <summary>
        /// Stored independently of LogDate. Setting one neither converts nor updates the other.
        /// </summary>
        public DateTime? LogDateUTC
        {
            get
            {
                return this.Entity == null ? null : this.Entity.LogDateUTC;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LogDateUTC, value))
                    {
                        this.Entity.LogDateUTC = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LogDateUTC);
                }
            }
        }
        
    }
}
