/*
 * Surfaces the local and UTC timestamps of a wrapped ReportLogDetails for binding. Each setter
 * writes through to the entity and calls AddConditionalIsDirty only when the stored value differs.
 * It raises a change notification whenever an entity is present, whether or not the value changed.
 */
#region Using

using System;

using EvraTo.Contracts.Custom.Reporting;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ReportLogDetailsViewModel : BaseEntityWrapper<ReportLogDetails>
    {
        #region Override Properies


        public DateTime? LocalDateTime
        {
            get { return Entity == null ? default(DateTime?) : Entity.LocalDateTime; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals on DateTime compares ticks only, so a value that differs just
                    // in DateTimeKind counts as unchanged and is not written.
                    if (!object.Equals(Entity.LocalDateTime, value))
                    {
                        Entity.LocalDateTime = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LocalDateTime);
                }
            }
        }

        public DateTime? UTCDateTime
        {
            get { return Entity == null ? default(DateTime?) : Entity.UTCDateTime; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UTCDateTime, value))
                    {
                        Entity.UTCDateTime = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UTCDateTime);
                }
            }
        }

        #endregion
    }
}
