/*
 * Exposes the wrapped job detail's DeletedOn for binding and table display, storing assignments on
 * the entity and calling AddConditionalIsDirty only for a differing value.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Table;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class RetrieveJobDetailViewModel : BaseEntityWrapper<RetrieveJobDetail>
    {
        #region Public Properties

        [TableColumnDisplay(IsDateTime = true, InitialWidth = 100)]
        public DateTime DeletedOn
        {
            get
            {
                // With no entity the getter yields default(DateTime), which is DateTime.MinValue,
                // instead of throwing.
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
                    this.RaisePropertyChanged(() => DeletedOn);
                }
            }
        }

        #endregion
    }
}
