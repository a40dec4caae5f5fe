/*
 * Wraps a RoundScheduleTaskHistoryRequest so its FromDate and ToDate can be bound as a date range.
 * Each getter returns null when there is no entity. Each setter writes only when an entity exists,
 * marks the wrapper dirty only on a real change, and raises PropertyChanged whenever an entity is
 * present.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// RoundScheduleTaskHistoryRequest ViewModel
    /// </summary>
    public partial class RoundScheduleTaskHistoryRequestViewModel : BaseEntityWrapper<RoundScheduleTaskHistoryRequest>
    {
        /// <summary>
        /// Gets or sets FromDate.
        /// </summary>
        public DateTime? FromDate
        {
            get => Entity?.FromDate;
            set
            {
                if (Entity != null)
                {
                    // The boxed nullable dates compare by value, so reassigning the same date
                    // leaves the dirty state unchanged.
                    if (!Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => FromDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets ToDate.
        /// </summary>
        public DateTime? ToDate
        {
            get => Entity?.ToDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ToDate);
                }
            }
        }
    }
}
