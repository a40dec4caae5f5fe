/*
 * Wraps a PreviousBudgetDefaultValue so a view can edit vessel type and subtype ids and names,
 * built year, deadweight and budget year, their From/To bounds, trading area, currency and chart
 * of account. Every property passes reads and writes straight to the wrapped entity. A write calls
 * AddConditionalIsDirty only when the new value differs, then raises the change notification. No
 * validation or cross-property rule is declared here, so nothing keeps a From bound at or below
 * its To bound.
 */
using System;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PreviousBudgetDefaultValueViewModel : BaseEntityWrapper<PreviousBudgetDefaultValue>
    {
        #region Properties

        /// <summary>
        /// Ids and names of the vessel type and subtype are separate properties. Setting an id does
        /// not update VesType or SubVesType, so callers must keep each pair in step.
        /// </summary>
        public String VesTypeID
        {
            get { return Entity?.VesTypeID; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesTypeID, value))
                    {
                        Entity.VesTypeID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesTypeID);
                }
            }
        }

        public String VesSubTypeID
        {
            get { return Entity?.VesSubTypeID; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesSubTypeID, value))
                    {
                        Entity.VesSubTypeID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesSubTypeID);
                }
            }
        }

        /// <summary>
        /// The Int32 value is compared after boxing, so writing the same year again skips
        /// AddConditionalIsDirty but still notifies.
        /// </summary>
        public Int32 BuiltYear
        {
            // A missing entity reads as 0, which looks the same as an entity holding 0.
            get { return Entity == null ? 0 : Entity.BuiltYear; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BuiltYear, value))
                    {
                        Entity.BuiltYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BuiltYear);
                }
            }
        }

        /// <summary>
        /// DeadWeight is a Single while FromDeadWeight and ToDeadWeight are Decimal, so comparing
        /// it with that range needs a conversion; for example, 45000.5f becomes 45000.5m.
        /// </summary>
        public Single DeadWeight
        {
            get { return Entity == null ? 0.0f : Entity.DeadWeight; }
            set
            {
                if (Entity != null)
                {
                    // Single.Equals treats NaN as equal to NaN and 0.0 as equal to -0.0, so
                    // rewriting either kind of value does not mark the entity dirty.
                    if (!Object.Equals(Entity.DeadWeight, value))
                    {
                        Entity.DeadWeight = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeadWeight);
                }
            }
        }

        public Int32 BudgetYear
        {
            get { return Entity == null ? 0 : Entity.BudgetYear; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BudgetYear, value))
                    {
                        Entity.BudgetYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetYear);
                }
            }
        }

        /// <summary>
        /// No check ties FromBuiltYear to ToBuiltYear, so a From of 2015 with a To of 2010 is
        /// accepted as is.
        /// </summary>
        public Int32 FromBuiltYear
        {
            get { return Entity == null ? 0 : Entity.FromBuiltYear; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FromBuiltYear, value))
                    {
                        Entity.FromBuiltYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromBuiltYear);
                }
            }
        }

        public Int32 ToBuiltYear
        {
            get { return Entity == null ? 0 : Entity.ToBuiltYear; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ToBuiltYear, value))
                    {
                        Entity.ToBuiltYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToBuiltYear);
                }
            }
        }

        /// <summary>
        /// Decimal bounds compare numerically, so writing 50000.00 over 50000 counts as unchanged.
        /// </summary>
        public Decimal FromDeadWeight
        {
            get { return Entity == null ? Decimal.Zero : Entity.FromDeadWeight; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FromDeadWeight, value))
                    {
                        Entity.FromDeadWeight = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDeadWeight);
                }
            }
        }

        public Decimal ToDeadWeight
        {
            get { return Entity == null ? Decimal.Zero : Entity.ToDeadWeight; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ToDeadWeight, value))
                    {
                        Entity.ToDeadWeight = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToDeadWeight);
                }
            }
        }

        /// <summary>
        /// FromBudgetYear is independent of BudgetYear, and neither setter adjusts the other.
        /// </summary>
        public Int32 FromBudgetYear
        {
            get { return Entity == null ? 0 : Entity.FromBudgetYear; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FromBudgetYear, value))
                    {
                        Entity.FromBudgetYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromBudgetYear);
                }
            }
        }

        public Int32 ToBudgetYear
        {
            get { return Entity == null ? 0 : Entity.ToBudgetYear; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ToBudgetYear, value))
                    {
                        Entity.ToBudgetYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToBudgetYear);
                }
            }
        }

        public String VesType
        {
            get { return Entity?.VesType; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesType, value))
                    {
                        Entity.VesType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesType);
                }
            }
        }

        public String SubVesType
        {
            get { return Entity?.SubVesType; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SubVesType, value))
                    {
                        Entity.SubVesType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SubVesType);
                }
            }
        }

        public String TradingArea
        {
            get { return Entity?.TradingArea; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TradingArea, value))
                    {
                        Entity.TradingArea = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TradingArea);
                }
            }
        }

        /// <summary>
        /// Any string is accepted, including empty or whitespace; there is no format or membership
        /// check here.
        /// </summary>
        public String Currency
        {
            get { return Entity?.Currency; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Currency);
                }
            }
        }

        /// <summary>
        /// Same path as the other string properties: null to null is no change, while null to an
        /// empty string is a change that calls AddConditionalIsDirty.
        /// </summary>
        public String ChartOfAccount
        {
            get { return Entity?.ChartOfAccount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChartOfAccount, value))
                    {
                        Entity.ChartOfAccount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartOfAccount);
                }
            }
        }

        #endregion Properties
    }
}
