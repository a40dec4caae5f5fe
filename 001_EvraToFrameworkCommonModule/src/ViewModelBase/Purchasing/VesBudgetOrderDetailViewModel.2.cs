using System;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    /// <summary>
    /// Wraps one budget order line (cost, currency, status and priority) with the same setter
    /// pattern. Getters return null when there is no entity.
    /// </summary>
    public class VesBudgetOrderDetailViewModel : BaseEntityWrapper<VesBudgetOrderDetail>
    {
        public string CoyId
        {
            get { return Entity?.CoyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        public string OrderNumber
        {
            get { return Entity?.OrderNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }
        public string OrderTitle
        {
            get { return Entity?.OrderTitle; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderTitle, value))
                    {
                        Entity.OrderTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderTitle);
                }
            }
        }
        /// <summary>
        /// DateTime equality ignores Kind. A date that differs only in Kind is treated as unchanged
        /// and is not stored.
        /// </summary>
        public DateTime? OrderDate
        {
            get { return Entity?.OrderDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderDate, value))
                    {
                        Entity.OrderDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderDate);
                }
            }
        }
        /// <summary>
        /// Null and 0 are different values, so setting 0 over null marks the line dirty. Decimal
        /// equality ignores scale, though. Assigning 1.00 over a stored 1.0 counts as unchanged,
        /// and the entity keeps 1.0. This also holds for OrdBaseAmount and InvBaseTotal.
        /// </summary>
        public decimal? LocalCost
        {
            get { return Entity?.LocalCost; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocalCost, value))
                    {
                        Entity.LocalCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LocalCost);
                }
            }
        }
        /// <summary>
        /// The string comparison is ordinal and case-sensitive, so "abc" replacing "ABC" counts as
        /// a change and marks the line dirty.
        /// </summary>
        public string OrdCurId
        {
            get { return Entity?.OrdCurId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdCurId, value))
                    {
                        Entity.OrdCurId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdCurId);
                }
            }
        }
        public decimal? OrdBaseAmount
        {
            get { return Entity?.OrdBaseAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdBaseAmount, value))
                    {
                        Entity.OrdBaseAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdBaseAmount);
                }
            }
        }
        public decimal? InvBaseTotal
        {
            get { return Entity?.InvBaseTotal; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvBaseTotal, value))
                    {
                        Entity.InvBaseTotal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvBaseTotal);
                }
            }
        }
        /// <summary>
        /// The setter accepts any value of the enum type without a range check. Null and a defined
        /// value always compare as different.
        /// </summary>
        public PurchaseOrderStatus? OrderStatus
        {
            get { return Entity?.OrderStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderStatus, value))
                    {
                        Entity.OrderStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderStatus);
                }
            }
        }
        public PurchaseOrderPriority? OrderPriority
        {
            get { return Entity?.OrderPriority; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderPriority, value))
                    {
                        Entity.OrderPriority = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderPriority);
                }
            }
        }

        public VesBudgetOrderDetailViewModel(VesBudgetOrderDetail entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// An existing order line is passed with false for the base flag, while the context-only
        /// overload builds a fresh line with true. isStartMarkingDirty defaults to true in the
        /// shorter overloads.
        /// </summary>
        public VesBudgetOrderDetailViewModel(VesBudgetOrderDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, useHistory: true)
        { }

        public VesBudgetOrderDetailViewModel(INavigationContext context)
            : this(context, true)
        { }

        public VesBudgetOrderDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesBudgetOrderDetail(), context, true, isStartMarkingDirty, useHistory: true) { }

        public VesBudgetOrderDetailViewModel()
        { }
    }
}
