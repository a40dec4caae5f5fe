/*
 * Telerik Gantt customisations for a work-basket timeline. TimeLineRecurrenceBehavior produces
 * each row's event infos: a bar per recurrence of a recurring job, an optional resource label
 * beside a short standalone occurrence, interval markers across the visible range and a deadline
 * marker. The container selectors map each event-info type to a Control container whose DataItem
 * setter chooses its DataContext. TimeRulerCustomBehavior adds one ruler tick per vessel position.
 * CustomDragDependenciesBehavior refuses dependency links, and WorkJobGroupViewModel holds a
 * group's name, job count and selection flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Controls.GanttView;
using Telerik.Windows.Controls.Scheduling;
using Telerik.Windows.Core;
using Telerik.Windows.Rendering;
using Telerik.Windows.Rendering.Virtualization;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class TimeLineRecurrenceBehavior : DefaultGanttTimeLineVisualizationBehavior
    {
        private DateRange _visibleRange;
        /// <summary>
        /// This is set to DateTime.Now in the constructor. The deadline marker therefore shows when
        /// the behavior was created, not the time of each redraw.
        /// </summary>
        private DateTime projectDeadLine;
        private int totalRecords;
        /// <summary>
        /// GetEventInfos reads this range every time it runs. The setter raises change notification
        /// even when the same range is assigned again.
        /// </summary>
        public DateRange VisibleRange
        {
            get
            {
                return _visibleRange;
            }
            set
            {
                _visibleRange = value;
                OnPropertyChanged(() => VisibleRange);
            }
        }

        public TimeLineRecurrenceBehavior(DateRange visibleRange, int totalRecords)
        {
            _visibleRange = visibleRange;
            projectDeadLine = DateTime.Now;
            this.totalRecords = totalRecords;
        }

        /// <summary>
        /// This iterator does not call the base implementation, so only the events yielded here are
        /// drawn for each row.
        /// </summary>
        protected override IEnumerable<IEventInfo> GetEventInfos(TimeLineVisualizationState state, HierarchicalItem hierarchicalItem)
        {
            // Only rows whose source item is a RecurrenceWorkBasketJobDetailViewModel get
            // recurrence bars. Other rows get only the interval markers and the deadline marker.
            if (hierarchicalItem.SourceItem is RecurrenceWorkBasketJobDetailViewModel)
            {
                RecurrenceWorkBasketJobDetailViewModel recurringTask = hierarchicalItem.SourceItem as RecurrenceWorkBasketJobDetailViewModel;
                if (recurringTask != null)
                {
                    foreach (var recurrence in recurringTask.Recurrences)
                    {
                        // The rounder snaps each occurrence to the state's time granularity, and
                        // the bar uses the rounded bounds in ticks.
                        IDateRange roundedRecurrence = state.Rounder.Round(new DateRange(recurrence.Start, recurrence.End));
                        var range = new Range<long>(roundedRecurrence.Start.Ticks, roundedRecurrence.End.Ticks);
                        yield return new TimeLineRecurrenceEventInfo(range, hierarchicalItem.Index)
                        {
                            OriginalEvent = recurrence
                        };
                        // Occurrences whose rounded end falls before the visible start still get a
                        // bar but never a resource label.
                        if (roundedRecurrence.End >= _visibleRange.Start)
                        {
                            // The alignment flag is reset for each qualifying occurrence, so after
                            // the loop it reflects the last occurrence that reached this point.
                            recurringTask.IsResourceLeftAlign = false;
                            // This compares the unrounded times. An occurrence ending at 23:59:00
                            // followed by one starting at 00:00:00 the next day counts as
                            // continued, and neither a label nor any later step is applied to the
                            // earlier one.
                            var IsNextTaskAvailableOnNextDay = recurringTask.Recurrences.Where(x => x != recurrence &&
                                x.Start.Ticks == recurrence.End.AddSeconds(60).Ticks).Any();
                            if (!IsNextTaskAvailableOnNextDay)
                            {
                                // Only occurrences lasting at most 23:59:59 get a label. A two-day
                                // occurrence gets none.
                                if ((recurrence.End - recurrence.Start) <= new TimeSpan(23, 59, 59))
                                {
                                    // When three days past the rounded end still lie before the
                                    // visible end, the 2.5-day label sits to the right of the bar.
                                    // Example: visible end on the 20th and rounded end on the 10th
                                    // gives the 13th, which is before the 20th, so the label runs
                                    // from the 10th to midday on the 12th. A rounded end on the
                                    // 18th gives the 21st, so the label goes to the left instead.
                                    if (roundedRecurrence.End.AddDays(3) < _visibleRange.End)
                                    {
                                        recurringTask.IsResourceLeftAlign = false;
                                        var resourceRange = new Range<long>(roundedRecurrence.End.Ticks, roundedRecurrence.End.AddDays(2.5).Ticks);
                                        yield return new TimeLineResourceEventInfo(resourceRange, hierarchicalItem.Index, 1, new Telerik.Windows.Core.Range<int>(0), false, false)
                                        {
                                            OriginalEvent = hierarchicalItem.SourceItem
                                        };
                                    }
                                    else
                                    {
                                        recurringTask.IsResourceLeftAlign = true;
                                        // The left-hand label ends at the rounded start and begins
                                        // 2.5 days earlier, and IsResourceLeftAlign tells the job
                                        // it was placed this way.
                                        var resourceRange = new Range<long>(roundedRecurrence.Start.AddDays(-2.5).Ticks, roundedRecurrence.Start.Ticks);
                                        yield return new TimeLineResourceEventInfo(resourceRange, hierarchicalItem.Index, 1, new Telerik.Windows.Core.Range<int>(0), false, false)
                                        {
                                            OriginalEvent = hierarchicalItem.SourceItem
                                        };
                                    }
                                }
                            }
                        }
                    }
                }
            }

            var dateRange = hierarchicalItem.SourceItem as IDateRange;

            // Markers begin on the first day of the visible start's month, so the first markers
            // can fall before a mid-month visible start.
            var currentDate = new DateTime(_visibleRange.Start.Year, _visibleRange.Start.Month, 1);
            // The step is one month when the visible span in days reaches
            // Constant.WorkBasketDaysDiffSixMonths, and one day otherwise.
            var isMonth = (_visibleRange.End - _visibleRange.Start).TotalDays >= Constant.WorkBasketDaysDiffSixMonths;
            while (_visibleRange.End > currentDate)
            {
                // The zero-width range is taken before currentDate advances, so each marker sits
                // at the start of its step. Example: a daily range from the 1st at midnight to the
                // 10th at midnight yields markers for the 1st through the 9th, because the loop
                // stops once currentDate equals the end.
                var range = new Range<long>(currentDate.Ticks, currentDate.Ticks);
                if (isMonth)
                {
                    currentDate = currentDate.AddMonths(1);
                }
                else
                {
                    currentDate = currentDate.AddDays(1);
                }
                yield return new IntervalEventInfo(range, hierarchicalItem.Index);
            }

            // One deadline marker is yielded on every call, which means once per row requested,
            // and it always uses row index 0 rather than the row's own index.
            yield return new ProjectDeadlineEventInfo(new Range<long>(projectDeadLine.Ticks), 0, 2500);
        }
        /// <summary>
        /// Passes through the default event infos that the base behavior produces for a row.
        /// </summary>
        IEnumerable<IEventInfo> GetTasks(TimeLineVisualizationState state, HierarchicalItem hierarchicalItem)
        {
            foreach (var eventInfo in base.GetEventInfos(state, hierarchicalItem))
            {
                yield return eventInfo;
            }
        }
        /// <summary>
        /// Yields only the recurrence bars of a row, built the same way as in GetEventInfos,
        /// without labels, interval markers or the deadline marker.
        /// </summary>
        IEnumerable<IEventInfo> GetAllChildren(TimeLineVisualizationState state, int index, HierarchicalItem hierarchicalItem)
        {
            RecurrenceWorkBasketJobDetailViewModel recurringTask = hierarchicalItem.SourceItem as RecurrenceWorkBasketJobDetailViewModel;
            if (recurringTask != null)
            {
                foreach (var recurrence in recurringTask.Recurrences)
                {
                    IDateRange roundedRecurrence = state.Rounder.Round(new DateRange(recurrence.Start, recurrence.End));
                    var range = new Range<long>(roundedRecurrence.Start.Ticks, roundedRecurrence.End.Ticks);
                    yield return new TimeLineRecurrenceEventInfo(range, hierarchicalItem.Index)
                    {
                        OriginalEvent = recurrence
                    };
                }
            }
        }
    }
    /// <summary>
    /// Marker type that lets TimeLineRecurrenceContainerSelector route recurrence bars to
    /// TimeLineRecurrenceContainer.
    /// </summary>
    public class TimeLineRecurrenceEventInfo : EventInfo
    {
        public TimeLineRecurrenceEventInfo(Range<long> timeRange, int index)
        : base(timeRange, index)
        {

        }
    }

    public class TimeLineRecurrenceContainerSelector : DefaultTimeLineContainerSelector
    {
        /// <summary>
        /// These identifiers are created once per type and shared by every selector instance.
        /// </summary>
        protected static readonly ContainerTypeIdentifier RecurrenceContainerType = ContainerTypeIdentifier.FromType<TimeLineRecurrenceContainer>();
        protected static readonly ContainerTypeIdentifier IntervalContainerType = ContainerTypeIdentifier.FromType<IntervalContainer>();

        protected static readonly ContainerTypeIdentifier ProjectDeadlineContainerType = ContainerTypeIdentifier.FromType<ProjectDeadlineContainer>();

        protected static readonly ContainerTypeIdentifier ResourceContainerType = ContainerTypeIdentifier.FromType<TimeLineResourceContainer>();


        /// <summary>
        /// Each known event-info type is tested in turn, and any other item falls back to the
        /// default Gantt containers.
        /// </summary>
        public override ContainerTypeIdentifier GetContainerType(object item)
        {
            if (item is TimeLineRecurrenceEventInfo)
            {
                return RecurrenceContainerType;

            }
            else if (item is IntervalEventInfo)
            {
                return IntervalContainerType;
            }
            else if (item is ProjectDeadlineEventInfo)
            {
                return ProjectDeadlineContainerType;
            }
            else if (item is TimeLineResourceEventInfo)
            {
                return ResourceContainerType;
            }
            return base.GetContainerType(item);
        }
    }

    public class TimeLineRecurrenceContainer : Control, IDataContainer
    {
        object dataItem;
        public TimeLineRecurrenceContainer()
        {
            // Pointing DefaultStyleKey at this type makes the theme style keyed by this type apply
            // instead of the base Control style.
            this.DefaultStyleKey = typeof(TimeLineRecurrenceContainer);
        }

        public object DataItem
        {
            get
            {
                return dataItem;
            }
            set
            {
                // Null values and repeated assignments are ignored, so a reused container keeps
                // its last DataContext. Items that are not recurrence infos are stored, but the
                // DataContext is left as it was.
                if (dataItem != value && value != null)
                {
                    dataItem = value;
                    var te = DataItem as TimeLineRecurrenceEventInfo;
                    if (te != null)
                    {
                        // The DataContext is the recurrence object itself rather than the event
                        // info, so templates bind directly to the occurrence.
                        this.DataContext = te.OriginalEvent;
                    }
                }
            }
        }
    }

    public class CustomTask : GanttTask
    {
        private System.Windows.Media.Brush background;
        public System.Windows.Media.Brush Background
        {
            get
            {
                return background;
            }

            set
            {
                // Change notification is raised only when a different brush is assigned.
                if (background != value)
                {
                    background = value;
                    this.OnPropertyChanged(() => Background);
                }
            }
        }
        public CustomTask(DateTime start, DateTime end, string title)
            : base(start, end, title)
        {

        }


    }

    public class CustomDragDependenciesBehavior : GanttDragDependenciesBehavior
    {
        public static readonly System.Windows.DependencyProperty CanStartLinkProperty = System.Windows.DependencyProperty.Register("CanStartLink",
    typeof(bool), typeof(CustomDragDependenciesBehavior), new System.Windows.PropertyMetadata(true));
        /// <summary>
        /// This returns false for every state, and CanLink also refuses, so no dependency link can
        /// be started or completed by dragging. Link and LinkCanceled therefore have nothing to do.
        /// </summary>
        protected override bool CanStartLink(SchedulingLinkState state)
        {
            return false;
        }

        protected override bool CanLink(SchedulingLinkState state)
        {
            return false;
        }

        protected override void Link(SchedulingLinkState state)
        {

        }

        protected override void LinkCanceled(SchedulingLinkState state)
        {
            
        }

        /// <summary>
        /// Freezable copies are created through this method. Returning this type means copies keep
        /// the link-refusing overrides.
        /// </summary>
        protected override Telerik.Windows.Core.PlatformIndependentFreezable CreateInstanceOverride()
        {
            return new CustomDragDependenciesBehavior();
        }
    }

    public class TimeRulerCustomBehavior : DefaultTimeRulerVisualizationBehavior
    {
        /// <summary>
        /// When this is null, the ruler shows only the default ticks.
        /// </summary>
        public VesselPostionCollection PositionList
        {
            get; set;
        }
        public override IEnumerable GetVisibleItems(TimeRulerVisualizationState state)
        {
            var items = base.GetVisibleItems(state);

            foreach (var item in items)
            {
                yield return item;
            }
            // The custom ticks are yielded after all the default items. Each position must have a
            // DateOfArrival, because .Value throws InvalidOperationException when it is null.
            if (PositionList != null)
            {
                // The foreach casts every item, so the collection must hold only
                // VesselPostionDetailViewModel instances.
                foreach (VesselPostionDetailViewModel postion in PositionList)
                {
                    yield return new TimeRulerCustomTickInfo(postion.DateOfArrival.Value.Ticks, postion);
                }

            }
        }


    }

    public class TimeRulerCustomTickInfo : IEventInfo, ICellCoordinates
    {
        Range<long> timeRange;
        public Range<long> TimeRange { get { return timeRange; } }
        public Range<int> CellCoordinates
        {
            // Every tick reports the same fixed cell range, whatever its position.
            get { return new Range<int>(0, 2); }
        }
        VesselPostionDetailViewModel portDetails;
        public VesselPostionDetailViewModel PortDetails
        {
            get { return portDetails; }
        }
        public TimeRulerCustomTickInfo(long timeRange, VesselPostionDetailViewModel portDetails)
        {
            // The tick is a zero-width range at the arrival time in ticks.
            this.timeRange = new Range<long>(timeRange);
            this.portDetails = portDetails;
        }
    }

    public class TimeRulerCustomContainerSelector : DefaultTimeRulerContainerSelector
    {
        /// <summary>
        /// Routes TimeRulerCustomTickInfo items to TimeRulerCustomContainer and leaves every other
        /// ruler item to the default selector.
        /// </summary>
        protected static readonly ContainerTypeIdentifier TimeRulerDeadlineContainerType = ContainerTypeIdentifier.FromType<TimeRulerCustomContainer>();
        public override ContainerTypeIdentifier GetContainerType(object item)
        {
            if (item is TimeRulerCustomTickInfo)
            {
                return TimeRulerDeadlineContainerType;
            }
            return base.GetContainerType(item);
        }
    }

    public class TimeRulerCustomContainer : Control, IDataContainer
    {
        object data;

        public TimeRulerCustomContainer()
        {
            this.DefaultStyleKey = typeof(TimeRulerCustomContainer);
        }

        public object DataItem
        {
            get { return this.data; }
            set
            {
                // Unlike the recurrence container, this accepts null. The DataContext changes only
                // for tick infos, so assigning null or another type leaves the previous
                // DataContext in place.
                if (this.data != value)
                {
                    this.data = value;
                    var forecastDeadlineData = this.data as TimeRulerCustomTickInfo;
                    if (forecastDeadlineData != null)
                    {
                        this.DataContext = forecastDeadlineData;
                    }
                }
            }
        }

    }
    public class TimeLineResourceContainer : Control, IDataContainer
    {
        public TimeLineResourceContainer()
        {
            this.DefaultStyleKey = typeof(TimeLineResourceContainer);
        }
        TimeLineResourceEventInfo eventInfo;
        public object DataItem
        {
            get { return eventInfo; }
            set
            {
                // Any value that is not a TimeLineResourceEventInfo becomes null here and clears
                // both the stored item and the DataContext.
                var temp = value as TimeLineResourceEventInfo;
                eventInfo = temp;
                // The DataContext is the event info itself, and its OriginalEvent carries the job
                // row.
                this.DataContext = eventInfo;
            }
        }
    }
    public class TimeLineResourceEventInfo : EventInfo
    {
        /// <summary>
        /// Passes the row count, group coordinates and summary and milestone flags straight through
        /// to EventInfo.
        /// </summary>
        public TimeLineResourceEventInfo(Range<long> timeRange, int index, int intersectingRowsCount, Range<int> intersectingGroupCoordinates, bool isSummary, bool isMilestone)
       : base(timeRange, index, intersectingRowsCount, intersectingGroupCoordinates, isSummary, isMilestone)
        {

        }
    }
    /// <summary>
    /// A selector that handles only resource labels. TimeLineRecurrenceContainerSelector also maps
    /// them, together with the recurrence, interval and deadline types.
    /// </summary>
    public class TimeLineResourceContainerSelector : DefaultTimeLineContainerSelector
    {
        private static readonly ContainerTypeIdentifier timelineResourceEventInfoContainerType = ContainerTypeIdentifier.FromType<TimeLineResourceContainer>();
        public override ContainerTypeIdentifier GetContainerType(object item)
        {
            if (item is TimeLineResourceEventInfo)
            {
                return timelineResourceEventInfoContainerType;
            }
            return base.GetContainerType(item);
        }
    }

    public class WorkJobGroupViewModel : BaseViewModel
    {
        private string _groupName;
        private int _jobCount;

        private bool _isSelected;

        public string GroupName
        {
            get => _groupName;
            set =>Set(() => GroupName, ref _groupName, value);
        }

        public int JobCount
        {
            get => _jobCount;
            set =>Set(() => JobCount, ref _jobCount, value);
        }

        public bool IsSelected
        {
            get => _isSelected;
            set =>Set(() => IsSelected, ref _isSelected, value);
        }

        /// <summary>
        /// The constructor assigns through the properties, so Set handles the initial name and
        /// count as well.
        /// </summary>
        public WorkJobGroupViewModel(INavigationContext context, string groupName, int jobCount) : base(context)
        {
            GroupName = groupName;
            JobCount = jobCount;
        }
    }
}
