/*
 * A bindable row for one vessel in a pending-defect list: it holds the vessel's identity, flags
 * for which kinds of review exist, a review count, expand and show toggles, and a collection of
 * work-order review details. Every property setter goes through the base class Set helper, naming
 * the property by expression. Cleanup releases the review collection before the base class cleans
 * up.
 */
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;


namespace EvraTo.Framework.DefectManager.ViewModel.Data
{
    public class DefectPendingVesselViewModel : BaseViewModel
    {
        private string _vesselId;
        public string VesselId { get { return _vesselId; } set { Set(() => VesselId, ref _vesselId, value); } }

        private string _vesselName;
        public string VesselName { get { return _vesselName; } set { Set(() => VesselName, ref _vesselName, value); } }


        /// <summary>
        /// Set independently of HasApproveRescheduleWORequest, so a vessel can have both kinds of
        /// review, either kind or neither.
        /// </summary>
        private bool _hasClosedWOReview;
        public bool HasClosedWOReview { get { return _hasClosedWOReview; } set { Set(() => HasClosedWOReview, ref _hasClosedWOReview, value); } }

        private bool _hasApproveRescheduleWORequest;
        public bool HasApproveRescheduleWORequest { get { return _hasApproveRescheduleWORequest; } set { Set(() => HasApproveRescheduleWORequest, ref _hasApproveRescheduleWORequest, value); } }


        private int _reviewsCount;
        public int ReviewsCount { get { return _reviewsCount; } set { Set(() => ReviewsCount, ref _reviewsCount, value); } }

        private bool _isExpanded;
        public bool IsExpanded { get { return _isExpanded; } set { Set(() => IsExpanded, ref _isExpanded, value); } }

        private bool _showCloseReviews;
        public bool ShowCloseReviews { get { return _showCloseReviews; } set { Set(() => ShowCloseReviews, ref _showCloseReviews, value); } }

        private bool _showRescheduleReviews;
        public bool ShowRescheduleReviews { get { return _showRescheduleReviews; } set { Set(() => ShowRescheduleReviews, ref _showRescheduleReviews, value); } }

        private bool _showAllReviews;
        public bool ShowAllReviews { get { return _showAllReviews; } set { Set(() => ShowAllReviews, ref _showAllReviews, value); } }

        
        /// <summary>
        /// May be null, either before it is assigned or after Cleanup; Cleanup checks for this.
        /// </summary>
        private SpecialisedObservableCollection<PendingDefectWorkOrderDetailViewModel> _reviews;
        public SpecialisedObservableCollection<PendingDefectWorkOrderDetailViewModel> Reviews { get { return _reviews; } set { Set(() => Reviews, ref _reviews, value); } }


        public DefectPendingVesselViewModel(INavigationContext context) : base(context)
        {
        }

        /// <summary>
        /// The child collection is cleaned up and dropped before base.Cleanup runs, and the Reviews
        /// property returns null after this call.
        /// </summary>
        public override void Cleanup()
        {
            if (_reviews != null)
            {
                _reviews.Cleanup();
                // Writing the field directly bypasses the Set helper, so teardown does not go
                // through the property's setter path.
                _reviews = null;
            }

            base.Cleanup();
        }
    }
}
