/*
 * Wraps an OverhaulJobDetail for binding. Each property reads and writes through to Entity and
 * calls AddConditionalIsDirty only when the value differs. PropertyChanged is raised on every set
 * while an entity exists, and with no entity, sets are ignored.
 */
using System;
using EvraTo.Contracts.Custom.Performance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OverhaulJobDetailViewModel : BaseEntityWrapper<OverhaulJobDetail>
    {
        #region Public Properties
        /// <summary>
        /// Non-nullable, so with no Entity the getter returns DateTime.MinValue instead of null,
        /// and that value is indistinguishable from a real date.
        /// </summary>
        public DateTime LastCompletedDate
        {
            get => Entity?.LastCompletedDate ?? default(DateTime);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastCompletedDate, value))
                    {
                        Entity.LastCompletedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastCompletedDate);
                }
            }
        }

        public int? LastRunningHours
        {
            get => Entity?.LastRunningHours;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastRunningHours, value))
                    {
                        Entity.LastRunningHours = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastRunningHours);
                }
            }
        }
        /// <summary>
        /// Unlike LastCompletedDate, a missing due date or a missing entity reads as null.
        /// </summary>
        public DateTime? NextDueDate
        {
            get => Entity?.NextDueDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NextDueDate, value))
                    {
                        Entity.NextDueDate= value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NextDueDate);
                }
            }
        }
        #endregion
    }
}
