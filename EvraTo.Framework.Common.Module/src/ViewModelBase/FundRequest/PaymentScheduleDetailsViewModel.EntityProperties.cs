/*
 * Wraps a PaymentScheduleDetails entity. FRPId and IsDeleted write through to Entity, call
 * AddConditionalIsDirty only on a real change and always notify. TranchIndex, DueOn and
 * TotalFundRequest live in private fields of the wrapper and are never written to the entity. The
 * constructors that take a context call OnInitialised after the base constructor, and
 * OnInitialised adds the validation rules. TotalFundRequest must be set before an edit to Percent
 * or Amount can update the other.
 */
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
    public partial class PaymentScheduleDetailsViewModel : BaseEntityWrapper<PaymentScheduleDetails>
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

        /// <summary>
        /// Reads false when no entity is attached. Setting it only changes the stored flag.
        /// </summary>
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
        public string TranchIndex
        {
            get => _tranchIndex;
            // Set stores into the wrapper's own field, not Entity, so this value never reaches the
            // entity and calls no AddConditionalIsDirty.
            set => Set(() => TranchIndex, ref _tranchIndex, value);
        }
        public DateTime? DueOn
        {
            get => _dueOn;
            set => Set(() => DueOn, ref _dueOn, value);
        }
        public decimal? TotalFundRequest
        { 
            get => _totalFundRequest;
            // Stores the total without raising PropertyChanged and without resyncing. Existing
            // Percent and Amount stay as they are until one of them is edited: changing the total
            // from 50000 to 60000 keeps Amount 10000 and Percent 20.
            set
            {
                _totalFundRequest = value;
            }
        }
    }
}
