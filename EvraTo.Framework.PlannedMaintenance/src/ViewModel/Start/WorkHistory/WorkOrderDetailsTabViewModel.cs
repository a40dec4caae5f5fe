/*
 * Backs the summary tab of a work order history entry by turning a WorkOrderHistoryDetail into
 * bindable pieces: the work order itself, parts used with their spares cost, rank man-hours and
 * their total, observed symptoms, and the reject state used by the RWD view. The constructor
 * builds all of this once from the supplied detail; the vessel currency and the mark-for-order
 * permission are set even when that detail or its WorkOrderDetail is null. Each part view model is
 * handed OnMarkOrderChanged as its callback, which recomputes the reorder flags, validates marked
 * parts and then notifies the owner through the stored action. Commands open the reschedule
 * history or the work planning dialog, and Cleanup releases child view models and drops commands
 * and the callback.
 */
#region References

using EvraTo.DataServices.Shared.Enumerations;
using System;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory;

public class WorkOrderDetailsTabViewModel : TabItemViewModel
{
    #region Private Fields

    /// <summary>
    /// Owner's callback, stored only when a work order detail is supplied and invoked last in
    /// OnMarkOrderChanged so the owner sees flags that are already updated.
    /// </summary>
    private Action _onMarkOrderChange;
    private SearchPartEditableCollectionViewModel _partsUsed;
    private SpecialisedObservableCollection<WorkOrderRankViewModel> _rankDetails;
    /// <summary>
    /// Nullable so it stays null when no rank list was supplied, which is distinct from a supplied
    /// but empty list.
    /// </summary>
    private float? _totalManHours;
    private string _symptomsObserved;
    private bool _showOtherSymptom;
    private string _otherSymptoms;
    private ReportWorkOrderViewModel _workOrderDetail;
    private bool _isAssociatedJobAvailable;
    /// <summary>
    /// Written once in the constructor and exposed through a getter-only property, so the
    /// constructor raises its change notification by hand.
    /// </summary>
    private bool _isRejectRWDView;
    private string _rejectComment;
    private bool _isAssociatedJobsSelected;
    private bool _isRWDRejected;
    private WorkOrderHistoryDetailViewModel _workOrderHistoryDetail;
    /// <summary>
    /// Mirrors the collection's own IsMarkForOrderAny; both are assigned together in
    /// OnMarkOrderChanged.
    /// </summary>
    private bool _isMarkForOrderAny;
    private bool _allowMarkForOrder;

    /// <summary>
    /// Denotes whether the workorder details belongs to a single workorder or range of workorders
    /// </summary>
    private bool _isRangeWO;

    private string _vesselCurrency;
    private WorkPlanningDetailForWorkOrderResponse _workPlanningHeaderDetail;
    private RelayCommand _rescheduleWorkOrderCommand;
    private RelayCommand _sparePartsSelectCommand;
    private RelayCommand _sparePartsUnSelectCommand;

    #endregion

    #region Public Properties

    public SearchPartEditableCollectionViewModel PartsUsed
    {
        get => _partsUsed;
        set => Set(() => PartsUsed, ref _partsUsed, value);
    }

    public SpecialisedObservableCollection<WorkOrderRankViewModel> RankDetails
    {
        get => _rankDetails;
        set => Set(() => RankDetails, ref _rankDetails, value);
    }

    public float? TotalManHours
    {
        get => _totalManHours;
        set => Set(() => TotalManHours, ref _totalManHours, value);
    }

    public string SymptomsObserved
    {
        get => _symptomsObserved;
        set => Set(() => SymptomsObserved, ref _symptomsObserved, value);
    }

    public bool ShowOtherSymptom
    {
        get => _showOtherSymptom;
        set => Set(() => ShowOtherSymptom, ref _showOtherSymptom, value);
    }

    public string OtherSymptoms
    {
        get => _otherSymptoms;
        set => Set(() => OtherSymptoms, ref _otherSymptoms, value);
    }

    /// <summary>
    /// Gets or sets the work order detail.
    /// </summary>
    /// <value>The work order detail.</value>
    public ReportWorkOrderViewModel WorkOrderDetail
    {
        get => _workOrderDetail;
        set => Set(() => WorkOrderDetail, ref _workOrderDetail, value);
    }

