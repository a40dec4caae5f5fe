/*
 * Binds the optional from and to dates bounding an overview pending-closure request to the wrapped
 * entity, using identical write-through logic for both.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.Custom.Inspections;
    using EvraTo.Framework.Common.ViewModel;
    using System;
    public partial class InspectionOverviewPendingClosureRequestViewModel : BaseEntityWrapper<InspectionOverviewPendingClosureRequest>
    {
        public DateTime? FromDate
        {
            get { return Entity == null ? new DateTime?() : Entity.FromDate; }
            set
            {
                if (Entity != null)
                {
                    // A change marks the wrapper dirty. An equal value skips that step but still
                    // raises the notification, and nothing happens without an entity.
                    if (!Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }
        public DateTime? ToDate
        {
            get { return Entity == null ? new DateTime?() : Entity.ToDate; }
            set
            {
                if (Entity != null)
                {
                    // No check keeps ToDate on or after FromDate, so a reversed range is stored as
                    // given.
                    if (!Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }
    }
}
