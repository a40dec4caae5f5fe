using System;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HotelDefectManager;

/// <summary>
/// >> Hull Maintenance Specific.
/// </summary>
public class HmmPendingReviewsSummary : BaseViewModel
{
    #region << Local Variables >>

    private string _vesselId;
    private string _vesselName;

    /// <summary>
    /// Callback raised on every IsExpanded assignment, so a parent list can react when this
    /// vessel's group opens or closes; it holds a strong reference to the subscriber while set.
    /// </summary>
    public Action<HmmPendingReviewsSummary> OnIsExpandedChanged;

    private bool _hasClosedWOReview;

    private bool _hasApproveRescheduleWORequest;

    /// <summary>
    /// Kept as its own property rather than derived from Reviews, so it must be updated by whoever
    /// fills Reviews or the two can disagree.
    /// </summary>
    private int _reviewsCount;

    /// <summary>
    /// Null until assigned; bindings and callers must allow for an unset collection.
    /// </summary>
    private SpecialisedObservableCollection<HmmVesselPendingReviews> _reviews;

    private bool _isExpanded;

    /// <summary>
    /// Three independent flags; nothing here keeps them mutually exclusive, so callers decide how
    /// they combine.
    /// </summary>
    private bool _showCloseReviews;
    private bool _showRescheduleReviews;
    private bool _showAllReviews;

    #endregion << Local Variables >>

    #region << Public Properties >>

    /// <summary>
    /// Gets or sets the vessel id.
    /// </summary>
    /// <value>
    /// The vessel id.
    /// </value>
    public string VesselId
    {
        get { return _vesselId; }
        set { Set(() => VesselId, ref _vesselId, value); }
    }

    /// <summary>
    /// Gets or sets the name of the vessel.
    /// </summary>
    /// <value>
    /// The name of the vessel.
    /// </value>
    public string VesselName
    {
        get { return _vesselName; }
        set { Set(() => VesselName, ref _vesselName, value); }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [has closed wo review].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [has closed wo review]; otherwise, <c>false</c>.
    /// </value>
    public bool HasClosedWOReview
    {
        get { return _hasClosedWOReview; }
        set { Set(() => HasClosedWOReview, ref _hasClosedWOReview, value); }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [has approve reschedule wo request].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [has approve reschedule wo request]; otherwise, <c>false</c>.
    /// </value>
    public bool HasApproveRescheduleWORequest
    {
        get { return _hasApproveRescheduleWORequest; }
        set { Set(() => HasApproveRescheduleWORequest, ref _hasApproveRescheduleWORequest, value); }
    }

    /// <summary>
    /// Gets or sets the reviews count.
    /// </summary>
    /// <value>
    /// The reviews count.
    /// </value>
    public int ReviewsCount
    {
        get { return _reviewsCount; }
        set { Set(() => ReviewsCount, ref _reviewsCount, value); }
    }

    /// <summary>
    /// Gets or sets the reviews.
    /// </summary>
    /// <value>
    /// The reviews.
    /// </value>
    public SpecialisedObservableCollection<HmmVesselPendingReviews> Reviews
    {
        get { return _reviews; }
        set { Set(() => Reviews, ref _reviews, value); }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is expanded.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is expanded; otherwise, <c>false</c>.
    ///  </value>
    public bool IsExpanded
    {
        get { return _isExpanded; }
        set
        {
            // Set raises PropertyChanged only when the value actually changes.
            Set(() => IsExpanded, ref _isExpanded, value);
            // The callback runs even when the value was unchanged, so handlers must tolerate
            // repeated calls with the same state.
            if (this.OnIsExpandedChanged != null)
            {
                // Raised after the field is updated, so the handler reads the new IsExpanded
                // value.
                this.OnIsExpandedChanged(this);
            }
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [show close reviews].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [show close reviews]; otherwise, <c>false</c>.
    /// </value>
    public bool ShowCloseReviews
    {
        get { return _showCloseReviews; }
        set { Set(() => ShowCloseReviews, ref _showCloseReviews, value); }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [show reschedule reviews].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [show reschedule reviews]; otherwise, <c>false</c>.
    /// </value>
    public bool ShowRescheduleReviews
    {
        get { return _showRescheduleReviews; }
        set { Set(() => ShowRescheduleReviews, ref _showRescheduleReviews, value); }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [show all reviews].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [show all reviews]; otherwise, <c>false</c>.
    /// </value>
    public bool ShowAllReviews
    {
        get { return _showAllReviews; }
        set { Set(() => ShowAllReviews, ref _showAllReviews, value); }
    }

    #endregion << Public Properties >>
}
