/*
 * Exposes the wrapped GenericMaintenanceJobDetail's JobId and JobName as bindable properties.
 * Setters write through to Entity and call AddConditionalIsDirty only on an actual change. With a
 * null Entity, getters return null and setters do nothing.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase;

public partial class GenericMaintenanceJobDetailViewModel : BaseEntityWrapper<GenericMaintenanceJobDetail>
{
    public string JobId
    {
        get => Entity?.JobId;
        set
        {
            if (Entity != null)
            {
                // The comparison is ordinal and case-sensitive, so changing "abc" to "ABC" counts
                // as a change.
                if (!string.Equals(Entity.JobId, value))
                {
                    Entity.JobId = value;
                    AddConditionalIsDirty();
                }
                // Raised even when the value is unchanged, so bound views refresh either way.
                RaisePropertyChanged(() => JobId);
            }
        }
    }

    public string JobName
    {
        get => Entity?.JobName;
        set
        {
            if (Entity != null)
            {
                if (!string.Equals(Entity.JobName, value))
                {
                    Entity.JobName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => JobName);
            }
        }
    }
}
