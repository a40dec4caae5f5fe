/*
 * Holds one pending review as a flat record: vessel, job status, a display label and one of two
 * detail view models, filled in once by PendingReviewsViewModel. Its auto-properties raise no
 * change notification.
 */
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.DashBoard
{
    public class VesselPendingReviews : BaseViewModel
    {
        public string VesselId { get; set; }

        public string VesselName { get; set; }

        public string JobStatusId { get; set; }

        public string ReviewType { get; set; }

        public CompletedWorkOrderDetailViewModel CompletedWorkOrderDetail { set; get; }
        public RescheduleWODetailForApprovalViewModel RescheduledWorkOrderDetail { set; get; }
    }
}
