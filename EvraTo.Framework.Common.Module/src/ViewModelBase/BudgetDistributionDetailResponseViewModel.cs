/*
 * Wraps one budget distribution row and exposes its fields as properties that write through to the
 * wrapped entity, mark it dirty only when the stored value really changes, and raise
 * PropertyChanged on every set while an entity is present. PrincipalAmount, BudgetYear and
 * DailyAmount are held in this view model instead of the entity. Setting DistributionAmount,
 * PrincipalAmount or BudgetYear reruns one calculation. It derives Percentage as the amount's
 * share of the principal and DailyAmount as the amount spread over the days of the month named by
 * PeriodDesc. Outside listeners learn of edits through the PercentageChanged and AmountChanged
 * delegates.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Budget;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// BudgetDistributionDetailResponseViewModel.
    /// </summary>

    public partial class BudgetDistributionDetailResponseViewModel : BaseEntityWrapper<BudgetDistributionDetailResponse>
    {
        /// <summary>
        /// Fires when Percentage changes.
        /// </summary>
        public Action PercentageChanged;
        /// <summary>
        /// Fires when Amount changes.
        /// </summary>
        public Action AmountChanged;

        /// <summary>
        /// Starts at zero, and a zero principal makes every recalculation give a Percentage of 0,
        /// so it has to be set before percentages mean anything.
        /// </summary>
        private decimal _principalAmount;
        private decimal? _dailyAmount;
        /// <summary>
        /// Starts at zero, which fails the year range check, so DailyAmount stays 0 until a year
        /// from 1 to 9999 is set.
        /// </summary>
        private int _budgetYear;

        /// <summary>
        /// Recomputes Percentage and DailyAmount from DistributionAmount; it runs when the amount,
        /// PrincipalAmount or BudgetYear is set, so a loaded row gets them too. Setting Percentage here
        /// raises OnPercentageChanged, which fires PercentageChanged and leaves the new value as set.
        /// </summary>
        private void CalculatePercentageAndDaily()
        {
            // Guards the division: with no principal or no amount there is no share to compute.
            if (PrincipalAmount != 0 && DistributionAmount.HasValue)
            {
                // Rounded to four places using Math.Round's default midpoint-to-even rule. For
                // example, an amount of 2500 against a principal of 30000 gives 250000 / 30000 =
                // 8.3333…, stored as 8.3333.
                Percentage = Math.Round(DistributionAmount.Value * 100 / PrincipalAmount, 4);
            }
            else
            {
                // Sets 0, not null, so a row without an amount still shows a percentage and fires
                // PercentageChanged if it previously held a different value.
                Percentage = default(decimal);
            }

            // DateTime.DaysInMonth throws for years outside 1 to 9999, hence the range test before
            // it is reached.
            if (BudgetYear > 0 && BudgetYear <= 9999 && DistributionAmount.HasValue && !string.IsNullOrEmpty(PeriodDesc))
            {
                try
                {
                    // Needs the full month name in the current culture; an abbreviation, a number
                    // or a name from another language throws FormatException, which lands in the
                    // catch below.
                    var month = DateTime.ParseExact(PeriodDesc, "MMMM", CultureInfo.CurrentCulture).Month;
                    // For example, 2500 in February of a leap BudgetYear is 2500 / 29 = 86.2068…,
                    // rounded to two places as 86.21.
                    DailyAmount = Math.Round(DistributionAmount.Value / DateTime.DaysInMonth(BudgetYear, month), 2);
                }
                catch
                {
                    // Any failure in parsing or day counting yields 0 instead of propagating out
                    // of the property setter that triggered the calculation.
                    DailyAmount = default(decimal);
                }
            }
            else
            {
                // Also 0 rather than null, matching the failure path above.
                DailyAmount = default(decimal);
            }
        }

        /// <summary>
        /// Gets or sets the value for ChartHeaderID.
        /// </summary>
        public string ChartHeaderID
        {
            get
            {
                return this.Entity != null
                    ? this.Entity.ChartHeaderID
                    : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    // object.Equals on strings compares ordinally and case-sensitively, so
                    // changing only letter case, or null to an empty string, counts as a change
                    // and marks the row dirty.
                    if (!object.Equals(this.Entity.ChartHeaderID, value))
                    {
                        this.Entity.ChartHeaderID = value;
                        this.AddConditionalIsDirty();
                    }

                    // Raised even when the value did not change, so bound views refresh on every
                    // assignment; with no entity the whole set is ignored and nothing is raised.
                    this.RaisePropertyChanged(() => this.ChartHeaderID);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for AccountCodeID.
        /// </summary>
        public string AccountCodeID
        {
            get
            {
                return this.Entity != null
                    ? this.Entity.AccountCodeID
                    : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountCodeID, value))
                    {
                        this.Entity.AccountCodeID = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AccountCodeID);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for Percentage.
        /// </summary>
        public decimal? Percentage
        {
            get
            {
                return this.Entity != null
                    ? this.Entity.Percentage
                    : default(decimal?);
            }

            set
            {
                if (this.Entity != null)
                {
                    // Boxed decimal? comparison: null equals null, and 8.3333 equals 8.33330
                    // because decimal equality ignores trailing zeros, so neither case marks dirty
                    // or fires PercentageChanged.
                    if (!object.Equals(this.Entity.Percentage, value))
                    {
                        this.Entity.Percentage = value;
                        this.AddConditionalIsDirty();
                        // Runs after the entity holds the new value, so any PercentageChanged
                        // subscriber reads the updated percentage.
                        this.OnPercentageChanged();
                    }

                    this.RaisePropertyChanged(() => this.Percentage);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for PeriodID.
        /// </summary>
        public string PeriodID
        {
            get
            {
                return this.Entity != null
                    ? this.Entity.PeriodID
                    : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PeriodID, value))
                    {
                        this.Entity.PeriodID = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PeriodID);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for PeriodDesc.
        /// </summary>
        public string PeriodDesc
        {
            get
            {
                return this.Entity != null
                    ? this.Entity.PeriodDesc
                    : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PeriodDesc, value))
                    {
                        this.Entity.PeriodDesc = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PeriodDesc);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for PeriodType.
        /// </summary>
        public string PeriodType
        {
            get
            {
                return this.Entity != null
                    ? this.Entity.PeriodType
                    : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PeriodType, value))
                    {
                        this.Entity.PeriodType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PeriodType);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for DefaultPercentage.
        /// </summary>
        public decimal? DefaultPercentage
        {
            get
            {
                return this.Entity != null
                    ? this.Entity.DefaultPercentage
                    : default(decimal?);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DefaultPercentage, value))
                    {
                        this.Entity.DefaultPercentage = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DefaultPercentage);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for SortOrder.
        /// </summary>
        public int SortOrder
        {
            get
            {
                return this.Entity != null
                    ? this.Entity.SortOrder
                    : default(int);
            }

            set
            {
                if (this.Entity != null)
                {
                    // The int is boxed here and equal values compare equal, so reassigning the
                    // same sort order leaves the dirty state alone.
                    if (!object.Equals(this.Entity.SortOrder, value))
                    {
                        this.Entity.SortOrder = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SortOrder);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for Identifier.
        /// </summary>
        public string Identifier
        {
            get
            {
                return this.Entity != null
                    ? this.Entity.Identifier
                    : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Identifier, value))
                    {
                        this.Entity.Identifier = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Identifier);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for BudgetOptionId.
        /// </summary>
        public string BudgetOptionId
        {
            get
            {
                return this.Entity != null
                    ? this.Entity.BudgetOptionId
                    : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BudgetOptionId, value))
                    {
                        this.Entity.BudgetOptionId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BudgetOptionId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for DistributionAmount.
        /// </summary>
        public decimal? DistributionAmount
        {
            get
            {
                return this.Entity != null
                    ? this.Entity.DistributionAmount
                    : default(decimal?);
            }

            set
            {
                if (this.Entity != null)
                {
                    // An amount equal in value to the stored one, such as 100.00 over 100, is not
                    // a change, so no recalculation or AmountChanged follows.
                    if (!object.Equals(this.Entity.DistributionAmount, value))
                    {
                        this.Entity.DistributionAmount = value;
                        this.AddConditionalIsDirty();
                        // Called after the entity holds the new amount, because the recalculation
                        // reads DistributionAmount back through the getter.
                        this.OnDistributionAmountChanged();
                    }

                    this.RaisePropertyChanged(() => this.DistributionAmount);
                }
            }
        }

        /// <summary>
        /// A null delegate field means nobody subscribed, and nothing happens.
        /// </summary>
        private void OnPercentageChanged()
        {
            if(PercentageChanged != null)
            {
                PercentageChanged();
            }
        }

        private void OnDistributionAmountChanged()
        {
            // Recalculates before AmountChanged fires, so its subscribers see the new Percentage
            // and DailyAmount; when the percentage moved, PercentageChanged has already fired by
            // then.
            CalculatePercentageAndDaily();

            if (AmountChanged != null)
            {
                AmountChanged();
            }
        }

        /// <summary>
        /// Kept only in this view model, so changing it neither marks the row dirty nor alters what
        /// the entity carries.
        /// </summary>
        public decimal PrincipalAmount
        {
            get { return _principalAmount; }
            set
            {
                _principalAmount = value;
                // No equality check here: every assignment, even of the same value, reruns the
                // calculation and raises the notification.
                CalculatePercentageAndDaily();
                RaisePropertyChanged(() => PrincipalAmount);
            }
        }

        /// <summary>
        /// Derived value written directly by the recalculation; nothing copies it into the entity.
        /// </summary>
        public decimal? DailyAmount
        {
            get { return _dailyAmount; }
            set
            {
                _dailyAmount = value;
                RaisePropertyChanged(() => DailyAmount);
            }
        }

        public int BudgetYear
        {
            get { return _budgetYear; }
            set
            {
                _budgetYear = value;
                // Like PrincipalAmount, each assignment recalculates before notifying, which can
                // change DailyAmount for a February row between leap and common years.
                CalculatePercentageAndDaily();
                RaisePropertyChanged(() => BudgetYear);
            }
        }

        /// <summary>
        /// The constructor runs no calculation, so Percentage keeps the entity's stored value and
        /// DailyAmount stays null until DistributionAmount, PrincipalAmount or BudgetYear is
        /// assigned.
        /// </summary>
        public BudgetDistributionDetailResponseViewModel(BudgetDistributionDetailResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    }
}