    public bool IsAssociatedJobAvailable
    {
        get => _isAssociatedJobAvailable;
        set => Set(() => IsAssociatedJobAvailable, ref _isAssociatedJobAvailable, value);
    }

    /// <summary>
    /// No setter, so binding updates only happen through the manual RaisePropertyChanged calls in
    /// the constructor.
    /// </summary>
    public bool IsRejectRWDView => _isRejectRWDView;

    public string RejectComment
    {
        get => _rejectComment;
        set => Set(() => RejectComment, ref _rejectComment, value);
    }

    public bool IsAssociatedJobsSelected
    {
        get => _isAssociatedJobsSelected;
        set => Set(() => IsAssociatedJobsSelected, ref _isAssociatedJobsSelected, value);
    }

    public bool IsRWDRejected => _isRWDRejected;

    public WorkOrderHistoryDetailViewModel WorkOrderHistoryDetail
    {
        get => _workOrderHistoryDetail;
        set => Set(() => WorkOrderHistoryDetail, ref _workOrderHistoryDetail, value);
    }

    public bool IsMarkForOrderAny
    {
        get => _isMarkForOrderAny;
        set => Set(() => IsMarkForOrderAny, ref _isMarkForOrderAny, value);
    }

    public bool AllowMarkForOrder
    {
        get => _allowMarkForOrder;
        set => Set(() => AllowMarkForOrder, ref _allowMarkForOrder, value);
    }


    public bool IsRangeWO
    {
        get => _isRangeWO;
        set => Set(() => IsRangeWO, ref _isRangeWO, value);
    }

    public string VesselCurrency
    {
        get
        {
            return _vesselCurrency;
        }

        set
        {
            Set(() => VesselCurrency, ref _vesselCurrency, value);
        }
    }

    public WorkPlanningDetailForWorkOrderResponse WorkPlanningHeaderDetail
    {
        get => _workPlanningHeaderDetail;
        set => Set(() => WorkPlanningHeaderDetail, ref _workPlanningHeaderDetail, value);
    }

    #endregion

    #region Commands

    public RelayCommand RescheduleWorkOrderCommand
    {
        get
        {
            // Created lazily on first access; its can-execute state depends on WorkOrderDetail, so
            // RaiseCommandChanges is called after that property is populated.
            return _rescheduleWorkOrderCommand ?? (_rescheduleWorkOrderCommand = new RelayCommand(NavigateRescheduleHistory, CanNavigateRescheduleHistory));
        }
    }

    public RelayCommand SparePartsSelectCommand
    {
        get
        {
            return _sparePartsSelectCommand ?? (_sparePartsSelectCommand = new RelayCommand(SelectSpareParts));
        }
    }

    public RelayCommand SparePartsUnSelectCommand
    {
        get
        {
            return _sparePartsUnSelectCommand ?? (_sparePartsUnSelectCommand = new RelayCommand(UnSelectSpareParts));
        }
    }

    #endregion

    #region Constructor

