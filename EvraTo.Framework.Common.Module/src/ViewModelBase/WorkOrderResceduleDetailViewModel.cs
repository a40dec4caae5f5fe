/*
 * Wraps a WorkOrderResceduleDetail entity for display, exposing its due dates, intervals and
 * reschedule count as pass-through properties and deriving view state from the loaded data. Each
 * property reads null from a missing entity and ignores writes then. On a real change it updates
 * the entity and calls AddConditionalIsDirty, and it raises a change notice on any write while an
 * entity is attached. OnInitialised turns the loaded values into overdue flags, comment
 * visibility, an interval caption and a status text, and through SetRescheduleStatusColor a KPI
 * colour.
 */
using System;
using System.Linq.Expressions;
using RelayCommand = GalaSoft.MvvmLight.Command.RelayCommand;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class WorkOrderResceduleDetailViewModel : BaseEntityWrapper<WorkOrderResceduleDetail>
    {
        #region [Properties]
        /// <summary>
        /// Backing fields for the derived display state set in OnInitialised; _isReportPerformance
        /// and _rescheduleReqNoAndStatus are written directly there, so their change notices are
        /// raised by hand.
        /// </summary>
        private bool _isOverDueVisible;
        private bool _isCommentVisible;
        /// <summary>
        /// Holds the KPI value chosen by SetRescheduleStatusColor from the reschedule status id.
        /// </summary>
        private KPI _rescheduleStatusColor;
        private bool _isOverduePeriodVisible;
        private string _interval;
        private bool _isOverdue;
        private bool _isReportPerformance;
        private string _rescheduleReqNoAndStatus;

        /// <summary>
        /// The Previous, Current, Original and Requested values below are plain pass-throughs; none
        /// of them checks order or range against the others.
        /// </summary>
        public DateTime? PreviousDueDate
        {
            get
            {
                return (Entity == null) ? default(DateTime?) : Entity.PreviousDueDate;
            }
            set
            {
                // Writes are dropped when no entity is attached, and in that case no change notice
                // is raised either.
                if (Entity != null)
                {
                    if (!Equals(Entity.PreviousDueDate, value))
                    {
                        Entity.PreviousDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PreviousDueDate);
                }
            }
        }
        public DateTime? CurrentDueDate
        {
            get
            {
                return (Entity == null) ? default(DateTime?) : Entity.CurrentDueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrentDueDate, value))
                    {
                        Entity.CurrentDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentDueDate);
                }
            }
        }
        /// <summary>
        /// Equals compares the boxed values, so null to null or 30 to 30 leaves the dirty state
        /// alone, while 30 to null is a change.
        /// </summary>
        public int? OriginalInterval
        {
            get
            {
                return (Entity == null) ? default(int?) : Entity.OriginalInterval;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OriginalInterval, value))
                    {
                        Entity.OriginalInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OriginalInterval);
                }
            }
        }
        public int? RequestedInterval
        {
            get
            {
                return (Entity == null) ? default(int?) : Entity.RequestedInterval;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestedInterval, value))
                    {
                        Entity.RequestedInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedInterval);
                }
            }
        }
        public int? RescheduledInterval
        {
            get
            {
                return (Entity == null) ? default(int?) : Entity.RescheduledInterval;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RescheduledInterval, value))
                    {
                        Entity.RescheduledInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RescheduledInterval);
                }
            }
        }
        /// <summary>
        /// The From variants mirror the plain due dates and intervals field for field and follow
        /// the same write rules.
        /// </summary>
        public DateTime? PreviousFromDueDate
        {
            get
            {
                return (Entity == null) ? default(DateTime?) : Entity.PreviousFromDueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PreviousFromDueDate, value))
                    {
                        Entity.PreviousFromDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PreviousFromDueDate);
                }
            }
        }
        public DateTime? CurrentFromDueDate
        {
            get
            {
                return (Entity == null) ? default(DateTime?) : Entity.CurrentFromDueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrentFromDueDate, value))
                    {
                        Entity.CurrentFromDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentFromDueDate);
                }
            }
        }
        public int? OriginalFromInterval
        {
            get
            {
                return (Entity == null) ? default(int?) : Entity.OriginalFromInterval;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OriginalFromInterval, value))
                    {
                        Entity.OriginalFromInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OriginalFromInterval);
                }
            }
        }
        public int? RequestedFromInterval
        {
            get
            {
                return (Entity == null) ? default(int?) : Entity.RequestedFromInterval;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestedFromInterval, value))
                    {
                        Entity.RequestedFromInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedFromInterval);
                }
            }
        }
        public int? RescheduledFromInterval
        {
            get
            {
                return (Entity == null) ? default(int?) : Entity.RescheduledFromInterval;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RescheduledFromInterval, value))
                    {
                        Entity.RescheduledFromInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RescheduledFromInterval);
                }
            }
        }

        /// <summary>
        /// OriginalDueDate is only consulted by OnInitialised when PreviousDueDate is null.
        /// </summary>
        public DateTime? OriginalDueDate
        {
            get
            {
                return (Entity == null) ? default(DateTime?) : Entity.OriginalDueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OriginalDueDate, value))
                    {
                        Entity.OriginalDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OriginalDueDate);
                }
            }
        }
        public DateTime? OriginalFromDueDate
        {
            get
            {
                return (Entity == null) ? default(DateTime?) : Entity.OriginalFromDueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OriginalFromDueDate, value))
                    {
                        Entity.OriginalFromDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OriginalFromDueDate);
                }
            }
        }
        public DateTime? RequestedDueDate
        {
            get
            {
                return (Entity == null) ? default(DateTime?) : Entity.RequestedDueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestedDueDate, value))
                    {
                        Entity.RequestedDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedDueDate);
                }
            }
        }
        public DateTime? RequestedFromDueDate
        {
            get
            {
                return (Entity == null) ? default(DateTime?) : Entity.RequestedFromDueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestedFromDueDate, value))
                    {
                        Entity.RequestedFromDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedFromDueDate);
                }
            }
        }
        /// <summary>
        /// Writing the count already held, such as 2 over 2, still raises the change notice but
        /// does not call AddConditionalIsDirty.
        /// </summary>
        public int? RescheduleCount
        {
            get
            {
                return (Entity == null) ? default(int?) : Entity.RescheduleCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RescheduleCount, value))
                    {
                        Entity.RescheduleCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RescheduleCount);
                }
            }
        }

        #endregion

        #region [Methods]
        /// <summary>
        /// Derives display flags and captions from the loaded values. The overdue flags are only
        /// ever set to true here, so a flag that is already true stays true even if the dates no
        /// longer warrant it.
        /// </summary>
        void OnInitialised()
        {
            // Comments are shown if either the comment or the approver comment has non-whitespace
            // text.
            IsCommentVisible = !string.IsNullOrWhiteSpace(Comment) || !string.IsNullOrWhiteSpace(ApproverComment);

            // PreviousDueDate wins when present and OriginalDueDate is the fallback. The first of
            // the current month is the cut-off: a date from that day up to yesterday marks the
            // item overdue, an earlier date marks it overdue by period, and today or later sets
            // neither.
            if (PreviousDueDate.HasValue)
            {
                // If today is the 15th, a due date on the 10th of this month sets
                // IsOverDueVisible, one in the previous month sets IsOverduePeriodVisible, and the
                // 15th itself sets neither; on the 1st of a month this first test can never pass.
                if (PreviousDueDate.Value.Date >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1) && PreviousDueDate.Value.Date < DateTime.Now.Date)
                {
                    IsOverDueVisible = true;
                }
                else if (PreviousDueDate.Value.Date < new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1))
                {
                    IsOverduePeriodVisible = true;
                }
            }
            else if (OriginalDueDate.HasValue)
            {
                // Same cut-offs as above, applied to OriginalDueDate.
                if (OriginalDueDate.Value.Date >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1) && OriginalDueDate.Value.Date < DateTime.Now.Date)
                {
                    IsOverDueVisible = true;
                }
                else if (OriginalDueDate.Value.Date < new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1))
                {
                    IsOverduePeriodVisible = true;
                }
            }

            // Builds a caption from the interval value and its short code separated by a space, so
            // 500 with code X reads "500 X".
            Interval = IntervalValue.ToString() + " " + IntervalTypeShortCode;

            // Compares the type id with the key of the ReportPerformance reschedule type;
            // assigning the field skips the property setter, hence the explicit notice below.
            _isReportPerformance = RescheduleTypeId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.RescheduleType.ReportPerformance);
            RaisePropertyChanged(() => IsReportPerformance);

            // The text starts as the status short code. The request number is appended after a
            // space only when PjsId matches the ReportedPerformed_UARSigned job status key, e.g.
            // code S and number 12 give "S 12".
            _rescheduleReqNoAndStatus = StatusShortCode;
            if (PjsId == EnumsHelper.GetKeyValue(JobStatus.ReportedPerformed_UARSigned))
            {
                _rescheduleReqNoAndStatus += " " + RescheduleRequestNumber;
            }
            // Raised unconditionally, since the field was assigned without going through a setter.
            RaisePropertyChanged(() => RescheduleReqNoAndStatus);

            // Runs last; it depends only on RescheduleStatusId.
            SetRescheduleStatusColor();
        }

        /// <summary>
        /// Maps the reschedule status id to a KPI colour: Approved gives Passed, PartiallyApproved
        /// gives PartialPassed, Pending gives Pending and Rejected gives Failed.
        /// </summary>
        private void SetRescheduleStatusColor()
        {
            // A blank id and any id matching none of the four keys both fall back to KPI.Passed,
            // so an unknown status looks the same as an approved one.
            if (!string.IsNullOrWhiteSpace(RescheduleStatusId))
            {
                // The status id is compared as a string against each enum key in turn, and the
                // first match decides.
                RescheduleStatusColor = RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Approved) ? KPI.Passed :
                    RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.PartiallyApproved) ? KPI.PartialPassed :
                    RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Pending) ? KPI.Pending :
                    RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Rejected) ? KPI.Failed : KPI.Passed;
            }
            else
            {
                RescheduleStatusColor = KPI.Passed;
            }
        }

        #endregion
    }
}
