/*
 * Holds one vessel's row on the pending-reviews dashboard: its identity, review count, which kinds
 * of review it has, the reviews themselves and the expand and filter flags the view binds to.
 * Every property writes through Set, which raises change notification only when the value differs,
 * so the bound view updates as PendingReviewsViewModel changes flags or swaps the Reviews
 * collection. The view model's commands set exactly one of the three Show flags on the chosen row
 * and clear all three on every other row.
 */
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.DashBoard
{
    public class PendingReviewsSummary : BaseViewModel
    {
        private string _vesselId;
        private string _vesselName;
        /// <summary>
        /// True when any grouped review has the UPD job status; set by the grouping in
        /// PendingReviewsViewModel.
        /// </summary>
        private bool _hasClosedWOReview;
        /// <summary>
        /// True when any grouped review has the APVA job status.
        /// </summary>
        private bool _hasApproveRescheduleWORequest;
        /// <summary>
        /// Number of reviews grouped under this vessel; the view model sums these across rows into
        /// its total.
        /// </summary>
        private int _reviewsCount;

        /// <summary>
        /// Replaced whole rather than edited in place: the grouping sets it to all of the vessel's
        /// reviews, and each Show command swaps in a filtered copy after its fetch.
        /// </summary>
        private SpecialisedObservableCollection<VesselPendingReviews> _reviews;
        /// <summary>
        /// Set true on the row a Show command targets and false on every other row.
        /// </summary>
        private bool _isExpanded;
        private bool _showCloseReviews;
        private bool _showRescheduleReviews;
        private bool _showAllReviews;

        public string VesselId
        {
            get
            {
                return _vesselId;
            }
            set
            {
                this.Set(() => this.VesselId, ref _vesselId, value);
            }
        }

        public string VesselName
        {
            get
            {
                return _vesselName;
            }
            set
            {
                this.Set(() => this.VesselName, ref _vesselName, value);
            }
        }

        public bool HasClosedWOReview
        {
            get
            {
                return _hasClosedWOReview;
            }
            set
            {
                this.Set(() => this.HasClosedWOReview, ref _hasClosedWOReview, value);
            }
        }
        public bool HasApproveRescheduleWORequest
        {
            get
            {
                return _hasApproveRescheduleWORequest;
            }
            set
            {
                this.Set(() => this.HasApproveRescheduleWORequest, ref _hasApproveRescheduleWORequest, value);
            }
        }

        public int ReviewsCount
        {
            get
            {
                return _reviewsCount;
            }
            set
            {
                this.Set(() => this.ReviewsCount, ref _reviewsCount, value);
            }
        }

        public SpecialisedObservableCollection<VesselPendingReviews> Reviews
        {
            get
            {
                return _reviews;
            }

            set
            {
                this.Set(() => this.Reviews, ref _reviews, value);
            }
        }

        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }

            set
            {
                this.Set(() => this.IsExpanded, ref _isExpanded, value);
            }
        }

        public bool ShowCloseReviews
        {
            get
            {
                return _showCloseReviews;
            }
            set
            {
                this.Set(() => this.ShowCloseReviews, ref _showCloseReviews, value);
            }
        }

        public bool ShowRescheduleReviews
        {
            get
            {
                return _showRescheduleReviews;
            }

            set
            {
                this.Set(() => this.ShowRescheduleReviews, ref _showRescheduleReviews, value);
            }
        }

        public bool ShowAllReviews
        {
            get
            {
                return _showAllReviews;
            }
            set
            {
                this.Set(() => this.ShowAllReviews, ref _showAllReviews, value);
            }
        }
    }
}
