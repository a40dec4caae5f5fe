/*
 * Wraps a WasteROBTankDetailRequest for binding and exposes only its event date. The setter writes
 * to the entity and calls AddConditionalIsDirty only when the value differs. It raises change
 * notification on every set while an entity exists and ignores sets when there is none.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class WasteROBTankDetailRequestViewModel : BaseEntityWrapper<WasteROBTankDetailRequest>
    {
        #region Properties
        public DateTime? EventDate
        {
            get { return Entity == null ? null : Entity.EventDate; }
            set
            {
                if (Entity != null)
                {
                    if (!StringComparer.OrdinalIgnoreCase.Equals(Entity.EventDate, value))
                    {
                        Entity.EventDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EventDate);
                }
            }
        }

        #endregion
    }
}
