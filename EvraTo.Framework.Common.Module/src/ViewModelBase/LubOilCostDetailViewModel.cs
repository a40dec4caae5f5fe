/*
 * Wraps a LubOilCostDetail entity for binding and exposes each of its fields as a property that
 * reads from the entity and writes back to it. Every setter follows one sequence. It does nothing
 * when no entity is wrapped, writes and calls AddConditionalIsDirty only when the value differs,
 * and then raises PropertyChanged. The constructor gives the base a new, empty entity and then
 * calls OnInitialised. A private AddPropertyValidation method registers one rule per property;
 * each rule returns an error text or an empty string. The DaysAtSea rule reads BudgetMonth and
 * BudgetYear, so those two values set the upper limit that DaysAtSea is checked against.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Helpers;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Entity is the wrapped LubOilCostDetail from the base class. Every property below reads and
    /// writes through it, so none of them keeps a value of its own.
    /// </summary>
    public class LubOilCostDetailViewModel : BaseEntityWrapper<LubOilCostDetail>
    {
        #region Variables

        List<Budget.MainEngineDetailViewModel> _mainEngine;
        List<Budget.AuxiliaryEngineDetailViewModel> _auxiliaryEngine;
        List<Budget.LOAnalysisDetailViewModel> _loAnalysis;

        #endregion

        #region Properties

        public String BudgetOptionId
        {
            // With no entity wrapped, the getter returns null instead of throwing, so a binding
            // shows an empty value.
            get { return Entity != null ? Entity.BudgetOptionId : default(String); }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals compares strings by ordinal value. Assigning the same id again
                    // leaves the entity alone and skips AddConditionalIsDirty, null against null
                    // counts as equal, and "ABC" over "abc" counts as a change.
                    if (!Object.Equals(Entity.BudgetOptionId, value))
                    {
                        Entity.BudgetOptionId = value;
                        AddConditionalIsDirty();
                    }

                    // PropertyChanged is raised even when the value was unchanged, as long as an
                    // entity exists. When Entity is null, the setter raises nothing.
                    RaisePropertyChanged(() => this.BudgetOptionId);
                }
            }
        }

        public Decimal BudgetMonth
        {
            // Reads as 0 when no entity is wrapped. The DaysAtSea rule multiplies this value by
            // 30, so 0 gives a budget of 0 days.
            get { return Entity != null ? Entity.BudgetMonth : default(Decimal); }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores trailing zeros, so setting 6.0 over a stored 6.00
                    // counts as unchanged and is not marked dirty.
                    if (!Object.Equals(Entity.BudgetMonth, value))
                    {
                        Entity.BudgetMonth = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.BudgetMonth);
                }
            }
        }

        public Int32 BudgetYear
        {
            // BudgetYear affects validation only when BudgetMonth is 12; then the DaysAtSea rule
            // uses it to pick 365 or 366 days.
            get { return Entity != null ? Entity.BudgetYear : default(Int32); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BudgetYear, value))
                    {
                        Entity.BudgetYear = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.BudgetYear);
                }
            }
        }

        public String MainEngineModel
        {
            // Checked by the model length rule below. Empty or whitespace-only text passes, and 60
            // or more characters fails.
            get { return Entity != null ? Entity.MainEngineModel : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MainEngineModel, value))
                    {
                        Entity.MainEngineModel = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.MainEngineModel);
                }
            }
        }

        public String MainEngineMaker
        {
            get { return Entity != null ? Entity.MainEngineMaker : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MainEngineMaker, value))
                    {
                        Entity.MainEngineMaker = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.MainEngineMaker);
                }
            }
        }

        /// <summary>
        /// Nullable so the field can be left blank. Its rule reports null as blank and otherwise
        /// requires a value above 0 and at most 99999.
        /// </summary>
        public Decimal? MainEngineMCR
        {
            get { return Entity != null ? Entity.MainEngineMCR : default(Decimal?); }
            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed Decimal? values. Two nulls are equal but null against 0
                    // is not, so clearing a stored 0 marks the entity dirty.
                    if (!Object.Equals(Entity.MainEngineMCR, value))
                    {
                        Entity.MainEngineMCR = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.MainEngineMCR);
                }
            }
        }

        public Int32? MainEngineNumOfStrokes
        {
            // Reads as null both when no entity is wrapped and when the entity's value is unset,
            // so a caller cannot tell those two cases apart from here.
            get { return Entity != null ? Entity.MainEngineNumOfStrokes : default(Int32?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MainEngineNumOfStrokes, value))
                    {
                        Entity.MainEngineNumOfStrokes = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.MainEngineNumOfStrokes);
                }
            }
        }

        public String AuxiliaryEngineModel
        {
            get { return Entity != null ? Entity.AuxiliaryEngineModel : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AuxiliaryEngineModel, value))
                    {
                        Entity.AuxiliaryEngineModel = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AuxiliaryEngineModel);
                }
            }
        }

        public String AuxiliaryEngineMaker
        {
            get { return Entity != null ? Entity.AuxiliaryEngineMaker : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AuxiliaryEngineMaker, value))
                    {
                        Entity.AuxiliaryEngineMaker = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AuxiliaryEngineMaker);
                }
            }
        }

        /// <summary>
        /// Validated by the same rule as MainEngineMCR: it is required, must be above 0 and must be
        /// at most 99999.
        /// </summary>
        public Decimal? AuxiliaryEngineMCR
        {
            get { return Entity != null ? Entity.AuxiliaryEngineMCR : default(Decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AuxiliaryEngineMCR, value))
                    {
                        Entity.AuxiliaryEngineMCR = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AuxiliaryEngineMCR);
                }
            }
        }

        public String LubOilId
        {
            get { return Entity != null ? Entity.LubOilId : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LubOilId, value))
                    {
                        Entity.LubOilId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.LubOilId);
                }
            }
        }

        /// <summary>
        /// No validation rule is registered for this count, so zero or negative values are accepted
        /// here.
        /// </summary>
        public Int32? NoOfEngine
        {
            get { return Entity != null ? Entity.NoOfEngine : default(Int32?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NoOfEngine, value))
                    {
                        Entity.NoOfEngine = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.NoOfEngine);
                }
            }
        }

        /// <summary>
        /// Validated against a budget length in days that is derived from BudgetMonth and
        /// BudgetYear in the rule below.
        /// </summary>
        public Int32? DaysAtSea
        {
            get { return Entity != null ? Entity.DaysAtSea : default(Int32?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DaysAtSea, value))
                    {
                        Entity.DaysAtSea = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DaysAtSea);
                }
            }
        }

        /// <summary>
        /// This and the other totals below are stored exactly as given; nothing in this class
        /// computes them from the engine or sample fields.
        /// </summary>
        public Decimal? MainEngineTotal
        {
            get { return Entity != null ? Entity.MainEngineTotal : default(Decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MainEngineTotal, value))
                    {
                        Entity.MainEngineTotal = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.MainEngineTotal);
                }
            }
        }

        public Decimal? AuxiliaryEngineTotal
        {
            get { return Entity != null ? Entity.AuxiliaryEngineTotal : default(Decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AuxiliaryEngineTotal, value))
                    {
                        Entity.AuxiliaryEngineTotal = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AuxiliaryEngineTotal);
                }
            }
        }

        public Decimal? LubOilSampleTotal
        {
            get { return Entity != null ? Entity.LubOilSampleTotal : default(Decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LubOilSampleTotal, value))
                    {
                        Entity.LubOilSampleTotal = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.LubOilSampleTotal);
                }
            }
        }

        public Decimal? DeliveryTotal
        {
            get { return Entity != null ? Entity.DeliveryTotal : default(Decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DeliveryTotal, value))
                    {
                        Entity.DeliveryTotal = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DeliveryTotal);
                }
            }
        }

        public Decimal? OtherTotal
        {
            get { return Entity != null ? Entity.OtherTotal : default(Decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OtherTotal, value))
                    {
                        Entity.OtherTotal = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OtherTotal);
                }
            }
        }

        public String Notes
        {
            get { return Entity != null ? Entity.Notes : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Notes);
                }
            }
        }

        public Int32? OilTestPerYear
        {
            get { return Entity != null ? Entity.OilTestPerYear : default(Int32?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OilTestPerYear, value))
                    {
                        Entity.OilTestPerYear = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OilTestPerYear);
                }
            }
        }

        public Decimal? CostPerSample
        {
            get { return Entity != null ? Entity.CostPerSample : default(Decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CostPerSample, value))
                    {
                        Entity.CostPerSample = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CostPerSample);
                }
            }
        }

        public Decimal? AchievableLoadAtSea
        {
            get { return Entity != null ? Entity.AchievableLoadAtSea : default(Decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AchievableLoadAtSea, value))
                    {
                        Entity.AchievableLoadAtSea = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AchievableLoadAtSea);
                }
            }
        }

        public Decimal? AchievableLoadAtPort
        {
            get { return Entity != null ? Entity.AchievableLoadAtPort : default(Decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AchievableLoadAtPort, value))
                    {
                        Entity.AchievableLoadAtPort = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AchievableLoadAtPort);
                }
            }
        }

        public Decimal? GensetsRunningAtSea
        {
            get { return Entity != null ? Entity.GensetsRunningAtSea : default(Decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GensetsRunningAtSea, value))
                    {
                        Entity.GensetsRunningAtSea = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.GensetsRunningAtSea);
                }
            }
        }

        public Decimal? GensetsRunningAtPort
        {
            get { return Entity != null ? Entity.GensetsRunningAtPort : default(Decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GensetsRunningAtPort, value))
                    {
                        Entity.GensetsRunningAtPort = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.GensetsRunningAtPort);
                }
            }
        }

        public Decimal? AuxiliaryEngineNCRRating
        {
            get { return Entity != null ? Entity.AuxiliaryEngineNCRRating : default(Decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AuxiliaryEngineNCRRating, value))
                    {
                        Entity.AuxiliaryEngineNCRRating = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AuxiliaryEngineNCRRating);
                }
            }
        }
        #endregion Properties

        #region Constructors

        /// <summary>
        /// Gives the base a newly constructed LubOilCostDetail, so a fresh view model starts with
        /// an entity and every property reads that entity's own defaults. isStartMarkingDirty is
        /// passed through unchanged. OnInitialised runs after the base constructor has finished, so
        /// it sees the wrapped entity.
        /// </summary>
        public LubOilCostDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new LubOilCostDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Registers the rules through the base class's AddPropertyValidation overload. Each rule
        /// pairs a property selector with a function that returns the error message, or
        /// string.Empty when the value passes. The functions read the current property values each
        /// time they run, so they check the current state rather than values captured when they
        /// were registered.
        /// </summary>
        private void AddPropertyValidation()
        {
            this.AddPropertyValidation(() => this.MainEngineMCR, () =>
            {
                // The HasValue test must come first. Lifted comparisons are false for null, so
                // without this check a blank field would pass both range checks. Once a value
                // exists, Convert.ToString gives non-empty text, so the range alone decides: 0 and
                // -5 fail the lower bound, 99999 passes, and 99999.01 fails the upper bound.
                if (!MainEngineMCR.HasValue) { return "MCR cannot be blank"; }
                else if (!string.IsNullOrWhiteSpace(Convert.ToString(MainEngineMCR)) && MainEngineMCR <= 0)
                {
                    return "MCR value should be greater than 0.";
                }
                else if (!string.IsNullOrWhiteSpace(Convert.ToString(MainEngineMCR)) && MainEngineMCR > 99999)
                {
                    return "MCR value cannot be greater than 99,999.";
                }
                else { return string.Empty; }
            });

            this.AddPropertyValidation(() => this.AuxiliaryEngineMCR, () =>
            {
                // Applies the same sequence as the main engine rule: null fails as blank, then the
                // value must be above 0 and no more than 99999.
                if (!AuxiliaryEngineMCR.HasValue) { return "MCR cannot be blank"; }
                else if (!string.IsNullOrWhiteSpace(Convert.ToString(AuxiliaryEngineMCR)) && AuxiliaryEngineMCR <= 0)
                {
                    return "MCR value should be greater than 0.";
                }
                else if (!string.IsNullOrWhiteSpace(Convert.ToString(AuxiliaryEngineMCR)) && AuxiliaryEngineMCR > 99999)
                {
                    return "MCR value cannot be greater than 99,999.";
                }
                else { return string.Empty; }
            });

            this.AddPropertyValidation(() => this.MainEngineMaker, () =>
            {
                // The IsNullOrWhiteSpace check runs first. A null, empty or whitespace-only maker
                // passes, and Length is never read on null. Any other text with a Length of 60 or
                // more returns the error.
                if (!string.IsNullOrWhiteSpace(this.MainEngineMaker) && this.MainEngineMaker.Length > 59)
                {
                    return "Maker can not be more than 60 characters.";
                }
                else { return string.Empty; }
            });

            this.AddPropertyValidation(() => this.AuxiliaryEngineMaker, () =>
            {
                // Uses the same length rule as the main engine maker: 59 characters pass and 60
                // fail.
                if (!string.IsNullOrWhiteSpace(this.AuxiliaryEngineMaker) && this.AuxiliaryEngineMaker.Length > 59)
                {
                    return "Maker can not be more than 60 characters.";
                }
                else { return string.Empty; }
            });

            this.AddPropertyValidation(() => this.MainEngineModel, () =>
            {
                // Checks the model with the same pattern: blank passes, and a Length above 59
                // returns the error.
                if (!string.IsNullOrWhiteSpace(this.MainEngineModel) && this.MainEngineModel.Length > 59)
                {
                    return "Model can not be more than 60 characters.";
                }
                else { return string.Empty; }
            });

            this.AddPropertyValidation(() => this.AuxiliaryEngineModel, () =>
            {
                // Uses the same model length check for the auxiliary engine.
                if (!string.IsNullOrWhiteSpace(this.AuxiliaryEngineModel) && this.AuxiliaryEngineModel.Length > 59)
                {
                    return "Model can not be more than 60 characters.";
                }
                else { return string.Empty; }
            });

            this.AddPropertyValidation(() => this.DaysAtSea, () =>
            {
                // Computes the budget length in days. A BudgetMonth of exactly 12 counts as a
                // whole year; any other value is multiplied by 30, so 6 gives 180 and 13 gives
                // 390.
                int noOfDaysInBudget = 0;
                if (BudgetMonth == 12)
                {
                    // The year length uses only divisibility by 4: a BudgetYear divisible by 4
                    // gives 366, any other gives 365.
                    noOfDaysInBudget = ((BudgetYear % 4 == 0) ? 366 : 365);
                }
                else
                {
                    // Convert.ToInt32 rounds the decimal product to the nearest integer, and
                    // halves go to the even number. For example, 1.25 times 30 is 37.5, which
                    // becomes 38. A BudgetMonth of 0 gives 0 days, so any positive DaysAtSea then
                    // fails the last check.
                    noOfDaysInBudget = Convert.ToInt32((BudgetMonth) * 30);
                }
                // The checks run in order: null, then zero or negative, then longer than the
                // budget. With BudgetMonth 6 the budget is 180 days, so 180 passes and 181 fails.
                if (DaysAtSea == null) { return "Days At Sea is required field"; }
                else if (DaysAtSea <= 0) { return "Days At Sea value should be greater than 0."; }
                else if (DaysAtSea > noOfDaysInBudget) { return "Days At Sea should be less than budget days."; }
                else { return string.Empty; }
            });
        }

        #endregion Methods
    }
}
