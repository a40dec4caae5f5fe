/*
 * Exposes a batch header's creation date for binding, marking the entity dirty only when the value
 * changes.
 */
using System;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class HOBBatchHdrDetailsViewModel : BaseEntityWrapper<HOBBatchHdrDetails>
    {
        #region Property
        /// <summary>
        /// Null without an entity. With one, PropertyChanged is raised on every set, even when the
        /// value is unchanged.
        /// </summary>
        public DateTime? BatchCreatedOn
        {
            get { return Entity?.BatchCreatedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BatchCreatedOn, value))
                    {
                        Entity.BatchCreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BatchCreatedOn);
                }
            }
        }

        #endregion
    }
}
