/*
 * Wraps a SpareStatistic entity as a bindable view model and exposes its six nullable integer
 * figures as properties that read from and write to the wrapped entity. Every property uses the
 * same pattern. The getter returns null when no entity is wrapped. The setter writes to the
 * entity, calls AddConditionalIsDirty only when the value really changes, and then raises a change
 * notification for that property. With no entity, a set is dropped and no notification is raised.
 */
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class SpareStatisticViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.PlannedMaintenance.SpareStatistic>
    {
        /// <summary>
        /// Creates a fresh SpareStatistic for the wrapper and passes true as a third base argument,
        /// which the existing-entity constructor below does not pass.
        /// </summary>
        public SpareStatisticViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new EvraTo.Contracts.Custom.PlannedMaintenance.SpareStatistic(), context, true)
        {
        }

        public SpareStatisticViewModel()
        {
        }

        public SpareStatisticViewModel(EvraTo.Contracts.Custom.PlannedMaintenance.SpareStatistic entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        public Nullable<int> ConsumptionRate
        {
            get
            {
                // A missing entity gives null rather than throwing, so callers see an empty
                // figure.
                return Entity == null ? default(Nullable<int>) : Entity.ConsumptionRate;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both nullable values: two nulls compare equal, and null
                    // compared with 0 does not. Clearing a figure that is already empty therefore
                    // does not mark the wrapper dirty.
                    if (!object.Equals(Entity.ConsumptionRate, value))
                    {
                        Entity.ConsumptionRate = value;
                        AddConditionalIsDirty();
                    }
                    
                    // Raised even when the value did not change, so listeners hear about every set
                    // on a wrapped entity; setting ConsumptionRate from 4 to 4 notifies without
                    // dirtying.
                    RaisePropertyChanged(() => ConsumptionRate);
                }
            }
        }
        public Nullable<int> TotalAllocatedQuantity
        {
            get
            {
                return Entity == null ? default(Nullable<int>) : Entity.TotalAllocatedQuantity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalAllocatedQuantity, value))
                    {
                        Entity.TotalAllocatedQuantity = value;
                        // Same rule as ConsumptionRate: only a real change, such as null to 3,
                        // reaches AddConditionalIsDirty.
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => TotalAllocatedQuantity);
                }
            }
        }
        public Nullable<int> Rob
        {
            get
            {
                return Entity == null ? default(Nullable<int>) : Entity.Rob;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Rob, value))
                    {
                        Entity.Rob = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => Rob);
                }
            }
        }
        public Nullable<int> NewConditionCount
        {
            get
            {
                return Entity == null ? default(Nullable<int>) : Entity.NewConditionCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NewConditionCount, value))
                    {
                        Entity.NewConditionCount = value;
                        AddConditionalIsDirty();
                    }
                    
                    // The notification still depends on an entity being present, because it sits
                    // inside the null check.
                    RaisePropertyChanged(() => NewConditionCount);
                }
            }
        }
        public Nullable<int> ReconditionedCount
        {
            get
            {
                return Entity == null ? default(Nullable<int>) : Entity.ReconditionedCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReconditionedCount, value))
                    {
                        Entity.ReconditionedCount = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => ReconditionedCount);
                }
            }
        }
        public Nullable<int> PendingOrdersCount
        {
            get
            {
                return Entity == null ? default(Nullable<int>) : Entity.PendingOrdersCount;
            }
            set
            {
                if (Entity != null)
                {
                    // The last figure follows the same steps; any new figure needs the equality
                    // check, the dirty call and the notification in this order to behave the same.
                    if (!object.Equals(Entity.PendingOrdersCount, value))
                    {
                        Entity.PendingOrdersCount = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => PendingOrdersCount);
                }
            }
        }
    }
}
