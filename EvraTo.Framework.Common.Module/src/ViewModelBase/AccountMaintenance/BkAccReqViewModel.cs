/*
 * Exposes the wrapped request's nullable start and end dates. Reads go straight to the entity, and
 * writes go back to it, marking the wrapper dirty only when the value actually changes.
 */
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    public partial class BkAccReqViewModel : BaseEntityWrapper<BkAccReq>
    {

        public DateTime? StartDate
        {
            get => Entity?.StartDate;
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal, so only a real change writes the
                    // entity and marks it dirty. When no entity is wrapped, the setter does
                    // nothing at all.
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public DateTime? EndDate
        {
            get => Entity?.EndDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

    }
}
