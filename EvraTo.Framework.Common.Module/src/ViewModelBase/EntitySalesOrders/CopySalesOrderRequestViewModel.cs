/*
 * Exposes the three nullable date fields of a sales order copy request as bindable properties on a
 * wrapper around the request entity. Each getter reads straight through to the entity and gives
 * null when no entity is wrapped. Each setter does nothing without an entity. Otherwise it stores
 * the value, marks the wrapper dirty only on a real change, and then raises a change notification.
 */
using System;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    public partial class CopySalesOrderRequestViewModel : BaseEntityWrapper<CopySalesOrderRequest>
    {
        #region Fields

        private string _sourceCoyName;

        #endregion

        #region Properties

        public DateTime? ReqDeliveryDate
        {
            get { return Entity?.ReqDeliveryDate; }
            set
            {
                if (Entity != null)
                {
                    // Boxed nullable dates compare by value and two nulls count as equal, so
                    // clearing a date that is already empty leaves the dirty state alone.
                    if (!Equals(Entity.ReqDeliveryDate, value))
                    {
                        Entity.ReqDeliveryDate = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReqDeliveryDate);
                }
            }
        }

        public DateTime? ReqShipDate
        {
            get { return Entity?.ReqShipDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReqShipDate, value))
                    {
                        Entity.ReqShipDate = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReqShipDate);
                }
            }
        }
        public DateTime? ExpiryDate
        {
            get { return Entity?.ExpiryDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExpiryDate, value))
                    {
                        Entity.ExpiryDate = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ExpiryDate);
                }
            }
        }

        #endregion
    }
}