    /// <summary>
    /// Every view model built here shares NavigationContext, and WorkOrderDetail must be assigned
    /// before PartsUsed because each part copies its VesId.
    /// </summary>
    public WorkOrderDetailsTabViewModel(INavigationContext context, bool changeTabOnDirty, WorkOrderHistoryDetail workOrderHistoryDetails, string vesselCurrency, bool isRejectRWDView, bool isRWDRejected, bool isRangeWo, Action onMarkOrderChange)
        : base(context, "SUMMARY", changeTabOnDirty, true)
    {
        if (workOrderHistoryDetails != null && workOrderHistoryDetails.WorkOrderDetail != null)
        {
            // True only when there is no PstId but there is a PorId; for example, an empty PstId
            // with a non-blank PorId gives true, while any non-blank PstId gives false whatever
            // PorId holds.
            IsAssociatedJobAvailable = string.IsNullOrWhiteSpace(workOrderHistoryDetails.WorkOrderDetail.PstId) &&
                                       !string.IsNullOrWhiteSpace(workOrderHistoryDetails.WorkOrderDetail.PorId);
            WorkOrderDetail = new ReportWorkOrderViewModel(workOrderHistoryDetails.WorkOrderDetail, NavigationContext);

            // The parts list is built only when CbtId is null or empty; otherwise PartsUsed stays
            // null, and Cleanup checks for that.
            if (workOrderHistoryDetails.WorkOrderDetail.PartsUsed != null &&
                string.IsNullOrEmpty(workOrderHistoryDetails.WorkOrderDetail.CbtId))
            {
                // Each part gets the vessel id from the work order and OnMarkOrderChanged as its
                // callback, so any change in its reorder mark flows back to this tab.
                PartsUsed = new SearchPartEditableCollectionViewModel(NavigationContext,
                    workOrderHistoryDetails.WorkOrderDetail.PartsUsed
                        .Select(x => new SearchPartResponseViewModel(x, NavigationContext, true, true)
                        {
                            VesselId = WorkOrderDetail.VesId, OnMarkOrderChanged = OnMarkOrderChanged
                        }).ToList());
                // Spares cost is totalled once here, after the full list exists.
                PartsUsed.CalculateTotalSparesCost();
            }

            if (workOrderHistoryDetails.WorkOrderDetail.WorkOrderRanks != null)
            {
                RankDetails = new SpecialisedObservableCollection<WorkOrderRankViewModel>(NavigationContext,
                    workOrderHistoryDetails.WorkOrderDetail.WorkOrderRanks.Select(
                        x => new WorkOrderRankViewModel(x, NavigationContext)));
                // For example, ranks with 10 and 2.5 hours give 12.5; an empty rank list gives 0
                // rather than null.
                TotalManHours = workOrderHistoryDetails.WorkOrderDetail.WorkOrderRanks.Sum(x => x.ManHours);
            }

            if (workOrderHistoryDetails.WorkOrderDetail.WorkOrderSymptoms != null &&
                workOrderHistoryDetails.WorkOrderDetail.WorkOrderSymptoms.Any())
            {
                // Descriptions are joined in list order, such as "Vibration, Noise" for two
                // symptoms.
                SymptomsObserved = string.Join(", ",
                    workOrderHistoryDetails.WorkOrderDetail.WorkOrderSymptoms.Select(x => x.SymptomDescription));
                // Compares each symptom id with the key value of the Others enumeration member to
                // decide whether the free-text field is shown.
                ShowOtherSymptom = workOrderHistoryDetails.WorkOrderDetail.WorkOrderSymptoms.Any(x =>
                    x.PwsId == DataServices.Shared.Enumerations.Vessel.WorkOrderSymptom.Others
                        .GetKeyValue());
                if (ShowOtherSymptom)
                {
                    // Takes the comment of the first Others entry only; any later Others entries
                    // are ignored.
                    OtherSymptoms = workOrderHistoryDetails.WorkOrderDetail.WorkOrderSymptoms
                        .Where(x => x.PwsId == DataServices.Shared.Enumerations.Vessel.WorkOrderSymptom.Others
                            .GetKeyValue()).FirstOrDefault()?.SymptomComment;
                }
            }

            WorkOrderHistoryDetail = new WorkOrderHistoryDetailViewModel(workOrderHistoryDetails, NavigationContext);
            // Both read-only flags are written to their backing fields and then raised, because
            // their properties have no setter that would notify.
            _isRejectRWDView = isRejectRWDView;
            RaisePropertyChanged(() => IsRejectRWDView);
            _onMarkOrderChange = onMarkOrderChange;
            _isRWDRejected = isRWDRejected;
            RaisePropertyChanged(() => IsRWDRejected);

            // The rule yields a message only in the reject view with a blank comment; an empty
            // string means valid, so outside the reject view the comment is never required.
            AddPropertyValidation(() => RejectComment, () => IsRejectRWDView && string.IsNullOrWhiteSpace(RejectComment) ? "Comments cannot be blank." : string.Empty);
            IsRangeWO = isRangeWo;
        }
        // Runs even without a detail, in which case _isRejectRWDView is still false and only the
        // isRWDRejected argument matters; for example, false and true give false, so marking for
        // order is only allowed when neither flag is set.
        AllowMarkForOrder = !(_isRejectRWDView | isRWDRejected);
        VesselCurrency = vesselCurrency;
        // Re-evaluates the reschedule command now that WorkOrderDetail may have been set.
        RaiseCommandChanges();
    }
    #endregion

    #region Design Mode constructor

