/*
 * Wraps one row of an operating-cost bar chart response so that its labels and amounts can be
 * bound and edited. The stored properties share one pattern. The getter reads Entity and returns
 * null for strings or 0 for numbers when no entity is attached. The setter writes only when Entity
 * exists, calls AddConditionalIsDirty on an actual change and always calls RaisePropertyChanged.
 * On top of these sit read-only values computed on every read: decimal copies of the three yearly
 * figures, and one Is...Negative flag for each of nine amounts.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no fields. Every value read or written here lives on the wrapped
    /// OperatingCostBarChartResponse.
    /// </summary>
    public class OperatingCostBarChartResponseViewModel : BaseEntityWrapper<OperatingCostBarChartResponse>
    {
        public string AccountId
        {
            get { return Entity != null ? this.Entity.AccountId : null; }
            // Like every setter below, a write made before Entity is attached is discarded without
            // any notification.
            set
            {
                if (Entity != null)
                {
                    {
                        if (!object.Equals(this.Entity.AccountId, value))
                        {
                            Entity.AccountId = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => this.AccountId);
                    }
                }
            }
        }
        /// <summary>
        /// Currency is plain text alongside the amounts. No amount property here reads it or
        /// converts by it.
        /// </summary>
        public string Currency
        {
            get { return Entity != null ? this.Entity.Currency : null; }
            set
            {
                if (Entity != null)
                {
                    {
                        if (!object.Equals(this.Entity.Currency, value))
                        {
                            Entity.Currency = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => this.Currency);
                    }
                }
            }
        }
        public string Label
        {
            get { return Entity != null ? this.Entity.Label : null; }
            set
            {
                if (Entity != null)
                {
                    {
                        if (!object.Equals(this.Entity.Label, value))
                        {
                            Entity.Label = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => this.Label);
                    }
                }
            }
        }
        public double Actual
        {
            // With no entity the getter returns 0, which cannot be told apart from a stored amount
            // of zero. The matching Is...Negative flag then reads false.
            get { return Entity != null ? this.Entity.Actual : 0; }
            set
            {
                if (Entity != null)
                {
                    {
                        // Both doubles are boxed and compared with Double.Equals, which treats NaN
                        // as equal to NaN and 0.0 as equal to -0.0. Assigning NaN over NaN, or
                        // -0.0 over 0.0, therefore neither writes nor marks the wrapper dirty.
                        if (!object.Equals(this.Entity.Actual, value))
                        {
                            Entity.Actual = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => this.Actual);
                    }
                }
            }
        }
        public double Accrual
        {
            get { return Entity != null ? this.Entity.Accrual : 0; }
            set
            {
                if (Entity != null)
                {
                    {
                        if (!object.Equals(this.Entity.Accrual, value))
                        {
                            Entity.Accrual = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => this.Accrual);
                    }
                }
            }
        }
        public double Total
        {
            get { return Entity != null ? this.Entity.Total : 0; }
            set
            {
                if (Entity != null)
                {
                    {
                        if (!object.Equals(this.Entity.Total, value))
                        {
                            // Total is stored as given. Nothing here recomputes it from Actual and
                            // Accrual when those change.
                            Entity.Total= value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => this.Total);
                    }
                }
            }
        }
        public double Variance
        {
            get { return Entity != null ? this.Entity.Variance : 0; }
            set
            {
                if (Entity != null)
                {
                    {
                        // Variance is likewise stored as given and is not derived from Budget or
                        // Total here.
                        if (!object.Equals(this.Entity.Variance, value))
                        {
                            Entity.Variance = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => this.Variance);
                    }
                }
            }
        }
        public double Budget
        {
            get { return Entity != null ? this.Entity.Budget : 0; }
            set
            {
                if (Entity != null)
                {
                    {
                        if (!object.Equals(this.Entity.Budget, value))
                        {
                            Entity.Budget = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => this.Budget);
                    }
                }
            }
        }
        public double VariancePercent
        {
            get { return Entity != null ? this.Entity.VariancePercent : 0; }
            set
            {
                if (Entity != null)
                {
                    {
                        // VariancePercent is passed through unchanged with no scaling, so it stays
                        // in whatever unit the entity uses.
                        if (!object.Equals(this.Entity.VariancePercent, value))
                        {
                            Entity.VariancePercent = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => this.VariancePercent);
                    }
                }
            }
        }
        public double POAccrual
        {
            get { return Entity != null ? this.Entity.POAccrual : 0; }
            set
            {
                if (Entity != null)
                {
                    {
                        if (!object.Equals(this.Entity.POAccrual, value))
                        {
                            Entity.POAccrual = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => this.POAccrual);
                    }
                }
            }
        }
        public double POTotal
        {
            get { return Entity != null ? this.Entity.POTotal : 0; }
            set
            {
                if (Entity != null)
                {
                    {
                        if (!object.Equals(this.Entity.POTotal, value))
                        {
                            Entity.POTotal = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => this.POTotal);
                    }
                }
            }
        }
        public double POVariance
        {
            get { return Entity != null ? this.Entity.POVariance : 0; }
            set
            {
                if (Entity != null)
                {
                    {
                        if (!object.Equals(this.Entity.POVariance, value))
                        {
                            Entity.POVariance = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => this.POVariance);
                    }
                }
            }
        }
        /// <summary>
        /// Level is an int, so object.Equals compares boxed Int32 values. With no entity it reads
        /// 0, like the amounts.
        /// </summary>
        public int Level
        {
            get { return Entity != null ? this.Entity.Level : 0; }
            set
            {
                if (Entity != null)
                {
                    {
                        if (!object.Equals(this.Entity.Level, value))
                        {
                            Entity.Level= value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => this.Level);
                    }
                }
            }
        }
        /// <summary>
        /// The three ParentNAccAndDesc strings are independent fields. Setting one neither touches
        /// nor notifies the others.
        /// </summary>
        public string Parent3AccAndDesc
        {
            get { return Entity != null ? this.Entity.Parent3AccAndDesc : null; }
            set
            {
                if (Entity != null)
                {
                    {
                        if (!object.Equals(this.Entity.Parent3AccAndDesc, value))
                        {
                            Entity.Parent3AccAndDesc = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => this.Parent3AccAndDesc);
                    }
                }
            }
        }
        public string Parent2AccAndDesc
        {
            get { return Entity != null ? this.Entity.Parent2AccAndDesc : null; }
            set
            {
                if (Entity != null)
                {
                    {
                        if (!object.Equals(this.Entity.Parent2AccAndDesc, value))
                        {
                            Entity.Parent2AccAndDesc = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => this.Parent2AccAndDesc);
                    }
                }
            }
        }
        public string Parent1AccAndDesc
        {
            get { return Entity != null ? this.Entity.Parent1AccAndDesc : null; }
            set
            {
                if (Entity != null)
                {
                    {
                        if (!object.Equals(this.Entity.Parent1AccAndDesc, value))
                        {
                            Entity.Parent1AccAndDesc = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => this.Parent1AccAndDesc);
                    }
                }
            }
        }
        /// <summary>
        /// The YearlyBudget, YearlyVariance and YearlyVariancePercent setters each name only
        /// themselves in RaisePropertyChanged. They do not name the decimal YearBudget,
        /// YearVariance and YearVariancePercent that read them.
        /// </summary>
        public double YearlyBudget
        {
            get { return Entity != null ? this.Entity.YearlyBudget : 0; }
            set
            {
                if (Entity != null)
                {
                    {
                        if (!object.Equals(this.Entity.YearlyBudget, value))
                        {
                            Entity.YearlyBudget = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => this.YearlyBudget);
                    }
                }
            }
        }
        public double YearlyVariance
        {
            get { return Entity != null ? this.Entity.YearlyVariance : 0; }
            set
            {
                if (Entity != null)
                {
                    {
                        if (!object.Equals(this.Entity.YearlyVariance, value))
                        {
                            Entity.YearlyVariance = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => this.YearlyVariance);
                    }
                }
            }
        }
        public double YearlyVariancePercent
        {
            get { return Entity != null ? this.Entity.YearlyVariancePercent : 0; }
            set
            {
                if (Entity != null)
                {
                    {
                        if (!object.Equals(this.Entity.YearlyVariancePercent, value))
                        {
                            Entity.YearlyVariancePercent = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => this.YearlyVariancePercent);
                    }
                }  
            }
        }
        /// <summary>
        /// Converts through the YearlyBudget getter on every read, so with no entity it yields 0m.
        /// For example, a YearlyBudget of 1250.75 reads as 1250.75m. Convert.ToDecimal throws
        /// OverflowException for NaN, for infinities and for magnitudes beyond the decimal range,
        /// and it keeps at most 15 significant digits.
        /// </summary>
        public decimal YearBudget
        {
            get { return Convert.ToDecimal(YearlyBudget); }
        }
        /// <summary>
        /// Uses the same conversion as YearBudget. A YearlyVariance of -400.25 reads as -400.25m.
        /// </summary>
        public decimal YearVariance
        {
            get { return Convert.ToDecimal(YearlyVariance); }
        }

        /// <summary>
        /// A YearlyVariancePercent of -3.5 reads as -3.5m. A NaN stored there makes this getter
        /// throw.
        /// </summary>
        public decimal YearVariancePercent
        {
            get { return Convert.ToDecimal(YearlyVariancePercent); }
        }

        /// <summary>
        /// The flags read the double getters rather than the entity directly, so each one is false
        /// while Entity is null.
        /// </summary>
        public bool IsVariancePercentageNegative
        {
            get
            {
                // The comparison is strict. A VariancePercent of -0.01 gives true, while 0, -0.0
                // and NaN all give false.
                return (VariancePercent < 0);
            }
        }
        public bool IsVarianceNegative
        {
            get
            {
                return (Variance < 0);
            }
        }
        /// <summary>
        /// IsAccrualNegative and the flags after it repeat the same strict test, each on its own
        /// amount.
        /// </summary>
        public bool IsAccrualNegative
        {
            get
            {
                return (Accrual < 0);
            }
        }
        public bool IsActualNegative
        {
            get
            {
                return (Actual < 0);
            }
        }
        public bool IsTotalNegative
        {
            get
            {
                return (Total < 0);
            }
        }
        /// <summary>
        /// IsBudgetNegative tests only Budget. YearlyBudget has no flag of its own.
        /// </summary>
        public bool IsBudgetNegative
        {
            get
            {
                return (Budget < 0);
            }
        }
        /// <summary>
        /// The three PO flags test only the PO amounts and are independent of the Actual, Accrual,
        /// Total and Variance flags above.
        /// </summary>
        public bool IsPOTotalNegative
        {
            get
            {
                return (POTotal < 0);
            }
        }
        public bool IsPOAccrualNegative
        {
            get
            {
                return (POAccrual < 0);
            }
        }
        public bool IsPOVarianceNegative
        {
            get
            {
                // Only POVariance itself is named when POVariance is set, so this flag gets no
                // change notification of its own from the setter.
                return (POVariance < 0);
            }
        }
    }
}
