/*
 * Wraps a BSPDuplicateCheckResponse so that its reference, amount and invoice count can be bound.
 * Each setter writes through to Entity on a real change and then calls AddConditionalIsDirty. It
 * notifies on every assignment while an entity exists, and with no entity it does nothing.
 */
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class BSPDuplicateCheckResponseViewModel : BaseEntityWrapper<BSPDuplicateCheckResponse>
    {
        public string ReferenceNumber
        {
            get => Entity?.ReferenceNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReferenceNumber, value))
                    {
                        Entity.ReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReferenceNumber);
                }
            }
        }
        public decimal? Amount
        {
            // Null when there is no entity, which differs from a stored zero amount.
            get => Entity?.Amount;
            set
            {
                if (Entity != null)
                {
                    // Numeric comparison, so 5.0m and 5.00m are equal: no write, no dirty mark,
                    // only a notification.
                    if (!Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Amount);
                }
            }
        }
        public int NumberOfInvoices
        {
            // Falls back to 0 with no entity, so an unbound response reads as zero invoices.
            get => Entity?.NumberOfInvoices ?? default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NumberOfInvoices, value))
                    {
                        Entity.NumberOfInvoices = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NumberOfInvoices);
                }
            }
        }
    }
}
