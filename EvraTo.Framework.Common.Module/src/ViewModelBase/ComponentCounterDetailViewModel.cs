/*
 * Exposes a ComponentCounterDetail entity's counter readings, averages and dates as bindable
 * nullable properties. Every property follows one pattern. The getter reads through to the entity
 * and yields null when none is wrapped. The setter writes the entity field, calls
 * AddConditionalIsDirty only when the value differs, then raises PropertyChanged for that
 * property. No state is kept beyond the wrapped entity, so the view model and the entity cannot
 * drift apart. Writes only take effect once an entity is wrapped.
 */
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using Telerik.Windows.Controls;
using System.Windows;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ComponentCounterDetailViewModel:BaseEntityWrapper<ComponentCounterDetail>
    {
        /// <summary>
        /// Reads null both when no entity is wrapped and when the entity's own value is null, so a
        /// binding cannot tell these apart.
        /// </summary>
        public int? ParentAverage { 
            get => Entity?.ParentAverage;
            set
            {
                if (Entity != null)
                {
                    // Object.Equals on int? compares values, so writing 5 over 5 or null over null
                    // skips the dirty mark, while writing 0 over null counts as a change.
                    if (!Object.Equals(Entity.ParentAverage, value))
                    {
                        Entity.ParentAverage = value;
                        AddConditionalIsDirty();
                    }

                    // Raised after the entity field is updated, so a handler reading ParentAverage
                    // sees the new value. It also fires on unchanged writes.
                    RaisePropertyChanged(() => ParentAverage);
                }
            }
        }
        public int? ParentTotalReading {
            get => Entity?.ParentTotalReading;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ParentTotalReading, value))
                    {
                        Entity.ParentTotalReading = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ParentTotalReading);
                }
            }
        }
        public DateTime? ParentReadingDate
        {
            get => Entity?.ParentReadingDate;
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so a value that differs solely in
                    // DateTimeKind is treated as unchanged and is not marked dirty.
                    if (!Object.Equals(Entity.ParentReadingDate, value))
                    {
                        Entity.ParentReadingDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ParentReadingDate);
                }
            }
        }
        public DateTime? StartDate { 
            get => Entity?.StartDate;
            set
            {
                // A write made while no entity is wrapped is lost, because the value is not kept
                // anywhere else.
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StartDate);
                }
            }
        }
        public int? StartRunTime
        {
            get => Entity?.StartRunTime;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StartRunTime, value))
                    {
                        Entity.StartRunTime = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StartRunTime);
                }
            }
        }
        public int? ForecastAverage {
            get => Entity?.ForecastAverage;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ForecastAverage, value))
                    {
                        Entity.ForecastAverage = value;
                        AddConditionalIsDirty();
                    }

                    // Notification names the property through a lambda, so renaming
                    // ForecastAverage carries the raised name along with it.
                    RaisePropertyChanged(() => ForecastAverage);
                }
            }
        }
        public DateTime? ReadingDate { 
            get => Entity?.ReadingDate;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReadingDate, value))
                    {
                        Entity.ReadingDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReadingDate);
                }
            }
        }
        public int? RunningHours {
            get => Entity?.RunningHours;
            set
            {
                if (Entity != null)
                {
                    // Each setter changes only its own field. Setting RunningHours leaves
                    // TotalRunningHours and the averages as they were.
                    if (!Object.Equals(Entity.RunningHours, value))
                    {
                        Entity.RunningHours = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RunningHours);
                }
            }
        }
        public int? TotalRunningHours
        {
            get => Entity?.TotalRunningHours;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TotalRunningHours, value))
                    {
                        Entity.TotalRunningHours = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalRunningHours);
                }
            }
        }
        public int? ActualAverage {
            get => Entity?.ActualAverage;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ActualAverage, value))
                    {
                        Entity.ActualAverage = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ActualAverage);
                }
            }
        }
        public int? TotalMeterReading {
            get => Entity?.TotalMeterReading;
            set
            {
                if (Entity != null)
                {
                    // Uses the same change check as the other counters, so a reading of 0 differs
                    // from null and marks the entity dirty.
                    if (!Object.Equals(Entity.TotalMeterReading, value))
                    {
                        Entity.TotalMeterReading = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalMeterReading);
                }
            }
        }
    }
}
