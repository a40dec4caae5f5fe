/*
 * Wraps a suspense journal response and turns its stored numeric codes for journal type and status
 * into display text. TransactionDate writes through to the entity and marks it dirty only on a
 * real change.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Invoicing
{
    public partial class SuspenseJournalResponseViewModel : BaseEntityWrapper<SuspenseJournalResponse>
    {
        public string JournalTypeDesc
        {
            get
            {
                // Maps the stored key value to an enum member name, parses that name back into a
                // JournalType and reads that member's description. A key with no matching member
                // gives an empty string rather than null, so bound text never shows null.
                var resItem = EnumsHelper.GetEnumItemFromKeyValue(typeof(JournalType), JournalType);
                if (resItem != null)
                {
                    var txt = EnumsHelper.GetDescription<JournalType>((JournalType)Enum.Parse(typeof(JournalType), resItem));
                    return txt;
                }
                return string.Empty;
            }
        }

        public DateTime? TransactionDate
        {
            get
            {
                return Entity?.TransactionDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TransactionDate, value))
                    {
                        Entity.TransactionDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransactionDate);
                }
            }
        }

        public string StatusDesc
        {
            get
            {
                // Uses the same lookup as JournalTypeDesc, with Status as the key and
                // GLVoucherStatus supplying the member name and description; an unmatched status
                // also gives an empty string.
                var resItem = EnumsHelper.GetEnumItemFromKeyValue(typeof(GLVoucherStatus), Status);
                if (resItem != null)
                {
                    var txt = EnumsHelper.GetDescription<GLVoucherStatus>((GLVoucherStatus)Enum.Parse(typeof(GLVoucherStatus), resItem));
                    return txt;
                }
                return string.Empty;
            }
        }
    }
}
