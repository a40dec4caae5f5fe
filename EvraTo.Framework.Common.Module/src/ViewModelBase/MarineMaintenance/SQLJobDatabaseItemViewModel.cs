/*
 * Wraps a job record and exposes several nullable fields as bindable properties that mark the
 * wrapper dirty only when a value really changes. On initialisation it derives whether components
 * are mapped from the component count. It also builds the calendar counter text, switching to a
 * range form when the interval type matches the calendar range key.
 */
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using System;

using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;
namespace EvraTo.Framework.Common.Module.ViewModelBase.MarineMaintenance
{
    public partial class SQLJobDatabaseItemViewModel : BaseEntityWrapper<SQLJobDatabaseContract>
    {
        /// <summary>
        /// True only when MappedComponentCount is above 1; set in OnInitialised.
        /// </summary>
        private bool _isMappedComponents;
        /// <summary>
        /// Display text built by SetCalendarValues, in either its plain form or its range form.
        /// </summary>
        private string _calendarCounterValue;
        /// <summary>
        /// Recomputed from JobIntervalTypeId each time SetCalendarValues runs.
        /// </summary>
        private bool _isCalendarRange;
        private string _mergeJobId;
        private string _mergeJobName;

        #region Base Propery Overrides

        /// <summary>
        /// Without an entity, the getter gives null and the setter does nothing. The changing hook
        /// receives the value by reference and may alter it. Only a value that differs from the
        /// entity's is written, marks the wrapper dirty and fires the changed hook, while the
        /// notification is raised in both cases. The other properties in this region follow the
        /// same steps.
        /// </summary>
        public bool? IsCritical
        {
            get { return this.Entity == null ? null : this.Entity.IsCritical; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnIsCriticalChanging(ref value);
                    if (!Object.Equals(this.Entity.IsCritical, value))
                    {
                        this.Entity.IsCritical = value;
                        this.AddConditionalIsDirty();
                        this.OnIsCriticalChanged();
                    }
                    this.RaisePropertyChanged(() => this.IsCritical);
                }
            }
        }

        /// <summary>
        /// Read by OnInitialised to derive IsMappedComponents.
        /// </summary>
        public Int32? MappedComponentCount
        {
            get { return this.Entity == null ? null : this.Entity.MappedComponentCount; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnMappedComponentCountChanging(ref value);
                    if (!Object.Equals(this.Entity.MappedComponentCount, value))
                    {
                        this.Entity.MappedComponentCount = value;
                        this.AddConditionalIsDirty();
                        this.OnMappedComponentCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.MappedComponentCount);
                }
            }
        }

        public Boolean? JsaRequired
        {
            get { return this.Entity == null ? null : this.Entity.JsaRequired; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnJsaRequiredChanging(ref value);
                    if (!Object.Equals(this.Entity.JsaRequired, value))
                    {
                        this.Entity.JsaRequired = value;
                        this.AddConditionalIsDirty();
                        this.OnJsaRequiredChanged();
                    }
                    this.RaisePropertyChanged(() => this.JsaRequired);
                }
            }
        }

        public Boolean? JsaPermit
        {
            get { return this.Entity == null ? null : this.Entity.JsaPermit; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnJsaPermitChanging(ref value);
                    if (!Object.Equals(this.Entity.JsaPermit, value))
                    {
                        this.Entity.JsaPermit = value;
                        this.AddConditionalIsDirty();
                        this.OnJsaPermitChanged();
                    }
                    this.RaisePropertyChanged(() => this.JsaPermit);
                }
            }
        }

        /// <summary>
        /// Upper bound, used only in the range form of the calendar text.
        /// </summary>
        public Int32? CalendarRangeToValue
        {
            get { return this.Entity == null ? null : this.Entity.CalendarRangeToValue; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCalendarRangeToValueChanging(ref value);
                    if (!Object.Equals(this.Entity.CalendarRangeToValue, value))
                    {
                        this.Entity.CalendarRangeToValue = value;
                        this.AddConditionalIsDirty();
                        this.OnCalendarRangeToValueChanged();
                    }
                    this.RaisePropertyChanged(() => this.CalendarRangeToValue);
                }
            }
        }
        #endregion

        #region Private Methods

        private void OnInitialised()
        {
            // A count of 2 gives true, while 1 gives false; a null count also gives false, because
            // the lifted comparison with null yields false.
            this.IsMappedComponents = this.MappedComponentCount > 1;
            this.SetCalendarValues();
        }

        /// <summary>
        /// Builds the calendar display text. For example, counter "3" and type "Months" give "3
        /// Months"; for a calendar range with upper value 6 the display text becomes "3-6 Months".
        /// </summary>
        private void SetCalendarValues()
        {
            // The plain form is set first and replaced by the range form for a calendar range.
            this.CalendarCounterValue = this.CalenderBasedCounter + " " + this.CalenderType;
            // Assigned to the field with no notification; any interval type other than the
            // calendar range keeps the plain text.
            this._isCalendarRange = this.JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarRange);
            if (_isCalendarRange)
            {
                // Only the display text takes the range; the counter itself is left as it is. A
                // null upper value gives "3- Months".
                this.CalendarCounterValue = this.CalenderBasedCounter + "-" + this.CalendarRangeToValue.ToString() + " " + this.CalenderType;
            }
        }
        #endregion
    }
}
