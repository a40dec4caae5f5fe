/*
 * Wraps a ComponentPurchaseHistoryResponse entity so its requisition, delivery and received dates
 * and the order priority can be bound. Each setter writes to the entity, then marks it dirty only
 * on a change, then notifies, and it ignores writes when no entity is wrapped.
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
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ComponentPurchaseHistoryResponseViewModel:BaseEntityWrapper<ComponentPurchaseHistoryResponse>
    {
        /// <summary>
        /// The property keeps the entity's spelling, RequesitionDate, so bindings must use that
        /// exact name.
        /// </summary>
        public DateTime? RequesitionDate
        {
            get => Entity?.RequesitionDate;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RequesitionDate, value))
                    {
                        Entity.RequesitionDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequesitionDate);
                }
            }
        }
        public PurchaseOrderPriority? OrderPriority { 
            get => Entity?.OrderPriority;
            set
            {
                if (Entity != null)
                {
                    // Object.Equals compares enum values by their underlying value, so reassigning
                    // the same priority skips the dirty mark. Null and any priority value are
                    // treated as different.
                    if (!Object.Equals(Entity.OrderPriority, value))
                    {
                        Entity.OrderPriority = value;
                        AddConditionalIsDirty();
                    }

                    // Notification follows even when the priority was unchanged.
                    RaisePropertyChanged(() => OrderPriority);
                }
            }
        }
        public DateTime? OrderDeliveryDate
        {
            get => Entity?.OrderDeliveryDate;
            set
            {
                if (Entity != null)
                {
                    // Without an entity, neither this comparison nor the notification below runs.
                    if (!Object.Equals(Entity.OrderDeliveryDate, value))
                    {
                        Entity.OrderDeliveryDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderDeliveryDate);
                }
            }
        }
        public DateTime? ReceivedDate
        {
            get => Entity?.ReceivedDate;
            set
            {
                if (Entity != null)
                {
                    // Null replacing a stored date counts as a change, as does a date replacing
                    // null.
                    if (!Object.Equals(Entity.ReceivedDate, value))
                    {
                        Entity.ReceivedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReceivedDate);
                }
            }
        }
    }
}
