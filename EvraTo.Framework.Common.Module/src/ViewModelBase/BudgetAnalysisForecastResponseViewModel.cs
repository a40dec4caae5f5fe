/*
 * Wraps one budget analysis forecast row for data binding, with account fields, months one to
 * twelve, totals and variance read from and written to the wrapped entity. Setters write only when
 * an entity is present and call AddConditionalIsDirty only when the value actually differs, but
 * they raise change notification either way. The constructor builds a fresh entity and runs
 * OnInitialised once, which derives Variance and then four display flags from Variance and
 * AccountCode. Those flags are stored copies, so the setters shown here leave them stale when
 * Variance or AccountCode change later.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class BudgetAnalysisForecastResponseViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Budget.BudgetAnalysisForecastResponse>
    {
        private Boolean _isVisible;

        /// <summary>
        /// The setter pattern is shared by every entity-backed property here. With no entity, the
        /// assignment is dropped and no notification is raised. With an entity, an equal value
        /// skips the entity write and AddConditionalIsDirty but still raises the notification, so
        /// assigning the same code twice notifies twice.
        /// </summary>
        public String AccountCode
        {
            get { return this.Entity?.AccountCode; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.AccountCode, value))
                    {
                        this.Entity.AccountCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountCode);
                }
            }
        }

        public String AccountDescription
        {
            get { return this.Entity?.AccountDescription; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.AccountDescription, value))
                    {
                        this.Entity.AccountDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountDescription);
                }
            }
        }

        /// <summary>
        /// Reads as 0 when there is no entity, so a missing row and a real level of 0 look the same
        /// to bindings.
        /// </summary>
        public Int32 Level
        {
            get { return this.Entity?.Level ?? 0; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Level, value))
                    {
                        this.Entity.Level = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Level);
                }
            }
        }

        /// <summary>
        /// Like Level, this falls back to 0 without an entity. Object.Equals compares the boxed
        /// numbers, so only a different value reaches AddConditionalIsDirty.
        /// </summary>
        public Int32 ReportLine
        {
            get { return this.Entity?.ReportLine ?? 0; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ReportLine, value))
                    {
                        this.Entity.ReportLine = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReportLine);
                }
            }
        }

        /// <summary>
        /// Month values stay nullable end to end: a null month passes through rather than becoming
        /// 0. Object.Equals treats null against null as equal, so clearing an already empty month
        /// makes no dirty call.
        /// </summary>
        public Decimal? Month1
        {
            get { return this.Entity?.Month1; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Month1, value))
                    {
                        this.Entity.Month1 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Month1);
                }
            }
        }

        public Decimal? Month2
        {
            get { return this.Entity?.Month2; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Month2, value))
                    {
                        this.Entity.Month2 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Month2);
                }
            }
        }

        public Decimal? Month3
        {
            get { return this.Entity?.Month3; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Month3, value))
                    {
                        this.Entity.Month3 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Month3);
                }
            }
        }

        public Decimal? Month4
        {
            get { return this.Entity?.Month4; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Month4, value))
                    {
                        this.Entity.Month4 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Month4);
                }
            }
        }

        public Decimal? Month5
        {
            get { return this.Entity?.Month5; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Month5, value))
                    {
                        this.Entity.Month5 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Month5);
                }
            }
        }

        public Decimal? Month6
        {
            get { return this.Entity?.Month6; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Month6, value))
                    {
                        this.Entity.Month6 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Month6);
                }
            }
        }

        public Decimal? Month7
        {
            get { return this.Entity?.Month7; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Month7, value))
                    {
                        this.Entity.Month7 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Month7);
                }
            }
        }

        public Decimal? Month8
        {
            get { return this.Entity?.Month8; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Month8, value))
                    {
                        this.Entity.Month8 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Month8);
                }
            }
        }

        public Decimal? Month9
        {
            get { return this.Entity?.Month9; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Month9, value))
                    {
                        this.Entity.Month9 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Month9);
                }
            }
        }

        public Decimal? Month10
        {
            get { return this.Entity?.Month10; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Month10, value))
                    {
                        this.Entity.Month10 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Month10);
                }
            }
        }

        public Decimal? Month11
        {
            get { return this.Entity?.Month11; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Month11, value))
                    {
                        this.Entity.Month11 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Month11);
                }
            }
        }

        public Decimal? Month12
        {
            get { return this.Entity?.Month12; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Month12, value))
                    {
                        this.Entity.Month12 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Month12);
                }
            }
        }

        /// <summary>
        /// OnInitialised subtracts Total from BudgetedTotal. A null Total counts as 0 in that
        /// calculation, although this property itself still returns null.
        /// </summary>
        public Decimal? Total
        {
            get { return this.Entity?.Total; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Total, value))
                    {
                        this.Entity.Total = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Total);
                }
            }
        }

        /// <summary>
        /// BudgetedTotal gates the variance calculation. Only a value above 0 makes OnInitialised
        /// overwrite Variance, so a null, zero or negative budget leaves whatever Variance the
        /// entity already holds.
        /// </summary>
        public Decimal? BudgetedTotal
        {
            get { return this.Entity?.BudgetedTotal; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.BudgetedTotal, value))
                    {
                        this.Entity.BudgetedTotal = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetedTotal);
                }
            }
        }

        /// <summary>
        /// OnInitialised may write Variance through this setter. A derived value that differs from
        /// the stored one therefore goes through AddConditionalIsDirty exactly like an edit.
        /// </summary>
        public Decimal? Variance
        {
            get { return this.Entity?.Variance; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Variance, value))
                    {
                        this.Entity.Variance = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Variance);
                }
            }
        }

        /// <summary>
        /// Wraps a newly created entity rather than one supplied by the caller, and forwards
        /// isStartMarkingDirty as the fourth base argument. OnInitialised runs only after the base
        /// constructor has finished, so its reads and writes go through whatever Entity the base
        /// holds.
        /// </summary>
        public BudgetAnalysisForecastResponseViewModel(Services.INavigationContext context, Boolean isStartMarkingDirty) : base(new EvraTo.Contracts.Custom.Budget.BudgetAnalysisForecastResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Display state is kept in fields rather than on the entity, so changing these flags
        /// touches neither the entity nor AddConditionalIsDirty.
        /// </summary>
        private Boolean _isExpanded;
        private Boolean _isTotalRow;
        private Boolean _isNegative;
        private Boolean _isVarianceZero;

        /// <summary>
        /// Variance is derived first and the flags after it, and the order matters because
        /// IsNegative and IsVarianceZero read Variance after it may have been replaced. For
        /// example, BudgetedTotal 1000 and Total 1200 give Variance -200, so IsNegative is true and
        /// IsVarianceZero is false. BudgetedTotal 1000 with a null Total gives Variance 1000.
        /// </summary>
        private void OnInitialised()
        {
            if(BudgetedTotal.HasValue && BudgetedTotal > 0)
            {
                // GetValueOrDefault turns a null Total into 0. BudgetedTotal is already known to
                // have a value here.
                Variance = BudgetedTotal.GetValueOrDefault() - Total.GetValueOrDefault();
            }

            // The chained assignment sets IsVisible first and then IsExpanded, both to true, so
            // every row starts shown and expanded.
            IsExpanded = IsVisible = true;
            // A row with a null, empty or whitespace-only AccountCode is treated as a total row;
            // for example, an AccountCode of "  " gives true.
            IsTotalRow = String.IsNullOrWhiteSpace(AccountCode);
            // This is a lifted comparison on a nullable decimal. A null Variance compares as
            // false, so a missing variance is not flagged negative.
            IsNegative = Variance < 0;
            // Null and exact zero both count as zero variance. A negative Variance is neither, so
            // IsNegative and IsVarianceZero cannot both be true after this step.
            IsVarianceZero = Variance == 0 || Variance == null;
        }

        /// <summary>
        /// The flag setters raise notification on every assignment, equal or not, and have no
        /// entity check, so they work even when Entity is null.
        /// </summary>
        public Boolean IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                _isExpanded = value;
                RaisePropertyChanged(() => IsExpanded);
            }
        }

        public Boolean IsTotalRow
        {
            get { return _isTotalRow; }
            set
            {
                _isTotalRow = value;
                RaisePropertyChanged(() => IsTotalRow);
            }
        }

        public Boolean IsNegative
        {
            get { return _isNegative; }
            set
            {
                _isNegative = value;
                RaisePropertyChanged(() => IsNegative);
            }
        }

        public Boolean IsVarianceZero
        {
            get { return _isVarianceZero; }
            set
            {
                _isVarianceZero = value;
                RaisePropertyChanged(() => IsVarianceZero);
            }
        }
    }
}
