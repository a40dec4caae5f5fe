/*
 * Wraps a spare part request entity and exposes its nullable record count for binding. The setter
 * writes through and marks the wrapper dirty only on change, and notifies whenever an entity is
 * present.
 */
using System.Linq.Expressions;
using EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    public partial class EntSparePartRequestViewModel : BaseEntityWrapper<EntSparePartRequest>
    {
        #region Class Variables
        public int? TotalRecords
        {
            // Null when there is no entity, so a view can tell a missing count apart from zero
            // records.
            get { return Entity == null ? null : Entity.TotalRecords; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalRecords, value))
                    {
                        Entity.TotalRecords = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalRecords);
                }
            }
        }
        #endregion
    }
}
