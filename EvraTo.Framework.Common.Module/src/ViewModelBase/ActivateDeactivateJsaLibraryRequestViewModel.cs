/*
 * Exposes a JSA library activation request for binding. JobId and IsActive read from the wrapped
 * Entity, and each setter writes through, calls AddConditionalIsDirty only when object.Equals
 * reports a different value, and then raises property change. With no Entity, reads give null or
 * false and writes are ignored.
 */
using EvraTo.Contracts.Custom.JSALibrary;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ActivateDeactivateJsaLibraryRequestViewModel : BaseEntityWrapper<ActivateDeactivateJsaLibraryRequest>
    {
        public string JobId
        {
            get => Entity?.JobId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                    }

                    // This is raised even when the value is unchanged, as long as an Entity
                    // exists.
                    RaisePropertyChanged(() => JobId);
                }
            }
        }

        public bool IsActive
        {
            get => Entity == null ? false : Entity.IsActive;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
    }
}
