/*
 * Wraps a SQLDesignerDatabaseContract entity and exposes its nullable UpdatedOn through a
 * write-through setter. The setter follows the usual order of Changing hook, compare, update and
 * notify.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase.MarineMaintenance
{
    public partial class SQLDesignerDatabaseViewModel : BaseEntityWrapper<SQLDesignerDatabaseContract>
    {

        #region Public Properties

        /// <summary>
        /// Gets or Sets UpdatedOn
        /// </summary>
        public Nullable<DateTime> UpdatedOn
        {
            get
            {
				return Entity == null ? null : Entity.UpdatedOn;
			}
            set
            {
                if (Entity != null)
                {
                    // The hook can replace the value by ref before the comparison.
                    OnUpdatedOnChanging(ref value);
                    // Only a real change writes the entity, marks the wrapper dirty and fires the
                    // Changed hook; the notification after this block is raised regardless.
                    if (!Object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                        OnUpdatedOnChanged();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }
        #endregion
    }

}
