/*
 * Exposes the UpdatedOn value of a wrapped ReportGroup as a bindable property. Reads fall back to
 * a default when no entity is wrapped. Writes go to the entity, call AddConditionalIsDirty only on
 * a real change, and then notify.
 */
#region Using

using System;

using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ReportGroupViewModel : BaseEntityWrapper<ReportGroup>
    {
        #region Override Properies


        public DateTime UpdatedOn
        {
            // With no entity the getter yields DateTime.MinValue, so a missing entity reads like
            // an unset date.
            get { return Entity == null ? default(DateTime) : Entity.UpdatedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }
        #endregion
    }
}
