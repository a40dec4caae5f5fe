/*
 * Wraps a WorkPlanningListItemEntity as a scroll list item by passing the entity and navigation
 * context straight to BaseScrollItem, and adds no behaviour of its own.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class WorkPlanningListScrollItem:BaseScrollItem<WorkPlanningListItemEntity>
    {
        public WorkPlanningListScrollItem(WorkPlanningListItemEntity entity, INavigationContext context) : base(entity,context)
        {
        }

        /// <summary>
        /// Leaves the entity and context to whatever the base parameterless constructor sets.
        /// </summary>
        public WorkPlanningListScrollItem()
        {
        }
    }
}
