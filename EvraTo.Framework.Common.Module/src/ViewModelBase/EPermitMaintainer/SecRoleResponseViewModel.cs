/*
 * Exposes the two nullable vessel flags of a SecRoleResponse as bindable properties. Each setter
 * ignores writes when there is no entity and lets the changing hook adjust the value. It marks the
 * wrapper dirty and calls the changed hook only on a real change, and raises PropertyChanged on
 * every write.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EPermitMaintainer
{
    public partial class SecRoleResponseViewModel : BaseEntityWrapper<SecRoleResponse>
    {
        /// <summary>
        /// Null when there is no entity; null is also a valid stored value.
        /// </summary>
        public bool? ApplicableForVessel
        {
            get
            {
                return Entity == null ? null : Entity.ApplicableForVessel;
            }
            set
            {
                if (Entity != null)
                {
                    OnApplicableForVesselChanging(ref value);
                    if (!Equals(Entity.ApplicableForVessel, value))
                    {
                        Entity.ApplicableForVessel = value;
                        AddConditionalIsDirty();
                        OnApplicableForVesselChanged();
                    }
                    RaisePropertyChanged(() => ApplicableForVessel);
                }
            }
        }

        /// <summary>
        /// Follows the same setter rules as ApplicableForVessel.
        /// </summary>
        public bool? DefaultRoleForVessel
        {
            get
            {
                return Entity == null ? null : Entity.DefaultRoleForVessel;
            }
            set
            {
                if (Entity != null)
                {
                    OnDefaultRoleForVesselChanging(ref value);
                    if (!Equals(Entity.DefaultRoleForVessel, value))
                    {
                        Entity.DefaultRoleForVessel = value;
                        AddConditionalIsDirty();
                        OnDefaultRoleForVesselChanged();
                    }
                    RaisePropertyChanged(() => DefaultRoleForVessel);
                }
            }
        }
    }
}
