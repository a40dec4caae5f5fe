using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Binding wrapper for an inventory lookup request. Setters ignore writes when no entity is
    /// attached, mark the wrapper dirty only when a value changes, and always raise PropertyChanged
    /// otherwise.
    /// </summary>
    public class EntityInventoryRequestViewModel : BaseEntityWrapper<EntityInventoryRequest>
    {
        /// <summary>
        /// The name is kept as the entity spells it, so bindings must use COYId with this exact
        /// casing.
        /// </summary>
        public string COYId
        {
            get => Entity?.COYId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.COYId, value))
                {
                    Entity.COYId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => COYId);
            }
        }
        public string PartName
        {
            get => Entity?.PartName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PartName, value))
                {
                    Entity.PartName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PartName);
            }
        }
        public string MakerReferenceNumber
        {
            get => Entity?.MakerReferenceNumber;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.MakerReferenceNumber, value))
                {
                    Entity.MakerReferenceNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => MakerReferenceNumber);
            }
        }
    }
}
