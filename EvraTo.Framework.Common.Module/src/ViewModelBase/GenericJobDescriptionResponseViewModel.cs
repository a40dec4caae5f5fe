/*
 * Wraps a GenericJobDescriptionResponse entity for WPF binding: it exposes the entity's fields as
 * properties that notify bindings of changes, and derives display state from the entity's interval
 * list. Setters of the wrapped properties write through to Entity, mark it dirty only when the
 * value really changes, and then raise PropertyChanged. OnInitialised reads
 * Entity.JobIntervalValues into calendar and counter properties that live only in this wrapper,
 * and turns a non-HTML job description into HTML. Two public Action slots let an owner react to
 * selection or outside changes, and Cleanup clears them before the base cleanup runs.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.Model;
using Newtonsoft.Json;
using EvraTo.DataServices.Shared.Utilities;
using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common;
using JobDescription = EvraTo.Contracts.Custom.PlannedMaintenance.JobDescription;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class GenericJobDescriptionResponseViewModel : BaseEntityWrapper<GenericJobDescriptionResponse>
    {
        /// <summary>
        /// A single callback slot, not an event, so assigning it replaces any earlier handler;
        /// RaiseSelectionChanged calls it only when it is set.
        /// </summary>
        public Action SelectionChanged;
        /// <summary>
        /// Called through RaiseExternalChanges and, like SelectionChanged, cleared by Cleanup.
        /// </summary>
        public Action ExternalChanges;

        #region Wrapped visible properties
        /// <summary>
        /// Each wrapped property below follows this pattern. While no entity is wrapped, the getter
        /// returns null (or default for bool?) and the setter does nothing, not even raising
        /// PropertyChanged. With an entity, an equal value is not written and does not call
        /// AddConditionalIsDirty, but PropertyChanged is still raised, so assigning the same value
        /// again refreshes bindings without dirtying the record.
        /// </summary>
        public string JobId
        {
            get { return Entity == null ? null : Entity.JobId; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.JobId, value))
                {
                    Entity.JobId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => JobId);
            }

        }
        public string JobName
        {
            get { return Entity == null ? null : Entity.JobName; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.JobName, value))
                {
                    Entity.JobName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => JobName);
            }

        }
        public string JobDescriptionId
        {
            get { return Entity == null ? null : Entity.JobDescriptionId; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.JobDescriptionId, value))
                {
                    Entity.JobDescriptionId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => JobDescriptionId);
            }

        }
        /// <summary>
        /// OnInitialised reads this getter to test the text but writes Entity.JobDescription
        /// directly, so its HTML conversion raises no notification and sets no dirty flag.
        /// </summary>
        public string JobDescription
        {
            get { return Entity == null ? null : Entity.JobDescription; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.JobDescription, value))
                {
                    Entity.JobDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => JobDescription);
            }

        }
        public string JobType
        {
            get { return Entity == null ? null : Entity.JobType; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.JobType, value))
                {
                    Entity.JobType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => JobType);
            }

        }
        public string JobGuidelineTemplateId
        {
            get { return Entity == null ? null : Entity.JobGuidelineTemplateId; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.JobGuidelineTemplateId, value))
                {
                    Entity.JobGuidelineTemplateId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => JobGuidelineTemplateId);
            }

        }
        public string JobGuidelineTemplateText
        {
            get { return Entity == null ? null : Entity.JobGuidelineTemplateText; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.JobGuidelineTemplateText, value))
                {
                    Entity.JobGuidelineTemplateText = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => JobGuidelineTemplateText);
            }

        }
        public string JobIntervalTypeId
        {
            get { return Entity == null ? null : Entity.JobIntervalTypeId; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.JobIntervalTypeId, value))
                {
                    Entity.JobIntervalTypeId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => JobIntervalTypeId);
            }

        }
        public string JobIntervalType
        {
            get { return Entity == null ? null : Entity.JobIntervalType; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.JobIntervalType, value))
                {
                    Entity.JobIntervalType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => JobIntervalType);
            }

        }
        /// <summary>
        /// Equals on nullable bools treats null, false and true as three states, so changing null
        /// to false counts as a change and marks the entity dirty.
        /// </summary>
        public bool? ApproverRequired
        {
            get { return Entity == null ? default(bool?) : Entity.ApproverRequired; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ApproverRequired, value))
                {
                    Entity.ApproverRequired = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ApproverRequired);
            }

        }
        public bool? IsCritical
        {
            get { return Entity == null ? default(bool?) : Entity.IsCritical; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsCritical, value))
                {
                    Entity.IsCritical = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsCritical);
            }

        }
        #endregion

        /// <summary>
        /// Derives the interval display properties from Entity.JobIntervalValues. Each entry's
        /// PjiId is tested against the calendar types and, separately, against the counter types,
        /// so one pass can set both calendar and counter properties. When several entries share a
        /// type, the later entry overwrites the earlier values. The flags are only set to true here
        /// and never reset to false.
        /// </summary>
        private void OnInitialised()
        {
            // Skips the loop when there is no entity or the interval list is null or empty, so
            // foreach never runs over a null list.
            if (Entity != null && Entity.JobIntervalValues != null && Entity.JobIntervalValues.Any())
            {
                foreach (var jobIntervalValue in Entity.JobIntervalValues)
                {
                    if (jobIntervalValue.PjiId == EnumsHelper.GetKeyValue(CalendarIntervalTypes.Month))
                    {
                        // A null interval sets Calendar to null but leaves MaxIntervalValue at its
                        // previous value.
                        Calendar = jobIntervalValue.IntervalValue == null ? null : jobIntervalValue.IntervalValue + " month(s)";
                        if (jobIntervalValue.IntervalValue != null)
                        {
                            // Turns months into days at 30 per month and keeps a tenth with
                            // integer division: 6 months gives 180 / 10 = 18, and 1 month gives 3.
                            MaxIntervalValue = jobIntervalValue.IntervalValue.Value * 30 / 10;
                        }
                        CalendarType = EnumsHelper.GetDescription(CalendarIntervalTypes.Month);
                        CalendarTypeId = EnumsHelper.GetKeyValue(CalendarIntervalTypes.Month);
                        IsCalendar = true;
                    }
                    else if (jobIntervalValue.PjiId == EnumsHelper.GetKeyValue(CalendarIntervalTypes.Week))
                    {
                        if (jobIntervalValue.IntervalValue != null)
                        {
                            // Turns weeks into days at 7 per week and keeps a tenth, truncated: 4
                            // weeks gives 28 / 10 = 2, and 1 week gives 0.
                            MaxIntervalValue = jobIntervalValue.IntervalValue.Value * 7 / 10;
                        }
                        Calendar = jobIntervalValue.IntervalValue == null ? null : jobIntervalValue.IntervalValue + " week(s)";
                        CalendarType = EnumsHelper.GetDescription(CalendarIntervalTypes.Week);
                        CalendarTypeId = EnumsHelper.GetKeyValue(CalendarIntervalTypes.Week);
                        IsCalendar = true;
                    }
                    // A new if chain rather than an else, so every entry is checked for a counter
                    // type whatever the calendar checks above found.
                    if (jobIntervalValue.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours))
                    {
                        IsRunningHours = true;
                        // Running hours keep a range: IntervalValue is the lower bound and
                        // ToIntervalValue the upper, and either may be null.
                        RunningHoursForm = jobIntervalValue.IntervalValue;
                        RunningHoursTo = jobIntervalValue.ToIntervalValue;
                    }
                    else if (jobIntervalValue.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution))
                    {
                        IsRevolution = true;
                        // Revolution and events keep only IntervalValue; any ToIntervalValue on
                        // those entries is ignored.
                        Revolution = jobIntervalValue.IntervalValue;
                    }
                    else if (jobIntervalValue.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events))
                    {
                        IsEvents = true;
                        Events = jobIntervalValue.IntervalValue;
                    }
                }
            }
            // Text that already begins with the HTML doctype is left as it is. The comparison is
            // case-sensitive, so a lowercase doctype does not match and is converted. The getter
            // returns null when no entity is wrapped, so Entity is never accessed below in that
            // case.
            if (!string.IsNullOrWhiteSpace(JobDescription) && !JobDescription.StartsWith("<!DOCTYPE html"))
            {
                Entity.JobDescription = SharedFunctions.GetJobDescriptionInHtmlFormat(Entity.JobDescription);
            }
        }

        /// <summary>
        /// Backing fields for display state derived in OnInitialised; none of it is stored on
        /// Entity, and their setters never mark the entity dirty.
        /// </summary>
        private string _calendar;
        private string _calendarType;
        private string _calendarTypeId;
        private int _maxIntervalValue;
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

        private bool _isSelectedToAdd;

        /// <summary>
        /// Calls the handler the owner assigned, if there is one; with none assigned it does
        /// nothing.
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

        /// <summary>
        /// Clearing both callback slots releases the delegates, and with them the references to
        /// their target objects, before the base cleanup runs.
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

        /// <summary>
        /// Holds text such as "6 month(s)" or "4 week(s)", built in OnInitialised from the interval
        /// value; it is null when that value is null.
        /// </summary>
        public string Calendar
        {
            get { return _calendar; }
            set
            {
                _calendar = value;
                RaisePropertyChanged(() => Calendar);
            }
        }

        public string CalendarType
        {
            get { return _calendarType; }
            set
            {
                _calendarType = value;
                RaisePropertyChanged(() => CalendarType);
            }
        }

        /// <summary>
        /// Holds the calendar interval type key from EnumsHelper.GetKeyValue, the same kind of key
        /// OnInitialised compares against each PjiId.
        /// </summary>
        public string CalendarTypeId
        {
            get { return _calendarTypeId; }
            set
            {
                _calendarTypeId = value;
                RaisePropertyChanged(() => CalendarTypeId);
            }
        }

        /// <summary>
        /// One tenth of the calendar interval in days, truncated; it stays 0 until a month or week
        /// entry with a value is found.
        /// </summary>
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
        /// Set to true for any month or week entry, even one whose interval value is null.
        /// </summary>
        public bool IsCalendar
        {
            get { return _isCalendar; }
            set
            {
                _isCalendar = value;
                RaisePropertyChanged(() => IsCalendar);
            }
        }

        /// <summary>
        /// These plain properties raise PropertyChanged on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public bool IsRunningHours
        {
            get { return _isRunningHours; }
            set
            {
                _isRunningHours = value;
                RaisePropertyChanged(() => IsRunningHours);
            }
        }

        public bool IsRevolution
        {
            get { return _isRevolution; }
            set
            {
                _isRevolution = value;
                RaisePropertyChanged(() => IsRevolution);
            }
        }

        public bool IsEvents
        {
            get { return _isEvents; }
            set
            {
                _isEvents = value;
                RaisePropertyChanged(() => IsEvents);
            }
        }

        /// <summary>
        /// Lower bound of the running hours range, taken from IntervalValue; RunningHoursTo holds
        /// ToIntervalValue.
        /// </summary>
        public int? RunningHoursForm
        {
            get { return _runningHoursForm; }
            set
            {
                _runningHoursForm = value;
                RaisePropertyChanged(() => RunningHoursForm);
            }
        }

        public int? RunningHoursTo
        {
            get { return _runningHoursTo; }
            set
            {
                _runningHoursTo = value;
                RaisePropertyChanged(() => RunningHoursTo);
            }
        }

        public int? Revolution
        {
            get { return _revolution; }
            set
            {
                _revolution = value;
                RaisePropertyChanged(() => Revolution);
            }
        }

        /// <summary>
        /// Event count from an Events entry; it stays null, with IsEvents false, when there is no
        /// such entry.
        /// </summary>
        public int? Events
        {
            get { return _events; }
            set
            {
                _events = value;
                RaisePropertyChanged(() => Events);
            }
        }
    }
}
