/*
 * Wraps a SpareSummaryStatResponse as a view model that pairs an integer count with a text label.
 * It uses the same read-through and write-through pattern as the other wrappers. Reads fall back
 * to defaults when there is no entity, and writes mark the wrapper dirty only on a real change
 * before notifying.
 */
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class SpareSummaryStatResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.PlannedMaintenance.SpareSummaryStatResponse>
    {
        public SpareSummaryStatResponseViewModel()
        {
        }

        public SpareSummaryStatResponseViewModel(EvraTo.Contracts.Custom.PlannedMaintenance.SpareSummaryStatResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        public int StatisticCount
        {
            get
            {
                // Without an entity the count reads as 0, which cannot be told apart from a real
                // zero count.
                return Entity == null ? default(int) : Entity.StatisticCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatisticCount, value))
                    {
                        Entity.StatisticCount = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => StatisticCount);
                }
            }
        }
        public string StatisticLabel
        {
            get
            {
                return Entity == null ? default(string) : Entity.StatisticLabel;
            }
            set
            {
                if (Entity != null)
                {
                    // String equality here is by value and ordinal, so assigning an equal copy of
                    // the label does not mark the wrapper dirty, but a change only in letter case
                    // does.
                    if (!object.Equals(Entity.StatisticLabel, value))
                    {
                        Entity.StatisticLabel = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => StatisticLabel);
                }
            }
        }
    }
}
