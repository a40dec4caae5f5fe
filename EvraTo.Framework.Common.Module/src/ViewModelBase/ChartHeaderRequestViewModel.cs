/*
 * Exposes the two string fields of a wrapped ChartHeaderRequest as bindable properties. Each
 * getter yields null while no entity is wrapped. Each setter writes through to the entity and
 * marks it dirty only when the value actually differs.
 */
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ChartHeaderRequestViewModel : BaseEntityWrapper<ChartHeaderRequest>
    {
        public string CoyGroup
        {
            get
            {
                return Entity?.CoyGroup;
            }
            set 
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.CoyGroup, value))
                    {
                        Entity.CoyGroup = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bindings refresh; nothing is
                    // stored or raised while Entity is null.
                    RaisePropertyChanged(() => CoyGroup);
                }
                
            }
        }
        public string CoyType
        {
            get
            {
                return Entity?.CoyType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyType, value))
                    {
                        Entity.CoyType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyType);
                }
                
            }
        }

    }
}
