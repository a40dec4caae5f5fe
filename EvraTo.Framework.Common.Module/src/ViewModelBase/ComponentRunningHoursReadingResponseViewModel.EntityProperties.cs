/*
 * Part of a view model that wraps a ComponentRunningHoursReadingResponse and exposes an integer
 * running-hours value and an interval type identifier backed by the wrapped Entity. When an entity
 * is present, a write stores a changed value and calls AddConditionalIsDirty, and then always
 * raises PropertyChanged. Without an entity, writes are dropped.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ComponentRunningHoursReadingResponseViewModel : BaseEntityWrapper<ComponentRunningHoursReadingResponse>
    {

        #region Properties

        public int RunningHours
        {
            get
            {
                // A missing entity reads as 0, the same as a genuine reading of zero hours.
                if (Entity != null)
                    return Entity.RunningHours;
                return default(int);
            }
            set
            {
                if (Entity != null)
                {
                    // Setting 1200 when the entity already holds 1200 skips the store and the
                    // dirty marking, but the notification below still fires.
                    if (!Equals(Entity.RunningHours, value))
                    {
                        Entity.RunningHours = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RunningHours);
                }
            }
        }

        public string IntervalTypeId
        {
            get
            {
                if (Entity != null)
                    return Entity.IntervalTypeId;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IntervalTypeId, value))
                    {
                        Entity.IntervalTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalTypeId);
                }
            }
        }
        #endregion Properties

        /// <summary>
        /// Defaults isStartMarkingDirty to true and wraps the given response with false as the
        /// third base argument.
        /// </summary>
        public ComponentRunningHoursReadingResponseViewModel(ComponentRunningHoursReadingResponse entity, INavigationContext context)
               : this(entity, context, true)
        {
        }

        public ComponentRunningHoursReadingResponseViewModel(ComponentRunningHoursReadingResponse entity, INavigationContext context, bool isStartMarkingDirty)
               : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public ComponentRunningHoursReadingResponseViewModel(INavigationContext context)
               : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a newly created response and passes true as the third base argument.
        /// </summary>
        public ComponentRunningHoursReadingResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
               : base(new ComponentRunningHoursReadingResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        public ComponentRunningHoursReadingResponseViewModel()
        {
        }
    }
}
