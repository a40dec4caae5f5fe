/*
 * Wraps an AssignedVesselResponse so that its two string fields can be bound. Each setter writes
 * through to Entity only when an entity exists and the value differs, and it notifies on every
 * assignment made while an entity is present.
 */
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class AssignedVesselResponseViewModel : BaseEntityWrapper<AssignedVesselResponse>
    {
        public string VesselName
        {
            get => Entity?.VesselName;
            set
            {
                if (Entity != null)
                {
                    // Ordinal comparison: "Alpha" replacing "alpha" counts as a change and calls
                    // AddConditionalIsDirty.
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        public string CoyId
        {
            get => Entity?.CoyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
    }
}
