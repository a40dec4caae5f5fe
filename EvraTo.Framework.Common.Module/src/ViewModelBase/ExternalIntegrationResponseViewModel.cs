/*
 * Exposes two nullable dates of a wrapped external integration response for binding. Getters
 * return null when no entity is wrapped. Setters do nothing without an entity; otherwise they mark
 * the wrapper dirty only on a real change and raise a change notification even when the value was
 * the same.
 */
using System;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ExternalIntegrationResponseViewModel : BaseEntityWrapper<ExternalIntegrationResponse>
    {
        #region Properties

        public DateTime? LastUpdatedDate
        {
            get => Entity?.LastUpdatedDate;
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares the boxed nullable values, so null to null counts as
                    // unchanged and adds no dirty mark.
                    if (!object.Equals(Entity.LastUpdatedDate, value))
                    {
                        Entity.LastUpdatedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastUpdatedDate);
                }
            }
        }

        public DateTime? EventDate
        {
            get => Entity?.EventDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EventDate, value))
                    {
                        Entity.EventDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EventDate);
                }
            }
        }

        #endregion
    }
}
