/*
 * Wraps one BankStatementAuditLogsDetails record and exposes five of its string fields to
 * bindings. Each setter is ignored while Entity is null. Otherwise it compares the values with
 * Object.Equals, writes the value and calls AddConditionalIsDirty only when they differ, and
 * raises PropertyChanged in both cases. Constructors either wrap a record the caller supplies or
 * create a new one, and the short overloads set isStartMarkingDirty to true.
 */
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
    public partial class BankStatementAuditLogsDetailsViewModel : BaseEntityWrapper<BankStatementAuditLogsDetails>
    {

        /// <summary>
        /// Returns null both when no entity is attached and when the entity's Event is null, so a
        /// binding cannot tell the two cases apart.
        /// </summary>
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
                    // This is a text comparison: setting "Created" over "Created" does not mark
                    // the view model dirty, but "created" over "Created" does, because string
                    // equality is case-sensitive.
                    if (!Object.Equals(this.Entity.Event, value))
                    {
                        this.Entity.Event = value;
                        AddConditionalIsDirty();
                    }
                    // This call sits inside the null check, so with no entity the assignment
                    // raises nothing at all.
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

        /// <summary>
        /// Setting CoyId here neither refreshes commands nor triggers any validation; it follows
        /// the same plain pattern as the other properties.
        /// </summary>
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

        /// <summary>
        /// Passes true for isStartMarkingDirty; use the three-argument overload to choose a
        /// different value.
        /// </summary>
        public BankStatementAuditLogsDetailsViewModel(BankStatementAuditLogsDetails entity, INavigationContext context) : this(entity, context, true) { }

        public BankStatementAuditLogsDetailsViewModel(BankStatementAuditLogsDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        public BankStatementAuditLogsDetailsViewModel(INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Creates its own new record, so this view model owns its entity instead of sharing one
        /// supplied by a caller.
        /// </summary>
        public BankStatementAuditLogsDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new BankStatementAuditLogsDetails(), context, true, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Calls only the base parameterless constructor; no entity or context is passed from here.
        /// </summary>
        public BankStatementAuditLogsDetailsViewModel()
        {
        }
    }
}
