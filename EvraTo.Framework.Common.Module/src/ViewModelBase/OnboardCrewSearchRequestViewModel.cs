/*
 * Wraps an onboard crew search request so its transaction date and as-on end date can be bound and
 * edited, writing each change straight into the wrapped entity.
 */
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.ViewModel;
using System;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OnboardCrewSearchRequestViewModel : BaseEntityWrapper<OnboardCrewSearchRequest>
    {
        public DateTime? TransactionDate
        {
            get => Entity?.TransactionDate;
            set
            {
                // With no wrapped entity the assignment is discarded and no notification is
                // raised; otherwise the notification fires even when the value is unchanged, and
                // only a real change calls AddConditionalIsDirty.
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TransactionDate, value))
                    {
                        Entity.TransactionDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TransactionDate);
                }
            }
        }

        public DateTime? AsOnEndDate
        {
            get => Entity?.AsOnEndDate;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AsOnEndDate, value))
                    {
                        Entity.AsOnEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AsOnEndDate);
                }
            }
        }
    }
}
