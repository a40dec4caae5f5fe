/*
 * Binds the FromDate and ToDate of a CrewWorkHistoryResquest, both non-nullable. With no entity
 * the getters return DateTime.MinValue, and the setters discard the value without raising a change
 * notice.
 */
#region Using Directives

using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.ViewModel;
using System;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewWorkHistoryResquestViewModel : BaseEntityWrapper<CrewWorkHistoryResquest>
    {
        #region Properties
        public DateTime FromDate
        {
            get
            {
                return Entity?.FromDate ?? default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }

        public DateTime ToDate
        {
            get
            {
                return Entity?.ToDate ?? default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    // The values are compared as boxed DateTime values, so two dates with the same
                    // ticks are equal even if their Kind differs. Such a write neither marks the
                    // wrapper dirty nor replaces the stored value.
                    if (!Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }

        #endregion
    }
}
