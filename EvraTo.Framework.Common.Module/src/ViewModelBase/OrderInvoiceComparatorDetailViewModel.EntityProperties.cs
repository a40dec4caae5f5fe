/*
 * Declared partial, this part of OrderInvoiceComparatorDetailViewModel wraps an
 * OrderInvoiceComparatorDetail entity. It exposes the entity's invoice-side and order-side
 * comparator details as bindable properties that read and write the wrapped Entity directly.
 * Setters store a value only when it differs from the current one, calling AddConditionalIsDirty
 * on a change. They raise a property notification whenever an Entity exists. The constructors
 * either wrap a given entity or build an empty one.
 */
using System.Windows;
using Telerik.Windows.Documents.Core.Data;
using Telerik.Windows.Documents.Media;
using System;
using System.Windows.Controls;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Services;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OrderInvoiceComparatorDetailViewModel : BaseEntityWrapper<OrderInvoiceComparatorDetail>
    {
        public EvraTo.DataServices.Shared.Contracts.Accounts.ComparatorInvoiceDetail ComparatorInvoiceDetail
        {
            // This yields null when no entity is wrapped, rather than throwing.
            get { return Entity != null ? Entity.ComparatorInvoiceDetail : default(EvraTo.DataServices.Shared.Contracts.Accounts.ComparatorInvoiceDetail); }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals falls back to reference identity unless the contract type
                    // overrides Equals, so a distinct but identical instance may count as a change
                    // and mark dirty.
                    if (!Object.Equals(Entity.ComparatorInvoiceDetail, value))
                    {
                        Entity.ComparatorInvoiceDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComparatorInvoiceDetail);
                }
            }
        }
        public EvraTo.DataServices.Shared.Contracts.Accounts.ComparatorOrderDetail ComparatorOrderDetail
        {
            get { return Entity != null ? Entity.ComparatorOrderDetail : default(EvraTo.DataServices.Shared.Contracts.Accounts.ComparatorOrderDetail); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComparatorOrderDetail, value))
                    {
                        Entity.ComparatorOrderDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComparatorOrderDetail);
                }
            }
        }

        /// <summary>
        /// isStartMarkingDirty defaults to true here.
        /// </summary>
        public OrderInvoiceComparatorDetailViewModel(OrderInvoiceComparatorDetail entity, INavigationContext context)
            : this(entity, context, true) { }
        /// <summary>
        /// Wraps the caller's entity and passes false where the context-only overloads pass true
        /// with a newly created entity; isStartMarkingDirty is forwarded unchanged.
        /// </summary>
        public OrderInvoiceComparatorDetailViewModel(OrderInvoiceComparatorDetail entity, INavigationContext context, System.Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true) { }
        public OrderInvoiceComparatorDetailViewModel(INavigationContext context)
            : this(context, true) { }
        public OrderInvoiceComparatorDetailViewModel(INavigationContext context, System.Boolean isStartMarkingDirty)
            : base(new OrderInvoiceComparatorDetail(), context, true, isStartMarkingDirty, true) { }
        /// <summary>
        /// Passes nothing to the base, so no entity is created here.
        /// </summary>
        public OrderInvoiceComparatorDetailViewModel() { }
    }
}
