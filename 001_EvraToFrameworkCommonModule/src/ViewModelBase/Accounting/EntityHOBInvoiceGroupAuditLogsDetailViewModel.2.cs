namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    using GalaSoft.MvvmLight.Messaging;
    using System;
    using System.Linq.Expressions;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Accounts;
    using EvraTo.Framework.Common.Services;

    /// <summary>
    /// Screen wrapper for an invoice group audit log entry. Its fields and setter rules match the
    /// billing audit wrapper, and it adds two read-only formatted date strings.
    /// </summary>
    public class EntityHOBInvoiceGroupAuditLogsDetailViewModel : BaseEntityWrapper<EntityHOBInvoiceGroupAuditLogsDetail>
    {
        public DateTime LogDateLocal
        {
            get
            {
                return this.Entity != null ? this.Entity.LogDateLocal : default(DateTime);
            }

            set
            {
                if (this.Entity != null)
                {
                    // DateTime.Equals compares ticks only and ignores Kind, so a value that
                    // differs only in Kind does not mark the record dirty.
                    if (!this.Entity.LogDateLocal.Equals(value))
                    {
                        this.Entity.LogDateLocal = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LogDateLocal);
                }
            }
        }

        /// <summary>
        /// Null here can mean either that no entity is wrapped or that the entry carries no UTC
        /// time.
        /// </summary>
        public DateTime? LogDateUTC
        {
            get
            {
                return this.Entity != null ? this.Entity.LogDateUTC : (Nullable<DateTime>)null;
            }

            set
            {
                if (this.Entity != null)
                {
                    // Nullable Equals treats two nulls as equal. A null on only one side counts as
                    // a change.
                    if (!this.Entity.LogDateUTC.Equals(value))
                    {
                        this.Entity.LogDateUTC = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LogDateUTC);
                }
            }
        }

        public string Event
        {
            get
            {
                return this.Entity != null ? this.Entity.Event : (string)null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Event, value))
                    {
                        this.Entity.Event = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Event);
                }
            }
        }

        /// <summary>
        /// Inside this class, the simple name Action refers to this property and hides the
        /// System.Action delegate type.
        /// </summary>
        public string Action
        {
            get
            {
                return this.Entity != null ? this.Entity.Action : (string)null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Action, value))
                    {
                        this.Entity.Action = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Action);
                }
            }
        }

        public string UpdatedByName
        {
            get
            {
                return this.Entity != null ? this.Entity.UpdatedByName : (string)null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UpdatedByName, value))
                    {
                        this.Entity.UpdatedByName = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UpdatedByName);
                }
            }
        }

        public string UserRole
        {
            get
            {
                return this.Entity != null ? this.Entity.UserRole : (string)null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UserRole, value))
                    {
                        this.Entity.UserRole = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UserRole);
                }
            }
        }

        /// <summary>
        /// Formats the UTC time as a two-digit day, an abbreviated month name and a four-digit
        /// year. It returns null when no entity is wrapped or no UTC time is recorded.
        /// </summary>
        public string FormattedUTCDate
        {
            get
            {
                if (this.Entity != null && this.Entity.LogDateUTC.HasValue)
                {
                    // Only the date part is shown and no time zone conversion is applied. The
                    // month name follows the current culture.
                    return this.Entity.LogDateUTC.Value.ToString("dd MMM yyyy");
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Formats the local time in the same day, month and year pattern. Because a DateTime is
        /// never null, this yields null only when no entity is wrapped. An unset date formats as
        /// the DateTime minimum.
        /// </summary>
        public string FormattedLocalDate
        {
            get
            {
                if (this.Entity != null && this.Entity.LogDateLocal != null)
                {
                    // The month abbreviation follows the current culture, so the output can vary
                    // between machines.
                    return this.Entity.LogDateLocal.ToString("dd MMM yyyy");
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Design time instance.
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="context"></param>
        public EntityHOBInvoiceGroupAuditLogsDetailViewModel(EntityHOBInvoiceGroupAuditLogsDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Design time instance.
        /// Allow to enable the entity marks as dirty in design time. For use in design time only.
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="context"></param>
        /// <param name="isStartMarkingDirty"></param>
        public EntityHOBInvoiceGroupAuditLogsDetailViewModel(EntityHOBInvoiceGroupAuditLogsDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Runtime instance.
        /// </summary>
        /// <param name="context"></param>
        public EntityHOBInvoiceGroupAuditLogsDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Runtime instance.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="isStartMarkingDirty">Allow to enable the entity marks as dirty in design time. For use in design time only.</param>
        public EntityHOBInvoiceGroupAuditLogsDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EntityHOBInvoiceGroupAuditLogsDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Constructor to enable MVVM view designer support.
        /// </summary>
        public EntityHOBInvoiceGroupAuditLogsDetailViewModel()
        {
            /* NOTE: For view designer support only, never called by application at runtime. */
        }
    }
}
