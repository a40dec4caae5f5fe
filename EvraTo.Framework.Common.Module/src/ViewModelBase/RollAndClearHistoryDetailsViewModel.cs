/*
 * Presents one RollAndClearHistoryDetails entity to the UI through five properties, three strings
 * and two nullable dates, each a pass-through to the wrapped Entity. A write reaches the entity
 * only when the value differs, and only then is the dirty marking requested, while the
 * property-changed notification follows every assignment made with an entity present.
 */
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class RollAndClearHistoryDetailsViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.Accounts.RollAndClearHistoryDetails>
    {
        public String AccountingCompanyId
        {
            get { return Entity == null ? default(String) : Entity.AccountingCompanyId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
        public DateTime? RollAndClearDate
        {
            // default(DateTime?) is null, so with no entity the date reads as empty rather than
            // DateTime.MinValue, unlike a non-nullable date.
            get { return Entity == null ? default(DateTime?) : Entity.RollAndClearDate; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and a null against a date as
                    // different, so clearing a set date, or setting one that was null, marks the
                    // wrapper dirty, while null to null does nothing beyond the notification.
                    if (!object.Equals(Entity.RollAndClearDate, value))
                    {
                        Entity.RollAndClearDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RollAndClearDate);
                }
            }
        }
        public String RollAndClearHistoryId
        {
            get { return Entity == null ? default(String) : Entity.RollAndClearHistoryId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RollAndClearHistoryId, value))
                    {
                        Entity.RollAndClearHistoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RollAndClearHistoryId);
                }
            }
        }
        public String ProcessedBy
        {
            get { return Entity == null ? default(String) : Entity.ProcessedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProcessedBy, value))
                    {
                        Entity.ProcessedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProcessedBy);
                }
            }
        }
        public DateTime? ProcessedOn
        {
            get { return Entity == null ? default(DateTime?) : Entity.ProcessedOn; }
            set
            {
                // As in every setter here, a null Entity makes the assignment a no-op with no
                // notification, so ProcessedOn still reads back as null.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProcessedOn, value))
                    {
                        Entity.ProcessedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProcessedOn);
                }
            }
        }
    }
}
