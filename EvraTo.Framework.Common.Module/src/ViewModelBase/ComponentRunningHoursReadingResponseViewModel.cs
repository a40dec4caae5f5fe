/*
 * Wraps a ComponentRunningHoursReadingResponse entity, exposing its run date as non-nullable and
 * its total meter reading as nullable for binding. Both setters write through, mark the entity
 * dirty on a change and notify.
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
    public partial class ComponentRunningHoursReadingResponseViewModel:BaseEntityWrapper<ComponentRunningHoursReadingResponse>
    {
        public DateTime RunDate {
            // Without an entity this yields DateTime.MinValue rather than null, unlike
            // TotalMeterReading below.
            get => Entity?.RunDate ?? default(DateTime);
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RunDate, value))
                    {
                        Entity.RunDate = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when RunDate was unchanged.
                    RaisePropertyChanged(() => RunDate);
                }
            }
        }
        public int? TotalMeterReading
        {
            get => Entity?.TotalMeterReading;
            set
            {
                if (Entity != null)
                {
                    // Null written over a stored reading counts as a change and marks the entity
                    // dirty.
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
