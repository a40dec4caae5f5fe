/*
 * Exposes the fields of a wrapped CashForecastDetails entity as bindable properties, keeping no
 * state of its own, so Entity is the only place these values live. Every property follows the same
 * path: the getter reads straight from Entity and yields null when no entity is wrapped. The
 * setter writes to Entity only when the incoming value differs from the stored one, then calls
 * AddConditionalIsDirty, and finally raises a change notification for that property. A
 * notification is raised even when the value is unchanged, but nothing happens while Entity is
 * null.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Each property name matches the entity member it reads and writes, so adding a field to
    /// CashForecastDetails means adding one more property with the same read, compare, dirty-mark
    /// and notify steps.
    /// </summary>
    public class CashForecastDetailsViewModel : BaseEntityWrapper<CashForecastDetails>
    {
        /// <summary>
        /// Updates the ForecastingMonth field value in Entity
        /// </summary>
        public DateTime? ForecastingMonth
        {
            get
            {
                // With no entity wrapped the getter yields an empty DateTime?, so a binding shows
                // a blank value instead of failing on a null Entity.
                return Entity == null ? new DateTime?() : Entity.ForecastingMonth;
            }
            set
            {
                // Assignments made before an entity is attached are dropped without any
                // notification, so callers that set values early must attach the entity first.
                if (Entity != null)
                {
                    // Only a real change reaches the dirty tracking; assigning the value already
                    // stored leaves the dirty state as it was.
                    if (!Equals(Entity.ForecastingMonth, value))
                    {
                        Entity.ForecastingMonth = value;
                        // Runs after the write, so the entity already holds the new value when the
                        // base class is told of the change.
                        AddConditionalIsDirty();
                    }

                    // Sits outside the inequality check, so bound controls are refreshed on every
                    // assignment, including ones that change nothing; the lambda names the
                    // property so the notification follows a rename.
                    RaisePropertyChanged(() => ForecastingMonth);
                }
            }
        }

        /// <summary>
        /// Updates the BudgetAmt field value in Entity
        /// </summary>
        public decimal? BudgetAmt
        {
            get
            {
                // BudgetAmt, OutstandingAmt, AccrualAmt and ActualAmount are nullable, so null
                // stands both for no entity and for no amount set, and a view cannot tell the two
                // apart from this property alone.
                return Entity == null ? new decimal?() : Entity.BudgetAmt;
            }
            set
            {
                if (Entity != null)
                {
                    // Setting null over a stored null compares equal, so clearing an amount that
                    // is already empty adds no dirty mark.
                    if (!Equals(Entity.BudgetAmt, value))
                    {
                        Entity.BudgetAmt = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetAmt);
                }
            }
        }
        /// <summary>
        /// Updates the OutstandingAmt field value in Entity
        /// </summary>
        public decimal? OutstandingAmt
        {
            get
            {
                return Entity == null ? new decimal?() : Entity.OutstandingAmt;
            }
            set
            {
                if (Entity != null)
                {
                    // Amounts are stored exactly as given; no sign, rounding or total against the
                    // other amounts is applied here.
                    if (!Equals(Entity.OutstandingAmt, value))
                    {
                        Entity.OutstandingAmt = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OutstandingAmt);
                }
            }
        }
        /// <summary>
        /// Updates the AccrualAmt field value in Entity
        /// </summary>
        public decimal? AccrualAmt
        {
            get
            {
                return Entity == null ? new decimal?() : Entity.AccrualAmt;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccrualAmt, value))
                    {
                        Entity.AccrualAmt = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccrualAmt);
                }
            }
        }

        /// <summary>
        /// Updates the AccountId field value in Entity
        /// </summary>
        public string AccountId
        {
            get
            {
                // String getters return null for a missing entity, the same value an entity with
                // an unset AccountId gives.
                return Entity == null ? null : Entity.AccountId;
            }
            set
            {
                if (Entity != null)
                {
                    // String comparison here is case-sensitive, so changing only letter case, such
                    // as "abc" to "ABC", counts as a change and marks the entity dirty.
                    if (!Equals(Entity.AccountId, value))
                    {
                        Entity.AccountId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountId);
                }
            }
        }

        /// <summary>
        /// Updates the AccountDesc field value in Entity
        /// </summary>
        public string AccountDesc
        {
            get
            {
                return Entity == null ? null : Entity.AccountDesc;
            }
            set
            {
                if (Entity != null)
                {
                    // AccountDesc is compared and stored independently of AccountId; changing the
                    // id neither refreshes nor clears the description.
                    if (!Equals(Entity.AccountDesc, value))
                    {
                        Entity.AccountDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountDesc);
                }
            }
        }

        /// <summary>
        /// Updates the CoyCurrency field value in Entity
        /// </summary>
        public string CoyCurrency
        {
            get
            {
                return Entity == null ? null : Entity.CoyCurrency;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyCurrency, value))
                    {
                        Entity.CoyCurrency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CoyCurrency);
                }
            }
        }

        /// <summary>
        /// Updates the SummaryLevel field value in Entity
        /// </summary>
        public int? SummaryLevel
        {
            get
            {
                // An empty int? is returned without an entity, so a missing level stays
                // distinguishable from a level of 0.
                return Entity == null ? new int?() : Entity.SummaryLevel;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SummaryLevel, value))
                    {
                        Entity.SummaryLevel = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SummaryLevel);
                }
            }
        }

        /// <summary>
        /// Updates the ActualAmount field value in Entity
        /// </summary>
        public decimal? ActualAmount
        {
            get
            {
                return Entity == null ? new decimal?() : Entity.ActualAmount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActualAmount, value))
                    {
                        Entity.ActualAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ActualAmount);
                }
            }
        }

        /// <summary>
        /// Updates the Month field value in Entity
        /// </summary>
        public string Month
        {
            get
            {
                return Entity == null ? null : Entity.Month;
            }
            set
            {
                if (Entity != null)
                {
                    // Month is held as a string apart from the DateTime? ForecastingMonth; setting
                    // one does not update the other.
                    if (!Equals(Entity.Month, value))
                    {
                        Entity.Month = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Month);
                }
            }
        }

        /// <summary>
        /// Updates the ForecastYear field value in Entity
        /// </summary>
        public int? ForecastYear
        {
            get
            {
                return Entity == null ? new int?() : Entity.ForecastYear;
            }
            set
            {
                if (Entity != null)
                {
                    // ForecastYear is not derived from FinancialYearStart or FinancialYearEnd
                    // here; each of the three is set on its own and stored as given.
                    if (!Equals(Entity.ForecastYear, value))
                    {
                        Entity.ForecastYear = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ForecastYear);
                }
            }
        }

        /// <summary>
        /// Updates the FinancialYearStart field value in Entity
        /// </summary>
        public DateTime? FinancialYearStart
        {
            get
            {
                return Entity == null ? new DateTime?() : Entity.FinancialYearStart;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FinancialYearStart, value))
                    {
                        Entity.FinancialYearStart = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FinancialYearStart);
                }
            }
        }

        /// <summary>
        /// Updates the FinancialYearEnd field value in Entity
        /// </summary>
        public DateTime? FinancialYearEnd
        {
            get
            {
                return Entity == null ? new DateTime?() : Entity.FinancialYearEnd;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FinancialYearEnd, value))
                    {
                        Entity.FinancialYearEnd = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FinancialYearEnd);
                }
            }
        }

        /// <summary>
        /// Updates the LineNumber field value in Entity
        /// </summary>
        public int? LineNumber
        {
            get
            {
                return Entity == null ? new int?() : Entity.LineNumber;
            }
            set
            {
                if (Entity != null)
                {
                    // Each setter notifies only its own property, so no other property here, such
                    // as SummaryLevel, is refreshed when LineNumber changes.
                    if (!Equals(Entity.LineNumber, value))
                    {
                        Entity.LineNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LineNumber);
                }
            }
        }
    }
}
