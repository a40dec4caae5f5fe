/*
 * Wraps an EPaymentBatchDetailsResponse for binding and passes both string properties straight
 * through to the wrapped Entity. Reads return null while Entity is null, and writes are then
 * dropped with no notification. A write with a changed value stores it and calls
 * AddConditionalIsDirty. RaisePropertyChanged follows every write made while an Entity exists.
 */
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class EPaymentBatchDetailsResponseViewModel : BaseEntityWrapper<EPaymentBatchDetailsResponse>
    {
        public string AccountingCompanyId
        {
            get
            {
                return Entity != null ? Entity.AccountingCompanyId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // The comparison is ordinal, so replacing "a1" with "A1" counts as a change,
                    // and so does replacing null with an empty string.
                    if (Entity.AccountingCompanyId != value)
                    {
                        Entity.AccountingCompanyId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
        public string PayRunNumber
        {
            get
            {
                return Entity != null ? Entity.PayRunNumber : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.PayRunNumber != value)
                    {
                        Entity.PayRunNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayRunNumber);
                }
            }
        }
    }
}
