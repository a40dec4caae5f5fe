/*
 * Wraps an order audit log detail record for binding. Each public property reads from the wrapped
 * Entity and writes back to it, and yields null while no Entity is attached. Setters mark the
 * wrapper dirty only when the stored value really changes. They raise a change notification on
 * every assignment made while an Entity exists. UTCDate and LocalDate live on the view model, not
 * in the entity, and hold date-only copies of the two timestamps. Setting UTCDateTime or
 * LocalDateTime does not refresh them; they change only when OnInitialised runs or when they are
 * set directly.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntityOrderAuditLogDetailViewModel : BaseEntityWrapper<EntityOrderAuditLogDetail>
    {
        #region Private Variables

        /// <summary>
        /// Date-only copies of UTCDateTime and LocalDateTime, filled by OnInitialised.
        /// </summary>
        private DateTime? _utcDate;
        private DateTime? _localDate;

        #endregion

        #region Public EntityOrderAuditLogDetail

        public DateTime? LocalDateTime
        {
            get
            {
                return this.Entity?.LocalDateTime;
            }
            set
            {
                // With no Entity the value is dropped and no notification is raised, so a bound
                // field keeps showing null.
                if (this.Entity != null)
                {
                    // Nullable Equals treats two nulls as equal. DateTime equality compares ticks
                    // only and ignores Kind, so a value that differs only in Kind is not marked
                    // dirty.
                    if (!this.Entity.LocalDateTime.Equals(value))
                    {
                        this.Entity.LocalDateTime = value;

                        this.AddConditionalIsDirty();
                    }

                    // Raised even when the value was equal and nothing was written, so bindings
                    // re-read after every assignment.
                    this.RaisePropertyChanged(() => this.LocalDateTime);
                }
            }
        }

        public DateTime? UTCDateTime
        {
            get
            {
                return this.Entity?.UTCDateTime;
            }
            set
            {
                if (this.Entity != null)
                {
                    // A UTC value with the same ticks as the stored one but a different Kind
                    // counts as equal. The write is then skipped and the stored value keeps its
                    // old Kind.
                    if (!this.Entity.UTCDateTime.Equals(value))
                    {
                        this.Entity.UTCDateTime = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UTCDateTime);
                }
            }
        }

        public string Action
        {
            get
            {
                return this.Entity?.Action;
            }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals on strings compares ordinally, so "Approved" replacing
                    // "approved" marks the record dirty, while null replacing null does not.
                    if (!object.Equals(this.Entity.Action, value))
                    {
                        this.Entity.Action = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Action);
                }
            }
        }

        public string Description
        {
            get
            {
                return this.Entity?.Description;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Description, value))
                    {
                        this.Entity.Description = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Description);
                }
            }
        }

        public string UpdateBy
        {
            get
            {
                return this.Entity?.UpdateBy;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UpdateBy, value))
                    {
                        this.Entity.UpdateBy = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UpdateBy);
                }
            }
        }

        public string UpdateByRoleIdentifier
        {
            get
            {
                return this.Entity?.UpdateByRoleIdentifier;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UpdateByRoleIdentifier, value))
                    {
                        this.Entity.UpdateByRoleIdentifier = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UpdateByRoleIdentifier);
                }
            }
        }

        #endregion


        /// <summary>
        /// Copies only the date part of each timestamp, so 14:35 becomes 00:00 on the same day and
        /// Kind is kept. A null timestamp leaves its date field as it was.
        /// </summary>
        private void OnInitialised()
        {
            // Each date is cut from its own value, so the two dates can fall on different days.
            // For example, 23:30 UTC is 01:30 on the next day at a +02:00 offset.
            if (this.UTCDateTime.HasValue)
            {
                // Assigned through the UTCDate setter rather than the field, so a PropertyChanged
                // for UTCDate is raised here.
                this.UTCDate = this.UTCDateTime.Value.Date;
            }
            // Checked on its own, so a record with only a local timestamp still gets a LocalDate.
            if (this.LocalDateTime.HasValue)
            {
                this.LocalDate = this.LocalDateTime.Value.Date;
            }
        }

        public DateTime? UTCDate
        {
            get { return _utcDate; }
            set
            {
                // Stored without comparison, and the setter notifies on every assignment. It never
                // calls AddConditionalIsDirty, since the date is not part of the entity.
                _utcDate = value;
                RaisePropertyChanged(() => UTCDate);
            }
        }

        public DateTime? LocalDate
        {
            get { return _localDate; }
            set
            {
                _localDate = value;
                RaisePropertyChanged(() => LocalDate);
            }
        }
    }
}
