/*
 * Wraps an AccountCurrencyOverviewDetail entity so a view can bind to its base currency and to the
 * transaction month of each account kind: cash, slopchest, welfare, deduction, earning and
 * allotment. Every property reads straight from the wrapped Entity and writes back into it, so the
 * entity holds all state and the view model keeps no copy. Each setter follows one pattern. It
 * ignores the value while Entity is null. It writes and calls AddConditionalIsDirty only when the
 * value differs. It then raises PropertyChanged for that property whether or not the value
 * changed.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.Custom.CrewOnBoard;

    /// <summary>
    /// This class represents the AccountCurrencyOverviewDetail custom view model.
    /// </summary>
    public class AccountCurrencyOverviewDetailViewModel : BaseEntityWrapper<AccountCurrencyOverviewDetail>
    {
        #region Properties

        /// <summary>
        /// With no Entity the getter yields null, and an assigned value is dropped silently with no
        /// change notification, so a bound view keeps showing null.
        /// </summary>
        public string BaseCurrency
        {
            get => this.Entity != null ? this.Entity.BaseCurrency : default;
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals compares strings by content, so assigning an equal string from
                    // another instance neither writes nor marks dirty; null against null also
                    // counts as equal.
                    if (!object.Equals(this.Entity.BaseCurrency, value))
                    {
                        this.Entity.BaseCurrency = value;
                        this.AddConditionalIsDirty();
                    }

                    // This is raised even when the value was unchanged, so bound controls re-read
                    // the property after every assignment; only the dirty mark depends on a real
                    // change.
                    this.RaisePropertyChanged(() => this.BaseCurrency);
                }
            }
        }

        /// <summary>
        /// With no Entity this reads as default(DateTime), which is DateTime.MinValue (midnight,
        /// January 1 of year 1), not a null.
        /// </summary>
        public DateTime CashAccountTransactionMonth
        {
            get => this.Entity != null ? this.Entity.CashAccountTransactionMonth : default;
            set
            {
                if (this.Entity != null)
                {
                    // DateTime equality compares ticks only and ignores Kind. Assigning a Utc
                    // value with the same ticks as a stored Local value therefore counts as no
                    // change, so the entity keeps its old Kind and is not marked dirty.
                    if (!object.Equals(this.Entity.CashAccountTransactionMonth, value))
                    {
                        this.Entity.CashAccountTransactionMonth = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CashAccountTransactionMonth);
                }
            }
        }

        /// <summary>
        /// This uses the same read-through pattern as CashAccountTransactionMonth. The time of day
        /// is stored as given, since nothing here trims the value to the start of a month.
        /// </summary>
        public DateTime SlopchestAccountTransactionMonth
        {
            get => this.Entity != null ? this.Entity.SlopchestAccountTransactionMonth : default;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SlopchestAccountTransactionMonth, value))
                    {
                        this.Entity.SlopchestAccountTransactionMonth = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SlopchestAccountTransactionMonth);
                }
            }
        }

        public DateTime WelfareAccountTransactionMonth
        {
            get => this.Entity != null ? this.Entity.WelfareAccountTransactionMonth : default;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.WelfareAccountTransactionMonth, value))
                    {
                        this.Entity.WelfareAccountTransactionMonth = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.WelfareAccountTransactionMonth);
                }
            }
        }

        public DateTime DeductionAccountTransactionMonth
        {
            get => this.Entity != null ? this.Entity.DeductionAccountTransactionMonth : default;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DeductionAccountTransactionMonth, value))
                    {
                        this.Entity.DeductionAccountTransactionMonth = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DeductionAccountTransactionMonth);
                }
            }
        }

        public DateTime EarningAccountTransactionMonth
        {
            get => this.Entity != null ? this.Entity.EarningAccountTransactionMonth : default;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EarningAccountTransactionMonth, value))
                    {
                        this.Entity.EarningAccountTransactionMonth = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.EarningAccountTransactionMonth);
                }
            }
        }

        /// <summary>
        /// This is the last of the month properties; each one is compared, written and notified on
        /// its own, so setting several raises one notification per property.
        /// </summary>
        public DateTime AllotmentAccountTransactionMonth
        {
            get => this.Entity != null ? this.Entity.AllotmentAccountTransactionMonth : default;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AllotmentAccountTransactionMonth, value))
                    {
                        this.Entity.AllotmentAccountTransactionMonth = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AllotmentAccountTransactionMonth);
                }
            }
        }
     
        #endregion Properties
    }

}
