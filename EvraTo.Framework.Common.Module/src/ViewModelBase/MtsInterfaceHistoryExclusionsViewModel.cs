/*
 * Wraps an MtsInterfaceHistoryExclusions entity so its CoyId, InvoiceNo, LineText and LineValue
 * fields can be bound and edited. Every setter follows one pattern: nothing happens without an
 * entity, the entity field and dirty tracking change only when the new value differs, and a
 * property-change notification is raised either way.
 */
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class MtsInterfaceHistoryExclusionsViewModel : BaseEntityWrapper<MtsInterfaceHistoryExclusions>
    {
        public string CoyId
        {
            get => Entity?.CoyId;
            set
            {
                if (Entity is not null)
                {
                    // Equals compares strings by value, so assigning an equal string from another
                    // source marks nothing dirty.
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public string InvoiceNo
        {
            get => Entity?.InvoiceNo;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.InvoiceNo, value))
                    {
                        Entity.InvoiceNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceNo);
                }
            }
        }

        public string LineText
        {
            get => Entity?.LineText;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.LineText, value))
                    {
                        Entity.LineText = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineText);
                }
            }
        }

        public decimal? LineValue
        {
            get => Entity?.LineValue;
            set
            {
                if (Entity is not null)
                {
                    // For decimal, Equals compares numeric value, so 1.0m and 1.00m count as equal
                    // and a change in scale alone is neither written nor marked dirty.
                    if (!Equals(Entity.LineValue, value))
                    {
                        Entity.LineValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineValue);
                }
            }
        }
    }
}
