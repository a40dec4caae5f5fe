/*
 * Exposes the year, used quantity and received quantity of an InventoryConsumptionData entity as
 * bindable integer properties that read from and write to the base wrapper's Entity. Each setter
 * writes the entity only when the value differs from the stored one, but raises change
 * notification on every set. When Entity is null, a set is discarded without notification.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one year's spare-part usage record; every property reads 0 when no entity is attached.
    /// </summary>
    public class InventoryConsumptionDataViewModel : BaseEntityWrapper<InventoryConsumptionData>
    {
        public InventoryConsumptionDataViewModel()
        {
        }

        /// <summary>
        /// Passes the entity and navigation context straight to the base wrapper; this constructor
        /// sets no property itself.
        /// </summary>
        public InventoryConsumptionDataViewModel(InventoryConsumptionData entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        #region Properties

        public int Year
        {
            get { return Entity != null ? Entity.Year : 0; }
            set
            {
                // With no entity, the set is dropped silently, so the caller gets no sign that the
                // value was lost.
                if (Entity != null)
                {
                    // The entity is written and marked dirty only on an actual change, but change
                    // notification is always raised while an entity exists.
                    if (!Equals(Entity.Year, value))
                    {
                        Entity.Year = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Year);
                }
            }
        }
        public int UsedQuantity
        {
            get { return Entity != null ? Entity.UsedQuantity : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UsedQuantity, value))
                    {
                        Entity.UsedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UsedQuantity);
                }
            }
        }
        /// <summary>
        /// Like the other setters, no range check is made, so a negative quantity is stored as
        /// given.
        /// </summary>
        public int ReceivedQuantity
        {
            get { return Entity != null ? Entity.ReceivedQuantity : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReceivedQuantity, value))
                    {
                        Entity.ReceivedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivedQuantity);
                }
            }
        }

        #endregion
    }
}
