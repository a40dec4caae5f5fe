/*
 * Wraps a period-end process overview response so a view can bind to its company identity, its
 * ledger cut-off dates, its financial year bounds and its revaluation date. Each property reads
 * from Entity, or returns the type's default when there is no entity. Each setter writes through
 * only when an entity is present, calls AddConditionalIsDirty only when the new value differs, and
 * raises a change notification on every assignment made while an entity exists.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Declares no constructors, so C# supplies a public parameterless one that calls the base
    /// parameterless constructor. Any entity it wraps is therefore whatever the base class sets.
    /// </summary>
    public class PeriodEndProcessOverviewResponseViewModel : BaseEntityWrapper<PeriodEndProcessOverviewResponse>
    {
        /// <summary>
        /// Reads null while no entity is wrapped, so bound text shows empty instead of failing.
        /// </summary>
        public string CoyId
        {
            get => Entity == null ? null : Entity.CoyId;
            set
            {
                // Without an entity, the assignment is silently discarded, and no dirty mark or
                // notification follows.
                if (Entity != null)
                {
                    // Object.Equals treats null and null as equal and compares strings by content,
                    // so reassigning the same text does not mark the wrapper dirty.
                    if (!Object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so listeners may see notifications
                    // that carry no new value.
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        public string AccountingCompanyName
        {
            get => Entity == null ? null : Entity.AccountingCompanyName;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountingCompanyName, value))
                    {
                        Entity.AccountingCompanyName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountingCompanyName);
                }
            }
        }

        public string VesselName
        {
            get => Entity == null ? null : Entity.VesselName;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

           /// <summary>
           /// Uses the entity member name exactly as spelled here, so bindings and the entity must
           /// both refer to this name. Clearing the date to null from a set value counts as a
           /// change.
           /// </summary>
           public DateTime? GenerealLedgerCutOfDate
        {
            get => Entity == null ? default(DateTime?) : Entity.GenerealLedgerCutOfDate;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GenerealLedgerCutOfDate, value))
                    {
                        Entity.GenerealLedgerCutOfDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GenerealLedgerCutOfDate);
                }
            }
        }
        public DateTime? PurchaseLedgerCutOfDate
        {
            get => Entity == null ? default(DateTime?) : Entity.PurchaseLedgerCutOfDate;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PurchaseLedgerCutOfDate, value))
                    {
                        Entity.PurchaseLedgerCutOfDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PurchaseLedgerCutOfDate);
                }
            }
        }
        public DateTime? AgentLedgerCutOfDate
        {
            get => Entity == null ? default(DateTime?) : Entity.AgentLedgerCutOfDate;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AgentLedgerCutOfDate, value))
                    {
                        Entity.AgentLedgerCutOfDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AgentLedgerCutOfDate);
                }
            }
        }

        /// <summary>
        /// Start and end dates are stored independently, and neither setter checks the order of the
        /// two.
        /// </summary>
        public DateTime? FinancialYearStartDate
        {
            get => Entity == null ? default(DateTime?) : Entity.FinancialYearStartDate;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FinancialYearStartDate, value))
                    {
                        Entity.FinancialYearStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FinancialYearStartDate);
                }
            }
        }
        public DateTime? FinancialYearEndDate
        {
            get => Entity == null ? default(DateTime?) : Entity.FinancialYearEndDate;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FinancialYearEndDate, value))
                    {
                        Entity.FinancialYearEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FinancialYearEndDate);
                }
            }
        }
        public DateTime? LastRevalDate
        {
            get => Entity == null ? default(DateTime?) : Entity.LastRevalDate;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LastRevalDate, value))
                    {
                        Entity.LastRevalDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastRevalDate);
                }
            }
        }
        /// <summary>
        /// Follows the same rules as the other cut-off dates: null when no entity is wrapped, and
        /// dirty tracking only on a real change.
        /// </summary>
        public DateTime? SalesLedgerCutOfDate
        {
            get => Entity == null ? default(DateTime?) : Entity.SalesLedgerCutOfDate;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SalesLedgerCutOfDate, value))
                    {
                        Entity.SalesLedgerCutOfDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SalesLedgerCutOfDate);
                }
            }
        }
    }
}
