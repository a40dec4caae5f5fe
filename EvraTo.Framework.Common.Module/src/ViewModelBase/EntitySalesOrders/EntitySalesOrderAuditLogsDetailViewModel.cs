/*
 * Exposes the local and UTC log timestamps of a wrapped sales-order audit entity as bindable
 * properties. The setters do nothing when no entity is wrapped, flag the row dirty only when the
 * value actually changes, and notify listeners even when it is unchanged.
 */
using System;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    /// <summary>
    /// Audit log row. LogDateLocal is not nullable, so with no entity it reads as
    /// DateTime.MinValue, while LogDateUTC reads as null.
    /// </summary>
    public partial class EntitySalesOrderAuditLogsDetailViewModel : BaseEntityWrapper<EntitySalesOrderAuditLogsDetail>
    {
        #region Properties
        public DateTime LogDateLocal
        {
            get { return Entity == null ? default(DateTime) : Entity.LogDateLocal; }
            set
            {
                if (Entity != null)
                {
                    // Both values are boxed and compared by value, so assigning the same timestamp
                    // again leaves the dirty state untouched.
                    if (!Equals(Entity.LogDateLocal, value))
                    {
                        Entity.LogDateLocal= value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LogDateLocal);
                }
            }
        }
        public DateTime? LogDateUTC
        {
            get { return Entity?.LogDateUTC; }
            set
            {
                if (Entity != null)
                {
                    // Two nulls compare equal here, so clearing an already-null date does not mark
                    // the row dirty.
                    if (!Equals(Entity.LogDateUTC, value))
                    {
                        Entity.LogDateUTC = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LogDateUTC);
                }
            }
        }
        #endregion
    }
}
