/*
 * Exposes the fields of a monthly currency rate record as bindable properties over the entity held
 * by the base wrapper: currency code and description, opening and closing rates, year and month.
 * Every getter reads straight from Entity and yields null when no entity is attached. Every setter
 * follows one pattern. It ignores the write when there is no entity. It copies the value and calls
 * AddConditionalIsDirty only when the value differs. It then raises a change notification for the
 * property either way.
 */
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class MonthlyCurrencyHistoryViewModel : BaseEntityWrapper<MonthlyCurrencyHistory>
	{
        public string Currency
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.Currency;
            }
            set
            {
                // Returning here also skips the change notification, so a binding that writes to a
                // wrapper with no entity sees nothing happen.
                if (this.Entity == null)
                {
                    return;
                }

                // object.Equals on strings is ordinal and case sensitive, so changing "usd" to
                // "USD" counts as a change and marks the wrapper dirty.
                if (!object.Equals(this.Entity.Currency, value))
                {
                    this.Entity.Currency = value;
                    AddConditionalIsDirty();
                }

                // This is raised even when the value was equal and nothing was stored, so bound
                // controls refresh on every accepted assignment.
                RaisePropertyChanged(() => this.Currency);
            }
        }
        public string CurrencyDescription
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.CurrencyDescription;
            }
            set
            {
                if (this.Entity == null)
                {
                    return;
                }

                if (!object.Equals(this.Entity.CurrencyDescription, value))
                {
                    this.Entity.CurrencyDescription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.CurrencyDescription);
            }
        }
        public decimal? OpeningRate
        {
            get
            {
                return this.Entity == null ? default(decimal?) : this.Entity.OpeningRate;
            }
            set
            {
                if (this.Entity == null)
                {
                    return;
                }

                // Decimal equality is numeric, not by scale. Setting 1.5 over a stored 1.50
                // compares equal, so the entity keeps 1.50 and no dirty mark is added.
                if (!object.Equals(this.Entity.OpeningRate, value))
                {
                    this.Entity.OpeningRate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.OpeningRate);
            }
        }
        public decimal? ClosingRate
        {
            get
            {
                return this.Entity == null ? default(decimal?) : this.Entity.ClosingRate;
            }
            set
            {
                if (this.Entity == null)
                {
                    return;
                }

                if (!object.Equals(this.Entity.ClosingRate, value))
                {
                    this.Entity.ClosingRate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.ClosingRate);
            }
        }
        public int? RateYear
        {
            get
            {
                return this.Entity == null ? default(int?) : this.Entity.RateYear;
            }
            set
            {
                if (this.Entity == null)
                {
                    return;
                }

                // Two nulls compare equal, so clearing a year that is already empty neither writes
                // nor marks dirty.
                if (!object.Equals(this.Entity.RateYear, value))
                {
                    this.Entity.RateYear = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.RateYear);
            }
        }
        public string RateMonth
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.RateMonth;
            }
            set
            {
                if (this.Entity == null)
                {
                    return;
                }

                // RateMonth is plain text, so no range or format check happens here and any string
                // is accepted.
                if (!object.Equals(this.Entity.RateMonth, value))
                {
                    this.Entity.RateMonth = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.RateMonth);
            }
        }
    }
}
