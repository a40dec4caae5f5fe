using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Binding wrapper for one inventory lookup result. It uses the same setter pattern as the
    /// other wrappers: null entity means no-op, a real change marks it dirty, and notification is
    /// raised every time.
    /// </summary>
    public class EntityInventoryResponseViewModel : BaseEntityWrapper<EntityInventoryResponse>
    {
        public string EntPurchInventoryId
        {
            get => Entity?.EntPurchInventoryId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.EntPurchInventoryId, value))
                {
                    Entity.EntPurchInventoryId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => EntPurchInventoryId);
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
        public string DrawingPosition
        {
            get => Entity?.DrawingPosition;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DrawingPosition, value))
                {
                    Entity.DrawingPosition = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DrawingPosition);
            }
        }
        /// <summary>
        /// The spelling matches the entity's MeasurUnit member. Renaming it here breaks the mapping
        /// to the entity and any XAML binding path.
        /// </summary>
        public string MeasurUnit
        {
            get => Entity?.MeasurUnit;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.MeasurUnit, value))
                {
                    Entity.MeasurUnit = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => MeasurUnit);
            }
        }
    }
}
