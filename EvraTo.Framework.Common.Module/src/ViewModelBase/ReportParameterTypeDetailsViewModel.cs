/*
 * Wraps a ReportParameterTypeDetails so its nullable SPIndex can be bound, writing edits through
 * to the entity and raising change notifications.
 */
#region Using

using System;

using EvraTo.Contracts.Custom.Reporting;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ReportParameterTypeDetailsViewModel : BaseEntityWrapper<ReportParameterTypeDetails>
    {
        #region Override Properies


        public int? SPIndex
        {
            get { return Entity == null ? default(int?) : Entity.SPIndex; }
            set
            {
                if (Entity != null)
                {
                    // Two nulls compare equal here, so clearing an index that is already null
                    // skips AddConditionalIsDirty but still notifies.
                    if (!object.Equals(Entity.SPIndex, value))
                    {
                        Entity.SPIndex = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SPIndex);
                }
            }
        }
        #endregion
    }
}
