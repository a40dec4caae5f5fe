/*
 * Wraps a waste tank details request entity so its vessel and source fields can be bound and
 * edited. Each setter is ignored when there is no entity, writes and calls AddConditionalIsDirty
 * only on a real change, and always raises a notification. There are no validation rules.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EnvironmentalManagement;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class WasteTankDetailsRequestViewModel : BaseEntityWrapper<WasteTankDetailsRequest>
    {
        public string VesselId
        {
            get => Entity == null ? null : Entity.VesselId;
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats null and null as equal, so clearing an already empty id
                    // does not call AddConditionalIsDirty.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even on an unchanged value, but never when Entity is null.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string SourceId
        {
            get => Entity == null ? null : Entity.SourceId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SourceId);
                }
            }
        }
        public string SourceType
        {
            get => Entity == null ? null : Entity.SourceType;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SourceType, value))
                    {
                        Entity.SourceType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SourceType);
                }
            }
        }
    }
}
