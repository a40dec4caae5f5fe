/*
 * Chooses which timeline template to show for a job history entry, unwrapping Telerik's
 * TimelineDataItem to reach the JobHistoryDetailViewModel it carries.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.Timeline;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class TimeLineItemTemplateSelector : DataTemplateSelector
    {
        public DataTemplate DueDateTemplate { get; set; }
        public DataTemplate CompletionDateTemplate { get; set; }
        public DataTemplate DueDateGradientTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var timelineDataItem = item as TimelineDataItem;
            // Accepts either the wrapper or the view model itself; anything else goes to the base
            // selector.
            var model = (timelineDataItem != null ? timelineDataItem.DataItem : item) as JobHistoryDetailViewModel;
            if (model == null)
            {
                return base.SelectTemplate(item, container);
            }

            // Completed entries not flagged IsDueDate use the completion template. Open entries
            // due after today, compared by date only, use the gradient template. All other
            // entries, including those due today or with no due date, use DueDateTemplate.
            if (model.WorkOrderDueDate.HasValue)
            {
                if (!model.IsDueDate && model.WorkOrderCompleteDate.HasValue)
                {
                    return CompletionDateTemplate;
                }

                if (!model.WorkOrderCompleteDate.HasValue && model.WorkOrderDueDate.Value.Date > DateTime.Now.Date)
                {
                    return DueDateGradientTemplate;
                }
            }
            return DueDateTemplate;
        }
    }
}
