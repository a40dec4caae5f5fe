/*
 * Exposes the company, vessel and account ids, an int purchase-order flag, and the page number and
 * size of a budget order details request over the wrapped entity. Every setter with an entity
 * raises change notification, even when the value is equal and nothing is written. The
 * constructors chain together. Those that take an entity wrap it, and the context-only ones build
 * a new request. The two-argument forms pass isStartMarkingDirty as true, and every chained form
 * asks the base to validate on property change.
 */
using System;
using EvraTo.Framework.Common.Model.BaseContracts;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    /// <summary>
    /// Wraps a paged query for a vessel's budget orders. It uses the same setter pattern: nothing
    /// happens without an entity, and the dirty mark is set only on a real change.
    /// </summary>
    public partial class VesBudgetOrderDetailsRequestViewModel : BaseEntityWrapper<VesBudgetOrderDetailsRequest>
    {
        public string CoyId
        {
            // The null-conditional gives null when no entity is wrapped, so a binding shows a
            // blank.
            get { return Entity?.CoyId; }
            set
            {
                if (Entity != null)
                {
                    // String equality is ordinal and case-sensitive, so "a" over "A" counts as a
                    // change. Null and an empty string also differ, so setting "" over null marks
                    // the entity dirty.
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public string VesId
        {
            get { return Entity?.VesId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string AccId
        {
            get { return Entity?.AccId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccId, value))
                    {
                        Entity.AccId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccId);
                }
            }
        }

        public int IsPurchaseOrder
        {
            // A non-nullable int, so this reads 0 when there is no entity.
            get { return Entity?.IsPurchaseOrder ?? default; }
            set
            {
                if (Entity != null)
                {
                    // Both sides box to int, so this is a plain value comparison. For example,
                    // setting 1 over 1 writes nothing but still notifies.
                    if (!Equals(Entity.IsPurchaseOrder, value))
                    {
                        Entity.IsPurchaseOrder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPurchaseOrder);
                }
            }
        }

        public int PageNumber
        {
            // Casting a null entity yields null, so the null-conditional still applies and the
            // getter returns 0.
            get { return ((BasePagedRequest)Entity)?.PageNumber ?? default; }
            set
            {
                if (Entity != null)
                {
                    // The setter reads and writes Entity.PageNumber directly, without the
                    // BasePagedRequest cast that the getter uses.
                    if (!Equals(Entity.PageNumber, value))
                    {
                        Entity.PageNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PageNumber);
                }
            }
        }

        public int PageSize
        {
            // Uses the same cast and fallback as PageNumber, so it reads 0 when no entity is
            // wrapped.
            get { return ((BasePagedRequest)Entity)?.PageSize ?? default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PageSize, value))
                    {
                        Entity.PageSize = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PageSize);
                }
            }
        }
        /// <summary>
        /// Wraps the given entity and passes isStartMarkingDirty as true through the three-argument
        /// overload.
        /// </summary>
        public VesBudgetOrderDetailsRequestViewModel(VesBudgetOrderDetailsRequest entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// The shorter overloads default isStartMarkingDirty to true. Only the context-only
        /// overloads create a fresh request entity.
        /// </summary>
        public VesBudgetOrderDetailsRequestViewModel(VesBudgetOrderDetailsRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, validateOnPropertyChanged: true)
        { }

        public VesBudgetOrderDetailsRequestViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// The base receives true as its third argument here, while the entity overloads pass
        /// false.
        /// </summary>
        public VesBudgetOrderDetailsRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesBudgetOrderDetailsRequest(), context, true, isStartMarkingDirty, validateOnPropertyChanged: true) { }

        /// <summary>
        /// Gives the base no arguments, so it chains to the base parameterless constructor and does
        /// not request validateOnPropertyChanged.
        /// </summary>
        public VesBudgetOrderDetailsRequestViewModel()
        { }
    }
}
