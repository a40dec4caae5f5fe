using System;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HotelDefectManager;

/// <summary>
/// >> Hull Maintenance Specific.
/// </summary>
public class HmmVesselPendingReviews : BaseViewModel
{
    #region << Local Variables >>

    private string _jobName;

    /// <summary>
    /// Free text compared by consumers to tell close reviews from reschedule requests; keep its
    /// values in step with whatever fills it.
    /// </summary>
    private string _reviewType;

    /// <summary>
    /// Nullable so a review with no due date can be shown blank rather than as DateTime.MinValue.
    /// </summary>
    private DateTime? _dueDate;

    private string _requestedBy;

    /// <summary>
    /// Unlike the other fields this one lacks the underscore prefix; JobType reads and writes it,
    /// so renaming must update both accessors together.
    /// </summary>
    private string jobType;

    private string _vesselId;

    private string _vesselName;

    private string _componentName;

    /// <summary>
    /// Kept as a string id, so comparisons against statuses are string comparisons and casing
    /// matters.
    /// </summary>
    private string _jobStatusId;

    /// <summary>
    /// Null while the job has not been completed.
    /// </summary>
    private DateTime? _completedDate;

    /// <summary>
    /// Several id fields are strings; empty and null may both reach the view and should be treated
    /// alike by consumers.
    /// </summary>
    private string _pwoId;

    /// <summary>
    /// Nullable so an unknown count differs from zero reschedules.
    /// </summary>
    private int? _rescheduleCount;

    private string _componentId;

    private string _jobId;

    private string _scheduleTaskId;

    #endregion << Local Variables >>

    #region << Public Properties >>

    /// <summary>
    /// Gets or sets the name of the job.
    /// </summary>
    /// <value>
    /// The name of the job.
    /// </value>
    public string JobName
    {
        get { return _jobName; }
        set { Set(() => JobName, ref _jobName, value); }
    }

    /// <summary>
    /// Gets or sets the type of the review.
    /// </summary>
    /// <value>
    /// The type of the review.
    /// </value>
    public string ReviewType
    {
        get { return _reviewType; }
        set { Set(() => ReviewType, ref _reviewType, value); }
    }

    /// <summary>
    /// Gets or sets the due date.
    /// </summary>
    /// <value>
    /// The due date.
    /// </value>
    public DateTime? DueDate
    {
        get { return _dueDate; }
        set { Set(() => DueDate, ref _dueDate, value); }
    }

    /// <summary>
    /// Gets or sets who requested the review.
    /// </summary>
    /// <value>
    /// Who requested the review.
    /// </value>
    public string RequestedBy
    {
        get { return _requestedBy; }
        set { Set(() => RequestedBy, ref _requestedBy, value); }
    }

    /// <summary>
    /// Gets or sets the type of the job.
    /// </summary>
    /// <value>
    /// The type of the job.
    /// </value>
    public string JobType
    {
        get { return jobType; }
        // Set raises PropertyChanged under the name "JobType" through the lambda, so the property
        // name stays refactor-safe.
        set { Set(() => JobType, ref jobType, value); }
    }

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
    /// Gets or sets the name of the component.
    /// </summary>
    /// <value>
    /// The name of the component.
    /// </value>
    public string ComponentName
    {
        get { return _componentName; }
        set { Set(() => ComponentName, ref _componentName, value); }
    }

    /// <summary>
    /// Gets or sets the job status id.
    /// </summary>
    /// <value>
    /// The job status id.
    /// </value>
    public string JobStatusId
    {
        get { return _jobStatusId; }
        set { Set(() => JobStatusId, ref _jobStatusId, value); }
    }

    /// <summary>
    /// Gets or sets the completed date.
    /// </summary>
    /// <value>
    /// The completed date.
    /// </value>
    public DateTime? CompletedDate
    {
        get { return _completedDate; }
        set { Set(() => CompletedDate, ref _completedDate, value); }
    }

    /// <summary>
    /// Gets or sets the pwo id.
    /// </summary>
    /// <value>
    /// The pwo id.
    /// </value>
    public string PwoId
    {
        get { return _pwoId; }
        set { Set(() => PwoId, ref _pwoId, value); }
    }

    /// <summary>
    /// Gets or sets the reschedule count.
    /// </summary>
    /// <value>
    /// The reschedule count.
    /// </value>
    public int? RescheduleCount
    {
        get { return _rescheduleCount; }
        set { Set(() => RescheduleCount, ref _rescheduleCount, value); }
    }

    /// <summary>
    /// Gets or sets the component id.
    /// </summary>
    /// <value>
    /// The component id.
    /// </value>
    public string ComponentId
    {
        get { return _componentId; }
        set { Set(() => ComponentId, ref _componentId, value); }
    }

    /// <summary>
    /// Gets or sets the job id.
    /// </summary>
    /// <value>
    /// The job id.
    /// </value>
    public string JobId
    {
        get { return _jobId; }
        set { Set(() => JobId, ref _jobId, value); }
    }

    /// <summary>
    /// Gets or sets the schedule task id.
    /// </summary>
    /// <value>
    /// The schedule task id.
    /// </value>
    public string ScheduleTaskId
    {
        get { return _scheduleTaskId; }
        set { Set(() => ScheduleTaskId, ref _scheduleTaskId, value); }
    }

    #endregion << Public Properties >>
}
