/*
 * Wraps a CrewBalanceSummaryDetails entity for binding, exposing pay, day-count and rate figures
 * that read from and write through to the entity. Setters on entity-backed properties store a
 * value only when it differs, call AddConditionalIsDirty in that case, and raise PropertyChanged
 * whenever an entity is present. A second group of totals and balances lives only on the view
 * model in private fields and is never copied to the entity. The constructors do no work beyond
 * the base class, and no value in this class is computed from another.
 */
using GalaSoft.MvvmLight;
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CrewBalanceSummaryDetailsViewModel : BaseEntityWrapper<CrewBalanceSummaryDetails>
    {
        #region Constructor        
        /// <summary>
        /// Delegates with isStartMarkingDirty set to true.
        /// </summary>
        public CrewBalanceSummaryDetailsViewModel(CrewBalanceSummaryDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
        /// <summary>
        /// Wraps a supplied entity and passes false as the base's third argument, while the
        /// context-only constructor below passes true along with a newly created entity.
        /// </summary>
        public CrewBalanceSummaryDetailsViewModel(CrewBalanceSummaryDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            return;
        }
        public CrewBalanceSummaryDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }
        /// <summary>
        /// Starts from a new, empty CrewBalanceSummaryDetails rather than a supplied one.
        /// </summary>
        public CrewBalanceSummaryDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewBalanceSummaryDetails(), context, true, isStartMarkingDirty, true)
        {
            return;
        }
        /// <summary>
        /// Relies on the base class's own parameterless constructor for Entity; if Entity ends up
        /// null, every property below returns defaults and drops assignments.
        /// </summary>
        public CrewBalanceSummaryDetailsViewModel()
        {
        }
        #endregion Constructor

        #region Entity Properties
        /// <summary>
        /// The getter yields null both when the entity holds null and when there is no entity, so
        /// callers cannot tell those two cases apart.
        /// </summary>
        public decimal? RolloverBalance
        {
            get { return Entity != null ? Entity.RolloverBalance : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals on decimal? compares numeric values, so replacing 1.0 with
                    // 1.00 is not a change and does not mark dirty, while replacing null with 0 is
                    // a change.
                    if (!Object.Equals(Entity.RolloverBalance, value))
                    {
                        Entity.RolloverBalance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RolloverBalance);
                }
            }
        }
      
        /// <summary>
        /// Unlike most amounts here, OtHours is non-nullable and reads as 0 when there is no
        /// entity.
        /// </summary>
        public decimal OtHours
        {
            get { return Entity != null ? Entity.OtHours : default(decimal); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OtHours, value))
                    {
                        Entity.OtHours = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OtHours);
                }
            }
        }
        public decimal? ObDays
        {
            get { return Entity != null ? Entity.ObDays : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ObDays, value))
                    {
                        Entity.ObDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ObDays);
                }
            }
        }
        public decimal? TravelDays
        {
            get { return Entity != null ? Entity.TravelDays : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TravelDays, value))
                    {
                        Entity.TravelDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelDays);
                }
            }           
        }
        public decimal? AccumulatorAmount
        {
            get { return Entity != null ? Entity.AccumulatorAmount : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccumulatorAmount, value))
                    {
                        Entity.AccumulatorAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccumulatorAmount);
                }
            }
        }
       
        /// <summary>
        /// Reads as false without an entity, which looks the same as an inactive row.
        /// </summary>
        public bool IsActive
        {
            get { return Entity != null ? Entity.IsActive : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        public decimal? ContractualBasicPay
        {
            get { return Entity != null ? Entity.ContractualBasicPay : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ContractualBasicPay, value))
                    {
                        Entity.ContractualBasicPay = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractualBasicPay);
                }
            }
        }
        
        /// <summary>
        /// As with the other nullable amounts, assigning null over a stored number counts as a
        /// change and marks dirty.
        /// </summary>
        public decimal? TotalContractedlPay
        {
            get { return Entity != null ? Entity.TotalContractedlPay : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TotalContractedlPay, value))
                    {
                        Entity.TotalContractedlPay = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalContractedlPay);
                }
            }
        }
        public decimal? DayRate
        {
            get { return Entity != null ? Entity.DayRate : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DayRate, value))
                    {
                        Entity.DayRate = value;
                        AddConditionalIsDirty();
                    }
                    // The lambda form takes the property name from the expression at compile time,
                    // so renaming the property keeps the notification in step.
                    RaisePropertyChanged(() => DayRate);
                }
            }
        }
        public string PayScaleWagesId
        {
            get { return Entity != null ? Entity.PayScaleWagesId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PayScaleWagesId, value))
                    {
                        Entity.PayScaleWagesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayScaleWagesId);
                }
            }
        }
      
        #endregion Entity Properties

        #region Additional Members
        /// <summary>
        /// The members below are held only on the view model; setting them neither writes to the
        /// entity nor calls AddConditionalIsDirty.
        /// </summary>
        private decimal? _totalEarnings;

        public decimal? TotalEarnings
        {
            get { return _totalEarnings; }
            // Set raises PropertyChanged only if the value actually changes, including a change
            // between null and a number.
            set { Set(() => TotalEarnings, ref _totalEarnings, value); }
        }

        private decimal? _totalExpense;

        public decimal? TotalExpense
        {
            get { return _totalExpense; }
            set { Set(() => TotalExpense, ref _totalExpense, value); }
        }

        private decimal? _totalDeduction;

        public decimal? TotalDeduction
        {
            get { return _totalDeduction; }
            set { Set(() => TotalDeduction, ref _totalDeduction, value); }
        }

        private decimal? _balance;

        public decimal? Balance
        {
            get { return _balance; }
            set { Set(() => Balance, ref _balance, value); }
        }

        private decimal? _finalBalance;

        /// <summary>
        /// FinalBalance is stored on its own; nothing in this class derives it from Balance or the
        /// other totals.
        /// </summary>
        public decimal? FinalBalance
        {
            get { return _finalBalance; }
            set { Set(() => FinalBalance, ref _finalBalance, value); }
        }

        #endregion Additional Members
    }
}