    /// <summary>
    /// Parameterless constructor for the designer; sample data is built only when IsInDesignMode is
    /// true, otherwise the instance stays empty.
    /// </summary>
    public WorkOrderDetailsTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "SUMMARY", true)
    {
        if (IsInDesignMode)
        {
            var navigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
            WorkOrderDetail = new ReportWorkOrderViewModel(new ReportWorkOrder()
            {
                WorkDoneDate = DateTime.Now,
                Remark = "3/E\n03/0902017\nPermission received from Supervisor by phone today.",
                AfterCondition = "Excellent",
                BeforeCondition = "Good",
                Symptom = "Vibration",
                Reason = "Dry Dock",
                CommentForReason = "Dry dock.",
                CounterReading = 200,
                WorkOrderRanks = new System.Collections.Generic.List<WorkOrderRank>
                {
                    new WorkOrderRank
                    {
                        RankDescription = "1st Engineer",
                        ManHours = 10
                    }
                },
                PartsUsed = new System.Collections.Generic.List<SearchPartResponse>
                {
                    new SearchPartResponse
                    {
                        PartName = "Balancing Cylinder",
                        MakerReferenceNumber = "42",
                        DrawingPosition = "9900",
                        PendingOrderCount = 2,
                        QuantityROB = 4,
                        Location = "Location1",
                        QuantityRequired = 1,
                        QuantityUsed = 1,
                        Condition = "New"
                    }
                }
            }, navigationContext);

            // Builds parts and ranks from the sample without a vessel id, callback, CbtId check or
            // cost total, and only when the lists are non-empty.
            if (WorkOrderDetail != null && WorkOrderDetail.Entity != null)
            {
                if (WorkOrderDetail.Entity.PartsUsed != null && WorkOrderDetail.Entity.PartsUsed.Any())
                    PartsUsed = new SearchPartEditableCollectionViewModel(navigationContext, WorkOrderDetail.Entity.PartsUsed
                        .Select(x => new SearchPartResponseViewModel(x, navigationContext)).ToList());
                if (WorkOrderDetail.Entity.WorkOrderRanks != null && WorkOrderDetail.Entity.WorkOrderRanks.Any())
                {
                    RankDetails = new SpecialisedObservableCollection<WorkOrderRankViewModel>(navigationContext,
                        WorkOrderDetail.Entity.WorkOrderRanks.Select(x =>
                            new WorkOrderRankViewModel(x, navigationContext)));
                    TotalManHours = WorkOrderDetail.Entity.WorkOrderRanks.Sum(x => x.ManHours);
                }
            }
        }
    }

    #endregion

    #region Command Action

    /// <summary>
    /// Reschedule history is only reachable for a work order that reports it was rescheduled; with
    /// no work order the command is disabled.
    /// </summary>
    private bool CanNavigateRescheduleHistory()
    {
        return WorkOrderDetail != null && WorkOrderDetail.HasRescheduled;
    }

    private void NavigateRescheduleHistory()
    {
        // Treats as-per-schedule, fixed and marine-work interval types as date-specific; any other
        // interval type id gives false.
        var isDateSpecificIntervals = 
            WorkOrderDetail.DueDateIntervalTypeId == DataServices.Shared.Enumerations.Vessel.JobIntervalType.AsPerSchedule.GetKeyValue() ||
            WorkOrderDetail.DueDateIntervalTypeId == DataServices.Shared.Enumerations.Vessel.JobIntervalType.Fixed.GetKeyValue() ||
            WorkOrderDetail.DueDateIntervalTypeId == DataServices.Shared.Enumerations.Vessel.JobIntervalType.MarineWork.GetKeyValue();

        // Relies on CanNavigateRescheduleHistory having guarded against a null WorkOrderDetail.
        VMService.ModuleNavigationService.PlannedMaintenance.NavigateToRescheduleDetail(NavigationContext, WorkOrderDetail.PwoId, WorkOrderDetail.PwhId, false, isDateSpecificIntervals);
    }

    private void RaiseCommandChanges()
    {
        RescheduleWorkOrderCommand?.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Selecting spare parts clears the associated-jobs flag; the two commands toggle the same flag
    /// in opposite directions.
    /// </summary>
    private void SelectSpareParts()
    {
        IsAssociatedJobsSelected = false;
    }

    /// <summary>
    /// Unselecting spare parts sets the associated-jobs flag, switching the view back to associated
    /// jobs.
    /// </summary>
    private void UnSelectSpareParts()
    {
        IsAssociatedJobsSelected = true;
    }

    private void OnMarkOrderChanged()
    {
        // Computes the flag once and assigns it to both the collection and this tab; it is true if
        // at least one part is marked for reorder.
        IsMarkForOrderAny = PartsUsed.IsMarkForOrderAny = PartsUsed.Any(x => x.IsMarkedForReorder);
        // ToList copies the filtered parts before ForEach, and only marked parts are validated, so
        // unmarked parts keep whatever validation state they had.
        PartsUsed.Where(x => x.IsMarkedForReorder).ToList().ForEach(x => x.Validate());
        // Called after the flags and validation so the owner reacts to the current state; a null
        // callback is skipped.
        _onMarkOrderChange?.Invoke();
    }

    #endregion

    #region ViewWorkPlanningJob
    private RelayCommand _viewWorkPlanningJobDetailsCommand;

    /// <summary>
    /// Created lazily; it has no can-execute check, so ViewWorkPlanningJobDetails guards itself
    /// instead.
    /// </summary>
    public RelayCommand ViewWorkPlanningJobDetailsCommand
    {
        get
        {
            return _viewWorkPlanningJobDetailsCommand ?? (_viewWorkPlanningJobDetailsCommand = new RelayCommand(ViewWorkPlanningJobDetails));
        }
    }

    private void ViewWorkPlanningJobDetails()
    {
        // Does nothing when no header detail was assigned or its PpwNumber is blank.
        if (WorkPlanningHeaderDetail != null && !string.IsNullOrWhiteSpace(WorkPlanningHeaderDetail.PpwNumber))
        {
            // ParentId is this tab's ID, and the dialog opens in view mode with the header's
            // vessel, status and source type.
            var navParam = new Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter
            {
                VesselId = WorkPlanningHeaderDetail.VesselId,
                ParentId = ID,
                IsInViewMode = true,
                WorkPlanningId = WorkPlanningHeaderDetail.PpwId,
                SourceTypeId = WorkPlanningHeaderDetail.MlaIdSourceType,
                StatusId = WorkPlanningHeaderDetail.MlaIdStatus
            };

            // Work order fields are added only when a work order exists; otherwise the dialog gets
            // only the header values.
            if (WorkOrderDetail != null)
            {
                navParam.SourceId = WorkOrderDetail.PwoId;
                navParam.ScheduleTaskId = WorkOrderDetail.PstId;
                navParam.JobId = WorkOrderDetail.PjbId;
                navParam.JobName = WorkOrderDetail.JobName;
                navParam.ComponentId = WorkOrderDetail.PtrId;
            }

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPlanCOWDialogView(NavigationContext,
                navParam);
        }
    }

    #endregion

    #region Cleanup

    /// <summary>
    /// Child view models are cleaned up before their references are nulled, commands and the
    /// callback are dropped, and base.Cleanup runs last.
    /// </summary>
    public override void Cleanup()
    {
        if (WorkOrderDetail != null)
        {
            WorkOrderDetail.Cleanup();
            WorkOrderDetail = null;
        }
        if (PartsUsed != null)
        {
            PartsUsed.Cleanup();
            PartsUsed = null;
        }

        if (RankDetails != null)
        {
            RankDetails.Cleanup();
            RankDetails = null;
        }
        if (_rescheduleWorkOrderCommand != null)
        {
            _rescheduleWorkOrderCommand = null;
        }

        if (_sparePartsSelectCommand != null)
        {
            _sparePartsSelectCommand = null;
        }

        if (_sparePartsUnSelectCommand != null)
        {
            _sparePartsUnSelectCommand = null;
        }

        if (_onMarkOrderChange != null)
        {
            _onMarkOrderChange = null;
        }

        if (WorkOrderHistoryDetail != null)
        {
            WorkOrderHistoryDetail.Cleanup();
            WorkOrderHistoryDetail = null;
        }

        if (_workPlanningHeaderDetail != null)
        {
            _workPlanningHeaderDetail = null;
        }

        _viewWorkPlanningJobDetailsCommand = null;

        base.Cleanup();
    }

    #endregion
}
