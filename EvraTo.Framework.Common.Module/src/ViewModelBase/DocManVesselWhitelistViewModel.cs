/*
 * Binds the daily download limit and last update time of a DocManVesselWhitelist entity. Without
 * an entity they read 0 or null, and writes are dropped.
 */
#region Using Directives

using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;
using System;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class DocManVesselWhitelistViewModel : BaseEntityWrapper<DocManVesselWhitelist>
    {
        #region Properties

        public decimal DailyDownloadLimit
        {
            get
            {
                return Entity?.DailyDownloadLimit ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale, so setting 10.00 over a stored 10 is treated
                    // as no change, and the stored value keeps its old scale.
                    if (!Equals(Entity.DailyDownloadLimit, value))
                    {
                        Entity.DailyDownloadLimit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DailyDownloadLimit);
                }
            }
        }

        public DateTime? UpdatedOn
        {
            get
            {
                return Entity?.UpdatedOn ?? default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedOn, value))
                    {
                        // UpdatedOn is bound like any other property: assigning it here marks the
                        // wrapper dirty, and nothing in this class sets it automatically.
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
