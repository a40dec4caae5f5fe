/*
 * Wraps a SchPayDetail entity for binding, exposing its identifier, split percentage, day count,
 * due date and two amounts, and defines rules that reject a missing or zero day count or
 * percentage. Setters update the entity only on a real change and mark the wrapper dirty when they
 * do. A notification is raised on every assignment while an entity is present.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;

    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// An ViewModel for the <see cref="SchPayDetail"/> Entity.
    /// </summary>
    public class SchPayDetailViewModel : BaseEntityWrapper<SchPayDetail>
    {
        #region Constants and Fields

        private int _tranchIndex;
        #endregion

        #region Public Properties
        public string FrpId
        {
            get
            {
                return this.Entity?.FrpId;
            }

            set
            {
                // Without an entity the assignment is discarded and the getter returns null; this
                // holds for every property in this class.
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.FrpId, value))
                    {
                        this.Entity.FrpId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.FrpId);
                }
            }
        }

        public decimal? SplitPer
        {
            get
            {
                return this.Entity?.SplitPer;
            }

            set
            {
                if (this.Entity != null)
                {
                    // Percentages compare by decimal value, so 12.5 and 12.50 count as equal and
                    // leave both the entity and the dirty state untouched.
                    if (!Equals(this.Entity.SplitPer, value))
                    {
                        this.Entity.SplitPer = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SplitPer);
                }
            }
        }

        public int? NoOfDays
        {
            get
            {
                return this.Entity?.NoOfDays;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.NoOfDays, value))
                    {
                        this.Entity.NoOfDays = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.NoOfDays);
                }
            }
        }

        public DateTime? DueOn
        {
            get
            {
                return this.Entity?.DueOn;
            }

            set
            {
                if (this.Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind, so a due date that
                    // differs only in Kind is not stored and does not mark the row dirty;
                    // otherwise the value is stored with whatever Kind it arrives with.
                    if (!Equals(this.Entity.DueOn, value))
                    {
                        this.Entity.DueOn = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DueOn);
                }
            }
        }

        public decimal? Amount
        {
            get
            {
                return this.Entity?.Amount;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Amount, value))
                    {
                        this.Entity.Amount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Amount);
                }
            }
        }

        /// <summary>
        /// Amount and AmountInUSD are independent: setting one never recalculates the other in this
        /// class.
        /// </summary>
        public decimal? AmountInUSD
        {
            get
            {
                return this.Entity?.AmountInUSD;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.AmountInUSD, value))
                    {
                        this.Entity.AmountInUSD = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AmountInUSD);
                }
            }
        }
        #endregion

        #region Validation

        /// <summary>
        /// Registers the day and percentage checks with the base wrapper; each returns a message
        /// when the rule is broken and string.Empty when the value passes.
        /// </summary>
        private void AddValidationRules()
        {
            this.AddPropertyValidation(() => this.NoOfDays, () =>
            {
                // == null on an int? is the same test as !HasValue; a negative day count such as
                // -5 passes both checks.
                if (this.NoOfDays == null)
                {
                    return "Days is missing.";
                }

                if (this.NoOfDays == 0)
                {
                    return "Days can not be zero";
                }

                return string.Empty;
            });

            this.AddPropertyValidation(() => this.SplitPer, () =>
            {
                if (this.SplitPer == null)
                {
                    return "Percent is missing";
                }

                // The lifted comparison treats 0.00 as zero, so it is rejected, while values below
                // zero or above 100 pass.
                if (this.SplitPer == 0)
                {
                    return "Percent can not be zero";
                }

                return string.Empty;
            });
        }
        #endregion
    }
}
