/*
 * Wraps a ComponentRunningHoursReadingRequest entity and exposes its work-done date as a
 * non-nullable bindable property that writes through to the entity.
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
    public partial class ComponentRunningHoursReadingRequestViewModel:BaseEntityWrapper<ComponentRunningHoursReadingRequest>
    {
        public DateTime WorkDoneDate {
            // With no entity wrapped, the getter returns DateTime.MinValue and the setter drops
            // the value, so a date written then reads back as MinValue.
            get => Entity?.WorkDoneDate ?? default(DateTime);
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WorkDoneDate, value))
                    {
                        Entity.WorkDoneDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WorkDoneDate);
                }
            }
        }
    }
}
