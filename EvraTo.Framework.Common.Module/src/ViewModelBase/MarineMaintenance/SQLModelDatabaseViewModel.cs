/*
 * Exposes the model record's UpdatedOn timestamp as a bindable property over the wrapped entity.
 */
using System;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.MarineMaintenance
{
    public partial class SQLModelDatabaseViewModel : BaseEntityWrapper<SQLModelDatabaseContract>
    {
        #region Base Property Overrides

        /// <summary>
        /// Without an entity, the getter gives null and the setter ignores the value. The changing
        /// hook may alter the value by reference. Only a real change writes the entity, marks it
        /// dirty and fires the changed hook, though the notification is raised every time.
        /// </summary>
        public DateTime? UpdatedOn
        {
            get { return this.Entity == null ? null : this.Entity.UpdatedOn; }
            set
            {
                if (this.Entity != null)
                {
                    OnUpdatedOnChanging(ref value);
                    if (!Object.Equals(this.Entity.UpdatedOn, value))
                    {
                        this.Entity.UpdatedOn = value;
                        this.AddConditionalIsDirty();
                        OnUpdatedOnChanged();
                    }
                    this.RaisePropertyChanged(() => this.UpdatedOn);
                }
            }
        }
        #endregion
    }
}
