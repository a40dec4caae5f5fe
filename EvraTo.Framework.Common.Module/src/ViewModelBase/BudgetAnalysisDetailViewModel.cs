/*
 * A WPF view model for one budget analysis detail row, wrapping a BudgetAnalysisDetail entity that
 * the base class holds as Entity. Entity-backed properties read from and write to that entity,
 * mark the wrapper dirty only when a value really changes, and raise PropertyChanged. A second
 * group of properties lives only in this class: callers fill in low, high, average and median
 * comparison amounts for both the actual and budget sides, then call CalculateFields to subtract
 * them from ActualAmount or BudgetAmount, depending on IsActualFlag. The constructor runs
 * OnInitialised once, which derives ActualForecastAmount from the entity's dates, RCDays and
 * ActualAmount. No derived value is recalculated automatically, so callers must set the inputs
 * before calling CalculateFields.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using EvraTo.Framework.Common.ViewModel;
    using GalaSoft.MvvmLight.CommandWpf;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Resource;
    using EvraTo.Contracts.Custom.Budget;

    /// <summary>ViewModel class for the BudgetAnalysisDetail entity</summary>
    public partial class BudgetAnalysisDetailViewModel : BaseEntityWrapper<BudgetAnalysisDetail>
    {
        /// <summary>
        /// Chooses which side CalculateFields measures from: true means ActualAmount with the
        /// actual comparison amounts, false means BudgetAmount with the budget comparison amounts.
        /// </summary>
        private bool _isActualFlag;
        /// <summary>
        /// Comparison amounts supplied by callers. They are not stored on Entity, and their setters
        /// never call AddConditionalIsDirty, so changing them leaves the dirty state unchanged.
        /// </summary>
        private decimal _actualLowAmount;
        private decimal _budgetLowAmount;
        private decimal _actualHighAmount;
        private decimal _budgetHighAmount;
        private decimal _actualAverageAmount;
        private decimal _budgetAverageAmount;
        private decimal _actualMedianAmount;
        private decimal _budgetMedianAmount;
        /// <summary>
        /// Outputs of CalculateFields, kept here rather than on Entity; they stay zero until
        /// CalculateFields runs.
        /// </summary>
        private decimal _diffrenceAmount;

        private decimal _bCG;
        private decimal _aldaVan;
        private decimal _low;
        private decimal _high;
        private decimal _median;
        private decimal _average;
        private int _pageIndex;
        private bool _isSameChartOfAccount;
        /// <summary>
        /// Set only by OnInitialised, so it reflects the entity values present when the constructor
        /// ran.
        /// </summary>
        private decimal? _actualForecastAmount;

        /// <summary>
        /// Calculates the fields.
        /// </summary>
        public void CalculateFields()
        {
            // A null ActualAmount or BudgetAmount counts as zero through GetValueOrDefault, so
            // every result is a plain decimal. Worked example: with ActualAmount 1200 and
            // BudgetAmount 1000, the result is 200 when IsActualFlag is true and -200 when it is
            // false. Each assignment goes through a property setter and raises its own
            // PropertyChanged.
            this.DiffrenceAmount = IsActualFlag ? ActualAmount.GetValueOrDefault() - BudgetAmount.GetValueOrDefault() : BudgetAmount.GetValueOrDefault() - ActualAmount.GetValueOrDefault();
            // The BCG and AldaVan differences use the same base amount as the flag selects,
            // against the single entity amount for each, which also falls back to zero when null.
            this.BCG = IsActualFlag ? ActualAmount.GetValueOrDefault() - BCGAmount.GetValueOrDefault() : BudgetAmount.GetValueOrDefault() - BCGAmount.GetValueOrDefault();
            this.AldaVan = IsActualFlag ? ActualAmount.GetValueOrDefault() - AldaVanAmount.GetValueOrDefault() : BudgetAmount.GetValueOrDefault() - AldaVanAmount.GetValueOrDefault();
            // Both the base amount and the comparison set switch with the flag. For example, with
            // the flag true, ActualAmount 500 and ActualLowAmount 300, Low becomes 200, and
            // BudgetLowAmount is ignored.
            this.Low = IsActualFlag ? ActualAmount.GetValueOrDefault() - ActualLowAmount : BudgetAmount.GetValueOrDefault() - BudgetLowAmount;
            this.Average = IsActualFlag ? ActualAmount.GetValueOrDefault() - ActualAverageAmount : BudgetAmount.GetValueOrDefault() - BudgetAverageAmount;
            this.Median = IsActualFlag ? ActualAmount.GetValueOrDefault() - ActualMedianAmount : BudgetAmount.GetValueOrDefault() - BudgetMedianAmount;
            this.High = IsActualFlag ? ActualAmount.GetValueOrDefault() - ActualHighAmount : BudgetAmount.GetValueOrDefault() - BudgetHighAmount;
        }

        /// <summary>
        /// Gets or sets the budget or vessel identifier.
        /// </summary>
        /// <value>
        /// The budget or vessel identifier.
        /// </value>
        public string BudgetOrVesselId
        {
            // Returns null when no entity is attached, so bindings show an empty value instead of
            // throwing.
            get => this.Entity?.BudgetOrVesselId;
            set
            {
                // Without an entity the write is dropped silently and no change notification is
                // raised.
                if (this.Entity is not null)
                {
                    // Only a real change updates the entity and calls AddConditionalIsDirty.
                    // Assigning the same value leaves the dirty state alone.
                    if (!object.Equals(this.Entity.BudgetOrVesselId, value))
                    {
                        this.Entity.BudgetOrVesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Notification is raised even when the value was unchanged, so the UI is
                    // refreshed on every assignment once an entity exists.
                    this.RaisePropertyChanged(() => this.BudgetOrVesselId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the BGH identifier.
        /// </summary>
        /// <value>
        /// The BGH identifier.
        /// </value>
        public string BGH_Id
        {
            get => this.Entity?.BGH_Id;
            set
            {
                if (this.Entity is not null)
                {
                    if (!object.Equals(this.Entity.BGH_Id, value))
                    {
                        this.Entity.BGH_Id = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BGH_Id);
                }
            }
        }

        /// <summary>
        /// Gets or sets the COY identifier.
        /// </summary>
        /// <value>
        /// The COY identifier.
        /// </value>
        public string COY_Id
        {
            get => this.Entity?.COY_Id;
            set
            {
                if (this.Entity is not null)
                {
                    if (!object.Equals(this.Entity.COY_Id, value))
                    {
                        this.Entity.COY_Id = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.COY_Id);
                }
            }
        }

        /// <summary>
        /// Gets or sets the report header date.
        /// </summary>
        /// <value>
        /// The report header date.
        /// </value>
        public DateTime ReportHeaderDate
        {
            // With no entity this returns the default DateTime rather than null, because the
            // property type is not nullable.
            get => this.Entity?.ReportHeaderDate ?? default;
            set
            {
                if (this.Entity is not null)
                {
                    // object.Equals boxes both DateTime values and compares them by value, so
                    // re-assigning an equal date does not mark the wrapper dirty.
                    if (!object.Equals(this.Entity.ReportHeaderDate, value))
                    {
                        this.Entity.ReportHeaderDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ReportHeaderDate);
                }
            }
        }


        /// <summary>
        /// Gets or sets the bid request or IMO number.
        /// </summary>
        /// <value>
        /// The bid request or IMO number.
        /// </value>
        public string BidRequestOrIMONumber
        {
            get => this.Entity?.BidRequestOrIMONumber;
            set
            {
                if (this.Entity is not null)
                {
                    if (!object.Equals(this.Entity.BidRequestOrIMONumber, value))
                    {
                        this.Entity.BidRequestOrIMONumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BidRequestOrIMONumber);
                }
            }
        }

        /// <summary>
        /// Gets or sets the budget or vessel name.
        /// </summary>
        /// <value>
        /// The budget or vessel name.
        /// </value>
        public string BudgetOrVesselName
        {
            get => this.Entity?.BudgetOrVesselName;
            set
            {
                if (this.Entity is not null)
                {
                    if (!object.Equals(this.Entity.BudgetOrVesselName, value))
                    {
                        this.Entity.BudgetOrVesselName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BudgetOrVesselName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the budget office.
        /// </summary>
        /// <value>
        /// The budget office.
        /// </value>
        public string BudgetOffice
        {
            get => this.Entity?.BudgetOffice;
            set
            {
                if (this.Entity is not null)
                {
                    if (!object.Equals(this.Entity.BudgetOffice, value))
                    {
                        this.Entity.BudgetOffice = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BudgetOffice);
                }
            }
        }

        /// <summary>
        /// Gets or sets the client name.
        /// </summary>
        /// <value>
        /// The client name.
        /// </value>
        public string ClientName
        {
            get => this.Entity?.ClientName;
            set
            {
                if (this.Entity is not null)
                {
                    if (!object.Equals(this.Entity.ClientName, value))
                    {
                        this.Entity.ClientName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ClientName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the year.
        /// </summary>
        /// <value>
        /// The year.
        /// </value>
        public int Year
        {
            // Returns 0 when no entity is attached.
            get => this.Entity?.Year ?? default;
            set
            {
                if (this.Entity is not null)
                {
                    if (!object.Equals(this.Entity.Year, value))
                    {
                        this.Entity.Year = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Year);
                }
            }
        }


        /// <summary>
        /// Gets or sets the month.
        /// </summary>
        /// <value>
        /// The month.
        /// </value>
        public decimal? Month
        {
            // Because the property is decimal?, the target-typed default here is null, so the
            // getter yields null both when there is no entity and when the entity's Month is null.
            get => this.Entity?.Month ?? default;
            set
            {
                if (this.Entity is not null)
                {
                    if (!object.Equals(this.Entity.Month, value))
                    {
                        this.Entity.Month = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Month);
                }
            }
        }

        /// <summary>
        /// Gets or sets the account code.
        /// </summary>
        /// <value>
        /// The account code.
        /// </value>
        public string AccountCode
        {
            get => this.Entity?.AccountCode;
            set
            {
                if (this.Entity is not null)
                {
                    if (!object.Equals(this.Entity.AccountCode, value))
                    {
                        this.Entity.AccountCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AccountCode);
                }
            }
        }


        /// <summary>
        /// Gets or sets the RC days.
        /// </summary>
        /// <value>
        /// The RC days.
        /// </value>
        public int RCDays
        {
            // Returns 0 without an entity. OnInitialised treats 0 as "no day count" and skips the
            // per-day scaling.
            get => this.Entity?.RCDays ?? default;
            set
            {
                if (this.Entity is not null)
                {
                    if (!object.Equals(this.Entity.RCDays, value))
                    {
                        this.Entity.RCDays = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RCDays);
                }
            }
        }

        /// <summary>
        /// Gets or sets the budget amount.
        /// </summary>
        /// <value>
        /// The budget amount.
        /// </value>
        public decimal? BudgetAmount
        {
            // Null stays null here; CalculateFields turns null into zero, but OnInitialised does
            // not.
            get => this.Entity?.BudgetAmount ?? default;
            set
            {
                if (this.Entity is not null)
                {
                    // Boxed decimals are compared by numeric value, so 1.0 and 1.00 count as equal
                    // and do not mark the wrapper dirty.
                    if (!object.Equals(this.Entity.BudgetAmount, value))
                    {
                        this.Entity.BudgetAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BudgetAmount);
                }
            }
        }


        /// <summary>
        /// Gets or sets the actual amount.
        /// </summary>
        /// <value>
        /// The actual amount.
        /// </value>
        public decimal? ActualAmount
        {
            // This is the base value for the actual side in CalculateFields and the source of
            // ActualForecastAmount in OnInitialised. Changing it later does not refresh either
            // result.
            get => this.Entity?.ActualAmount ?? default;
            set
            {
                if (this.Entity is not null)
                {
                    if (!object.Equals(this.Entity.ActualAmount, value))
                    {
                        this.Entity.ActualAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ActualAmount);
                }
            }
        }


        /// <summary>
        /// Gets or sets the BCG amount.
        /// </summary>
        /// <value>
        /// The BCG amount.
        /// </value>
        public decimal? BCGAmount
        {
            // Subtracted from the selected base amount to produce BCG in CalculateFields.
            get => this.Entity?.BCGAmount ?? default;
            set
            {
                if (this.Entity is not null)
                {
                    if (!object.Equals(this.Entity.BCGAmount, value))
                    {
                        this.Entity.BCGAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BCGAmount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Moore Stephens amount.
        /// </summary>
        /// <value>
        /// The Moore Stephens amount.
        /// </value>
        public decimal? AldaVanAmount
        {
            // Subtracted from the selected base amount to produce AldaVan in CalculateFields.
            get => this.Entity?.AldaVanAmount ?? default;
            set
            {
                if (this.Entity is not null)
                {
                    if (!object.Equals(this.Entity.AldaVanAmount, value))
                    {
                        this.Entity.AldaVanAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AldaVanAmount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the chart header identifier.
        /// </summary>
        /// <value>
        /// The chart header identifier.
        /// </value>
        public string ChartHeaderId
        {
            get => this.Entity?.ChartHeaderId;
            set
            {
                if (this.Entity is not null)
                {
                    if (!object.Equals(this.Entity.ChartHeaderId, value))
                    {
                        this.Entity.ChartHeaderId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ChartHeaderId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the chart header description.
        /// </summary>
        /// <value>
        /// The chart header description.
        /// </value>
        public string ChartHeaderDescription
        {
            get => this.Entity?.ChartHeaderDescription;
            set
            {
                if (this.Entity is not null)
                {
                    if (!object.Equals(this.Entity.ChartHeaderDescription, value))
                    {
                        this.Entity.ChartHeaderDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ChartHeaderDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets the built.
        /// </summary>
        /// <value>
        /// The built.
        /// </value>
        public int? Built
        {
            get => this.Entity?.Built ?? default;
            set
            {
                if (this.Entity is not null)
                {
                    // Two nulls compare equal under object.Equals, so setting null over null is
                    // not a change.
                    if (!object.Equals(this.Entity.Built, value))
                    {
                        this.Entity.Built = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Built);
                }
            }
        }

        /// <summary>
        /// Gets or sets the deadweight.
        /// </summary>
        /// <value>
        /// The deadweight.
        /// </value>
        public double DeadWeight
        {
            get => this.Entity?.DeadWeight ?? default;
            set
            {
                if (this.Entity is not null)
                {
                    // Double equality by value; under object.Equals two NaN values also compare
                    // equal, so assigning NaN over NaN is not a change.
                    if (!object.Equals(this.Entity.DeadWeight, value))
                    {
                        this.Entity.DeadWeight = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DeadWeight);
                }
            }
        }

        /// <summary>
        /// Gets or sets the budget currency.
        /// </summary>
        /// <value>
        /// The budget currency.
        /// </value>
        public string BudgetCurrency
        {
            get => this.Entity?.BudgetCurrency;
            set
            {
                if (this.Entity is not null)
                {
                    if (!object.Equals(this.Entity.BudgetCurrency, value))
                    {
                        this.Entity.BudgetCurrency = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BudgetCurrency);
                }
            }
        }

        /// <summary>
        /// Gets or sets the actual currency.
        /// </summary>
        /// <value>
        /// The actual currency.
        /// </value>
        public string ActualCurrency
        {
            get => this.Entity?.ActualCurrency;
            set
            {
                if (this.Entity is not null)
                {
                    if (!object.Equals(this.Entity.ActualCurrency, value))
                    {
                        this.Entity.ActualCurrency = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ActualCurrency);
                }
            }
        }

        /// <summary>
        /// Gets or sets the vessel type.
        /// </summary>
        /// <value>
        /// The vessel type.
        /// </value>
        public string VesselType
        {
            get => this.Entity?.VesselType;
            set
            {
                if (this.Entity is not null)
                {
                    if (!object.Equals(this.Entity.VesselType, value))
                    {
                        this.Entity.VesselType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselType);
                }
            }
        }


        /// <summary>
        /// Gets or sets the vessel sub type.
        /// </summary>
        /// <value>
        /// The vessel sub type.
        /// </value>
        public string VesselSubType
        {
            get => this.Entity?.VesselSubType;
            set
            {
                if (this.Entity is not null)
                {
                    if (!object.Equals(this.Entity.VesselSubType, value))
                    {
                        this.Entity.VesselSubType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselSubType);
                }
            }
        }

        /// <summary>
        /// Gets or sets the start date.
        /// </summary>
        /// <value>
        /// The start date.
        /// </value>
        public DateTime? StartDate
        {
            // Together with EndDate, this drives the day count in OnInitialised; both must be
            // non-null for a forecast to be computed.
            get => this.Entity?.StartDate ?? default;
            set
            {
                if (this.Entity is not null)
                {
                    if (!object.Equals(this.Entity.StartDate, value))
                    {
                        this.Entity.StartDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StartDate);
                }
            }
        }


        /// <summary>
        /// Gets or sets the end date.
        /// </summary>
        /// <value>
        /// The end date.
        /// </value>
        public DateTime? EndDate
        {
            // The end date is counted inclusively by OnInitialised, so a period that starts and
            // ends on the same day counts as one day.
            get => this.Entity?.EndDate ?? default;
            set
            {
                if (this.Entity is not null)
                {
                    if (!object.Equals(this.Entity.EndDate, value))
                    {
                        this.Entity.EndDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EndDate);
                }
            }
        }

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BudgetAnalysisDetailViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> changes are marked dirty from the start.</param>
        public BudgetAnalysisDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
          : base(new BudgetAnalysisDetail(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has attached the freshly created entity, so the
            // entity-backed getters read that entity when the forecast is computed.
            this.OnInitialised();
        }
        #endregion constructors

        /// <summary>
        /// Called when [initialised].
        /// </summary>
        private void OnInitialised()
        {
            // The forecast is derived only for wrappers the base class reports as not new;
            // otherwise ActualForecastAmount stays null.
            if (!this.IsNew)
            {
                // If either date is missing, the forecast is left null rather than guessed.
                if (StartDate != null && EndDate != null)
                {
                    // Guards the division below: a zero RCDays would make the decimal division
                    // throw.
                    if (RCDays != 0)
                    {
                        // Whole days, counted inclusively. A start on day 1 and an end on day 10
                        // of the same month give a 9-day difference plus one, so 10 days.
                        // TimeSpan.Days truncates any time-of-day remainder. An end date earlier
                        // than the start makes the count zero or negative.
                        decimal days = (EndDate.Value - StartDate.Value).Days + 1;
                        // The actual amount is spread evenly over RCDays. A null ActualAmount
                        // propagates, so perDayValue and the forecast are both null.
                        decimal? perDayValue = (ActualAmount) / RCDays;
                        // Worked example: ActualAmount 3000 with RCDays 30 gives 100 per day; over
                        // 10 days the forecast is 1000. Assigning through the property raises
                        // PropertyChanged.
                        ActualForecastAmount = perDayValue * days;
                    }
                    else
                    {
                        // With no day count to scale by, the forecast is the actual amount
                        // unchanged, including null.
                        ActualForecastAmount = ActualAmount;
                    }
                    
                }
            }
        }

        /// <summary>
        /// Changing this flag does not update the derived values; CalculateFields must be called
        /// again for Low, High, Average, Median and the other differences to reflect the new side.
        /// </summary>
        public bool IsActualFlag
        {
            get { return _isActualFlag; }
            set
            {
                _isActualFlag = value;
                RaisePropertyChanged(() => IsActualFlag);
            }
        }

        /// <summary>
        /// Used by CalculateFields only when IsActualFlag is true. Each setter in this group raises
        /// PropertyChanged on every assignment, even when the value is the same.
        /// </summary>
        public decimal ActualLowAmount
        {
            get { return _actualLowAmount; }
            set
            {
                _actualLowAmount = value;
                RaisePropertyChanged(() => ActualLowAmount);
            }
        }

        /// <summary>
        /// Used by CalculateFields only when IsActualFlag is false.
        /// </summary>
        public decimal BudgetLowAmount
        {
            get { return _budgetLowAmount; }
            set
            {
                _budgetLowAmount = value;
                RaisePropertyChanged(() => BudgetLowAmount);
            }
        }

        /// <summary>
        /// Subtracted from ActualAmount to produce High when IsActualFlag is true.
        /// </summary>
        public decimal ActualHighAmount
        {
            get { return _actualHighAmount; }
            set
            {
                _actualHighAmount = value;
                RaisePropertyChanged(() => ActualHighAmount);
            }
        }

        /// <summary>
        /// Subtracted from BudgetAmount to produce High when IsActualFlag is false.
        /// </summary>
        public decimal BudgetHighAmount
        {
            get { return _budgetHighAmount; }
            set
            {
                _budgetHighAmount = value;
                RaisePropertyChanged(() => BudgetHighAmount);
            }
        }

        /// <summary>
        /// Subtracted from ActualAmount to produce Average when IsActualFlag is true.
        /// </summary>
        public decimal ActualAverageAmount
        {
            get { return _actualAverageAmount; }
            set
            {
                _actualAverageAmount = value;
                RaisePropertyChanged(() => ActualAverageAmount);
            }
        }

        /// <summary>
        /// Subtracted from BudgetAmount to produce Average when IsActualFlag is false.
        /// </summary>
        public decimal BudgetAverageAmount
        {
            get { return _budgetAverageAmount; }
            set
            {
                _budgetAverageAmount = value;
                RaisePropertyChanged(() => BudgetAverageAmount);
            }
        }

        /// <summary>
        /// Subtracted from ActualAmount to produce Median when IsActualFlag is true.
        /// </summary>
        public decimal ActualMedianAmount
        {
            get { return _actualMedianAmount; }
            set
            {
                _actualMedianAmount = value;
                RaisePropertyChanged(() => ActualMedianAmount);
            }
        }

        /// <summary>
        /// Subtracted from BudgetAmount to produce Median when IsActualFlag is false.
        /// </summary>
        public decimal BudgetMedianAmount
        {
            get { return _budgetMedianAmount; }
            set
            {
                _budgetMedianAmount = value;
                RaisePropertyChanged(() => BudgetMedianAmount);
            }
        }

        /// <summary>
        /// Written by CalculateFields as actual minus budget when IsActualFlag is true, and budget
        /// minus actual otherwise. The sign therefore flips with the flag even when the amounts are
        /// the same.
        /// </summary>
        public decimal DiffrenceAmount
        {
            get { return _diffrenceAmount; }
            set
            {
                _diffrenceAmount = value;
                RaisePropertyChanged(() => DiffrenceAmount);
            }
        }

        /// <summary>
        /// Written by CalculateFields as the selected base amount minus BCGAmount, with a null
        /// BCGAmount counted as zero.
        /// </summary>
        public decimal BCG
        {
            get { return _bCG; }
            set
            {
                _bCG = value;
                RaisePropertyChanged(() => BCG);
            }
        }

        /// <summary>
        /// Written by CalculateFields as the selected base amount minus AldaVanAmount, with a null
        /// AldaVanAmount counted as zero.
        /// </summary>
        public decimal AldaVan
        {
            get { return _aldaVan; }
            set
            {
                _aldaVan = value;
                RaisePropertyChanged(() => AldaVan);
            }
        }

        /// <summary>
        /// Written by CalculateFields. A positive value means the selected base amount is above the
        /// matching low amount.
        /// </summary>
        public decimal Low
        {
            get { return _low; }
            set
            {
                _low = value;
                RaisePropertyChanged(() => Low);
            }
        }

        /// <summary>
        /// Written by CalculateFields. A negative value means the selected base amount is below the
        /// matching high amount.
        /// </summary>
        public decimal High
        {
            get { return _high; }
            set
            {
                _high = value;
                RaisePropertyChanged(() => High);
            }
        }

        /// <summary>
        /// Written by CalculateFields as the selected base amount minus the matching median amount.
        /// </summary>
        public decimal Median
        {
            get { return _median; }
            set
            {
                _median = value;
                RaisePropertyChanged(() => Median);
            }
        }

        /// <summary>
        /// Written by CalculateFields as the selected base amount minus the matching average
        /// amount.
        /// </summary>
        public decimal Average
        {
            get { return _average; }
            set
            {
                _average = value;
                RaisePropertyChanged(() => Average);
            }
        }

        /// <summary>
        /// Null until OnInitialised finds both dates. Later edits to ActualAmount, RCDays,
        /// StartDate or EndDate do not refresh it, and setting it directly neither touches the
        /// entity nor marks the wrapper dirty.
        /// </summary>
        public decimal? ActualForecastAmount
        {
            get { return _actualForecastAmount; }
            set
            {
                _actualForecastAmount = value;
                RaisePropertyChanged(() => ActualForecastAmount);
            }
        }
    }
}
