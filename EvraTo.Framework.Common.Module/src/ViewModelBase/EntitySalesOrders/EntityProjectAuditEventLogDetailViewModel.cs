/*
 * Wraps an audit event log entry and exposes its local and UTC timestamps as editable properties.
 * Each property writes through to the entity, marks the wrapper dirty on a real change and raises
 * a change notification. The two values are stored independently, and setting one does not convert
 * or update the other.
 */
using System;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    public partial class EntityProjectAuditEventLogDetailViewModel : BaseEntityWrapper<EntityProjectAuditEventLogDetail>
    {
        #region Properties
        public DateTime? LogDateLocal
        {
            get { return Entity?.LogDateLocal; }
            set
            {
                if (Entity != null)
                {
                    // Two null timestamps compare as equal, so clearing a timestamp that is
                    // already empty is not treated as a change.
                    if (!Equals(Entity.LogDateLocal, value))
                    {
                        Entity.LogDateLocal = value;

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
