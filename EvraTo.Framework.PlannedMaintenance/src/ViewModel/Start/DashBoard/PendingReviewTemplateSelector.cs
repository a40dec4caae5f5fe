/*
 * Chooses the WPF template for a pending-review row: a VesselPendingReviews item with a completed
 * work order detail gets CompletedWorkOrderTemplate, one with only a reschedule detail gets
 * RescheduleWorkOrderTemplate, and any other item falls back to the base selector.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.DashBoard
{
    public class PendingReviewTemplateSelector : DataTemplateSelector
    {

        public DataTemplate CompletedWorkOrderTemplate { set; get; }
        public DataTemplate RescheduleWorkOrderTemplate { set; get; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {

            if (item is VesselPendingReviews)
            {
                VesselPendingReviews pendingItem = item as VesselPendingReviews;
                // The completed detail is checked first, so it wins if both details are set.
                if (pendingItem.CompletedWorkOrderDetail != null)
                {
                    return CompletedWorkOrderTemplate;
                }
                else if (pendingItem.RescheduledWorkOrderDetail != null)
                {
                    return RescheduleWorkOrderTemplate;
                }
            }

            return base.SelectTemplate(item, container);
        }

    }
}
