/*
 * Wraps a JobDescriptionResponse for listing and selecting a maintenance job. OnInitialised scans
 * the entity's JobIntervalValues to fill display-only calendar text, the calendar type and a
 * derived MaxIntervalValue. The same scan sets flags and values for running-hours, revolution and
 * event counters. It then converts a plain job description into HTML. Owners can attach
 * SelectionChanged and ExternalChanges callbacks; Cleanup detaches both before base cleanup.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.Model;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class JobDescriptionResponseViewModel : BaseEntityWrapper<JobDescriptionResponse>
    {
        #region Notify Method
        /// <summary>
        /// These are public delegate fields, not events, so assigning with = replaces any earlier
        /// subscriber. SelectionChanged fires only from the IsSelected setter.
        /// </summary>
        public System.Action SelectionChanged;
        public System.Action ExternalChanges;
        #endregion

        #region Properties

        #region Mapped Properties

        /// <summary>
        /// The calendar fields live only on the view model. Their setters raise a notification on
        /// every assignment and never mark the entity dirty.
        /// </summary>
        private string _calendar;
        public string Calendar
        {
            get { return _calendar; }
            set
            {
                _calendar = value;
                RaisePropertyChanged(() => Calendar);
            }
        }

        private string _calendarType;
        public string CalendarType
        {
            get { return _calendarType; }
            set
            {
                _calendarType = value;
                RaisePropertyChanged(() => CalendarType);
            }
        }
        private string _calendarTypeId;
        public string CalendarTypeId
        {
            get { return _calendarTypeId; }
            set
            {
                _calendarTypeId = value;
                RaisePropertyChanged(() => CalendarTypeId);
            }
        }
        private int _maxIntervalValue;
        public int MaxIntervalValue
        {
            get { return _maxIntervalValue; }
            set
            {
                _maxIntervalValue = value;
                RaisePropertyChanged(() => MaxIntervalValue);
            }
        }
        /// <summary>
        /// Writes through to the entity and marks it dirty only on a real change; with no Entity,
        /// the assignment is ignored.
        /// </summary>
        public bool? ApproverRequired
        {
            get { return Entity == null ? null : Entity.ApproverRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApproverRequired, value))
                    {
                        Entity.ApproverRequired = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ApproverRequired);
                }
            }
        }

        public bool? IsCritical
        {
            get { return Entity == null ? null : Entity.IsCritical; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        #endregion

        #region UnMapped Properties

        private bool _isCalendar;
        private bool _isRunningHours;
        private bool _isRevolution;
        private bool _isEvents;
        private int? _runningHoursForm;
        private int? _runningHoursTo;
        private int? _revolution;
        private int? _events;
        private bool _isSelected;
        private bool _isJobSelectable;

        /// <summary>
        /// The notification and SelectionChanged fire only when the value actually changes, so
        /// setting the same value twice does not notify the owner twice.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    RaisePropertyChanged(() => IsSelected);

                    RaiseSelectionChanged();
                }
            }
        }

        public bool IsJobSelectable
        {
            get { return _isJobSelectable; }
            set
            {
                if (_isJobSelectable != value)
                {
                    _isJobSelectable = value;
                    RaisePropertyChanged(() => IsJobSelectable);
                }
            }

        }

        /// <summary>
        /// Unlike IsSelected, this raises a notification on every assignment and calls no owner
        /// callback.
        /// </summary>
        private bool _isSelectedToAdd;
        public bool IsSelectedToAdd
        {
            get { return _isSelectedToAdd; }
            set
            {
                _isSelectedToAdd = value;
                RaisePropertyChanged(() => IsSelectedToAdd);
            }
        }

        #endregion

        #endregion

        #region Methods

        #region Events

        private void OnInitialised()
        {
            // With no Entity or an empty interval list, the scan is skipped and all interval
            // fields keep their defaults.
            if (Entity != null && Entity.JobIntervalValues != null && Entity.JobIntervalValues.Any())
            {
                foreach (JobIntervalValue jobInterval in Entity.JobIntervalValues)
                {
                    // When several calendar intervals are present, the last one processed sets
                    // Calendar, CalendarType and CalendarTypeId.
                    if (jobInterval.PjiId == (EnumsHelper.GetKeyValue(CalendarIntervalTypes.Month)))
                    {
                        // An IntervalValue of 6 yields "6 month(s)"; a null value yields null.
                        Calendar = jobInterval.IntervalValue.HasValue ? $"{jobInterval.IntervalValue?.ToString() + " month(s)"}" : null;
                        if (jobInterval.IntervalValue.HasValue)
                        {
                            // Integer division: 6 months gives 6*30/10 = 18. A null IntervalValue
                            // leaves any earlier MaxIntervalValue unchanged, even though Calendar
                            // becomes null.
                            MaxIntervalValue = (jobInterval.IntervalValue.Value * 30) / 10;
                        }

                        CalendarType = (EnumsHelper.GetDescription(CalendarIntervalTypes.Month));
                        CalendarTypeId = EnumsHelper.GetKeyValue(CalendarIntervalTypes.Month);
                        IsCalendar = true;
                    }
                    else if (jobInterval.PjiId == (EnumsHelper.GetKeyValue(CalendarIntervalTypes.Week)))
                    {

                        if (jobInterval.IntervalValue.HasValue)
                        {
                            // 3 weeks gives 3*7/10 = 21/10 = 2 after truncation.
                            MaxIntervalValue = (jobInterval.IntervalValue.Value * 7) / 10;
                        }
                        Calendar = jobInterval.IntervalValue.HasValue ? $"{jobInterval.IntervalValue?.ToString() + " week(s)"}" : null;
                        CalendarType = (EnumsHelper.GetDescription(CalendarIntervalTypes.Week));
                        CalendarTypeId = EnumsHelper.GetKeyValue(CalendarIntervalTypes.Week);
                        IsCalendar = true;
                    }

                    // This is a separate if chain from the calendar checks, so each interval is
                    // also tested against the counter types.
                    if (jobInterval.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours))
                    {
                        IsRunningHours = true;
                        // The range start comes from IntervalValue and the end from
                        // ToIntervalValue.
                        RunningHoursForm = jobInterval.IntervalValue;
                        RunningHoursTo = jobInterval.ToIntervalValue;
                    }
                    else if (jobInterval.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution))
                    {
                        IsRevolution = true;
                        Revolution = jobInterval.IntervalValue;
                    }
                    else if (jobInterval.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events))
                    {
                        IsEvents = true;
                        Events = jobInterval.IntervalValue;
                    }

                }

            }
            // Text that already begins with the exact, case-sensitive DOCTYPE prefix is left
            // alone, so the conversion does not wrap it again. The result goes to
            // Entity.JobDescription directly, bypassing the view model setter.
            if (!string.IsNullOrWhiteSpace(JobDescription) && !JobDescription.StartsWith("<!DOCTYPE html"))
            {
                Entity.JobDescription = SharedFunctions.GetJobDescriptionInHtmlFormat(Entity.JobDescription);
            }
        }

        /// <summary>
        /// The null check allows the callback to be unset without a NullReferenceException.
        /// </summary>
        private void RaiseSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }

        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Both callbacks are dropped before base cleanup, so this view model no longer calls into
        /// its owner afterwards.
        /// </summary>
        public override void Cleanup()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges = null;
            }

            if (SelectionChanged != null)
            {
                SelectionChanged = null;
            }
            base.Cleanup();
        } 
        #endregion

        #endregion

    }
}
