/*
 * Exposes the wrapped entity's DeletedOn as a bindable property shown as a 100-wide date-time
 * table column; writes go straight to the entity and call AddConditionalIsDirty only when the
 * value differs.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Table;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class RetrieveComponentDetailViewModel : BaseEntityWrapper<RetrieveComponentDetail>
    {
        #region Public Properties

        [TableColumnDisplay(IsDateTime = true, InitialWidth = 100)]
        public DateTime DeletedOn
        {
            get
            {
                return this.Entity?.DeletedOn ?? default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    if (!this.Entity.DeletedOn.Equals(value))
                    {
                        this.Entity.DeletedOn = value;
                        AddConditionalIsDirty();
                    }
                    // Notification fires on every assignment while an entity exists, even an equal
                    // one; with no entity the setter does nothing.
                    this.RaisePropertyChanged(() => DeletedOn);
                }
            }
        }

        #endregion
    }
}
