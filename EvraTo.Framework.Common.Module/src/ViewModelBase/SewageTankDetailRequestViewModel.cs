/*
 * Wraps a SewageTankDetailRequest entity so that its VesselId and EnsId can be bound and edited.
 * Each property reads from the entity and writes straight back to it.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class SewageTankDetailRequestViewModel : BaseEntityWrapper<SewageTankDetailRequest>
    {
        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : null;
            }
            set
            {
                // Assignments are ignored while no entity is wrapped. A differing value calls
                // AddConditionalIsDirty, but PropertyChanged is raised on every assignment, even
                // an equal one.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string EnsId
        {
            get
            {
                return Entity != null ? Entity.EnsId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EnsId, value))
                    {
                        Entity.EnsId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EnsId);
                }
            }
        }
    }
}
