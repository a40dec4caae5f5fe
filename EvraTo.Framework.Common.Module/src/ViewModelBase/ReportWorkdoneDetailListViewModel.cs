/*
 * Wraps a work-done report row, passing its dates, frequency and last counter readings straight
 * through to the entity. Each setter follows one pattern: it does nothing without an entity,
 * writes and marks dirty only on a change, and then always raises notification. OnInitialised
 * derives display state from those same properties. It sets overdue flags by comparing DueDate
 * with today and with the first day of the current month, and builds an interval label. It then
 * calls CalculateLeftHours, which adds the frequency to the last reading of the matching counter
 * and subtracts the last runtime.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wrapper for <see cref="ReportWorkdoneDetailList"/> entity
    /// </summary>
    public partial class ReportWorkdoneDetailListViewModel : BaseEntityWrapper<ReportWorkdoneDetailList>
    {
        private int? _leftHours;
        private bool _isOverDueVisible;
        private bool _isOverduePeriodVisible;
        private string _interval;
        private bool _isOverdue;

        /// <summary>
        /// Gets or sets Frequency value of the entity
        /// </summary>
        public int? Frequency
        {
            get { return Entity?.Frequency; }
            set
            {
                // With no entity attached the assignment is dropped and no notification fires.
                if (Entity != null)
                {
                    // This is the static object.Equals over boxed values, so two nulls count as
                    // equal and going from null to a value counts as a change.
                    if (!Equals(Entity.Frequency, value))
                    {
                        Entity.Frequency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Frequency);
                }
            }
        }

        /// <summary>
        /// Gets or sets DueDate value of the entity
        /// </summary>
        public DateTime? DueDate
        {
            get { return Entity?.DueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets NextDueDate value of the entity
        /// </summary>
        public DateTime? NextDueDate
        {
            get { return Entity?.NextDueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NextDueDate, value))
                    {
                        Entity.NextDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NextDueDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets JobLastRunningHours value of the entity
        /// </summary>
        public int? JobLastRunningHours
        {
            get { return Entity?.JobLastRunningHours; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobLastRunningHours, value))
                    {
                        Entity.JobLastRunningHours = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobLastRunningHours);
                }
            }
        }

        /// <summary>
        /// Gets or sets JobLastRevolutions value of the entity
        /// </summary>
        public int? JobLastRevolutions
        {
            get { return Entity?.JobLastRevolutions; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobLastRevolutions, value))
                    {
                        Entity.JobLastRevolutions = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobLastRevolutions);
                }
            }
        }

        /// <summary>
        /// Gets or sets JobLastEvents value of the entity
        /// </summary>
        public int? JobLastEvents
        {
            get { return Entity?.JobLastEvents; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobLastEvents, value))
                    {
                        Entity.JobLastEvents = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobLastEvents);
                }
            }
        }

        /// <summary>
        /// Gets or sets LastRuntime value of the entity
        /// </summary>
        public int? LastRuntime
        {
            get { return Entity?.LastRuntime; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastRuntime, value))
                    {
                        Entity.LastRuntime = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastRuntime);
                }
            }
        }

        /// <summary>
        /// Gets or sets WorkDoneDate value of the entity
        /// </summary>
        public DateTime? WorkDoneDate
        {
            get { return Entity?.WorkDoneDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkDoneDate, value))
                    {
                        Entity.WorkDoneDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkDoneDate);
                }
            }
        }
     
        private void OnInitialised()
        {
            // Example on 15 March: a DueDate of 10 March lies in [1 March, 15 March) and sets
            // IsOverDueVisible, 20 February lies before 1 March and sets IsOverduePeriodVisible,
            // and 15 March or later sets neither. On the first of a month the first range is
            // empty. Neither flag is ever set back to false here.
            if (DueDate.HasValue && DueDate.Value.Date >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1) && DueDate.Value.Date < DateTime.Now.Date)
            {
                IsOverDueVisible = true;
            }
            else if (DueDate.HasValue && DueDate.Value.Date < new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1))
            {
                IsOverduePeriodVisible = true;
            }

            // When Frequency is null, Interval keeps its previous value.
            if (Frequency.HasValue)
            {
                // Frequency 500 gives "500 " followed by FrequencyTypeShortCode. A null short code
                // concatenates as empty and leaves the trailing space.
                Interval = Frequency.ToString() + " " + FrequencyTypeShortCode;
            }

            CalculateLeftHours();
        }

        private void CalculateLeftHours()
        {
            // Both a frequency and a type id are needed; otherwise LeftHours is not touched.
            if (Frequency != null && !string.IsNullOrWhiteSpace(FrequencyTypeId))
            {
                // The type id is compared with the key value of each JobIntervalType in turn, and
                // an id matching none of the three assigns nothing in this chain.
                if (FrequencyTypeId == EnumsHelper.GetKeyValue(JobIntervalType.RunningHours))
                {
                    // A missing last reading counts as 0, so the target is the frequency alone.
                    // Example: last 1200 running hours and a frequency of 500 give 1700.
                    LeftHours = (JobLastRunningHours ?? 0) + Frequency;
                }
                else if (FrequencyTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Revolutions))
                {
                    LeftHours = (JobLastRevolutions ?? 0) + Frequency;
                }
                else if (FrequencyTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Events))
                {
                    LeftHours = (JobLastEvents ?? 0) + Frequency;
                }

                // Continuing the example, LastRuntime 1500 gives 1700 - 1500 = 200. A null
                // LastRuntime keeps the raw target, and a runtime past the target gives a negative
                // result.
                if (LastRuntime != null && LeftHours != null)
                {
                    LeftHours = LeftHours - LastRuntime;
                }
            }
        }
    }
}
