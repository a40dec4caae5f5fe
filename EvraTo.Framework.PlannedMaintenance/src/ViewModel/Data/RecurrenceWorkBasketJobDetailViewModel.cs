/*
 * Builds the Gantt bars for one work basket job: a gradient bar across the days a job was
 * postponed or given a due range, a bar at the rescheduled or range-end date, and one bar for each
 * upcoming due date inside the filter window. Both constructors let the base view model set itself
 * up first and then fill Recurrences through GetRecurranceDetail. The survey flag widens bars from
 * single days to whole calendar months. Each extra bar wraps a new field-by-field copy of the job
 * response whose DueDate is moved to the date that bar shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using Telerik.Windows.Controls.GanttView;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    /// <summary>
    /// Provides a view model for managing and displaying recurring work basket job details, including recurrence
    /// patterns and related scheduling information.
    /// </summary>
    /// <remarks>
    /// RecurrenceWorkBasketJobDetailViewModel extends WorkBasketJobDetailViewModel to support scenarios where
    /// work basket jobs occur on a recurring schedule. It exposes a collection of recurrence dates and offers
    /// constructors for initializing the view model with workflow details, filter ranges, and child job lists. This
    /// class is typically used in user interfaces that need to present and interact with recurring job schedules in a
    /// Gantt or calendar-based view.
    /// </remarks>
    public class RecurrenceWorkBasketJobDetailViewModel : WorkBasketJobDetailViewModel, ICleanup
    {
        /// <summary>
        /// Filled only by GetRecurranceDetail while the object is being constructed; the private
        /// setter stops callers from replacing the collection.
        /// </summary>
        public IList<GanttTask> Recurrences { get; private set; }

        /// <summary>
        /// Overload without the survey flag, so upcoming due dates become single-day bars.
        /// </summary>
        public RecurrenceWorkBasketJobDetailViewModel(INavigationContext context, WorkBasketDetailResponse workBasketDetails, string title, DateTime? startDate, DateTime? endDate, List<RecurrenceWorkBasketJobDetailViewModel> childList, Action selectionChanged, DateTime filterStartDate, DateTime filterEndDate) : base(context, workBasketDetails, title, startDate, endDate, childList, selectionChanged)
        {
            GetRecurranceDetail(context, workBasketDetails, selectionChanged, false, filterStartDate, filterEndDate);
        }

        /// <summary>
        /// Passing true for isSurveySchedule stretches each bar over the calendar month that holds
        /// its date instead of a single day.
        /// </summary>
        public RecurrenceWorkBasketJobDetailViewModel(INavigationContext context, WorkBasketDetailResponse workBasketDetails, string title, DateTime? startDate, DateTime? endDate, List<RecurrenceWorkBasketJobDetailViewModel> childList, Action selectionChanged, DateTime filterStartDate, DateTime filterEndDate, bool isSurveySchedule) : base(context, workBasketDetails, title, startDate, endDate, childList, selectionChanged)
        {
            GetRecurranceDetail(context, workBasketDetails, selectionChanged, isSurveySchedule, filterStartDate, filterEndDate);
        }
        /// <summary>
        /// Steps run in a fixed order: postponed bars, then range bars, then upcoming due dates.
        /// The upcoming-date step skips dates that touch bars added earlier, so the earlier steps
        /// must already be in Recurrences. End is adjusted last.
        /// </summary>
        private void GetRecurranceDetail(INavigationContext context, WorkBasketDetailResponse workBasketDetails, Action selectionChanged, bool isSurveySchedule, DateTime filterStartDate, DateTime filterEndDate)
        {
            // A new collection is created before anything is added, so bars from earlier steps and
            // later steps all land in the same list.
            Recurrences = new SpecialisedObservableCollection<GanttTask>();


            // Postponed and range bars start from the original due date, so both are skipped when
            // DueDate is null; the upcoming-date step below still runs.
            if (workBasketDetails.DueDate.HasValue)
            {
                //------- For Postponed Jobs -------
                if (workBasketDetails.RescheduledDate.HasValue)
                {
                    // The copy lets the second bar show the rescheduled date as its due date while
                    // workBasketDetails keeps the original due date for the gradient bar.
                    WorkBasketDetailResponse temp1 = CreateWorkBasketDetails(workBasketDetails);

                    temp1.DueDate = workBasketDetails.RescheduledDate;

                    if (isSurveySchedule)
                    {
                        // Example: a job rescheduled to the 20th of a month gives firstDate as the
                        // 1st of that month. The gradient bar then ends on the last day of the
                        // previous month, and the solid bar runs from the 1st to the last day of
                        // the rescheduled month.
                        DateTime firstDate = new DateTime(workBasketDetails.RescheduledDate.Value.Year, workBasketDetails.RescheduledDate.Value.Month, 1);
                        Recurrences.Add(new WorkBasketJobDetailViewModel(context, workBasketDetails, null, workBasketDetails.DueDate.Value.AddDays(1), //Here we adde day just to maintain the time here, task on same day but time diff then it will consider as overlapping and show gradient backround in Gantt
                                                           firstDate.AddDays(-1), null, selectionChanged, null)
                        {IsGradient=true});
                        Recurrences.Add(new WorkBasketJobDetailViewModel(context, temp1, null, firstDate, new DateTime(firstDate.Year, firstDate.Month, DateTime.DaysInMonth(firstDate.Year, firstDate.Month)), null, selectionChanged, null));
                    }
                    else
                    {
                        // Without the survey flag, the gradient bar covers only the days strictly
                        // between the original due date and the rescheduled date.
                        Recurrences.Add(new WorkBasketJobDetailViewModel(context, workBasketDetails, null, workBasketDetails.DueDate.Value.AddDays(1), //Here we adde day just to maintain the time here, task on same day but time diff then it will consider as overlapping and show gradient backround in Gantt
                                                           workBasketDetails.RescheduledDate.Value.AddDays(-1), null, selectionChanged, null)
                        { IsGradient = true });
                        // temp1.RescheduledDate is carried over from workBasketDetails by the
                        // copy, so this one-day bar sits exactly on the new due date.
                        Recurrences.Add(new WorkBasketJobDetailViewModel(context, temp1, null, temp1.RescheduledDate.Value, temp1.RescheduledDate.Value, null, selectionChanged, null));
                    }
                }


                //------- For Range Dates Jobs -------
                if (workBasketDetails.ToRangeDueDate.HasValue)
                {
                    // The range copy takes the end of the range as its due date; only survey mode
                    // builds a bar from it.
                    WorkBasketDetailResponse temp2 = CreateWorkBasketDetails(workBasketDetails);
                    temp2.DueDate = workBasketDetails.ToRangeDueDate;

                    if (isSurveySchedule)
                    {
                        // The range end is snapped to the 1st of its month, the same way as the
                        // postponed case, so the solid bar fills that whole month.
                        DateTime date = new DateTime(workBasketDetails.ToRangeDueDate.Value.Year, workBasketDetails.ToRangeDueDate.Value.Month, 1);

                        Recurrences.Add(new WorkBasketJobDetailViewModel(context, workBasketDetails, null, workBasketDetails.DueDate.Value.AddDays(1), //Here we adde day just to maintain the time here, task on same day but time diff then it will consider as overlapping and show gradient backround in Gantt
                                                           date.AddDays(-1), null, selectionChanged, null)
                        { IsGradient = true });
                        Recurrences.Add(new WorkBasketJobDetailViewModel(context, temp2, null, date, new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month)), null, selectionChanged, null));
                    }
                    else
                    {
                        // Without the survey flag, a single gradient bar runs from
                        // FromRangeDueDate to the day before the range end. A null
                        // FromRangeDueDate falls back to default(DateTime).
                        Recurrences.Add(new WorkBasketJobDetailViewModel(context, workBasketDetails, null, workBasketDetails.FromRangeDueDate.GetValueOrDefault(),
                                                           workBasketDetails.ToRangeDueDate.Value.AddDays(-1), null, selectionChanged, null)
                        {IsGradient=true});
                    }
                }





            }

            // Recurrences has just been assigned, so this branch depends on NextDueDate holding at
            // least one date; otherwise the else branch adds the job itself.
            if (workBasketDetails.NextDueDate != null && workBasketDetails.NextDueDate.Any() && Recurrences != null)
            {
                // One copy is reused for every bar added in the loop, and its DueDate is set to
                // that bar's date just before the bar is built.
                WorkBasketDetailResponse temp = CreateWorkBasketDetails(workBasketDetails);
                
                foreach (var dueDate in workBasketDetails.NextDueDate)
                {
                    // The filter bounds are inclusive. A date is skipped when any existing bar
                    // starts or ends on that date, or on the first or last day of its month.
                    // Example: a survey bar covering the 1st to the 30th makes the loop skip a due
                    // date on the 12th of that month. In non-survey mode, a due date equal to the
                    // rescheduled date matches that one-day bar and is also skipped.
                    if (dueDate >= filterStartDate && dueDate <= filterEndDate && !Recurrences.Any(x => x.Start.Date == new DateTime(dueDate.Year, dueDate.Month, 1) ||
                    x.End.Date == new DateTime(dueDate.Year, dueDate.Month, 1) ||
                    x.Start.Date == new DateTime(dueDate.Year, dueDate.Month, DateTime.DaysInMonth(dueDate.Year, dueDate.Month)) ||
                    x.End.Date == new DateTime(dueDate.Year, dueDate.Month, DateTime.DaysInMonth(dueDate.Year, dueDate.Month)) ||
                    x.Start.Date == dueDate.Date || x.End.Date == dueDate.Date))
                    {
                        temp.DueDate = dueDate;

                        if (isSurveySchedule)
                        {
                            // Example: a due date on the 12th of a 30-day month gives a bar from
                            // the 1st to the 30th.
                            Recurrences.Add(new WorkBasketJobDetailViewModel(context, temp, null, new DateTime(dueDate.Year, dueDate.Month, 1), new DateTime(dueDate.Year, dueDate.Month, DateTime.DaysInMonth(dueDate.Year, dueDate.Month)), null, selectionChanged,null));
                        }
                        else
                        {
                            Recurrences.Add(new WorkBasketJobDetailViewModel(context, temp, null, dueDate, dueDate, null, selectionChanged, null));
                        }
                    }
                }

                // End takes the latest of all NextDueDate entries, including any outside the
                // filter window. The steps that follow set it to 23:59 of that day, so a latest
                // date of the 5th at 08:30 becomes the 5th at 23:59.
                End = workBasketDetails.NextDueDate.Max();
                End = End.Date;
                End = End.AddHours(23);
                End = End.AddMinutes(59);
                
            }
            else
            {
                // With no upcoming dates, the job view model itself is drawn, after any postponed
                // or range bars. Its existing End keeps its day and is moved to 23:59.
                Recurrences.Add(this);
                End = End.Date;
                End = End.AddHours(23);
                End = End.AddMinutes(59);
            }
        }

        /// <summary>
        /// Copies the response property by property into a new object. Properties not listed,
        /// NextDueDate among them, keep whatever a new response starts with. A property added to
        /// the response must also be added here if the bars should carry it.
        /// </summary>
        private WorkBasketDetailResponse CreateWorkBasketDetails(WorkBasketDetailResponse entityToMap)
        {
            WorkBasketDetailResponse temp = new WorkBasketDetailResponse()
            {
                WorkOrderId = entityToMap.WorkOrderId,
                ScheduleTaskId = entityToMap.ScheduleTaskId,
                ComponentId = entityToMap.ComponentId,
                ComponentName = entityToMap.ComponentName,
                JobId = entityToMap.JobId,
                JobName = entityToMap.JobName,
                Status = entityToMap.Status,
                WorkOrderStatusId = entityToMap.WorkOrderStatusId,
                WorkOrderStatusDescription = entityToMap.WorkOrderStatusDescription,
                JobTypeId = entityToMap.JobTypeId,
                Type = entityToMap.Type,
                JobTypeDescription = entityToMap.JobTypeDescription,
                IsCritical = entityToMap.IsCritical,
                Frequency = entityToMap.Frequency,
                FrequencyTypeId = entityToMap.FrequencyTypeId,
                FrequencyType = entityToMap.FrequencyType,
                FrequencyTypeShortCode = entityToMap.FrequencyTypeShortCode,
                DueDate = entityToMap.DueDate,
                ToRangeDueDate = entityToMap.ToRangeDueDate,
                RescheduledDate = entityToMap.RescheduledDate,
                LastCompletedDate = entityToMap.LastCompletedDate,
                WOCompleteDate = entityToMap.WOCompleteDate,
                EstimatedManHours = entityToMap.EstimatedManHours,
                ResponsibleRankId = entityToMap.ResponsibleRankId,
                ResponsibleRankShortCode = entityToMap.ResponsibleRankShortCode,
                ResponsibleRankDescription = entityToMap.ResponsibleRankDescription,
                ActualRunTimeAverage = entityToMap.ActualRunTimeAverage,
                Department = entityToMap.Department,
                IsRobLessThanReq = entityToMap.IsRobLessThanReq,
                JobIntervalTypeId = entityToMap.JobIntervalTypeId,
                LastCounterReadingDate = entityToMap.LastCounterReadingDate,
                LeftHours = entityToMap.LeftHours,
                VesselDepartmentId = entityToMap.VesselDepartmentId,
                WOHistoryCompleteDate = entityToMap.WOHistoryCompleteDate,
                WorkOrderRescheduleCount = entityToMap.WorkOrderRescheduleCount,
                WorkOrderRankHourDetails = entityToMap.WorkOrderRankHourDetails,
                RescheduleCount = entityToMap.RescheduleCount,
                WorkOrderIndicationTypeId = entityToMap.WorkOrderIndicationTypeId,
                DwoId = entityToMap.DwoId,
                SystemAreaId = entityToMap.SystemAreaId,
                ParentPtrId = entityToMap.ParentPtrId,
                FromRangeDueDate=entityToMap.FromRangeDueDate,
                FrequencyFromRangeValue=entityToMap.FrequencyFromRangeValue
            };


            return temp;
        }

        private bool _isResourceLeftAlign;

        /// <summary>
        /// Bindable flag that raises change notifications through Set; nothing in this class
        /// assigns it, so it stays false until a caller or binding sets it.
        /// </summary>
        public bool IsResourceLeftAlign
        {
            get { return _isResourceLeftAlign; }
            set { Set(() => IsResourceLeftAlign, ref _isResourceLeftAlign, value); }
        }
    }
}
