/*
 * Wraps a batch details entity and exposes its nullable batch timestamp as an editable property,
 * plus a read-only date-only view of that same value.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class BkBatchProDetailsViewModel : BaseEntityWrapper<BkBatchProDetails>
    {
        #region Public Properties
        public DateTime? BatchDateTime
        {
            get { return Entity == null ? default(DateTime?) : Entity.BatchDateTime; }
            // A missing entity makes the assignment a no-op. The dirty flag is touched only on a
            // real change, while the notification fires for any assignment.
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BatchDateTime, value))
                    {
                        Entity.BatchDateTime = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BatchDateTime);
                }
            }
        }

        public DateTime? BatchDate
        {
            // Date truncates the time to midnight and keeps the DateTimeKind. Null propagates when
            // there is no entity or no timestamp.
            get
            {
                return Entity?.BatchDateTime?.Date;
            }
        }
        #endregion
    }
}
