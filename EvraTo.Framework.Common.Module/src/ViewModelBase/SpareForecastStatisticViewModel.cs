/*
 * Wraps a spare forecast statistic, a label with a count, for data binding, reading each property
 * from the wrapped Entity and writing edits back to it. Setters ignore writes when no entity is
 * present, mark the record dirty only for an actual change, and then raise notification.
 */
using System.Diagnostics.CodeAnalysis;
using EvraTo.Contracts.Custom.SpareForecast;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Represents the Spare Forecast Request Statistics ViewModel
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SpareForecastStatisticViewModel : BaseEntityWrapper<SpareForecastStatistic>
    {
        /// <summary>
        /// No entity is passed here; while Entity stays null, reads return null or 0 and writes are
        /// dropped.
        /// </summary>
        public SpareForecastStatisticViewModel()
        {
        }

        public SpareForecastStatisticViewModel(SpareForecastStatistic entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Gets or sets the Statistic Label.
        /// </summary>
        public string StatisticLabel
        {
            get => Entity?.StatisticLabel;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatisticLabel, value))
                    {
                        Entity.StatisticLabel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatisticLabel);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Statistic Count.
        /// </summary>
        public int StatisticCount
        {
            // The count is non-nullable, so a missing entity reads as 0 rather than null, and a
            // view cannot tell that apart from a real zero count.
            get => Entity?.StatisticCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatisticCount, value))
                    {
                        Entity.StatisticCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatisticCount);
                }
            }
        }
    }
}
