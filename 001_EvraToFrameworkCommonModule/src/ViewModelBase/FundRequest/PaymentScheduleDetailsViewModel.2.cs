using System;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    /// <summary>
    /// One tranche of a payment schedule. Percent and Amount are kept in step against
    /// TotalFundRequest, so editing either one recomputes the other.
    /// </summary>
    public class PaymentScheduleDetailsViewModel : BaseEntityWrapper<PaymentScheduleDetails>
    {
        public string FRPId
        {
            get { return this.Entity == null ? null : this.Entity.FRPId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FRPId, value))
                    {
                        this.Entity.FRPId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FRPId);
                }
            }
        }

        public int? Days
        {
            get { return this.Entity == null ? null : this.Entity.Days; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Days, value))
                    {
                        this.Entity.Days = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Days);
                }
            }
        }

        public decimal? Percent
        {
            // Reads back rounded to two places. A stored null reads as 0.00 while an entity
            // exists.
            get { return this.Entity == null ? null : (decimal?)Math.Round(this.Entity.Percent ?? 0, 2); }
            set
            {
                if (this.Entity != null)
                {
                    // The stored value is compared with the unrounded input, and then the rounded
                    // value is stored. For example, 33.333 is stored as 33.33.
                    if (!object.Equals(this.Entity.Percent, value))
                    {
                        this.Entity.Percent = Math.Round(value ?? 0, 2);
                        AddConditionalIsDirty();
                        // The two recalculations call each other. They stop only when the computed
                        // value equals the current one.
                        OnPercentChanged();
                    }
                    this.RaisePropertyChanged(() => this.Percent);
                }
            }
        }

        public decimal? Amount
        {
            get { return this.Entity == null ? null : this.Entity.Amount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Amount, value))
                    {
                        this.Entity.Amount = value;
                        AddConditionalIsDirty();
                        // Example with a total of 300: typing 100 gives a percent of 33.33, which
                        // sets the amount back to 99.99, which again gives 33.33, so the loop
                        // ends.
                        OnAmountChanged();
                    }
                    this.RaisePropertyChanged(() => this.Amount);
                }

            }
        }

        public bool IsDeleted
        {
            get { return this.Entity == null ? false : this.Entity.IsDeleted; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        public PaymentScheduleDetailsViewModel(PaymentScheduleDetails entity, INavigationContext context)
         : this(entity, context, true)
        {
        }

        public PaymentScheduleDetailsViewModel(PaymentScheduleDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {

            // Validation rules are attached only by constructors that take a context. The
            // parameterless one adds none.
            OnInitialised();
        }

        public PaymentScheduleDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public PaymentScheduleDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PaymentScheduleDetails(), context, true, isStartMarkingDirty, true)
        {

            OnInitialised();
        }

        public PaymentScheduleDetailsViewModel() { }

        private void OnInitialised()
        {
            AddValidationRules();
        }

        private void OnPercentChanged()
        {
            int num = 100;
            // With no total set, nothing is recomputed and the other field keeps its old value.
            if (TotalFundRequest.HasValue)
            {
                // Example: 25 percent of 1000 gives 250.
                decimal? num2 = (Percent / (decimal)num) * TotalFundRequest;
                if (Amount != num2)
                {
                    Amount = num2;
                }
            }
        }
        private void OnAmountChanged()
        {
            int num = 100;
            if (TotalFundRequest.HasValue)
            {
                decimal? num2 = (Amount / TotalFundRequest) * (decimal)num;
                if (Percent != num2)
                {
                    Percent = num2;
                }
            }
        }

        /// <summary>
        /// TranchIndex and DueOn live only on the view model. They are never written to the entity
        /// and do not mark it dirty.
        /// </summary>
        private string _tranchIndex;
        public string TranchIndex
        {
            get => _tranchIndex;
            set => Set(() => TranchIndex, ref _tranchIndex, value);
        }

        private DateTime? _dueOn;
        public DateTime? DueOn
        {
            get => _dueOn;
            set => Set(() => DueOn, ref _dueOn, value);
        }

        /// <summary>
        /// Setting the total raises no notification and recomputes nothing. Only later edits to
        /// Percent or Amount use it.
        /// </summary>
        private decimal? _totalFundRequest;
        public decimal? TotalFundRequest
        { 
            get => _totalFundRequest;
            set
            {
                _totalFundRequest = value;
            }
        }




        /// <summary>
        /// An empty string means valid. Days only has to be present and non-zero, so negative
        /// values pass.
        /// </summary>
        private void AddValidationRules()
        {
            this.AddPropertyValidation(() => this.Days, () =>
            {
                if (!Days.HasValue)
                    return "No. of days are missing";

                if (Days == 0)
                    return "No. of days cannot be 0";

                return string.Empty;
            });
            this.AddPropertyValidation(() => this.Percent, () =>
            {
                if (!Percent.HasValue)
                    return "Split By amount is missing";

                if (Percent == 0)
                    return "Split By amount cannot be 0";

                return string.Empty;
            });
        }
    }
}
