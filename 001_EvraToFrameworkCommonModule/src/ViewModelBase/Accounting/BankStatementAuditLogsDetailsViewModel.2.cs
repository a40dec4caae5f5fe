namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    using System;
    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Wraps one bank statement audit log entry. The formatted date properties are derived from the
    /// entity, and no setter announces them. Bound text therefore does not refresh when LogDateUTC
    /// or LogDateLocal is set.
    /// </summary>
    public class BankStatementAuditLogsDetailsViewModel : BaseEntityWrapper<BankStatementAuditLogsDetails>
    {

        public DateTime LogDateLocal
        {
            get
            {
                // LogDateLocal is non-nullable, so with no entity this returns default(DateTime)
                // rather than null.
                return this.Entity?.LogDateLocal ?? default;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.LogDateLocal, value))
                    {
                        this.Entity.LogDateLocal = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => LogDateLocal);
                }
            }
        }

        public DateTime? LogDateUTC
        {
            get
            {
                return this.Entity?.LogDateUTC;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.LogDateUTC, value))
                    {
                        this.Entity.LogDateUTC = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => LogDateUTC);
                }
            }
        }

        public string Event
        {
            get
            {
                return this.Entity?.Event;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Event, value))
                    {
                        this.Entity.Event = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Event);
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
                    if (!Object.Equals(this.Entity.Action, value))
                    {
                        this.Entity.Action = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Action);
                }
            }
        }

        public string UpdatedByName
        {
            get
            {
                return this.Entity?.UpdatedByName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.UpdatedByName, value))
                    {
                        this.Entity.UpdatedByName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => UpdatedByName);
                }
            }
        }

        public string UserRole
        {
            get
            {
                return this.Entity?.UserRole;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.UserRole, value))
                    {
                        this.Entity.UserRole = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => UserRole);
                }
            }
        }

        public string CoyId
        {
            get
            {
                return this.Entity?.CoyId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public string FormattedUTCDate
        {
            get
            {
                // Returns null when there is no entity or no UTC date. The format keeps the
                // two-digit day, the abbreviated month name and the four-digit year, and drops the
                // time. The month name follows the current culture.
                if (this.Entity != null && this.Entity.LogDateUTC != null)
                {
                    return this.Entity.LogDateUTC.Value.ToString("dd MMM yyyy");
                }

                return null;
            }
        }

        public string FormattedLocalDate
        {
            get
            {
                // A DateTime is never null, so once Entity is set this second test always passes.
                // Only the Entity check decides the result.
                if (this.Entity != null && this.Entity?.LogDateLocal != null)
                {
                    return this.Entity.LogDateLocal.ToString("dd MMM yyyy");
                }

                return null;
            }
        }

        public BankStatementAuditLogsDetailsViewModel(BankStatementAuditLogsDetails entity, INavigationContext context) : this(entity, context, true) { }

        public BankStatementAuditLogsDetailsViewModel(BankStatementAuditLogsDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        public BankStatementAuditLogsDetailsViewModel(INavigationContext context) : this(context, true) { }

        public BankStatementAuditLogsDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new BankStatementAuditLogsDetails(), context, true, isStartMarkingDirty)
        {
        }

        public BankStatementAuditLogsDetailsViewModel()
        {
        }
    }
}
