/*
 * Exposes the TotalCargoOnVessel figure of a LoadDisPortOperation for binding, reading 0 when no
 * entity is attached and dropping writes in that case.
 */
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LoadDisPortOperationViewModel : BaseEntityWrapper<LoadDisPortOperation>
    {
        #region [Properties]
        public float TotalCargoOnVessel
        {
            get
            {
                return (Entity == null) ? 0 : Entity.TotalCargoOnVessel;
            }
            set
            {
                if (Entity != null)
                {
                    // Equals boxes both floats, so writing the value already held skips
                    // AddConditionalIsDirty but still raises the change notice.
                    if (!Equals(Entity.TotalCargoOnVessel, value))
                    {
                        Entity.TotalCargoOnVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalCargoOnVessel);
                }
            }
        }
        #endregion
    }
}
