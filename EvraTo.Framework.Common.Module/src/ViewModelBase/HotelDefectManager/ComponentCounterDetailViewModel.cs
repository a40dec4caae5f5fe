/*
 * Wraps a ComponentCounterDetail entity and exposes its counter values (parent, forecast and
 * actual averages, start date and run time, reading date, running hours and total running hours)
 * as nullable bindable properties. Every property follows the same path. The getter returns null
 * while no entity is attached. The setter ignores the assignment without an entity; otherwise it
 * passes the value through a changing hook that may replace it. It writes the value, marks the
 * wrapper dirty and calls the changed hook only when the value differs from the stored one. It
 * then raises property changed either way.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Common;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
namespace EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectManager
{
    /// <summary>
    /// View model for components Counter Detail.
    /// </summary>
    public partial class ComponentCounterDetailViewModel : BaseEntityWrapper<ComponentCounterDetail>
    {
        /// <summary>
        /// Gets or sets the parent average value.
        /// </summary>
        public int? ParentAverage
        {
            // When no entity is attached the getter yields null rather than throwing, so bindings
            // made before the entity is set show an empty field.
            get { return Entity == null ? default(int?) : Entity.ParentAverage; }
            set
            {
                // Without an entity the assignment is dropped entirely: no hook runs, nothing is
                // marked dirty and no change notification is raised.
                if (Entity != null)
                {
                    // The value is passed by reference, so the changing hook can replace it; the
                    // comparison and the stored value below both use whatever the hook leaves.
                    OnParentAverageChanging(ref value);
                    // object.Equals on the nullable values treats two nulls as equal and compares
                    // numbers by value, so setting 12 over 12, or null over null, skips the write
                    // and the dirty flag.
                    if (!object.Equals(Entity.ParentAverage, value))
                    {
                        Entity.ParentAverage = value;
                        // Dirty marking happens only after the entity holds the new value and
                        // before the changed hook, so the hook runs with the entity already
                        // updated and the dirty state already recorded.
                        AddConditionalIsDirty();
                        OnParentAverageChanged();
                    }
                    // Notification is raised even when nothing changed, so bound controls re-read
                    // the stored value, which matters when the changing hook replaced what was
                    // typed.
                    RaisePropertyChanged(() => ParentAverage);
                }
            }
        }

        /// <summary>
        /// Gets or sets the start date for a component start.
        /// </summary>
        public DateTime? StartDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.StartDate; }
            set
            {
                if (Entity != null)
                {
                    OnStartDateChanging(ref value);
                    // DateTime equality compares ticks only, so a date that differs from the
                    // stored one just in its Kind counts as unchanged and is not written.
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                        OnStartDateChanged();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the start run time for a component start run time value.
        /// </summary>
        public int? StartRunTime
        {
            get { return Entity == null ? default(int?) : Entity.StartRunTime; }
            set
            {
                if (Entity != null)
                {
                    OnStartRunTimeChanging(ref value);
                    if (!object.Equals(Entity.StartRunTime, value))
                    {
                        Entity.StartRunTime = value;
                        AddConditionalIsDirty();
                        OnStartRunTimeChanged();
                    }
                    RaisePropertyChanged(() => StartRunTime);
                }
            }
        }

        /// <summary>
        /// Gets or sets the forecast average value.
        /// </summary>
        public int? ForecastAverage
        {
            get { return Entity == null ? default(int?) : Entity.ForecastAverage; }
            set
            {
                if (Entity != null)
                {
                    OnForecastAverageChanging(ref value);
                    if (!object.Equals(Entity.ForecastAverage, value))
                    {
                        Entity.ForecastAverage = value;
                        AddConditionalIsDirty();
                        OnForecastAverageChanged();
                    }
                    RaisePropertyChanged(() => ForecastAverage);
                }
            }
        }

        /// <summary>
        /// Gets or sets the reading date.
        /// </summary>
        public DateTime? ReadingDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.ReadingDate; }
            set
            {
                if (Entity != null)
                {
                    OnReadingDateChanging(ref value);
                    if (!object.Equals(Entity.ReadingDate, value))
                    {
                        Entity.ReadingDate = value;
                        AddConditionalIsDirty();
                        OnReadingDateChanged();
                    }
                    RaisePropertyChanged(() => ReadingDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the running hours.
        /// </summary>
        public int? RunningHours
        {
            get { return Entity == null ? default(int?) : Entity.RunningHours; }
            set
            {
                if (Entity != null)
                {
                    OnRunningHoursChanging(ref value);
                    // RunningHours and TotalRunningHours are stored independently; setting one
                    // here does not update the other.
                    if (!object.Equals(Entity.RunningHours, value))
                    {
                        Entity.RunningHours = value;
                        AddConditionalIsDirty();
                        OnRunningHoursChanged();
                    }
                    RaisePropertyChanged(() => RunningHours);
                }
            }
        }

        /// <summary>
        /// Gets or sets the total running hours.
        /// </summary>
        public int? TotalRunningHours
        {
            get { return Entity == null ? default(int?) : Entity.TotalRunningHours; }
            set
            {
                if (Entity != null)
                {
                    OnTotalRunningHoursChanging(ref value);
                    if (!object.Equals(Entity.TotalRunningHours, value))
                    {
                        Entity.TotalRunningHours = value;
                        AddConditionalIsDirty();
                        OnTotalRunningHoursChanged();
                    }
                    RaisePropertyChanged(() => TotalRunningHours);
                }
            }
        }

        /// <summary>
        /// Gets or sets the actual averages value.
        /// </summary>
        public int? ActualAverage
        {
            get { return Entity == null ? default(int?) : Entity.ActualAverage; }
            set
            {
                if (Entity != null)
                {
                    OnActualAverageChanging(ref value);
                    if (!object.Equals(Entity.ActualAverage, value))
                    {
                        Entity.ActualAverage = value;
                        AddConditionalIsDirty();
                        OnActualAverageChanged();
                    }
                    RaisePropertyChanged(() => ActualAverage);
                }
            }
        }
    }
}
