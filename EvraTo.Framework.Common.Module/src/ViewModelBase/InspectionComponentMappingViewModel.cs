/*
 * Binds the tri-state vessel applicability flag of an inspection component mapping to the wrapped
 * entity.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.Custom.InspectionComponent;
    using EvraTo.Framework.Common.ViewModel;

    public partial class InspectionComponentMappingViewModel : BaseEntityWrapper<InspectionComponentMapping>
    {
        public bool? IsApplicableForVessel
        {
            get { return Entity == null ? new bool?() : Entity.IsApplicableForVessel; }
            set
            {
                if (Entity != null)
                {
                    // The boxed comparison treats null and null as equal. Moving between true,
                    // false and null marks the wrapper dirty, while re-assigning the same state
                    // only re-raises the notification.
                    if (!Equals(Entity.IsApplicableForVessel, value))
                    {
                        Entity.IsApplicableForVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsApplicableForVessel);
                }
            }
        }
    }
}
