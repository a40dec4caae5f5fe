/*
 * Wraps a billing detail audit log entity and exposes its local and UTC log timestamps as editable
 * properties. Each setter writes through to the entity and notifies the view.
 */
using System;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Accounts;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class EntityHOBBillingDetailAuditLogsViewModel : BaseEntityWrapper<EntityHOBBillingDetailAuditLogs>
    {
        #region Public Properties
        public DateTime LogDateLocal
        {
            // Without an entity the getter returns DateTime.MinValue, since the local timestamp is
            // non-nullable.
            get { return Entity == null ? default(DateTime) : Entity.LogDateLocal; }
            // Assignments without an entity are ignored. The dirty flag is added only when the
            // value differs under object.Equals, while the notification fires on any assignment.
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogDateLocal, value))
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
            // Unlike the local timestamp, the UTC timestamp can be null, and it reads as null when
            // there is no entity.
            get { return Entity == null ? default(DateTime?) : Entity.LogDateUTC; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogDateUTC, value))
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
