/*
 * Exposes the vessel and date-range fields of a DefectWorkOrderDetailRequest entity as bindable
 * properties that read from and write to the wrapped Entity. A setter does nothing while Entity is
 * null. When an entity is present, it calls AddConditionalIsDirty only if the value actually
 * changes, and it raises a change notification on every assignment.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class DefectWorkOrderDetailRequestViewModel : BaseEntityWrapper<DefectWorkOrderDetailRequest>
    {
        public string VesselId
        {
            get => Entity == null ? null : Entity.VesselId;
            set
            {
                if (Entity != null)
                {
                    // Equals compares the boxed values, so assigning the same vessel id again
                    // skips AddConditionalIsDirty but still notifies bindings.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public DateTime? FromDate
        {
            // Returns null both when the entity stores no date and when no entity is wrapped, so a
            // binding cannot tell these two cases apart.
            get => Entity == null ? null : Entity.FromDate;
            set
            {
                if (Entity != null)
                {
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
            get => Entity == null ? null : Entity.ToDate;
            set
            {
                if (Entity != null)
                {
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
